/*
 * Holds one library item's name, status, image id, thumbnail and element data. ElementData loads
 * lazily: when its backing field is null, the getter asks the ElmDataModel singleton to
 * LoadElementData for this item and then returns whatever the field holds.
 */
using System;

namespace Elm.DataLayer
{
    public class DLItem :DLType
    {
        private int _imageId;
        private byte[] _elementData;
        private int _elementDataSize;
        private byte[] _thumbNail;
        private int _thumbNailSize;
        private string _itemType;

        public DLItem() { }
        public DLItem(string name, DLStatus status)
        {
            Name = name;
            Status = status;
        }

        public byte[] ElementData
        {
            get {
                // Null means not loaded yet, so each read that still finds null triggers another
                // load.
                if (_elementData == null)
                {
                    ElmDataModel model = ElmDataModel.GetInstance();
                    model.LoadElementData(this);
                }
                return _elementData; }
            set { _elementData = value; }
        }

        public int ElementDataSize
        {
            get { return _elementDataSize; }
            set { _elementDataSize = value; }
        }

        public byte[] ThumbNail
        {
            get { return _thumbNail; }
            set { _thumbNail = value; }
        }

        public int ThumbNailSize
        {
            get { return _thumbNailSize; }
            set { _thumbNailSize = value; }
        }

        public String ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public int ImageId
        {
            get { return _imageId; }
            set { _imageId = value; }
        }
    }
}
