using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Elm.Draw
{
    /// <summary>
    /// Turns an element into the bytes a catalogue item stores, and those bytes back into the
    /// element (the same binary formatter form Element.Clone uses).
    /// </summary>
    public static class ElementConvert
    {
        /// <summary>
        /// size receives the number of bytes written.
        /// </summary>
        public static byte[] Convert(Element elm, out int size)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, elm);
                size = (int)stream.Position;
                return stream.ToArray();
            }
        }

        public static Element Convert(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                return (Element)formatter.Deserialize(stream);
            }
        }
    }
}
