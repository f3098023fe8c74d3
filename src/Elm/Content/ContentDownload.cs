/*
 * Holds a ContentIntegrator and a download path that callers set. Each of the three Process
 * methods opens a new DownloadForm as a modal dialog and returns only after it closes.
 */
namespace Elm.Content
{
    public class ContentDownload
    {

        /// <summary>
        /// Starts as null and is read and written only through DownloadPath in this class.
        /// </summary>
        private string _downloadPath = null;
        private ContentIntegrator _contentIntegrator;

        /// <summary>
        /// The integrator is stored as given, with no null check.
        /// </summary>
        public ContentDownload(ContentIntegrator contentIntegrator)
        {
            _contentIntegrator = contentIntegrator;
        }

        public ContentIntegrator ContentIntegrator
        {
            get { return _contentIntegrator; }
            set { _contentIntegrator = value; }
        }
        
        public string DownloadPath
        {
            get { return _downloadPath; }
            set { _downloadPath = value; }
        }

        #region

        public void ProcessAudio()
        {
         
            DownloadForm downloadForm = new DownloadForm();
            downloadForm.ShowDialog();
        }

        public void ProcessScraps()
        {
            DownloadForm downloadForm = new DownloadForm();
            downloadForm.ShowDialog();
        }

        public void ProcessUpdates()
        {
           
            DownloadForm downloadForm = new DownloadForm();
            downloadForm.ShowDialog();
        }

        #endregion

    }
}
