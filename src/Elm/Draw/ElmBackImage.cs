using System;
using System.Security.Permissions;
using System.Drawing;
using System.Xml.Serialization;
using Elm.Utility;

namespace Elm.Draw
{
    /// <summary>
    /// ElmBackImage is an ElmImage used as the back image.
    /// </summary>
    [Serializable]
    public class ElmBackImage : ElmImage
    {
        public ElmBackImage(Image image)
            : base(image)
        {
            // Every back image gets a RequiredSequenceOrder of 0.
            RequiredSequenceOrder = 0;
        }

    }
}
