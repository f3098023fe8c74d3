/*
 * Turns images into PNG bytes and objects into BinaryFormatter bytes, in memory or in a file, and
 * reads the objects back. ToByteArray pairs with FromByteArray and ToFile with FromFile. The
 * readers return object, so the caller casts to the type it stored.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Elm
{
    /// <summary>
    /// Binary formatter helpers for the stored blobs (album info, export files) and for turning
    /// an image into bytes that Image.FromStream reads back.
    /// </summary>
    public static class Serialize
    {
        /// <summary>
        /// The image as PNG bytes; size receives the byte count.
        /// </summary>
        public static byte[] Convert(Image image, out int size)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG is lossless, so the bytes read back to the same pixels.
                image.Save(stream, ImageFormat.Png);
                // ToArray copies only the bytes written, so size is the blob's length and not the
                // capacity of the stream's buffer.
                byte[] data = stream.ToArray();
                size = data.Length;
                return data;
            }
        }

        public static byte[] ToByteArray(object obj, out int size)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                byte[] data = stream.ToArray();
                size = data.Length;
                return data;
            }
        }

        public static object FromByteArray(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                return formatter.Deserialize(stream);
            }
        }

        public static void ToFile(string fileName, object obj)
        {
            // FileMode.Create truncates an existing file of that name, so a shorter blob leaves no
            // old bytes behind.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
            }
        }

        public static object FromFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                return formatter.Deserialize(stream);
            }
        }
    }
}
