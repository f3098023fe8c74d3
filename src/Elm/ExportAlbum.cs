/*
 * Exports an album on a background thread as a zip archive. Each page's picture data is
 * deserialized, and each distinct file those pictures reference is copied once into a temp folder
 * under a numbered name. The album and a map from original paths to those names are serialized
 * beside the copies. The temp folder is then zipped into the time-based output folder and deleted.
 * Export must set the output names and the worker field before starting the worker, because the
 * worker thread reads both.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Elm.Utility;
using Elm.Draw;
using Elm.DataLayer;

namespace Elm
{
    public class ExportAlbum
    {
        private string _outFileName;
        private string _zipFileName;
        private string _outDir;
        private string _tempDir;
        /// <summary>
        /// Suffix counter for copied files that only grows, so two sources with the same file name
        /// still get different archive names.
        /// </summary>
        private int _fileRefCount;
        private BackgroundWorker _backgroundWorker;
        private StatusFrm _statusFrm;
        /// <summary>
        /// Maps each original referenced path to its name inside the archive, and decides whether a
        /// path has already been copied.
        /// </summary>
        private ItemMap _itemMap = new ItemMap();

        public ExportAlbum()
        {
        }

        public bool Export(string fileName, DLAlbum dlAlbum)
        {
            CreateOutputNames();
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.WorkerReportsProgress = true;

            _backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);

            _statusFrm = new StatusFrm();
            // The album goes to DoWork as its argument, and DoWork runs on a thread-pool thread.
            // Export returns whatever StatusFrm.PerformWork returns for this worker.
            _backgroundWorker.RunWorkerAsync(dlAlbum);
            return _statusFrm.PerformWork(_backgroundWorker, "Exporting album");
        }

        private void CreateOutputNames()
        {
            _outDir = FileX.CreateTimeBasedDir(ApplicationX.ApplicationCommonData + @"EMM-Export\");
            _tempDir = _outDir + "temp\\";
            Directory.CreateDirectory(_tempDir);
            // The zip sits in the output folder beside temp, not inside it, so zipping temp cannot
            // include the archive. Album.dat goes into temp so that it lands in the archive.
            _zipFileName = _outDir + CreateFileName();
            _outFileName = _tempDir + "Album.dat";
        }

        string CreateFileName()
        {
            DateTime dt = DateTime.Now;
            // Short date and time strings follow the current culture and can contain characters
            // such as '/' or ':', so the name passes through ReplaceSpecialChars.
            string s = "Album-" + dt.ToShortDateString() + "-" + dt.ToShortTimeString() + ".zip";
            return FileX.ReplaceSpecialChars(s);
        }
        // BackgroundWorker - separate thread
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DLAlbum dlAlbum = (DLAlbum)e.Argument;

            // Page loading fills _itemMap and copies the referenced files, so it must finish
            // before the map is serialized below.
            LoadAllPageData(dlAlbum);
            worker.ReportProgress(25);
            Serialize.ToFile(_outFileName, dlAlbum);
            worker.ReportProgress(50);

            // Create references item map
            string mapPath = Path.ChangeExtension(_outFileName, ".map");
            // ChangeExtension turns temp\Album.dat into temp\Album.map, so the map travels in the
            // archive next to the album.
            Serialize.ToFile(mapPath, _itemMap);
            // A cancelled export stops before the archive is made and leaves no folder behind.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                DeletePath(_outDir);
                return;
            }
            Zipper zipper = new Zipper();
            zipper.CreateZipFile(_zipFileName, _tempDir);
            // Only the temp folder is removed, which leaves the zip in the output folder.
            DeletePath(_tempDir);
            
            worker.ReportProgress(100);
        }

        private void DeletePath(string path)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            // Recursive, so the folder and everything in it are deleted.
            info.Delete(true);
        }

        private void LoadAllPageData(DLAlbum dlAlbum)
        {
            foreach (DLAlbumPage page in dlAlbum.Pages)
            {
                // Checked before each page. A break leaves later pages unread, and DoWork then
                // sees the same pending cancel and deletes the output.
                if (_backgroundWorker.CancellationPending)
                    break;
                // PageData holds a binary-serialized SBPix, and only its referenced files are used
                // here.
                SBPix pix = SBPixConverter.Convert(page.PageData);
                // Reading the thumbnail loads it too, so the export carries it.
                byte[] thumb = page.ThumbData;
                ProcessAllReferenceItems(pix);
            }
        }

        void ProcessAllReferenceItems(SBPix pix)
        {
            foreach (Element elm in pix.Elements)
            {
                IFileRef fileRef = elm as IFileRef;
                if (fileRef == null) continue;
                string completeFileName = fileRef.FileName;
                
                // Each source path is copied once, however many elements or pages refer to it.
                if (!_itemMap.Contains(completeFileName))
                {
                    AddReferenceToOutput(completeFileName);
                }
            }
        }

        void AddReferenceToOutput(string completeFileName)
        {
            string fileName = Path.GetFileNameWithoutExtension(completeFileName);
            string extension = Path.GetExtension(completeFileName);
            // Example: C:\Pics\beach.jpg with the counter at 3 becomes beach_3.jpg.
            string newFileName = fileName + "_" + _fileRefCount.ToString() + extension;
            _fileRefCount++;
            _itemMap.Add(completeFileName, newFileName);
            try
            {
                string newCompleteFileName = _tempDir + newFileName;
                File.Copy(completeFileName, newCompleteFileName);
                FileX.ClearReadOnly(newCompleteFileName);
            }
            catch
            {
                // The export fails, leaving no folder behind, rather than leave out a file that
                // the map lists.
                DeletePath(_outDir);
                throw;
            }
        }
    }
}
