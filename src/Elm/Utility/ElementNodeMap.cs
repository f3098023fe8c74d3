/*
 * DualMap of drawing elements to Piccolo nodes, adding properties that copy the keys or the values
 * of the first map into new lists.
 */
using System.Collections.Generic;
using UMD.HCIL.Piccolo;
using Elm.Draw;

namespace Elm.Utility
{
    public class ElementNodeMap : DualMap<Element, PNode>
    {
        public ICollection<Element> Elements
        {
            get
            {
                // Each read builds a fresh list from GetMap1, so adding to or removing from it
                // leaves the map unchanged.
                List<Element> elements = new List<Element>();
                foreach (Element elm in GetMap1().Keys)
                {
                    elements.Add(elm);
                }
                return elements;
            }
        }

        public ICollection<PNode> Nodes
        {
            get
            {
                List<PNode> nodes = new List<PNode>();
                foreach (PNode node in GetMap1().Values)
                {
                    nodes.Add(node);
                }
                return nodes;
            }
        }
    }
}
