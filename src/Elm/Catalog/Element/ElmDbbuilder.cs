/*
 * Turns a DLItem's serialized ElementData into an element, releases that data, and loads the still
 * image when the element is a photo or a video.
 */
using System;
using System.Text;

using Elm;
using Elm.Draw;
using Elm.Catalog.Core;
using Elm.DataLayer;

using PNode = UMD.HCIL.Piccolo.PNode;
using PImage = UMD.HCIL.Piccolo.Nodes.PImage;

namespace Elm.Catalog.Element
{
    using DalnoLio = Elm.Draw.DalnoLio;
    public class ElmDbbuilder : IElmBuilder
    {
        DLItem _dlItem;

        public DLItem DBItem
        {
            set { _dlItem = value; }
            get { return _dlItem; }
        }

        public ElmDbbuilder(DLItem dlItem)
        {
            _dlItem = dlItem;
        }

        public IElm MakeElement()
        {
            IElm el = ElementConvert.Convert(_dlItem.ElementData);
            // The serialized data is released once converted; the item reads it from the database
            // again when MakeElement runs again.
            _dlItem.ElementData = null;

            // ElmPhoto and DalnoLio elements load their image here so they are ready to display;
            // any other kind is returned as converted.
            if (el is ElmPhoto)
            {
                ElmPhoto elPhoto = (ElmPhoto)el;
                elPhoto.LoadImage();
            }
            else if (el is DalnoLio)
            {
                DalnoLio elVideo = el as DalnoLio;
                elVideo.LoadImage();
            }
            return el;
        }
    }
}
