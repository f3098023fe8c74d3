using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace Utility
{
    /// <summary>
    /// The addresses of the company's web services. Every address is built from the program's
    /// WebServicesURL setting, read each time an address is asked for.
    /// </summary>
    public class NetConf
    {
        private static readonly NetConf _instance = new NetConf();

        private NetConf()
        {
        }

        public static NetConf Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Called once the main window shows: logs, without holding up the start, whether the web
        /// services answer.
        /// </summary>
        public static void Start()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                Trace.WriteLine("Web services at " + Instance.BaseURL + " active=" + IsConnectionActive(), "NetConf");
            });
        }

        /// <summary>
        /// True when the web services answer at all (any HTTP status counts as an answer).
        /// </summary>
        public static bool IsConnectionActive()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Instance.BaseURL);
                request.Method = "HEAD";
                request.Timeout = 3000;
                using (request.GetResponse())
                {
                }
                return true;
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                    return true;
                }
                return false;
            }
        }

        private string BaseURL
        {
            get
            {
                string url = global::BraneDor.Properties.Settings.Default.WebServicesURL;
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        /// <summary>Where order archives are sent (ends with a slash).</summary>
        public string UpLoadURL
        {
            get { return BaseURL + "upload/"; }
        }

        public string CatalogURL
        {
            get { return BaseURL + "catalog/catalog.htm"; }
        }

        public string ScrapsCatalogURL
        {
            get { return BaseURL + "catalog/scraps.htm"; }
        }

        public string AudioCatalogURL
        {
            get { return BaseURL + "catalog/audio.htm"; }
        }

        /// <summary>Where the content packages a catalog page ships are fetched from.</summary>
        public string ContentURL
        {
            get { return BaseURL + "content/"; }
        }

        /// <summary>The update answer read at start-up.</summary>
        public string UpdateURL
        {
            get { return BaseURL + "update/update.txt"; }
        }
    }
}
