/*
 * Converts between SBPix and bytes with BinaryFormatter. ExportAlbum uses the byte-to-SBPix
 * direction to read each page's PageData.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Elm
{
    public class SBPixConverter
    {
        // Convert byte to SBPix type
        public static SBPix Convert(byte[] data)
        {
            SBPix pixData = null;
            using (MemoryStream stream = new MemoryStream(data))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The cast throws InvalidCastException if the bytes hold another type.
                pixData = (SBPix)bf.Deserialize(stream);
                stream.Close();
            }
            return pixData;
        }

        // Convert SBPix type to byte
        public static byte[] Convert(SBPix pixData, out int usedSize)
        {
            MemoryStream stream = new MemoryStream();
            usedSize = 0;

            using (stream)
            {
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(stream, pixData);

                    // The position after Serialize equals the number of bytes written.
                    usedSize = (int)stream.Position;
                    stream.Close();
                }
                catch (SerializationException e)
                {
                    Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                    throw;
                }
                catch (Exception allE)
                {
                    // Other exceptions are only logged: the method then returns whatever bytes
                    // were written, and usedSize stays 0.
                    Console.WriteLine(allE.ToString());
                }
            }

            return stream.ToArray();
        }
    }

}
