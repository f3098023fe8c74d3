using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Utility
{
    /// <summary>
    /// Fetches files from the web services into the download folder. A file is written under a
    /// ".part" name and gets its own name only once it is complete, so an interrupted or cancelled
    /// download never leaves a file that looks whole.
    /// </summary>
    public class WebDownLoader
    {
        public delegate void ProgressHandler(int totalBytes, int transferedBytes);

        private static readonly List<WebDownLoader> _jobs = new List<WebDownLoader>();

        private volatile bool _cancel = false;

        /// <summary>The folder downloads are written to (ends with a separator).</summary>
        public static string DownloadFolder
        {
            get
            {
                string folder = Path.Combine(ApplicationX.ApplicationCommonData, "download") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Copies url to localFile, reporting the bytes as they come. Returns false when the job
        /// was cancelled (nothing is left behind then); a failed transfer throws.
        /// </summary>
        public bool DownLoad(string url, string localFile, ProgressHandler progress)
        {
            string partial = localFile + ".part";
            lock (_jobs)
            {
                _jobs.Add(this);
            }
            try
            {
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(partial))
                {
                    int total = (int)response.ContentLength;
                    int transfered = 0;
                    byte[] buffer = new byte[16384];
                    int read;
                    while (!_cancel && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        transfered += read;
                        progress(total, transfered);
                    }
                }

                if (_cancel)
                {
                    return false;
                }
                if (File.Exists(localFile))
                {
                    File.Delete(localFile);
                }
                File.Move(partial, localFile);
                return true;
            }
            finally
            {
                lock (_jobs)
                {
                    _jobs.Remove(this);
                }
                if (File.Exists(partial))
                {
                    File.Delete(partial);
                }
            }
        }

        /// <summary>Stops this job at its next block.</summary>
        public void Cancel()
        {
            _cancel = true;
        }

        /// <summary>
        /// Stops every running download and removes what interrupted downloads left in the
        /// download folder.
        /// </summary>
        public void CancelDownloadJobs()
        {
            lock (_jobs)
            {
                foreach (WebDownLoader job in _jobs)
                {
                    job.Cancel();
                }
            }
            foreach (string partial in Directory.GetFiles(DownloadFolder, "*.part"))
            {
                try
                {
                    File.Delete(partial);
                }
                catch (IOException)
                {
                    // Still held by a job that is stopping; it removes the file itself.
                }
            }
        }
    }
}
