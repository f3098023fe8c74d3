using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Elm.DataLayer;
using Elm.Utility;
using Payment;
using Utility;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// Downloads the content packages a shop page ships and installs them into the library.
    /// A package is a zip archive holding its files and "package.txt", whose key=value lines are
    /// read in order:
    ///   package=&lt;name&gt;                     the package's name (required; AddPackage)
    ///   category=&lt;name&gt;                    AddCategory
    ///   subcategory=&lt;name&gt;                 AddSubCategory (of the last category)
    ///   item=&lt;type&gt;|&lt;name&gt;|&lt;file&gt;[|&lt;thumb&gt;]  AddItem into the last sub category
    ///                                      (type as AddElements knows it; for "nav" the file
    ///                                      is the folder holding the arrow images)
    /// A package that is already installed is not installed again.
    /// </summary>
    public class PackageInstaller : IDownloader
    {
        private const string MANIFEST_FILE_NAME = "package.txt";

        public event EventHandler DownloadProgress;

        private volatile bool _cancel = false;
        private WebDownLoader _downLoader;
        private SynchronizationContext _context;

        /// <summary>
        /// Fetches and installs the files on a worker thread. Progress is reported on the caller's
        /// thread context when it has one; the last report has Done set, whatever the outcome.
        /// </summary>
        public void StartDownLoad(string[] files)
        {
            _cancel = false;
            _context = SynchronizationContext.Current;
            Thread worker = new Thread(delegate() { DownLoadAndInstall(files); });
            worker.IsBackground = true;
            worker.Start();
        }

        public void Cancel()
        {
            _cancel = true;
            WebDownLoader downLoader = _downLoader;
            if (downLoader != null)
            {
                downLoader.Cancel();
            }
        }

        public string[] GetInstalledPackages()
        {
            return ElmDataModel.GetInstance().InstalledPackages();
        }

        private void DownLoadAndInstall(string[] files)
        {
            List<string> packages = new List<string>();
            try
            {
                Uri content = new Uri(NetConf.Instance.ContentURL);
                foreach (string file in files)
                {
                    Uri url = new Uri(content, file);
                    string localFile = WebDownLoader.DownloadFolder + Path.GetFileName(url.LocalPath);
                    _downLoader = new WebDownLoader();
                    if (_cancel || !_downLoader.DownLoad(url.AbsoluteUri, localFile, ReportDownload))
                    {
                        break;
                    }
                    packages.Add(localFile);
                }

                // Nothing is installed once the download was cancelled.
                for (int i = 0; i < packages.Count && !_cancel; i++)
                {
                    Report(ProgressArgs.CurrentState.Installing, (i * 100) / packages.Count, 0, 0, false);
                    Install(packages[i]);
                }
                if (!_cancel)
                {
                    Report(ProgressArgs.CurrentState.Installing, 100, 0, 0, false);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Package download failed: " + ex.Message, "PackageInstaller");
            }
            finally
            {
                foreach (string package in packages)
                {
                    File.Delete(package);
                }
                Report(ProgressArgs.CurrentState.Installing, 100, 0, 0, true);
            }
        }

        private void Install(string packageFile)
        {
            string unpacked = packageFile + ".files";
            if (Directory.Exists(unpacked))
            {
                Directory.Delete(unpacked, true);
            }
            new Zipper().ExtractZipFile(packageFile, unpacked);

            List<string[]> lines = new List<string[]>();
            string packageName = null;
            foreach (string line in File.ReadAllLines(Path.Combine(unpacked, MANIFEST_FILE_NAME)))
            {
                int split = line.IndexOf('=');
                if (split < 0)
                {
                    continue;
                }
                string[] pair = new string[] { line.Substring(0, split).Trim(), line.Substring(split + 1).Trim() };
                if (pair[0] == "package")
                {
                    packageName = pair[1];
                }
                else
                {
                    lines.Add(pair);
                }
            }

            if (packageName == null || Array.IndexOf(GetInstalledPackages(), packageName) >= 0)
            {
                Trace.WriteLine("Package not installed (no name or installed already): " + packageName, "PackageInstaller");
                Directory.Delete(unpacked, true);
                return;
            }

            // The package's files stay in the library's packages folder: items such as audio keep
            // pointing at them.
            string folder = Path.Combine(Path.Combine(ApplicationX.ApplicationCommonData, "packages"),
                Path.GetFileNameWithoutExtension(packageFile));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(folder));
            Directory.Move(unpacked, folder);

            AddElements elements = new AddElements();
            foreach (string[] pair in lines)
            {
                switch (pair[0])
                {
                    case "category":
                        elements.AddCategory(pair[1]);
                        break;
                    case "subcategory":
                        elements.AddSubCategory(pair[1]);
                        break;
                    case "item":
                        string[] item = pair[1].Split('|');
                        string thumb = item.Length > 3 ? Path.Combine(folder, item[3]) : "";
                        elements.AddItem(item[1], item[0], Path.Combine(folder, item[2]), thumb);
                        break;
                }
            }
            // Recorded, with its items, only when all of them were built: a package with errors
            // is not listed and can be installed once mended.
            if (elements.Errors.Count > 0)
            {
                Trace.WriteLine("Package not installed: " + string.Join("; ", elements.Errors.GetErrors), "PackageInstaller");
                return;
            }
            elements.AddPackage(packageName);
            elements.Save();
        }

        private void ReportDownload(int totalBytes, int transferedBytes)
        {
            int percent = totalBytes > 0 ? (int)((transferedBytes * 100L) / totalBytes) : 0;
            Report(ProgressArgs.CurrentState.Downloading, percent, totalBytes, transferedBytes, false);
        }

        private void Report(ProgressArgs.CurrentState state, int percent, int totalBytes, int transferedBytes, bool done)
        {
            ProgressArgs args = new ProgressArgs();
            args.State = state;
            args.Percent = percent;
            args.TotalBytes = totalBytes;
            args.TransferedBytes = transferedBytes;
            args.Done = done;

            // Sent, not posted: the worker goes on only once the listener has seen the report, so
            // a Cancel made in answer to it holds back what comes next.
            if (_context != null)
            {
                _context.Send(delegate { RaiseProgress(args); }, null);
            }
            else
            {
                RaiseProgress(args);
            }
        }

        private void RaiseProgress(ProgressArgs args)
        {
            EventHandler handler = DownloadProgress;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
