using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elm;
using Elm.Draw;

namespace BraneDor.Command
{
    /// <summary>
    /// The bodies of the commands: for each command name a method that does it on the edit model
    /// and, where the command changes the album, an Undo method that puts the model back. Execute
    /// leaves in the command's parameter map what its undo needs.
    /// </summary>
    public class EditAction
    {
        private EditModel _model;

        public EditAction(EditModel model)
        {
            _model = model;
        }

        #region Elements

        public void AddNewElement(NCmdArgs a)
        {
            _model.AddNewElement((Element)a.Args[0]);
        }

        /// <summary>
        /// An element whose file would make the album too big is not added.
        /// </summary>
        public void AddElement(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            bool added = _model.OkToAddElement(elm);
            if (added)
            {
                _model.AddElement(elm);
            }
            a.Parms["Added"] = added;
        }

        public void UndoAddElement(NCmdArgs a)
        {
            if ((bool)a.Parms["Added"])
            {
                _model.RemoveElements(new Element[] { (Element)a.Args[0] });
            }
        }

        public void AddElements(NCmdArgs a)
        {
            _model.AddElements(Elements(a.Args));
        }

        public void UndoAddElements(NCmdArgs a)
        {
            _model.RemoveElements(Elements(a.Args));
        }

        public void RemoveElements(NCmdArgs a)
        {
            Remove(a, _model.SelectedElements);
        }

        public void UndoRemoveElements(NCmdArgs a)
        {
            Restore(a);
        }

        public void RemoveElement(NCmdArgs a)
        {
            Remove(a, new Element[] { (Element)a.Args[0] });
        }

        public void UndoRemoveElement(NCmdArgs a)
        {
            Restore(a);
        }

        public void RemoveAudioElement(NCmdArgs a)
        {
            ElmAudio audio = _model.GetAudioElement();
            Remove(a, (audio != null) ? new Element[] { audio } : new Element[0]);
        }

        public void UndoRemoveAudioElement(NCmdArgs a)
        {
            Restore(a);
        }

        public void CopyElements(NCmdArgs a)
        {
            _model.CopyElements = _model.SelectedElements;
        }

        public void SelectElements(NCmdArgs a)
        {
            _model.SelectElements(Elements(a.Args));
        }

        public void MoveElementToFront(NCmdArgs a)
        {
            Element elm = KeepOrder(a);
            _model.MoveElementToFront(elm);
        }

        public void MoveElementToBack(NCmdArgs a)
        {
            Element elm = KeepOrder(a);
            _model.MoveElementToBack(elm);
        }

        public void MoveElementForeward(NCmdArgs a)
        {
            Element elm = KeepOrder(a);
            _model.MoveElementForward(elm);
        }

        public void MoveElementBackward(NCmdArgs a)
        {
            Element elm = KeepOrder(a);
            _model.MoveElementBackward(elm);
        }

        /// <summary>
        /// Undo of the four order commands: the element goes back to its place in the page.
        /// </summary>
        public void UndoMoveElementOrder(NCmdArgs a)
        {
            MoveToOrder((Element)a.Args[0], (int)a.Parms["Order"]);
        }

        public void MirrorElement(NCmdArgs a)
        {
            _model.MirrorElement((Element)a.Args[0], (MirrorType)a.Args[1]);
        }

        /// <summary>
        /// A mirror or flip done again is undone.
        /// </summary>
        public void UndoMirrorElement(NCmdArgs a)
        {
            MirrorElement(a);
        }

        public void MoveElement(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            a.Parms["Location"] = elm.LocationF;
            _model.MoveElement(this, elm, (PointF)a.Args[1]);
        }

        public void UndoMoveElement(NCmdArgs a)
        {
            _model.MoveElement(this, (Element)a.Args[0], (PointF)a.Parms["Location"]);
        }

        public void ResizeElement(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            a.Parms["Bounds"] = new RectangleF(elm.LocationF, elm.SizeF);
            _model.ResizeElement(elm, (RectangleF)a.Args[1]);
        }

        public void UndoResizeElement(NCmdArgs a)
        {
            _model.ResizeElement((Element)a.Args[0], (RectangleF)a.Parms["Bounds"]);
        }

        /// <summary>
        /// The canvas rotates an element around its centre, which also moves its origin: the
        /// third argument is the origin after the rotation.
        /// </summary>
        public void RotateElement(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            a.Parms["Rotation"] = elm.Rotation;
            a.Parms["Location"] = elm.LocationF;
            _model.RotateElement(elm, Convert.ToSingle(a.Args[1]));
            if (a.Args.Length > 2)
            {
                _model.MoveElement(this, elm, (Point)a.Args[2]);
            }
        }

        public void UndoRotateElement(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            _model.RotateElement(elm, (float)a.Parms["Rotation"]);
            _model.MoveElement(this, elm, (PointF)a.Parms["Location"]);
        }

