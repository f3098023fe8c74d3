using System;
using System.IO;
using Microsoft.Win32;

namespace Library
{
	/// <summary>
	/// Reads what a QuickTime install leaves in the registry: the player's install folder and
	/// version, and the registration of its ActiveX control.
	/// </summary>
	public class QtRegistryReader
	{
		private const string QuickTimeKey = @"SOFTWARE\Apple Computer, Inc.\QuickTime";
		private const string ControlProgId = @"QTOControl.QTControl\CLSID";

		/// <summary>
		/// The ActiveX control can be created when its class is registered with a server file
		/// that exists.
		/// </summary>
		public static bool CanBeUsed()
		{
			try
			{
				string clsid = ReadString(Registry.ClassesRoot, ControlProgId, "");
				if (string.IsNullOrEmpty(clsid))
					return false;
				string server = ReadString(Registry.ClassesRoot, @"CLSID\" + clsid + @"\InprocServer32", "");
				return !string.IsNullOrEmpty(server) && File.Exists(server);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The folder QuickTime was installed to, or null.
		/// </summary>
		internal static string GetInstallDir()
		{
			return ReadString(Registry.LocalMachine, QuickTimeKey, "InstallDir");
		}

		/// <summary>
		/// The installed version as the registry holds it (major version in the top byte, then a
		/// digit each for minor and fix), or 0.
		/// </summary>
		internal static int GetVersion()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(QuickTimeKey))
			{
				object value = (key == null) ? null : key.GetValue("Version");
				return (value is int) ? (int)value : 0;
			}
		}

		private static string ReadString(RegistryKey root, string path, string name)
		{
			using (RegistryKey key = root.OpenSubKey(path))
			{
				return (key == null) ? null : key.GetValue(name) as string;
			}
		}
	}
}
