// Stand-in for the QuickTime object library (QTOLibrary) and the control's type library
// (QTOControlLib), which these machines lack. There are no codecs here: a movie plays for no time
// and a frame exported from it is a plain black picture. Only the members the program calls are
// here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace QTOControlLib
{
	public enum QTSizingModeEnum
	{
		qtMovieFitsControlMaintainAspectRatio = 3,
	}
}

namespace QTOLibrary
{
	public enum QTEventClassesEnum
	{
		qtEventClassStateChange = 1,
		qtEventClassTemporal = 2,
		qtEventClassAudio = 3,
		qtEventClassProgress = 4,
		qtEventClassApplicationRequest = 5,
	}

	public enum QTEventIDsEnum
	{
		qtEventRateWillChange = 1,
		qtEventTimeWillChange = 2,
		qtEventAudioVolumeDidChange = 3,
		qtEventMovieDidEnd = 4,
		qtEventShowStatusStringRequest = 5,
	}

	public enum QTEventObjectParametersEnum
	{
		qtEventParamMovieRate = 1,
	}

	/// <summary>
	/// The parameters of one movie event.
	/// </summary>
	public class QTEvent
	{
		private readonly Dictionary<QTEventObjectParametersEnum, object> _params = new Dictionary<QTEventObjectParametersEnum, object>();

		internal QTEvent(QTEventObjectParametersEnum param, object value)
		{
			_params[param] = value;
		}

		public object GetParam(QTEventObjectParametersEnum param)
		{
			object value;
			return _params.TryGetValue(param, out value) ? value : null;
		}
	}

	/// <summary>
	/// The movie events a control has asked to hear of.
	/// </summary>
	public class QTEventListeners
	{
		private readonly List<QTEventIDsEnum> _ids = new List<QTEventIDsEnum>();

		public void Add(QTEventClassesEnum eventClass, QTEventIDsEnum eventID, int flags, object specifier)
		{
			_ids.Add(eventID);
		}

		internal bool Contains(QTEventIDsEnum eventID)
		{
			return _ids.Contains(eventID);
		}
	}

	/// <summary>
	/// A movie opened in a control. Playing it reports the new rate, and since nothing can be
	/// decoded here it ends a moment later, reporting rate 0 and the movie's end.
	/// </summary>
	public class QTMovie
	{
		private readonly QTEventListeners _listeners = new QTEventListeners();
		private readonly Action<int, QTEvent> _raise;
		private readonly Timer _timer = new Timer();
		private double _rate;

		internal QTMovie(Action<int, QTEvent> raise)
		{
			_raise = raise;
			_timer.Interval = 100;
			_timer.Tick += new EventHandler(Timer_Tick);
		}

		public QTEventListeners EventListeners
		{
			get { return _listeners; }
		}

		public void Play(double rate)
		{
			SetRate(rate);
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
			if (_rate != 0)
				SetRate(0);
		}

		internal void Close()
		{
			_timer.Stop();
			_timer.Dispose();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			Stop();
			Raise(QTEventIDsEnum.qtEventMovieDidEnd, null);
		}

		private void SetRate(double rate)
		{
			_rate = rate;
			Raise(QTEventIDsEnum.qtEventRateWillChange, rate);
		}

		private void Raise(QTEventIDsEnum eventID, object rate)
		{
			if (_listeners.Contains(eventID))
				_raise((int)eventID, new QTEvent(QTEventObjectParametersEnum.qtEventParamMovieRate, rate));
		}
	}

	/// <summary>
	/// The QuickTime object of an initialized control.
	/// </summary>
	public class QTQuickTime
	{
		private readonly QTExporters _exporters = new QTExporters();

		public QTExporters Exporters
		{
			get { return _exporters; }
		}
	}

	/// <summary>
	/// The exporters made so far; numbered from 1.
	/// </summary>
	public class QTExporters
	{
		private readonly List<QTExporter> _items = new List<QTExporter>();

		public int Count
		{
			get { return _items.Count; }
		}

		public QTExporter this[int index]
		{
			get { return _items[index - 1]; }
		}

		public void Add()
		{
			_items.Add(new QTExporter());
		}
	}

	/// <summary>
	/// Exports the current frame of a movie as a picture file of the type named in TypeName.
	/// </summary>
	public class QTExporter
	{
		private const int FrameWidth = 320;
		private const int FrameHeight = 240;
		private object _source;

		public string TypeName { get; set; }

		public string DestinationFileName { get; set; }

		public void SetDataSource(object source)
		{
			_source = source;
		}

		public void BeginExport()
		{
			if (!(_source is QTMovie))
				throw new InvalidOperationException("The exporter has no movie to export.");
			ImageFormat format;
			switch ((TypeName ?? "").ToUpper())
			{
				case "BMP":
					format = ImageFormat.Bmp;
					break;
				case "JPEG":
					format = ImageFormat.Jpeg;
					break;
				case "PNG":
					format = ImageFormat.Png;
					break;
				default:
					throw new NotSupportedException("No exporter for type " + TypeName + ".");
			}
			using (Bitmap frame = new Bitmap(FrameWidth, FrameHeight, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(frame))
				{
					g.Clear(Color.Black);
				}
				frame.Save(DestinationFileName, format);
			}
		}
	}
}
