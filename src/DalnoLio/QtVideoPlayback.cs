/*
 * Wraps the QuickTime ActiveX control in a user control that plays a video file and makes still
 * images from videos. The ActiveX control is built lazily, only once QtRegistryReader.CanBeUsed
 * returns true. Until then playback calls raise VideoError instead. Playback sets the control's
 * URL and starts the movie, and the movie's rate-change events drive VideoStart, VideoStop and the
 * Playing flag. For a still image, GetStillImage queues CreateStillImage on the UI thread, which
 * saves a JPEG-named file to a rotating path, while the caller polls that file. A static detector,
 * shared by all instances, reports whether QuickTime is present and its version.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Library;
using System.IO;
using System.ComponentModel;
using QTOLibrary;
using System.Threading;

namespace DalnoLio
{
	/// <summary>
	/// Plays videos and creates still images through the QuickTime ActiveX control.
	/// </summary>
	public class QtVideoPlayback: UserControl,IVideoPlayback
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private bool _complete;

		/// <summary>
		/// Wraps axQTControl1 for still images; created on first use by either GetStillImage or
		/// CreateStillImage, so both share one instance.
		/// </summary>
		private QtVideo _qtVideo;
		private bool _playing;

		private string _qtNotDetectedMessage="The QuickTime Player is not detected.";
		private AxQTOControlLib.AxQTControl axQTControl1; 
	    /// <summary>
	    /// Becomes true once InitializeActiveXControl has run; before that axQTControl1 is null,
	    /// which is why playback methods check IsQtInitialized first.
	    /// </summary>
	    private bool _qtInitialize;
        private bool _init; 
		/// <summary>
		/// Static, so one detector is shared by every instance; Detector creates it on first
		/// access.
		/// </summary>
		private static QtDetector _detector; 

		/// <summary>
		/// Static suffix for the still-image file name, cycled by GetFileNameToUse.
		/// </summary>
		private static int _fileCountId;
		public QtVideoPlayback()
		{
		

			InitializeComponent();  
			// Tries to build the ActiveX control now; if QuickTime cannot be used yet, later calls
			// to IsQtInitialized try again.
			IsQtInitialized();
			_playing = false;
		}

		public bool Playing
		{
			get {return _playing;}
		}


		public bool QtDetected
		{
			get {return Detector.Detected;}
		}

		public string QtVersion
		{
			get {return Detector.Version;}
		}

		private QtDetector Detector
		{
			get 
			{
				if (_detector== null)
				{
					_detector = new QtDetector();
				}

				return _detector;
			}
		}

		/// <summary>
		/// Get detector output message
		/// </summary>
		/// <returns></returns>
		public string QuickTimeInstallInfo()
		{ 
			string returnValue = "";
			if (Detector.Detected == true)
			{
				returnValue = "QuickTime " + Detector.Version + " detected.";  
			}
			else
			{
				returnValue = "QuickTime not detected";
			}

			return returnValue;
		}
 
	    #region Object overrides
		public void StartPlayVideo(string fileName)
		{

			if ( IsQtInitialized() )
			{  
				axQTControl1.Sizing = QTOControlLib.QTSizingModeEnum.qtMovieFitsControlMaintainAspectRatio;
				axQTControl1.URL   = fileName;            
				axQTControl1.Sizing = QTOControlLib.QTSizingModeEnum.qtMovieFitsControlMaintainAspectRatio;
				// Registers the rate-change listener that makes axQTControl1_QTEvent raise
				// VideoStart and VideoStop; a null movie is ignored there and reported just below.
				addMovieEventListeners(axQTControl1.Movie);
				// A file the control cannot open leaves it without a movie.
				if ( axQTControl1.Movie == null )
				{
					OnVideoError("The video " + fileName + " cannot be played.");
					return;
				}
				// Set before Play, so Playing is already true before the rate-change event
				// arrives.
				_playing = true;
				axQTControl1.Movie.Play(1);

			}
			else
			{
				_playing = false;
				OnVideoError(_qtNotDetectedMessage);
			}
		}

		public void StopPlayVideo()
		{ 
			if ( IsQtInitialized() )
			{   
				if ( axQTControl1.Movie != null )
				{   
					axQTControl1.Movie.Stop(); 
				}
			}
			else
			{
				OnVideoError(_qtNotDetectedMessage);
			}

			// Cleared on every path, even when QuickTime is unavailable or no movie is loaded.
			_playing = false;
		}

		public bool CanPlay(string fileName)
		{
			bool returnValue = false;
			// Lowercased so ".AVI" is refused like ".avi"; for "clip.MOV" the answer is just
			// whether QuickTime was detected.
			string ext = Path.GetExtension(fileName).ToLower();
			if ( ext==".avi" || ext==".mp3" || ext==".wav")
			{
				returnValue = false;
			}
			else
			{ 
				returnValue = this.Detector.Detected;
			}

			return returnValue;
		}
		#endregion

		/// <summary>
		/// Returns null when QuickTime is not detected and also when any exception is thrown, so
		/// callers see one failure value.
		/// </summary>
		public static Bitmap MakeStillImage(string fileName)
		{
			Bitmap returnValue = null;
			try
			{ 
				QtVideoPlayback control = VideoUtil.GetInstance().QtPlayback;
				if ( control.Detector.Detected )
				{
					return control.GetStillImage(fileName);
				}
				else
				{
					return null; 
				}				 
			}
			catch 
			{
				returnValue = null;
			} 

			return returnValue;
		}

		public Bitmap GetStillImage(string fileName)
		{

			if ( this._qtVideo== null)
			{
				_qtVideo = new QtVideo(axQTControl1);
			} 

			// BeginInvoke runs queued calls in order, so this initialization runs before the
			// still-image work queued below.
			RunOnUiThread(new MethodInvoker(_qtVideo.QtControl.QuickTimeInitialize));

			Bitmap returnValue = null;
			string fileNameToUse = this.GetFileNameToUse();
            // Removes any earlier image at this path so the polling loop cannot return a stale
            // bitmap.
            System.IO.File.Delete(fileNameToUse);
        
			_complete = false;
			// Off the UI thread this only queues the work and returns, so the loop polls 25 times
			// with 200 ms pauses, about five seconds, and returns null if nothing appears; on the
			// UI thread the image is saved before the loop starts.
			CreateStillImage(fileName,fileNameToUse); 
			for (int cnt = 0; cnt< 25;cnt++)
			{
				returnValue = this.GetBitMap(fileNameToUse);
				if ( returnValue != null)
				{
					break;
				} 
				Thread.Sleep(200);
			}
			 
			// Queued behind the still-image work, so the control is cleared only after the image
			// has been made.
			RunOnUiThread(delegate { axQTControl1.URL = ""; });
			return returnValue;
		}

        private string GetFileNameToUse()
        {
            // The name is appended directly to ApplicationX.ApplicationCommonData with no
            // separator added.
            string returnValue = ApplicationX.ApplicationCommonData + "thumbQT" + _fileCountId.ToString() +".jpg";
            System.IO.File.Delete(returnValue);
            
            // Post-increment compares the old value: at 6 the test 6 > 5 resets to 0, so names
            // thumbQT0 to thumbQT6 rotate, seven in all.
            if (_fileCountId++ > 5)
            {
                _fileCountId = 0;
             }

            return returnValue;
        }
 
		 
		private Bitmap GetBitMap(string outFile)
		{
			Bitmap returnValue = null; 
			try
			{ 
				FileInfo fi = new FileInfo(outFile);
				// A file that exists but is still empty, or that throws while loading, yields null
				// so GetStillImage tries again.
				if (fi.Exists && !fi.IsReadOnly && fi.Length>0)
				{ 
					returnValue = (Bitmap) Bitmap.FromFile(outFile);  
				}
			}
			catch
			{
				returnValue = null;
			}


			return returnValue;
		}

		/// <summary> 
		/// Saves a still image of the video to the output file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="outfile"></param>
		public void CreateStillImage(string fileName,string outfile)
		{
			Bitmap still=null;
			// Marshals onto the UI thread with BeginInvoke and returns without waiting for the
			// image.
			if (this.InvokeRequired)
			{
				SetCreateStillImage del = new SetCreateStillImage(CreateStillImage);
				object[] args=new object[]{fileName,outfile};
				this.BeginInvoke(del,args);
				return;
			}

			if ( this._qtVideo== null)
			{
				_qtVideo = new QtVideo(axQTControl1);
			} 
	 
			still=_qtVideo.MakeStillImage(fileName);
			// When no still can be made nothing is written, and GetStillImage times out and
			// returns null.
			if (still!=null)
			{
				still.Save(outfile); 
				still.Dispose();
			}
		}

		/// <summary>
		/// Runs a call on the control on the UI thread, which owns it. Off that thread the call is
		/// queued there, after the work already queued, such as a still image.
		/// </summary>
		private void RunOnUiThread(MethodInvoker call)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(call);
				return;
			}
			call();
		}

		#region QtPlayback
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing ); 
		}
 

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// QtVideoPlayback
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "QtVideoPlayback";
			this.ResumeLayout(false);

		}
		#endregion

		private bool IsQtInitialized()
		{
			// Retried on every call until it succeeds, after which the control is never rebuilt.
			if (!_qtInitialize && QtRegistryReader.CanBeUsed())
			{
				InitializeActiveXControl();
				_qtInitialize = true;
			}

			return _qtInitialize;
		}

		private void InitializeActiveXControl()
		{

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QtVideoPlayback));
			axQTControl1 = new AxQTOControlLib.AxQTControl();
			((System.ComponentModel.ISupportInitialize)(this.axQTControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// axQTControl1
			// 
			this.axQTControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axQTControl1.Enabled = true;
			this.axQTControl1.Location = new System.Drawing.Point(0, 0);
			this.axQTControl1.Name = "axQTControl1";
            // The control's initial state comes from this class's resource file.
            this.axQTControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axQTControl1.OcxState")));
            this.axQTControl1.Size = new System.Drawing.Size(292, 266);
			this.axQTControl1.TabIndex = 0;

			axQTControl1.QTEvent += new AxQTOControlLib._IQTControlEvents_QTEventEventHandler(this.axQTControl1_QTEvent);
			axQTControl1.StatusUpdate += new AxQTOControlLib._IQTControlEvents_StatusUpdateEventHandler(axQTControl1_StatusUpdate);
			this.Controls.Add(axQTControl1);
			((System.ComponentModel.ISupportInitialize)(this.axQTControl1)).EndInit();
			this.ResumeLayout(false);
			axQTControl1.Sizing = QTOControlLib.QTSizingModeEnum.qtMovieFitsControlMaintainAspectRatio;
			// Hides the movie controller so only the video shows.
			axQTControl1.MovieControllerVisible = false;
	
		}

		/// <summary>
		/// Explicit interface members forward to the base Control properties.
		/// </summary>
		bool IVideoPlayback.Visible
		{
			get {return base.Visible;}
			set {base.Visible = value;}
		}
		System.Drawing.Size IVideoPlayback.Size
		{
			get {return base.Size;}
			set {base.Size = value;}
		}
		Point IVideoPlayback.Location 
		{
			get {return base.Location;}
			set {base.Location = value;}
		}
		#endregion

		#region QtPlayback event generator
		private delegate void SetCreateStillImage(string fileName, string outFile);
   
		public event EventHandler StateChange;
		/// <summary>
		/// Handlers run synchronously on whichever thread raises the event; with no subscribers
		/// nothing happens.
		/// </summary>
		private void OnStateChange()
		{
			if ( StateChange != null)
			{
				StateChange(this,new EventArgs());
			}
		}

		public event EventHandler PositionChanged;
		private void OnPositionChanged()
		{
			if ( PositionChanged != null)
			{
				PositionChanged(this,new EventArgs());
			}
		}

		public event EventHandler VideoStart;
		private void OnVideoStart()
		{
			if ( VideoStart != null)
			{
				VideoStart(this,new EventArgs());
			}
		}
		public event EventHandler VideoStop;
		private void OnVideoStop()
		{ 
			if ( VideoStop != null)
			{
				VideoStop(this,new EventArgs());
			}
			// Cleared after the handlers run, so a VideoStop handler reading Playing still sees
			// true.
			_playing = false;
		}

		public event EventHandler VideoError;
		private void OnVideoError(string message)
		{
			if ( VideoError != null)
			{
				VideoError(this,new VideoErrorArgs(message));
			}
			// As in OnVideoStop, handlers run before Playing turns false.
			_playing = false;
		}
		private void addMovieEventListeners(QTOLibrary.QTMovie myMovie)
		{
			if ( myMovie != null)
			{
			
				// Five listeners are added, but only qtEventRateWillChange is handled in
				// axQTControl1_QTEvent; the rest reach the default case.
				myMovie.EventListeners.Add(QTOLibrary.QTEventClassesEnum.qtEventClassApplicationRequest,QTOLibrary.QTEventIDsEnum.qtEventShowStatusStringRequest,0,null);
				myMovie.EventListeners.Add(QTOLibrary.QTEventClassesEnum.qtEventClassStateChange,QTOLibrary.QTEventIDsEnum.qtEventRateWillChange,0,null);
				myMovie.EventListeners.Add(QTOLibrary.QTEventClassesEnum.qtEventClassTemporal,QTOLibrary.QTEventIDsEnum.qtEventTimeWillChange,0,null);
				myMovie.EventListeners.Add(QTOLibrary.QTEventClassesEnum.qtEventClassAudio,QTOLibrary.QTEventIDsEnum.qtEventAudioVolumeDidChange,0,null);
				myMovie.EventListeners.Add(QTOLibrary.QTEventClassesEnum.qtEventClassProgress,QTOLibrary.QTEventIDsEnum.qtEventMovieDidEnd,0,null);
			}
		}
		#endregion

		#region QT event listeners
		private void axQTControl1_QTEvent(object sender, AxQTOControlLib._IQTControlEvents_QTEventEvent e)
		{
			switch(e.eventID)
			{
				case (int) QTOLibrary.QTEventIDsEnum.qtEventRateWillChange:
					string rateText = (e.eventObject.GetParam ( QTOLibrary.QTEventObjectParametersEnum.qtEventParamMovieRate)).ToString() ;
					int rate = int.Parse(rateText);
					// A rate of zero means the movie is stopping, so VideoStop fires; any nonzero
					// rate raises VideoStart.
					if ( rate == 0)
					{ 
						OnVideoStop();
					} 
					else
					{
						OnVideoStart();
					} 
					break;
				default:
					break;

			}
    
		}

		private void axQTControl1_StatusUpdate(object sender, AxQTOControlLib._IQTControlEvents_StatusUpdateEvent e)
		{
		}

		#endregion
	}
}
