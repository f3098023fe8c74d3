// Stand-in for the QuickTime ActiveX control (AxQTOControlLib.AxQTControl), which these machines
// lack. Setting URL to an existing file opens it as a movie whose playing is reported through
// QTEvent; a missing file is refused. Only the members the program calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QTOLibrary;

namespace AxQTOControlLib
{
	public delegate void _IQTControlEvents_QTEventEventHandler(object sender, _IQTControlEvents_QTEventEvent e);
	public delegate void _IQTControlEvents_StatusUpdateEventHandler(object sender, _IQTControlEvents_StatusUpdateEvent e);

	public class _IQTControlEvents_QTEventEvent
	{
		public int eventID;
		public QTEvent eventObject;

		public _IQTControlEvents_QTEventEvent(int eventID, QTEvent eventObject)
		{
			this.eventID = eventID;
			this.eventObject = eventObject;
		}
	}

	public class _IQTControlEvents_StatusUpdateEvent
	{
	}

	public class AxQTControl : Control, ISupportInitialize
	{
		// HRESULT of a file that cannot be found.
		private const int FileNotFound = unchecked((int)0x80070002);

		private string _url = "";
		private QTMovie _movie;
		private QTQuickTime _quickTime;

		public AxQTControl()
		{
			BackColor = Color.Black;
		}

		public event _IQTControlEvents_QTEventEventHandler QTEvent;

		/// <summary>
		/// Raised with status messages while a movie loads; nothing loads over time here.
		/// </summary>
		public event _IQTControlEvents_StatusUpdateEventHandler StatusUpdate;

		/// <summary>
		/// The control's saved designer state; the stand-in keeps no state of its own in it.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public QTOControlLib.QTSizingModeEnum Sizing { get; set; }

		public bool MovieControllerVisible { get; set; }

		/// <summary>
		/// Setting a file opens it as the control's movie; an empty string closes the movie.
		/// </summary>
		public string URL
		{
			get { return _url; }
			set
			{
				string url = value ?? "";
				if (url.Length > 0 && !File.Exists(url))
					throw new COMException("The movie " + url + " cannot be found.", FileNotFound);
				if (_movie != null)
					_movie.Close();
				_movie = null;
				_url = url;
				if (_url.Length > 0)
					_movie = new QTMovie(new Action<int, QTEvent>(OnQTEvent));
			}
		}

		public QTMovie Movie
		{
			get { return _movie; }
		}

		/// <summary>
		/// The QuickTime object; there is none until QuickTimeInitialize has run.
		/// </summary>
		public QTQuickTime QuickTime
		{
			get { return _quickTime; }
		}

		public void QuickTimeInitialize()
		{
			if (_quickTime == null)
				_quickTime = new QTQuickTime();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void OnQTEvent(int eventID, QTEvent eventObject)
		{
			if (QTEvent != null)
				QTEvent(this, new _IQTControlEvents_QTEventEvent(eventID, eventObject));
		}
	}
}
