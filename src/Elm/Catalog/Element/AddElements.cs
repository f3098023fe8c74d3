/*
 * Builds catalog items from files on disk and attaches them to the data model's category tree. A
 * caller picks or creates a category with AddCategory, then a subcategory with AddSubCategory or
 * the ElmSubCategory property, then calls AddItem once per file. AddItem passes the type string to
 * BuildItem, which wraps the file in a drawing element, serializes it with ElementConvert and adds
 * a framed JPEG thumbnail. Built items are kept in a map keyed by name plus type, so a repeated
 * pair reuses the first item, and in a list that Save hands to the model. Files that yield no item
 * are recorded in Errors, and with loadToDB set, video and audio bytes are also embedded in their
 * elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

using Elm.DataLayer;
using Elm.Draw;
using Elm.Catalog.Core;
using Elm.Tools;
using Elm.Utility;

namespace Elm.Catalog.Element
{
    public class AddElements
    {
        /// <summary>
        /// loadToDB decides whether BuildVideoItem and BuildAudioItem read the whole media file
        /// into the element; the parameterless constructor leaves it false.
        /// </summary>
        public AddElements(bool loadToDB)
        {
            _loadToDB = loadToDB;
            _model = ElmDataModel.GetInstance();
        }

        public AddElements() 
        {
            _model = ElmDataModel.GetInstance();
        }


        /// <summary>
        /// Hands every item newly built by AddItem on this instance to the model in one call; an
        /// item reused through the map appears in the list only once.
        /// </summary>
        public void Save()
        {
            EventTimer timer = new EventTimer();
            _model.SaveCategories(_itemList);
            timer.LogTime("Save Categories");
            
        }

        /// <summary>
        /// Gets one entry per AddItem call that produced no item, keyed by the file location.
        /// </summary>
        public ErrorCollection Errors
        {
            get { return _errorCol; }
        }

        private ErrorCollection _errorCol = new ErrorCollection();

        /// <summary>
        /// Setting this also makes its underlying DLSubCategory the target of later AddItem calls,
        /// replacing any subcategory chosen by AddSubCategory.
        /// </summary>
        public ElmSubCategory ElmSubCategory
        {
            get { return _elmSubCat; }
            set 
            { 
                _elmSubCat = value;
                _sub = _elmSubCat.GetDataObject;
            }
        }

        /// <summary>
        /// Looks the category up by name in the model and creates and registers a new one, marked
        /// New, only when none exists; either way it becomes the parent used by AddSubCategory.
        /// </summary>
        public void AddCategory(string catName)
        {
            _cat = _model.FindCategory(catName);

            if (_cat == null)
            {
                _cat = new DLCategory(catName, DLStatus.New);
                _model.AddCategory(_cat);
            }
        }

        /// <summary>
        /// Needs AddCategory first, since it searches _cat; reuses an existing subcategory of that
        /// name or adds a new one, and makes it the target of AddItem.
        /// </summary>
        public void AddSubCategory(string subName)
        {
            _sub = _cat.FindSubCategory(subName);

            if (_sub == null)
            {
                _sub = new DLSubCategory(subName, DLStatus.New);
                _cat.AddSubCategory(_sub);
            }
        }
        /// <summary>
        /// Registers a package by name unless the model already has one; unlike the category
        /// methods it keeps no reference to the package.
        /// </summary>
        public void AddPackage(string name)
        {
            DLPackage package = _model.FindPackage(name);
            if (package == null)
            {
                package = new DLPackage(name);
                package.Status = DLStatus.New;
                this._model.AddPackage(package);
            }
        }

        /// <summary>
        /// Serializes the element into ElementData, then builds the thumbnail from thumbFile when
        /// it is non-empty and from location otherwise; size is reused by both calls, so each count
        /// is stored right after its own call.
        /// </summary>
        private DLItem BuildDLItem(Draw.Element element, string name, 
            string location, string thumbFile)
        {
            int size;
            DLItem item = new DLItem(name, DLStatus.New);
            item.ElementData = ElementConvert.Convert(element, out size);
            item.ElementDataSize = size;

            if (thumbFile.Length > 0)
            {
                item.ThumbNail = BuildThumb(thumbFile, out size);
            }
            else
            {
                item.ThumbNail = BuildThumb(location, out size);
            }

            item.ThumbNailSize = size;
            return item;
        }
 
        /// <summary>
        /// Expects four images per direction in baseLocation, e.g. for item "Home": "Home
        /// left.gif", "Home left_img.png", "Home left_highlight.png", "Home left_select.png", and
        /// the same with "right"; "Home right.gif" also becomes the thumbnail. Any failure shows a
        /// message box and returns null, which AddItem reports as unsupported.
        /// </summary>
        public DLItem AddNavItem(string itemName, string baseLocation)
        {
            DLItem item = null;

            try
            {
                string thumbLocation = Path.Combine(baseLocation, itemName + " right.gif");

                // The previous set goes first and the next set second; ElmNavigate receives the
                // list in that order.
                NavigateSet prevSet = BuildNavSet(NavCommand.Prev, itemName, baseLocation);
                NavigateSet nextSet = BuildNavSet(NavCommand.Next, itemName, baseLocation);

                List<NavigateSet> list = new List<NavigateSet>();
                list.Add(prevSet);
                list.Add(nextSet);

                ElmNavigate nav = new ElmNavigate(list);
                item = BuildDLItem(nav, itemName, thumbLocation, "");
            }
            catch
            {
                MessageBox.Show(itemName, "Invalid Nav object");            
            }

            return item;
        }

        /// <summary>
        /// Maps Prev to "left" and any other command to "right", then loads the four images;
        /// Image.FromFile throws when a file is missing, and AddNavItem catches that.
        /// </summary>
        private NavigateSet BuildNavSet(NavCommand navCommand, string itemName, string baseLocation)
        {
            string direction;

            if (navCommand == NavCommand.Prev)
            {
                direction = "left";
            }
            else
            {
                direction = "right";
            }


            string normal = itemName + " " + direction + ".gif";
            string imageF = itemName + " " + direction + "_img.png";
            string hilite = itemName + " " + direction + "_highlight.png";
            string select = itemName + " " + direction + "_select.png";

            Image tImage = Image.FromFile(Path.Combine(baseLocation, normal));
            Image tImageF = Image.FromFile(Path.Combine(baseLocation, imageF));
            Image tHilite = Image.FromFile(Path.Combine(baseLocation, hilite));
            Image tSelect = Image.FromFile(Path.Combine(baseLocation, select));

            return new NavigateSet(navCommand, tImage, tImageF, tHilite, tSelect);
        }

        /// <summary>
        /// Returns the cached item for a repeated name and type without rebuilding it, but still
        /// adds it to the current subcategory. A new item is cached and queued for Save only when
        /// it was built; a null result adds an error for location and returns null.
        /// </summary>
        public DLItem AddItem(string itemName, string type, string location, string thumbNail)
        {
            DLItem item = null;
            string key;
            item = FindDuplicate(itemName, type, out key);
            
            if (item == null)
            {

                try
                {
                    item = BuildItem(itemName, type, location, thumbNail);
                }
                catch (Exception)
                {
                    // A file that can't be read as its type is reported below like an unknown type.
                    item = null;
                }
                if (item != null)
                {
                    // The map and the list are filled together so Save sees each distinct name and
                    // type pair once.
                    _itemMap.Add(key, item);
                    _itemList.Add(item);
                }
            }

            if (item != null)
            {
                // _sub must have been set through AddSubCategory or the ElmSubCategory property
                // before this runs.
                _sub.AddItem(item);
            }
            else
            {
                this.Errors.Add(location, "Import format not supported");
            }

            return item;
        }

        /// <summary>
        /// The key is the plain concatenation of name and type, e.g. "Star" and "image" give
        /// "Starimage"; AddItem stores a new item under this same key.
        /// </summary>
        private DLItem FindDuplicate(string itemName, string type, out string key)
        {
            DLItem item = null;
            key = itemName + type;

            if (_itemMap.Contains(key))
            {
                item = (DLItem)_itemMap[key];
            }
            
            return item;
        }

        /// <summary>
        /// Chooses by the exact, case-sensitive type string. Bitmap types load the file, flag
        /// whether it is single colour and build the item from the element. Unknown types show a
        /// message box and return null.
        /// </summary>
        private DLItem BuildItem(string itemName, string type, string location, string thumbNail)
        {
            DLItem item = null;
            
            Image image = null;

            if (type == "image")
            {
                image = new Bitmap(location);
                ElmImage element = new ElmImage(image);
                element.SingleColor = DalnoLio.ColorTools.IsSingleColor((Bitmap)image);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "diecut")
            {
                image = new Bitmap(location);
                ElmDieCut element = new ElmDieCut(image);
                element.SingleColor = DalnoLio.ColorTools.IsSingleColor((Bitmap)image);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "border")
            {
                image = new Bitmap(location);
                ElmBorder element = new ElmBorder(image);
                element.SingleColor = DalnoLio.ColorTools.IsSingleColor((Bitmap)image);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "photo")
            {
                ElmPhoto element = new ElmPhoto();            
                element.SetFile(location);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "text")
            {
                // Text items take nothing from location's content, yet the thumbnail still comes
                // from thumbNail or location, so one of them must be a readable image.
                ElmText element = new ElmText("Add Text Here !!! ");
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "background")
            {
                image = new Bitmap(location);
                ElmBackImage element = new ElmBackImage(image);
                element.SingleColor = DalnoLio.ColorTools.IsSingleColor((Bitmap)image);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "frame")  
            {
                image = new Bitmap(location);
                ElmFrameImage element = new ElmFrameImage(image);
                element.SingleColor = DalnoLio.ColorTools.IsSingleColor((Bitmap)image);
                item = BuildDLItem(element, itemName, location, thumbNail);
            }
            else if (type == "video")
            {
                // Video, audio and nav build their own items and leave image null, so nothing is
                // disposed below for them.
                item = BuildVideoItem(itemName, location);
                
            }

            else if (type == "audio")
            {
                item = BuildAudioItem(itemName, location);
            }


            else if (type == "nav")
            {
                item = AddNavItem(itemName, location);
            }
            else
            {
                MessageBox.Show("Invalid Item Type", type);
            }

            // Disposed only after BuildDLItem has serialized the element that holds this bitmap.
            if (image != null)
            {
                image.Dispose();
            }

            return item;
        }

        /// <summary>
        /// Saves the video's frame to a shared temp.jpg in common data and uses it as the
        /// thumbnail; if the source gives no frame the result is null and AddItem reports an error.
        /// With _loadToDB the file bytes are read before the source is opened.
        /// </summary>
        private DLItem BuildVideoItem(string name, string location)
        {
            DLItem item = null;
            byte[] videoData = null;

            string thumbPath = ApplicationX.ApplicationCommonData + "temp.jpg";

            int size;

            if (_loadToDB)
            {
                videoData = CreateByteArray(location, out size);
            }

            DalnoLio.VideoSource vSource = new DalnoLio.VideoSource(location);

            Image image = vSource.Image;
            if (image != null)
            {
                image.Save(thumbPath, ImageFormat.Jpeg);
                // The frame reference is cleared on the source before the image is disposed, so
                // the element built from vSource does not keep the disposed image.
                vSource.Image = null;
                image.Dispose();

                Draw.DalnoLio element = new Draw.DalnoLio(vSource);

                if (_loadToDB)
                {
                    element.VideoData = videoData;
                }

                item = BuildDLItem(element, name, location, thumbPath);
            }

            return item;
        }

        /// <summary>
        /// Writes the built-in speaker resource to a shared temp file in common data and uses it as
        /// the thumbnail, so every audio item gets the same icon.
        /// </summary>
        private DLItem BuildAudioItem(string name, string location)
        {
            string thumbPath = ApplicationX.ApplicationCommonData + "temp.png";

            Image image = Elm.Properties.Resources.Speaker;
            
            image.Save(thumbPath, ImageFormat.Gif);

            ElmAudio element = new ElmAudio(location);
            if (_loadToDB)
            {
                int size;
                element.AudioData = CreateByteArray(location, out size);
            }

            DLItem item = BuildDLItem(element, name, location, thumbPath);
            image = null;
            return item;
        }

        /// <summary>
        /// Frames the image at fileName to the default thumb size and returns its JPEG bytes; both
        /// bitmaps are disposed once encoded. Throws if the file cannot be loaded as an image.
        /// </summary>
        private byte[] BuildThumb(string fileName, out int size)
        {
            Bitmap bitmap = new Bitmap(fileName);
           
            FramedThumbBuilder builder = new FramedThumbBuilder(ElementConfig.DefaultThumbSize);
            Image image = builder.MakeThumbnail(bitmap);
            byte[] data = this.CreateByteArray(image, out size);
            image.Dispose();
            bitmap.Dispose();
            return data;            
        }

        /// <summary>
        /// Reads the file into one array whose length is the stream length cast to int.
        /// </summary>
        private byte[] CreateByteArray(string inputFile, out int size)
        {
            FileStream fileStream = System.IO.File.Open(inputFile, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fileStream);
            size = (int)fileStream.Length;
            byte[] data = new byte[size];
            reader.Read(data, 0, size);
            fileStream.Close();
            return data;
        }

        /// <summary>
        /// Encodes the image as JPEG in memory and returns the bytes together with their count.
        /// </summary>
        private byte[] CreateByteArray(Image thumb, out int byteSize)
        {
            byte[] data;
            MemoryStream stream = new MemoryStream();

            using (stream)
            {
                thumb.Save(stream, ImageFormat.Jpeg);
                data = stream.ToArray();
                byteSize = data.Length;
                stream.Close();
                stream.Dispose();
            }
        

            return data;
        }

        /// <summary>
        /// Keys are name plus type strings and values the DLItem built for them; duplicates are
        /// detected only within one AddElements instance.
        /// </summary>
        private Hashtable _itemMap = new Hashtable();
        private DLItemList _itemList = new DLItemList();
        private DLCategory _cat;
        private ElmDataModel _model;
        private DLSubCategory _sub;

        private bool _loadToDB;

        private ElmSubCategory _elmSubCat;
    }
}
