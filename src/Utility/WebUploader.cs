using System.IO;
using System.Net;

namespace Utility
{
    /// <summary>
    /// Sends files to the web services.
    /// </summary>
    public class WebUploader
    {
        /// <summary>
        /// Sends the bytes of localFile to url with an HTTP PUT. A failed send throws.
        /// </summary>
        public void Upload(string localFile, string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "PUT";
            request.ContentType = "application/octet-stream";
            using (FileStream input = File.OpenRead(localFile))
            {
                request.ContentLength = input.Length;
                using (Stream output = request.GetRequestStream())
                {
                    input.CopyTo(output);
                }
            }
            using (request.GetResponse())
            {
            }
        }
    }
}
