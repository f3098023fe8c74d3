/*
 * Hosts a Windows Media Player ActiveX control that fills this user control, to play video files
 * and report their progress. StartPlayVideo hands a file to the player and raises VideoStart. The
 * player's play-state, position and error events are turned into StateChange, PositionChanged and
 * VideoStop events. The _playing flag is set when playback starts and cleared by StopPlayVideo,
 * OnVideoStop and OnVideoError. Static helpers make a still image from a file, trying AVIReader
 * first and falling back to DexterLib's MediaDetClass, which writes a temporary BMP.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using AxWMPLib;
namespace DalnoLio
{
	/// <summary>
	/// Defines video playback
	/// </summary>
	public class VideoPlayback : System.Windows.Forms.UserControl, IVideoPlayback
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by StartPlayVideo, cleared by StopPlayVideo, OnVideoStop and OnVideoError, and
		/// exposed read/write through Playing.
		/// </summary>
		private bool _playing;
		private bool _detected;
		private bool _initialized;
		private AxWMPLib.AxWindowsMediaPlayer axMediaPlayer;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoPlayback));
		this.axMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
		((System.ComponentModel.ISupportInitialize)(this.axMediaPlayer)).BeginInit();
		this.SuspendLayout();
		// 
		// axMediaPlayer
		// 
		this.axMediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.axMediaPlayer.Enabled = true;
		this.axMediaPlayer.Location = new System.Drawing.Point(0, 0);
		this.axMediaPlayer.Name = "axMediaPlayer";
		this.axMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMediaPlayer.OcxState")));
		this.axMediaPlayer.Size = new System.Drawing.Size(150, 150);
		this.axMediaPlayer.TabIndex = 0;
		// 
		// VideoPlayback
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.axMediaPlayer);
		this.Name = "VideoPlayback";
		((System.ComponentModel.ISupportInitialize)(this.axMediaPlayer)).EndInit();
		this.ResumeLayout(false);

		}
		#endregion
		string _mpVersion = "not initialized";

		public VideoPlayback()
		{
			InitializeComponent();	

			// The handlers are attached after InitializeComponent because axMediaPlayer is created
			// there.
			axMediaPlayer.PositionChange += new AxWMPLib._WMPOCXEvents_PositionChangeEventHandler(axMediaPlayer_PositionChange);
			axMediaPlayer.MediaError += new AxWMPLib._WMPOCXEvents_MediaErrorEventHandler(axMediaPlayer_MediaError);
            axMediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(axMediaPlayer_PlayStateChange);
            // "none" hides the player's own controls, so playback is driven only through this
            // class's methods and events.
            axMediaPlayer.uiMode = "none";
        }


		public bool Playing
		{
			get
			{
				return _playing;
			}
			set { _playing = value; }
		}



		/// <summary>
		/// Start video playback
		/// </summary>
		/// <param name="fileName">Full path to file to play</param>
		public void StartPlayVideo(string fileName)
		{
			// The flag is set before the URL is assigned, so it is already true while the player
			// loads the file.
			_playing = true;
			axMediaPlayer.URL = fileName;
			OnVideoStart();
		}

		/// <summary>
		/// Stop video playback
		/// </summary>
		public void StopPlayVideo()
		{
			axMediaPlayer.Ctlcontrols.stop();
			axMediaPlayer.URL = "";

			_playing = false;
		}

		public bool CanPlay(string fileName)
		{
			// ToLower makes the check case-insensitive: "clip.AVI" gives ".AVI", then ".avi", so
			// it returns true; a name with no extension gives "" and returns false.
			string fileExt = Path.GetExtension(fileName);
			return fileExt.ToLower().EndsWith("avi");
		}

       

		public Bitmap GetStillImage(string fileName)
		{
			return MakeStillImage(fileName);
		}

        /// <summary>
        /// Get still image from video file
		/// </summary>
		/// <param name="fileName">Full path to file</param>
		/// <returns>Bitmap. This bitmap will be deleted by owner</returns>
		public static Bitmap MakeStillImage(string fileName)
		{
			// A null from AVIReader, which stands for any exception, triggers the fallback; if
			// both fail the caller gets null. The caller owns and disposes the returned bitmap.
			Bitmap bitmap = MakeStillImageWithAviReader(fileName);
			if(bitmap==null) bitmap = MakeStillImageWithMediaDet(fileName);
			return bitmap;
		}
        /// <summary>
        /// Get still image from video file
        /// </summary>
        /// <param name="fileName">Full path to file</param>
        /// <returns>Bitmap. This bitmap will be deleted by owner</returns>
        public static Bitmap MakeStillImageWithAviReader(string fileName)
        {
            try
            {
                // Every exception becomes null, so MakeStillImage can try the MediaDetClass path
                // instead.
                return AVIReader.GetFirstFrame(fileName);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
		/// Get still image from video file
		/// </summary>
		/// <param name="fileName">Full path to file</param>
		/// <returns>Bitmap. This bitmap will be deleted by owner</returns>
        public static Bitmap MakeStillImageWithMediaDet(string fileName)
		{
            Bitmap bitmap = null;
            
			try
			{
				DexterLib.MediaDetClass details = new DexterLib.MediaDetClass();
				details.Filename = fileName;
				details.CurrentStream = 0;
				// The cast truncates: a stream length of 12.8 gives 12, so the frame written below
				// is taken at 11.
				int length = (int)details.StreamLength;

				// A random name with its extension swapped for ".BMP" gives each call its own
				// temporary file, so calls do not overwrite each other's images.
				string fileBmp = Path.GetRandomFileName();
				fileBmp = Path.GetFileNameWithoutExtension(fileBmp);
				fileBmp = fileBmp + ".BMP";

				// The file name is appended directly to ApplicationX.ApplicationCommonData; no
				// separator is added here.
				string filePath = ApplicationX.ApplicationCommonData + fileBmp;

				details.WriteBitmapBits(length - 1, 320, 240, filePath);

				// A Bitmap loaded from a file keeps that file locked for as long as the bitmap
				// exists.
				bitmap = new Bitmap(filePath);
			}
			catch(Exception)
			{
				bitmap = null;
			}

			return bitmap;
		}

		private void InitializeMediaPlayer()
		{
		}

		/// <summary>
		/// Only the stopped and playing states are mapped; paused, buffering and all other player
		/// states become Unknown.
		/// </summary>
		private PositionChangedEventArgs.State GetState(AxWindowsMediaPlayer player)
		{
			if (player.playState == WMPLib.WMPPlayState.wmppsStopped)
				return PositionChangedEventArgs.State.Done;
			if (player.playState == WMPLib.WMPPlayState.wmppsPlaying)
				return PositionChangedEventArgs.State.Playing;
			return PositionChangedEventArgs.State.Unknown;
		}

		/// <summary>
		/// StateChange carries zeros for duration and position, because only the state matters to
		/// its handlers.
		/// </summary>
		private void axMediaPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
		{
			AxWMPLib.AxWindowsMediaPlayer player = sender as AxWMPLib.AxWindowsMediaPlayer;

			if (StateChange != null)
				StateChange(this, new PositionChangedEventArgs(0.0, 0.0, GetState(player)));

			// When the player reaches stopped, the media is unloaded and OnVideoStop clears
			// _playing and raises VideoStop.
			if (GetState(player) == PositionChangedEventArgs.State.Done)
			{
				axMediaPlayer.URL = "";
				OnVideoStop();
			}
		}


		/// <summary>
		/// Shows one message box for the error, then one for each of the player's error items.
		/// After that it stops playback and, if StateChange has subscribers, raises it with an
		/// Error state. The event's message holds the name and value of the media's first
		/// attribute.
		/// </summary>
		private void axMediaPlayer_MediaError(object sender, _WMPOCXEvents_MediaErrorEvent e)
		{
			MessageBox.Show("Tell Dana about this error: " + e.pMediaObject.GetType().ToString());

			int errCount = axMediaPlayer.Error.errorCount;
			for(int i=0 ; i<errCount ; i++)
			{
				WMPLib.IWMPErrorItem errItem = axMediaPlayer.Error[i];
				string errorText = errItem.errorCode + " " + errItem.customUrl
					+ " " + errItem.errorContext + " " + errItem.errorDescription
					+ " " + errItem.remedy + " ";
				MessageBox.Show(errorText);
			}

			axMediaPlayer.Ctlcontrols.stop();
			if (StateChange != null)
			{
				PositionChangedEventArgs args = new PositionChangedEventArgs(0.0, 0.0, PositionChangedEventArgs.State.Error);
				WMPLib.IWMPMedia media = e.pMediaObject as WMPLib.IWMPMedia;
				string attributeInfo = "attrib name=" + media.getAttributeName(0) + " ";
				attributeInfo += media.getItemInfo(media.getAttributeName(0));
				args.Message = attributeInfo;
				axMediaPlayer.Ctlcontrols.stop();
				StateChange(this, args);
			}
		}

		private void axMediaPlayer_PositionChange(object sender, _WMPOCXEvents_PositionChangeEvent e)
		{
			AxWMPLib.AxWindowsMediaPlayer player = sender as AxWMPLib.AxWindowsMediaPlayer;
			// The duration comes from the currently loaded media, and the position comes from the
			// event.
			double duration = player.currentMedia.duration;
			double curPos = e.newPosition;

			if (PositionChanged != null)
				PositionChanged(this, new PositionChangedEventArgs(duration, curPos, GetState(player)));
		}


		public event System.EventHandler StateChange;

        public event System.EventHandler PositionChanged;

        public event System.EventHandler VideoStart;
	
        public event System.EventHandler VideoStop;
 
        public event System.EventHandler VideoError;

		private void OnVideoStart()
		{
			if (VideoStart != null)
				VideoStart(this, new EventArgs());
		}

		private void OnVideoStop()
		{
			_playing = false;
			if (VideoStop != null)
				VideoStop(this, new EventArgs());
		}

		private void OnVideoError(string message)
		{
			_playing = false;
			if (VideoError != null)
				VideoError(this, new VideoErrorArgs(message));

		}

		#region IVideoPlayback Members

		/// <summary>
		/// These explicit IVideoPlayback members forward to the control's own properties, so code
		/// that holds only the interface can show, size and place the control.
		/// </summary>
		bool IVideoPlayback.Visible
		{
			set { 
				this.Visible = value; 
			}
			get { return this.Visible; }
		}

		Size IVideoPlayback.Size
		{
			set { this.Size = value; }
			get { return this.Size; }
		}

		Point IVideoPlayback.Location
		{
			set { this.Location = value; }
			get { return this.Location; }
		}


		#endregion
    }
}
