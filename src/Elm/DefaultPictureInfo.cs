/*
 * Holds the navigation and background settings for one picture and saves or loads them as a single
 * binary-serialized object graph. ToFile writes the whole graph with BinaryFormatter. FromFile
 * reads it back through a binder that accepts only a fixed list of types. It then points
 * FullPathName at the file it read, so a later parameterless ToFile writes back to the same place.
 * Navigate and Background may stay null, and are serialized as null, if never set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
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
            // Uses whatever FullPathName holds, which is the file path after FromFile or the value
            // given to the path constructor.
            ToFile(FullPathName);
        }


		public void ToFile(string fileName)
		{
			// FileMode.Create replaces any existing file at that path.
			using(FileStream fs = new FileStream(fileName, FileMode.Create))
			{
                BinaryFormatter bf = new BinaryFormatter();
				// Serializes this object together with the Navigate and Background graphs it
				// references, so every type reached must be serializable.
				bf.Serialize(fs, this);
			}
		}


        public static DefaultPictureInfo FromFile(string fileName)
        {
            // A missing file yields null rather than an exception, so callers must check the
            // result.
            if (!File.Exists(fileName))
                return null;
            
            DefaultPictureInfo pictureInfo = null;

            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder must be set before Deserialize so that each type named in the stream
                // is checked before it is created.
                bf.Binder = new PictureInfoBinder();
                pictureInfo = (DefaultPictureInfo)bf.Deserialize(fs);


                // Overrides the serialized path, so the object reports the location it was
                // actually read from even if the file was moved.
                pictureInfo.FullPathName = fileName;

          
            }

            return pictureInfo;

        }

        /// <summary>
        /// Admits only the types that ToFile writes, so a file holding any other type is refused
        /// before that type is made.
        /// </summary>
        private sealed class PictureInfoBinder : SerializationBinder
        {
            private static readonly Type[] _types = { typeof(DefaultPictureInfo), typeof(ElmBackImage),
                typeof(ElmNavigate), typeof(NavigateSet), typeof(NavigateSet[]), typeof(List<NavigateSet>),
                typeof(NavCommand), typeof(Bitmap), typeof(Point), typeof(Size), typeof(PointF), typeof(SizeF) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unresolvable name gives a null type, which is not in the list, so it is
                // refused as well.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (Array.IndexOf(_types, type) < 0)
                    throw new SerializationException("A picture info file may not hold " + typeName);
                return type;
            }
        }
	}
}
