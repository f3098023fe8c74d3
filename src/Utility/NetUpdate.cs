using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace Utility
{
    public delegate void NetUpdateComplete(NetUpdate info);

    /// <summary>
    /// Asks the web services for the current database patch. The answer is plain text, one
    /// key=value per line: "version=" (the patch version, required), "password=" (optional) and
    /// any number of "delete=" lines naming catalog items to remove.
    /// </summary>
    public class NetUpdate
    {
        private static readonly NetUpdate _instance = new NetUpdate();

        private UpdateInfoStatus _status = UpdateInfoStatus.Pending;
        private string _version;
        private string _password;
        private string[] _deleteList;

        private NetUpdate()
        {
        }

        public static NetUpdate Instance
        {
            get { return _instance; }
        }

        public UpdateInfoStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Reads the update answer in the background. The callback runs once the request ends,
        /// on the caller's thread context when it has one (the UI thread at start-up), and finds
        /// Status Complete or Failed.
        /// </summary>
        public void ReqestUpdate(string appInfo, NetUpdateComplete callback)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            _status = UpdateInfoStatus.Pending;
            string url = NetConf.Instance.UpdateURL + "?app=" + Uri.EscapeDataString(appInfo ?? "");

            ThreadPool.QueueUserWorkItem(delegate
            {
                ReadAnswer(url);
                if (context != null)
                {
                    context.Post(delegate { callback(this); }, null);
                }
                else
                {
                    callback(this);
                }
            });
        }

        private void ReadAnswer(string url)
        {
            try
            {
                string answer;
                using (WebClient client = new WebClient())
                {
                    answer = client.DownloadString(url);
                }

                string version = null;
                string password = null;
                List<string> deleteList = new List<string>();
                foreach (string line in answer.Split('\n'))
                {
                    int split = line.IndexOf('=');
                    if (split < 0)
                    {
                        continue;
                    }
                    string key = line.Substring(0, split).Trim();
                    string value = line.Substring(split + 1).Trim();
                    if (key == "version")
                    {
                        version = value;
                    }
                    else if (key == "password")
                    {
                        password = value;
                    }
                    else if (key == "delete")
                    {
                        deleteList.Add(value);
                    }
                }

                _version = version;
                _password = password;
                _deleteList = deleteList.ToArray();
                _status = version == null ? UpdateInfoStatus.Failed : UpdateInfoStatus.Complete;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Update check failed: " + ex.Message, "NetUpdate");
                _status = UpdateInfoStatus.Failed;
            }
        }

        public string GetUpdateVersion()
        {
            return _version;
        }

        public string[] GetDeleteList()
        {
            return _deleteList;
        }

        public string GetPassword()
        {
            return _password;
        }
    }
}
