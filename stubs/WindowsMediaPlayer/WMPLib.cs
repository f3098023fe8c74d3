// Stand-in for the Windows Media Player type library (WMPLib), which these machines lack.
// It holds only the members the program calls: the play states, the error queue and the media
// items (the one handed to the MediaError event and the player's current one).
using System;
using System.Collections.Generic;
using System.IO;

namespace WMPLib
{
	/// <summary>
	/// The states the stand-in player goes through: nothing loaded, opening a URL, playing,
	/// stopped.
	/// </summary>
	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPlaying = 3,
		wmppsTransitioning = 9,
	}

	public interface IWMPControls
	{
		void stop();
	}

	public interface IWMPErrorItem
	{
		int errorCode { get; }
		string errorDescription { get; }
		object errorContext { get; }
		int remedy { get; }
		string customUrl { get; }
	}

	public interface IWMPError
	{
		int errorCount { get; }
		IWMPErrorItem this[int index] { get; }
	}

	public interface IWMPMedia
	{
		string getAttributeName(int index);
		string getItemInfo(string name);
		double duration { get; }
	}

	/// <summary>
	/// One error of the player's error queue.
	/// </summary>
	internal class WMPErrorItem : IWMPErrorItem
	{
		private readonly int _code;
		private readonly string _description;
		private readonly string _url;

		public WMPErrorItem(int code, string description, string url)
		{
			_code = code;
			_description = description;
			_url = url;
		}

		public int errorCode { get { return _code; } }
		public string errorDescription { get { return _description; } }
		public object errorContext { get { return _url; } }
		public int remedy { get { return 0; } }
		public string customUrl { get { return ""; } }
	}

	/// <summary>
	/// The errors met since the current URL was set.
	/// </summary>
	internal class WMPError : IWMPError
	{
		private readonly List<IWMPErrorItem> _items = new List<IWMPErrorItem>();

		public int errorCount { get { return _items.Count; } }

		public IWMPErrorItem this[int index] { get { return _items[index]; } }

		internal void Add(IWMPErrorItem item)
		{
			_items.Add(item);
		}

		internal void Clear()
		{
			_items.Clear();
		}
	}

	/// <summary>
	/// A media item: its attributes are the source URL, the title and the file type taken from the
	/// URL; its duration is the playing time its header states.
	/// </summary>
	internal class WMPMedia : IWMPMedia
	{
		private static readonly string[] _attributeNames = { "SourceURL", "Title", "FileType" };
		private readonly string _url;

		public WMPMedia(string url)
		{
			_url = url;
		}

		public string getAttributeName(int index)
		{
			return (index >= 0 && index < _attributeNames.Length) ? _attributeNames[index] : "";
		}

		public double duration
		{
			get { return AxWMPLib.MediaLength.Seconds(_url); }
		}

		public string getItemInfo(string name)
		{
			switch (name)
			{
				case "SourceURL":
					return _url;
				case "Title":
					return Path.GetFileNameWithoutExtension(_url);
				case "FileType":
					return Path.GetExtension(_url).TrimStart('.').ToLower();
				default:
					return "";
			}
		}
	}
}
