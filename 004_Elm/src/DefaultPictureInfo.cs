using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Elm.Draw;

namespace Elm
{
    /// <summary>
    /// This class contains info for a whole picture
    /// </summary>
	[Serializable()]
	public class DefaultPictureInfo
	{
	
		ElmNavigate _navigate;


		ElmBackImage _background;

        string _fullPathName;

		public DefaultPictureInfo()
		{
		
		}

        public DefaultPictureInfo(string fullPathName)
        {
            _fullPathName = fullPathName;
        }


		public ElmNavigate Navigate
		{
			get{return this._navigate;}
			set{this._navigate=value;}
		}

		public ElmBackImage Background
		{
			get{return this._background;}
			set{this._background=value;}
		}

        public string FullPathName
        {
            get { return _fullPathName; }
            set { _fullPathName = value; }
        }


        public void ToFile()
        {
            ToFile(FullPathName);
        }


		public void ToFile(string fileName)
		{
			using(FileStream fs = new FileStream(fileName, FileMode.Create))
			{
                BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, this);
			}
		}


        public static DefaultPictureInfo FromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            
            DefaultPictureInfo pictureInfo = null;

            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                pictureInfo = (DefaultPictureInfo)bf.Deserialize(fs);


                pictureInfo.FullPathName = fileName;

          
            }

            return pictureInfo;

        }
	}
}
