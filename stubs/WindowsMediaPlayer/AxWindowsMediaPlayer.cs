// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer), which
// these machines lack. It has no codecs: setting URL to an existing file opens it and reports
// Playing, and when the file's playing time (from its header) has passed, or stop() is called, it
// reports Stopped. A missing file raises MediaError. Only the members the program calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
	public delegate void _WMPOCXEvents_MediaErrorEventHandler(object sender, _WMPOCXEvents_MediaErrorEvent e);
	public delegate void _WMPOCXEvents_PositionChangeEventHandler(object sender, _WMPOCXEvents_PositionChangeEvent e);

	public class _WMPOCXEvents_PlayStateChangeEvent
	{
		public int newState;

		public _WMPOCXEvents_PlayStateChangeEvent(int newState)
		{
			this.newState = newState;
		}
	}

	public class _WMPOCXEvents_MediaErrorEvent
	{
		public object pMediaObject;

		public _WMPOCXEvents_MediaErrorEvent(object pMediaObject)
		{
			this.pMediaObject = pMediaObject;
		}
	}

	public class _WMPOCXEvents_PositionChangeEvent
	{
		public double newPosition;
	}

	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		// The player's error code for a file that cannot be found.
		private const int FileNotFound = unchecked((int)0xC00D1197);

		private readonly Timer _timer = new Timer();
		private readonly WMPError _error = new WMPError();
		private readonly PlayerControls _controls;
		private string _url = "";
		private string _uiMode = "full";
		private WMPPlayState _playState = WMPPlayState.wmppsUndefined;
		private DateTime _started;
		private double _seconds;

		public AxWindowsMediaPlayer()
		{
			_controls = new PlayerControls(this);
			BackColor = Color.Black;
			_timer.Interval = 100;
			_timer.Tick += new EventHandler(Timer_Tick);
		}

		/// <summary>
		/// Raised when the play position is moved. Nothing here moves it: the stand-in plays
		/// from the start to the end.
		/// </summary>
		public event _WMPOCXEvents_PositionChangeEventHandler PositionChange;
		public event _WMPOCXEvents_MediaErrorEventHandler MediaError;
		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

		/// <summary>
		/// The control's saved designer state; the stand-in keeps no state of its own in it.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public string uiMode
		{
			get { return _uiMode; }
			set { _uiMode = value; }
		}

		/// <summary>
		/// Setting a file opens and plays it (the result is reported a moment later through
		/// PlayStateChange or MediaError, as the control opens media in the background). Setting
		/// an empty string closes the current media without an event.
		/// </summary>
		public string URL
		{
			get { return _url; }
			set
			{
				_timer.Stop();
				_error.Clear();
				_url = value ?? "";
				if (_url.Length > 0)
				{
					_playState = WMPPlayState.wmppsTransitioning;
					_timer.Start();
				}
				else
				{
					_playState = WMPPlayState.wmppsUndefined;
				}
			}
		}

		/// <summary>
		/// The media opened through URL, or null when none is.
		/// </summary>
		public IWMPMedia currentMedia
		{
			get { return _url.Length > 0 ? new WMPMedia(_url) : null; }
		}

		public IWMPControls Ctlcontrols
		{
			get { return _controls; }
		}

		public WMPPlayState playState
		{
			get { return _playState; }
		}

		public IWMPError Error
		{
			get { return _error; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_timer.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Opens the media set through URL, then ends it once its playing time has passed. Every
		/// state change is made before its event is raised, so a handler may set a new URL.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			if (_playState == WMPPlayState.wmppsTransitioning)
			{
				if (!File.Exists(_url))
				{
					_timer.Stop();
					_error.Add(new WMPErrorItem(FileNotFound, "Cannot find the file.", _url));
					if (MediaError != null)
						MediaError(this, new _WMPOCXEvents_MediaErrorEvent(new WMPMedia(_url)));
					return;
				}
				_seconds = MediaLength.Seconds(_url);
				_started = DateTime.Now;
				SetPlayState(WMPPlayState.wmppsPlaying);
			}
			else if (_playState == WMPPlayState.wmppsPlaying)
			{
				if ((DateTime.Now - _started).TotalSeconds >= _seconds)
					Stop();
			}
		}

		private void Stop()
		{
			if (_playState == WMPPlayState.wmppsPlaying || _playState == WMPPlayState.wmppsTransitioning)
			{
				_timer.Stop();
				SetPlayState(WMPPlayState.wmppsStopped);
			}
		}

		private void SetPlayState(WMPPlayState state)
		{
			_playState = state;
			if (PlayStateChange != null)
				PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)state));
		}

		private class PlayerControls : IWMPControls
		{
			private readonly AxWindowsMediaPlayer _player;

			public PlayerControls(AxWindowsMediaPlayer player)
			{
				_player = player;
			}

			public void stop()
			{
				_player.Stop();
			}
		}
	}
}