        public void ModifyTextProperty(NCmdArgs a)
        {
            ElmText text = (ElmText)a.Args[0];
            a.Parms["Text"] = new object[] { text, text.Text, text.Font, text.ForeColor, text.Alignment };
            ChangeTextProperty(a.Args);
        }

        public void UndoModifyTextProperty(NCmdArgs a)
        {
            ChangeTextProperty((object[])a.Parms["Text"]);
        }

        /// <summary>
        /// The holder is a frame: the element becomes its photo or its frame picture.
        /// </summary>
        public void AddToHolder(NCmdArgs a)
        {
            Element holder = (Element)a.Args[1];
            ElmNFrame frame = holder as ElmNFrame;
            if (frame != null)
            {
                a.Parms["Photo"] = frame.Photo;
                a.Parms["Frame"] = frame.Frame;
            }
            _model.AddToHolder((Element)a.Args[0], holder);
        }

        public void UndoAddToHolder(NCmdArgs a)
        {
            ElmNFrame frame = a.Args[1] as ElmNFrame;
            if (frame != null)
            {
                frame.Photo = (Image)a.Parms["Photo"];
                frame.Frame = (Image)a.Parms["Frame"];
                _model.OnElementsPropertyChange(new Element[] { frame });
            }
        }

        /// <summary>
        /// The colour is changed in the die cut's own bitmap, so undo copies the old pixels back.
        /// </summary>
        public void ChangeDieCutColor(NCmdArgs a)
        {
            ElmImage elm = (ElmImage)a.Args[0];
            a.Parms["Image"] = new Bitmap(elm.Image);
            _model.ChangeDieCutColor(elm, (Color)a.Args[1]);
        }

        public void UndoChangeDieCutColor(NCmdArgs a)
        {
            ElmImage elm = (ElmImage)a.Args[0];
            Image old = (Image)a.Parms["Image"];
            using (Graphics g = Graphics.FromImage(elm.Image))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(old, 0, 0, old.Width, old.Height);
            }
            _model.OnElementsPropertyChange(new Element[] { elm });
        }

        #endregion

        #region Pages

        /// <summary>
        /// The new page starts empty; the canvas puts the default background and buttons on an
        /// empty page when it shows it. Without an argument, or with -1, it goes after the current
        /// page. No page is added past the album's page limit. The page left is saved first, as
        /// Next and Previous save it.
        /// </summary>
        public void AddNewPage(NCmdArgs a)
        {
            int index = (a.Args.Length > 0) ? (int)a.Args[0] : -1;
            a.Parms["Current"] = _model.SelectedAlbumPageIndex;
            Page page = null;
            if (_model.OkToAddPage())
            {
                _model.SavePage();
                page = _model.AddNewPageToAlbum(index, new SBPix(""));
            }
            a.Parms["Page"] = page;
        }

        public void UndoAddNewPage(NCmdArgs a)
        {
            Page page = (Page)a.Parms["Page"];
            if (page != null)
            {
                _model.DeletePage(_model.PageCollection.IndexOf(page));
                _model.SetPageByIndex((int)a.Parms["Current"]);
            }
        }

        /// <summary>
        /// The page's picture is kept, so undo can put the page back at its place.
        /// </summary>
        public void PageDelete(NCmdArgs a)
        {
            int index = (int)a.Args[0];
            Page page = _model.PageCollection[index];
            a.Parms["Name"] = page.Name;
            a.Parms["Picture"] = page.Picture;
            _model.DeletePage(index);
        }

        public void UndoPageDelete(NCmdArgs a)
        {
            SBPix picture = (SBPix)a.Parms["Picture"];
            Page page = _model.AddNewPageToAlbum((int)a.Args[0], picture);
            // The name is stored with the page's next save.
            page.Name = (string)a.Parms["Name"];
            picture.Dirty = true;
        }

        public void SaveCurrentPage(NCmdArgs a)
        {
            _model.SavePage();
        }

        public void PrevPage(NCmdArgs a)
        {
            _model.PrevPage();
        }

        public void NextPage(NCmdArgs a)
        {
            _model.NextPage();
        }

        public void SetDiskPage(NCmdArgs a)
        {
            SetDiskPage();
        }

        public void SetCoverPage(NCmdArgs a)
        {
            SetCoverPage();
        }

        public void SetDiskPage()
        {
            _model.SetDVDDiskPage();
        }

        public void SetCoverPage()
        {
            _model.SetDVDCoverPage();
        }

        #endregion

        #region Albums

        public void SetAlbum(NCmdArgs a)
        {
            _model.SelectedAlbum = (SBPixAlbum)a.Args[0];
        }

