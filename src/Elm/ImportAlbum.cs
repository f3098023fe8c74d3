using System;
using System.Windows.Forms;
using System.Text;
using Elm;
using Elm.DataLayer;
using Elm.Draw;
using Elm.Content;
using Elm.Utility;
using System.ComponentModel;
using Elm.Tools;


namespace Elm
{
	public class ImportAlbum
	{

        string _albumFileName = "Album.dat";
        int _fileRefCount;
        BackgroundWorker _backgroundWorker;
        StatusFrm _statusFrm;
        ItemMap _itemMap;
        DLAlbum _album;

        public ImportAlbum()
		{
		}

        /// <summary>
        /// The album the last import added to the album store, or null.
        /// </summary>
        public DLAlbum Album
        {
            get { return _album; }
        }

        /// <summary>
        /// Import a new album. This does NOT update the album. The imported album
        /// is added to the album store under a time stamped name.
        /// </summary>
        /// <param name="fileName"></param>
        public bool Import(string fileName)
        {
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.WorkerReportsProgress = true;

            _backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);

            _statusFrm = new StatusFrm();

            _backgroundWorker.RunWorkerAsync(fileName);

            //Give status during retrieval
            return _statusFrm.PerformWork(_backgroundWorker, "Importing album");
        }

        /// <summary>
        /// Thread task to extract package and create album
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            string fileName = (string)e.Argument;

            // Extract to current directory
            string rootDir = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";
            string outDir = FileX.CreateTimeBasedDir(rootDir);

            Zipper zip = new Zipper();
            zip.ExtractZipFile(fileName, outDir);

            bw.ReportProgress(25);

            // Load temp album
            string path = outDir + _albumFileName;
            DLAlbum importedAlbum = (DLAlbum)Serialize.FromFile(path);
            // Get the item map
            string mapName = System.IO.Path.ChangeExtension(path, ".map");
            _itemMap = (ItemMap)Serialize.FromFile(mapName);

            bw.ReportProgress(50);

            if (importedAlbum != null)
            {
                // Change the status of all new album pages
                MarkAsNew(importedAlbum);
                // Resolve file references
                ConvertFileRefs(importedAlbum, outDir);
                bw.ReportProgress(75);

                //Rename the album
                DateTime now = DateTime.Now;
                string albumName = "Import_Album_" + now.ToShortDateString() + "_" + now.ToShortTimeString();
                importedAlbum.Name = albumName;

                // Add to album store, unless the import is cancelled by now
                if (bw.CancellationPending == true)
                {
                    e.Cancel = true;
                }
                else
                {
                    ElmDataModel data = ElmDataModel.GetInstance();
                    data.AddAlbum(importedAlbum);
                    _album = importedAlbum;
                }
            }

            // Clean up all temparary files.
            FileX.StrongDelete(path);
            FileX.StrongDelete(mapName);
            bw.ReportProgress(100);
        }

        /// <summary>
        /// Mark all pages of album AND the album itself as new
        /// </summary>
        /// <param name="album"></param>
        void MarkAsNew(DLAlbum album)
        {
            album.Status = DLStatus.Added;
            foreach (DLAlbumPage page in album.Pages)
            {
                page.Status = DLStatus.Added;
            }
            // The cover pages are not stored with the new album; they still name the rows of the
            // exported album, so they are dropped.
            album.CoverPages.Clear();
        }

        void ConvertFileRefs(DLAlbum dlAlbum, string outDir)
        {

            foreach (DLAlbumPage dlPage in dlAlbum.Pages)
            {
                int dataSize;
                SBPix pix = SBPixConverter.Convert(dlPage.PageData);
                if (ProcessAllReferenceItems(pix, outDir) > 0)
                {
                    // Change back to blob
                    dlPage.PageData = SBPixConverter.Convert(pix, out dataSize);
                    dlPage.PageDataSize = dataSize;
                }
            }
        }

        /// <summary>
        /// Process all file references in pix
        /// </summary>
        /// <param name="pix"></param>
        /// <returns>The number of file references in the pix</returns>
        private int ProcessAllReferenceItems(SBPix pix, string outDir)
        {
            int n = 0;
            foreach (Element element in pix.Elements)
            {
                IFileRef fileRef = element as IFileRef;
                if (fileRef != null)
                {
                    // File name ref is stored inside element as
                    // a full path. As we refer the item,
                    // we need to re-direct the file to live and converted filename
                    string filePath = fileRef.FileName;
                    string newName = (string)_itemMap.Find(filePath);
                    if (newName != null)
                    {
                        fileRef.FileName = outDir + newName;
                    }
                    n++;
                }
            }
            return n;
        }



    }
}
