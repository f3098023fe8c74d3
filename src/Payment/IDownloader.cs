/*
 * Starts a file download, reports progress by event, can cancel, and lists installed packages.
 */
using System;

namespace Payment
{
    public interface IDownloader
    {
        void StartDownLoad(string[] files);
        event EventHandler DownloadProgress;
        void Cancel();
        string[] GetInstalledPackages();
    }
}