        /// <summary>
        /// The new album becomes the current one, with one empty page.
        /// </summary>
        public void AddNewAlbum(NCmdArgs a)
        {
            a.Parms["Previous"] = _model.SelectedAlbum;
            a.Parms["Album"] = NewAlbum((string)a.Args[0]);
        }

        public void UndoAddNewAlbum(NCmdArgs a)
        {
            UndoAlbum(a);
        }

        /// <summary>
        /// The copy becomes the current album.
        /// </summary>
        public void SaveAsAlbum(NCmdArgs a)
        {
            a.Parms["Previous"] = _model.SelectedAlbum;
            SBPixAlbum album = _model.SaveAsAlbum((SBPixAlbum)a.Args[0], (string)a.Args[1]);
            _model.SelectedAlbum = album;
            a.Parms["Album"] = album;
        }

        public void UndoSaveAsAlbum(NCmdArgs a)
        {
            UndoAlbum(a);
        }

        /// <summary>
        /// When the current album is deleted the first album becomes current; when none is left,
        /// a new "untitled" album is made, as at start-up. When another album is deleted, the
        /// current one is picked again: its place in the album list, which the page collection
        /// uses to reach its pages in the store, may have moved.
        /// </summary>
        public void DeleteAlbum(NCmdArgs a)
        {
            SBPixAlbum album = (SBPixAlbum)a.Args[0];
            bool current = (album == _model.SelectedAlbum);
            _model.DeleteAlbum(album);
            if (!current)
            {
                _model.SelectedAlbumIndex = _model.SelectedAlbumIndex;
            }
            else
            {
                if (_model.AlbumCount > 0)
                {
                    _model.SelectedAlbumIndex = 0;
                }
                else
                {
                    NewAlbum("untitled");
                }
            }
        }

        #endregion

        #region Helpers

        private SBPixAlbum NewAlbum(string name)
        {
            SBPixAlbum album = _model.AddNewAlbum(name);
            _model.SelectedAlbum = album;
            _model.AddNewPageToAlbum(0, new SBPix(""));
            return album;
        }

        /// <summary>
        /// Back to the album that was current, then the album the command made is deleted.
        /// </summary>
        private void UndoAlbum(NCmdArgs a)
        {
            SBPixAlbum previous = (SBPixAlbum)a.Parms["Previous"];
            if (previous != null)
            {
                _model.SelectedAlbum = previous;
            }
            _model.DeleteAlbum((SBPixAlbum)a.Parms["Album"]);
        }

        /// <summary>
        /// The elements of a command: either loose arguments or one array of elements.
        /// </summary>
        private static Element[] Elements(object[] args)
        {
            if (args.Length == 1 && args[0] is Element[])
            {
                return (Element[])args[0];
            }
            Element[] elms = new Element[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                elms[i] = (Element)args[i];
            }
            return elms;
        }

        /// <summary>
        /// Removes the elements and keeps each one's place in the page for undo.
        /// </summary>
        private void Remove(NCmdArgs a, Element[] elms)
        {
            SortedDictionary<int, Element> removed = new SortedDictionary<int, Element>();
            foreach (Element elm in elms)
            {
                removed[Order(elm)] = elm;
            }
            a.Parms["Removed"] = removed;
            if (elms.Length > 0)
            {
                _model.RemoveElements(elms);
            }
        }

        /// <summary>
        /// Adds the removed elements again, lowest place first, each back at its place.
        /// </summary>
        private void Restore(NCmdArgs a)
        {
            SortedDictionary<int, Element> removed = (SortedDictionary<int, Element>)a.Parms["Removed"];
            foreach (KeyValuePair<int, Element> pair in removed)
            {
                _model.AddElement(pair.Value);
                MoveToOrder(pair.Value, pair.Key);
            }
        }

        private Element KeepOrder(NCmdArgs a)
        {
            Element elm = (Element)a.Args[0];
            a.Parms["Order"] = Order(elm);
            return elm;
        }

        /// <summary>
        /// The element's place in the current page, 0 being the back.
        /// </summary>
        private int Order(Element elm)
        {
            int i = 0;
            foreach (Element e in _model.SelectedAlbumPage.Picture.Elements)
            {
                if (e == elm)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Steps the element backward or forward until it is at the place; it stops where the
        /// page does not let it go further (the background stays at the back).
        /// </summary>
        private void MoveToOrder(Element elm, int order)
        {
            int current = Order(elm);
            while (current != order)
            {
                if (current > order)
                {
                    _model.MoveElementBackward(elm);
                }
                else
                {
                    _model.MoveElementForward(elm);
                }
                int moved = Order(elm);
                if (moved == current)
                {
                    break;
                }
                current = moved;
            }
        }

        private void ChangeTextProperty(object[] args)
        {
            _model.ChangeTextProperty((ElmText)args[0], (string)args[1], (Font)args[2],
                (Color)args[3], (StringAlignment)args[4]);
        }

        #endregion
    }
}
