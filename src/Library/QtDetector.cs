using System;
using System.IO;

namespace Library
{
	/// <summary>
	/// Detects an installed QuickTime: its version in the registry and its install folder on disk.
	/// </summary>
	public class QtDetector
	{
		private bool _detected;
		private string _version = "";

		public QtDetector()
		{
			try
			{
				int version = QtRegistryReader.GetVersion();
				string installDir = QtRegistryReader.GetInstallDir();
				if (version != 0 && !string.IsNullOrEmpty(installDir) && Directory.Exists(installDir))
				{
					_version = ((version >> 24) & 0xFF) + "." + ((version >> 20) & 0xF) + "." + ((version >> 16) & 0xF);
					_detected = true;
				}
			}
			catch (Exception)
			{
				_detected = false;
			}
		}

		public bool Detected
		{
			get { return _detected; }
		}

		public string Version
		{
			get { return _version; }
		}
	}
}
