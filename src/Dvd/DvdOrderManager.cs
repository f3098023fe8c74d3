/*
 * Builds a DVD order package from an album. SetAlbum supplies the covers and AddPageRange supplies
 * the pages, and VerifyAlbum validates the album and writes a cover thumbnail. A background worker
 * then renders each page, the cover and disk art and a transaction file into a working folder, and
 * zips that folder into an archive under OutPath. DvdBuildResult gathers errors, warnings, the
 * archive name and any caught exception. When the build fails or is cancelled, the working files
 * and any archive are removed. _buildResult must be created by Build or LaunchProcess before
 * VerifyAlbum or the worker run, since both write into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elm;
using Elm.Utility;
using Payment;
using PaymentControl;

namespace Dvd
{
	/// <summary>
	/// Holds the outcome of one build: the errors and warnings in its log, the archive path, a
	/// message and the exception caught on the worker.
	/// </summary>
	public class DvdBuildResult
	{
		private bool _ok = true;
		private string _message = "";
		private Exception _exception;
		private ErrorLog _errors = new ErrorLog();

		private string archiveFileName = string.Empty;
		public string ArchiveFileName
		{
			get { return archiveFileName; }
            set { archiveFileName = value; }
		}

		public string Message
		{
			get { return _message; }
            set { _message = value; }
		}

		public Exception Exception
		{
			get { return _exception; }
            set { _exception = value; }
		}

		public bool OK
		{
			// True only when the log holds neither an error nor a warning, so a warning alone
			// blocks archiving and the cover thumbnail.
			get { return !_errors.HasError() && !_errors.HasWarning(); }
		}

		public IErrorLog Errors
		{
			get { return _errors; }
		}
	}

    public class DvdOrderManager
	{
		/// <summary>
		/// Pages in the order they were added; CreatePages renumbers them from zero in this order.
		/// </summary>
		List<Page> _pages = new List<Page>();
		private BackgroundWorker _worker;

        private string _outPath;
        private string _albumName;

        private Page _coverPage;
		private Page _coverDisk;

		/// <summary>
		/// Shared by VerifyAlbum, the worker run and cleanup; Build and LaunchProcess replace it
		/// with a fresh result.
		/// </summary>
		private DvdBuildResult _buildResult;

		private SBPixAlbum _album;
        /// <summary>
        /// Supplies the text for the shipper file and the id and invoice number used in the archive
        /// name; set by CreateDvdFilesWithHanlders.
        /// </summary>
        private UpTransactionInfo _info;

		public string WorkingPath
		{
			get
			{
				// Each read creates the folder, so it exists again after RemoveWorkingFiles
				// deletes it; OutPath must be set first.
				string path = Path.Combine( OutPath, "working" );
				Directory.CreateDirectory( path );
                
				return path;
			}
		}

		public string TempPath
		{
			get
			{
				string path = Path.Combine( OutPath, "temp" );
				Directory.CreateDirectory( path );

				return path;
			}
		}

		public string OutPath
		{
            get { return _outPath; }
			set { _outPath = value; }
		}

		public string AlbumName
		{
            get { return _albumName; }
			set { _albumName = value; }
		}

		public Page CoverPage
		{
            get { return _coverPage; }
			set { _coverPage = value; }
		}

		public Page CoverDisk
		{
            get { return _coverDisk; }
			set { _coverDisk = value; }
		}

		public void SetAlbum( SBPixAlbum album )
		{
			// The album must not be null; pages still arrive separately through AddPageRange.
			_album = album;
			AlbumName = _album.Name;
			CoverPage = _album.CaseCoverPage;
			CoverDisk = _album.DVDCoverPage;
		}

		public DvdBuildResult VerifyAlbum()
		{
			// The thumbnail is written to the temp folder only if validation logged no error or
			// warning.
			_album.Validate( _buildResult.Errors );
			if( _buildResult.OK )
			{
				CreateAlbumCoverThumb();
			}
			return _buildResult;
		}

        public void CreateDvdFilesWithHanlders(ProgressChangedEventHandler progressChangeHandler, RunWorkerCompletedEventHandler completedHandler, UpTransactionInfo info)
		{
            _info = info;
            // The caller's handlers get progress and completion, and the completion result is the
            // shared build result; with cancellation off, the cancel branch in InnerDoWork is not
            // taken for this worker.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = false;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(progressChangeHandler.Invoke);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completedHandler.Invoke);
            worker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
            worker.RunWorkerAsync(this);
		}

		public string GetDisplayImageFullPathName()
		{
			string displayImageName = "display.jpg";
			return Path.Combine( TempPath, displayImageName );
		}

        public void AddPageRange(IEnumerable<Page> pages)
		{
			_pages.AddRange( pages );
		}

        public IOrderResults Build()
        {
            // Starts a fresh result and hands this manager to the order transaction shown in the
            // payment dialog; the returned results come from that transaction.
            _buildResult = new DvdBuildResult();
            DvdOrderTransaction payment = new DvdOrderTransaction(this);

            PayControlDialog.ShowOrderDvd(payment, ElementConfig.AppClientRectangle, ElementConfig.AppMainForm);

            return payment.Results;
        }

		private void CreateAlbumCoverThumb()
		{
			using( Image thumbnail = PageBuilder.MakeCoverThumbnail( CoverPage ) )
			{
				thumbnail.Save( GetDisplayImageFullPathName(), System.Drawing.Imaging.ImageFormat.Jpeg );
			}
		}

		private void CreateCover( PageBuilder pageBuilder )
		{
			// Both covers come from SetAlbum; a missing one throws before anything is saved.
			if( ( CoverPage == null ) || ( CoverDisk == null ) )
			{
				throw new InvalidOperationException( "Need to initialize" );
			}

			pageBuilder.SaveCoverPageImage( CoverPage, DvdBatchConstants.CoverArtFileName );
			pageBuilder.SaveDiskPageImage( CoverDisk, DvdBatchConstants.DiskArtFileName );
		}

		#region Progress Constants ...
		/// <summary>
		/// Page progress spans 12 to 92 of 100, leaving room before for setup and after for
		/// archiving.
		/// </summary>
		int START_PAGE_PROGRESS = 12;
		int END_PAGE_PROGRESS = 92;
		#endregion

		private void CreatePages( DvdBuildResult buildResult )
		{
			// Each failure below logs its message and then throws, which ends the worker run
			// before the archive step.
			if( ( _pages == null ) || ( _outPath == null ) )
			{
				throw new InvalidOperationException( "Need to initialize" );
			}

			// create the page builder 			
			PageBuilder pageBuilder = null;
			try
			{
				pageBuilder = new PageBuilder( WorkingPath );
			}
			catch( InvalidOperationException e )
			{
				string message = "Failed to create page builder";
				buildResult.Errors.AddErrorMessage( message );
				throw new InvalidOperationException( message, e );
			}

			// loop through all the pages building pages
			int pageIndex = 0;
			foreach( Page page in _pages )
			{
				// Progress is reported before each page, so it reflects pages already finished.
				UpdatePageProgress( pageIndex, _pages.Count );

                System.Threading.Thread.Sleep(1000);

				try
				{
					// Make the page number in order of page list
					page.PageNumber = pageIndex++;
					// Numbering follows list order and overwrites any page number the page already
					// had.
					pageBuilder.AddPage( page );
					page.FlushPage();
				}
				catch( Exception e )
				{
					buildResult.Errors.AddErrorMessage( e.Message );
					throw (new InvalidOperationException("Failed build", e));
				}
			}

			// Save cover art and such
			CreateCover( pageBuilder );

            // create transaction info file
            try
            {
                // The transaction file goes into the working folder, so the zip includes it.
                WriteTransactionFile(_info);
            }
            catch (Exception e)
            {
                buildResult.Errors.AddErrorMessage(e.Message);
                throw (new InvalidOperationException("Failed build", e));
            }

			// Save any page errors that may have occured.
			buildResult.Errors.AddErrors( pageBuilder.GetErrorLog() );
		}

        /// <summary>
        /// Overwrites any existing file, since append is false, and returns its path.
        /// </summary>
        string WriteTransactionFile(UpTransactionInfo info)
        {
            string message = info.Message;

            string fullname = GetTransactionFileFullPathName();

            using (StreamWriter writer = new StreamWriter(fullname, false))
            {
                writer.WriteLine(message);
            }

            return fullname;
        }

	    string GetTransactionFileFullPathName()
        {
            return Path.Combine(WorkingPath, PaymentData.SHIPPER_FILE_NAME);
        }

		#region Progress Methods ...
		private void UpdatePageProgress( int currentPage, int totalPages )
		{
			// Amount of ctual page compile progress
			int range = END_PAGE_PROGRESS - START_PAGE_PROGRESS;
			
			// With 4 pages the range is 80, so page 2 gives 2*80/4+12 = 52, page 0 gives 12 and
			// the last page 72; InnerDoWork reports 92 afterwards. Integer division truncates, and
			// Worker must already be set by InnerDoWork.
			int progress = (((currentPage * range) / totalPages) + START_PAGE_PROGRESS);
			Worker.ReportProgress( progress );
		}
		#endregion

		private void CreateArchive( DvdBuildResult buildResult )
		{
			try
			{
				// Create the compressed file
				Zipper zipper = new Zipper();
				string archiveFileName = MakeNewArchiveName();
				// The name is stored before zipping, so a failed zip can still delete a partial
				// archive through CleanupFiles.
				buildResult.ArchiveFileName = archiveFileName;

				string[] fileList = Directory.GetFiles( WorkingPath );
				string password = ApplicationX.Password;
				// The whole working folder is zipped with the application password, and the
				// working files are removed only after the zip succeeds.
				zipper.CreateZipFile( archiveFileName, WorkingPath, password );

				RemoveWorkingFiles();
			}
			catch
			{
				// Any exception becomes a logged error here instead of propagating to the worker.
				CleanupFiles( buildResult );
				buildResult.Errors.AddErrorMessage( "Failed to archive files" );
			}
		}

		public bool CleanupFiles( DvdBuildResult buildResult )
		{
			bool ok = RemoveWorkingFiles();
			// Both removals are attempted even if the first fails, and the result is true if
			// either succeeded.
			ok |= RemoveArchiveFile( buildResult );

			return ok;
		}

		private bool RemoveArchiveFile( DvdBuildResult buildResult )
		{
			bool ok = true;
			try
			{
				// An empty name means no archive was made, so there is nothing to delete.
				if( buildResult.ArchiveFileName != string.Empty )
				{
					// Clear the filename in the build result so file won't exist...
					string fileName = buildResult.ArchiveFileName;
					// Clearing the name before deleting means the result no longer points to the
					// archive even if the delete throws.
					buildResult.ArchiveFileName = string.Empty;
					FileX.StrongDelete( fileName );
				}
			}
			catch
			{
				ok = false;
			}

			return ok;
		}

		private bool RemoveWorkingFiles()
		{
			bool ok = true;
			try
			{
				// Deletes files only, then the folder; any failure, such as a subfolder left
				// inside, returns false and stops the rest.
				string[] fileNames = Directory.GetFiles( WorkingPath );
				foreach( string fileName in fileNames )
				{
					  FileX.StrongDelete( fileName );
				}

				Directory.Delete( WorkingPath );
			}
			catch
			{
				ok = false;
			}

			return ok;
		}

		private string MakeNewArchiveName()
		{
			// TransactionId 42 and InvoiceNumber 7 give EMM_42-7.emm under OutPath; needs _info,
			// which only CreateDvdFilesWithHanlders sets.
			string archiveName = "EMM_" + _info.TransactionId + "-" + _info.InvoiceNumber + ".emm";
			return Path.Combine( _outPath, archiveName );
		}

		private DvdBuildResult LaunchProcess()
		{
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.WorkerSupportsCancellation = true;
			backgroundWorker.WorkerReportsProgress = true;
			backgroundWorker.DoWork += new DoWorkEventHandler( _backgroundWorker_DoWork );
			// The fresh result is made before the worker starts, because DoWork writes into it.
			_buildResult = new DvdBuildResult();

			StatusFrm statusFrm = new StatusFrm();
			backgroundWorker.RunWorkerAsync( this );
			statusFrm.PerformWork( backgroundWorker, "Creating DVD Files..." );

			return _buildResult;
		}

		protected BackgroundWorker Worker
		{
			// Set by InnerDoWork so UpdatePageProgress can report through the running worker.
			get { return _worker; }
			set { _worker = value; }
		}
		
		private void _backgroundWorker_DoWork( object sender, DoWorkEventArgs e )
		{
			try
			{
				InnerDoWork( sender, e );
			}
			catch( Exception exception )
			{
				// Any exception is recorded here, so RunWorkerCompleted sees no error. Its result is
				// still the build result, whose errors callers must check.
				_buildResult.Errors.AddErrorMessage( exception.Message );
				_buildResult.Exception = exception;
				e.Result = _buildResult;
			}
		}

		private void InnerDoWork( object sender, DoWorkEventArgs e )
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			Worker = worker;

			// progress
			int progress = START_PAGE_PROGRESS;
			// Starts at 12, the beginning of the page range.
			worker.ReportProgress( progress );

			CreatePages( _buildResult );
			
			// Check for a cancel
			if( !worker.CancellationPending )
			{
				progress = END_PAGE_PROGRESS;
				worker.ReportProgress( progress );

				// Errors or warnings from building send the run to cleanup instead of the archive.
				if( _buildResult.OK )
				{
					CreateArchive( _buildResult );
				}
				else
				{
					CleanupFiles( _buildResult );
				}

				progress = 100;
				worker.ReportProgress( progress );
			}
			else
			{
				_buildResult.Errors.AddErrorMessage( "Canceled by user." );
				CleanupFiles( _buildResult );
			}

			// If InnerDoWork throws, the caller sets the same result once it has recorded the error.
			e.Result = _buildResult;
		}
	}
}
