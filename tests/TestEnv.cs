using System;
using System.IO;
using Elm.DataLayer;

namespace BraneDor.Tests
{
	/// <summary>
	/// One fresh data folder (and so one fresh database) for the whole test run: the program's
	/// data layer keeps its connection for the life of the process.
	/// </summary>
	public static class TestEnv
	{
		static readonly object _lock = new object();
		static string _folder;

		public static string NewDataFolder()
		{
			lock (_lock)
			{
				if (_folder == null)
				{
					_folder = Path.Combine(Path.GetTempPath(), "braneDorTest-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
					Directory.CreateDirectory(_folder);
					global::BraneDor.Properties.Settings.Default["DataFolder"] = _folder;
					ElmDataModel.GetInstance();
				}
				return _folder;
			}
		}

		/// <summary>A new empty folder under the data folder, for a test's own files.</summary>
		public static string NewFolder(string name)
		{
			string dir = Path.Combine(NewDataFolder(), name + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
