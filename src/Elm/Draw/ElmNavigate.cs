/*
 * ElmNavigate is an image element that holds its own copy of the given NavigateSet sequence, so
 * later changes to the source collection do not affect it.
 */
using System;
using System.Collections.Generic;
namespace Elm.Draw
{
    [ Serializable ]
    public class ElmNavigate : ElmImage
    {
        private IList<NavigateSet> _sets;
        public ElmNavigate(IEnumerable<NavigateSet> sets)  
        {
            _sets = new List<NavigateSet>(sets);
        }

        public ICollection<NavigateSet> NavigateSets { get { return _sets; } }
      
    }
}
