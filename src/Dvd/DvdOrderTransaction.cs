/*
 * Connects a DvdOrderManager to the order-transaction and order-results interfaces used by the
 * transaction progress dialog. The DVD order is one upload transaction, built lazily from the
 * album name and display image. Verify runs the manager's album check and keeps its build result.
 * UpLoad then reads that result for the archive file name, and AlbumFailed and AlbumErrors report
 * it, so Verify must be called before UpLoad. PackAlbum returns a nested packer that starts the
 * manager's DVD file creation and turns its progress and completion callbacks into one Progress
 * event. Cancel, Complete and Failed only set flags that the result properties read back, and
 * Download throws.
 */
using System;
using System.IO;
using Payment;
using Elm;
using Utility;

namespace Dvd
{
	/// <summary>
	/// DvdOrderTransaction is an adapter between the Transaction Progress dialog and
    /// the DvdOrderManager.
    /// </summary>
	public class DvdOrderTransaction : IOrderTransaction, IOrderResults
	{
        #region data

        private DvdOrderManager _orderManager;
        /// <summary>
        /// Built on the first GetTransactionInfo call and reused after that; it holds exactly one
        /// entry.
        /// </summary>
        private UpTransactionInfo[] _upLoadTransactionInfo;
        /// <summary>
        /// Set by Verify and null until then. AlbumFailed and AlbumErrors treat null as no failure
        /// and no errors.
        /// </summary>
        private DvdBuildResult _results;
        /// <summary>
        /// These flags are set by Cancel, Complete and Failed, and nothing in this class clears
        /// them.
        /// </summary>
        private bool _cancel = false;
        private bool _complete = false;
        private bool _failed = false;


        #endregion

        #region ctor

        public DvdOrderTransaction ( DvdOrderManager orderManager )
		{
            _orderManager = orderManager;
		}

        #endregion

        #region IOrderTransaction Members

        public IOrderResults Results
        {
            // Returns this same object, because the class also implements IOrderResults, so the
            // results always show the current flags and build result.
            get { return this; }
        }

        private void BuildUpLoadTransactions()
        {
            // A DVD order is a single upload, so the array has one element.
            _upLoadTransactionInfo = new UpTransactionInfo[1];
            _upLoadTransactionInfo[0] = new UpTransactionInfo (
                                                _orderManager.AlbumName,
                                                _orderManager.GetDisplayImageFullPathName(),
                                                true );
        }

        private void UploadFile ( string fileName, string webFileName )
        {
            // A new uploader is created for each call, so no uploader state carries over between
            // uploads.
            WebUploader uploader = new WebUploader();
            uploader.Upload ( fileName, webFileName );
        }

        public UpTransactionInfo[] GetTransactionInfo ()
        {
            // Later calls return the same array instance, so the dialog sees the same transaction
            // objects each time.
            if ( _upLoadTransactionInfo == null )
            {
                BuildUpLoadTransactions();
            }

            return _upLoadTransactionInfo;
        }

        public bool Verify ( UpTransactionInfo info )
        {
            // Verification covers the whole album whatever info is passed. The result is stored
            // for UpLoad and the result properties.
            _results = _orderManager.VerifyAlbum ();
            return _results.OK;
        }

        public void UpLoad ( UpTransactionInfo info )
        {
            System.Diagnostics.Trace.WriteLine ( "Enter DvdOrderTransaction.UpLoad id=" + info.TransactionId );
            // Reads the result stored by Verify; before Verify runs, _results is null and this
            // line throws.
            string fileName = _results.ArchiveFileName;
            // UpLoadURL ends with a slash, so the file name is appended as the last part of the
            // address.
            string webFileName = NetConf.Instance.UpLoadURL +
                Path.GetFileName ( fileName );
            // For an archive at C:\out\album.zip, only album.zip is appended to the upload
            // address.
            UploadFile ( fileName, webFileName );
            System.Diagnostics.Trace.WriteLine ( "Exit DvdOrderTransaction.UpLoad" );
        }

        public IAlbumPacker PackAlbum ( UpTransactionInfo info )
        {
            // A new packer is made for each call, and each one keeps its own progress state.
            return new AlbumPackerAdapter ( _orderManager, info );
        }

        public void Download ( DownTransactionInfo info )
        {
            // DVD orders only upload, so any download request is rejected.
            throw new InvalidOperationException ( "Download cannot be performed on DVD" );
        }

        public void Cancel()
        {
            _cancel = true;
        }

        public void Complete ()
        {
            _complete = true;
        }

        public void Failed()
        {
            _failed = true;
        }

        #endregion

        #region IOrderResults Members

        public bool AlbumFailed
        {
            // A missing build result counts as not failed.
            get { return _results == null ? false : ! _results.OK; }
        }

        public IErrorLog AlbumErrors
        {
            get { return _results == null ? null : _results.Errors; }
        }

        public bool OrderCancel
        {
            get { return _cancel; }
        }

        public bool OrderComplete
        {
            get { return _complete; }
        }

        public bool OrderFailed
        {
            get { return _failed; }
        }

        #endregion

        #region AlbumPackerAdapter nested

        /// <summary>
        /// AlbumPackerAdapter is an adapter between IAlbumPacker and the DvdOrderManager.
        /// </summary>
        private class AlbumPackerAdapter : IAlbumPacker
        {
            private DvdOrderManager _orderManager;
            /// <summary>
            /// Set from the manager's callbacks and read by the dialog through PercentComplete and
            /// IsComplete.
            /// </summary>
            private int _percentComplete;
            private bool _complete;

            public AlbumPackerAdapter ( DvdOrderManager orderManager, UpTransactionInfo info )
            {
                _orderManager = orderManager;
            }

            #region IAlbumPacker Members

            public event EventHandler Progress;

            public void Start ( UpTransactionInfo info )
            {
                // State is reset before the manager starts, so a repeated Start reports from zero
                // again.
                _percentComplete = 0;
                _complete = false;
                // The manager gets both handlers. Progress and completion then come back through
                // OnProgressChanged and OnCompleted.
                _orderManager.CreateDvdFilesWithHanlders ( OnProgressChanged, OnCompleted, info );
            }

            public int PercentComplete()
            {
                return _percentComplete;
            }

            public bool IsComplete()
            {
                return _complete;
            }

            #endregion

            private void OnProgressChanged ( object sender, System.ComponentModel.ProgressChangedEventArgs e )
            {
                _percentComplete = e.ProgressPercentage;

                if ( Progress != null )
                {
                    // The event carries no data in its arguments, so listeners must read the
                    // percentage through PercentComplete.
                    Progress ( this, null );
                }
            }

            private void OnCompleted ( object sender, System.ComponentModel.RunWorkerCompletedEventArgs e )
            {
                // Only the flag changes here; the completion arguments are not read. The same
                // Progress event is raised so listeners can check IsComplete.
                _complete = true;
                if ( Progress != null )
                {
                    Progress ( this, null );
                }
            }
        }

        #endregion
    }
}
