using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Elm;
using Elm.DataLayer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("BraneDor.Tests.MainWindowFirst", "BraneDor.Tests")]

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
	
		static Control _invoker;

		/// <summary>
		/// Runs the action on the test run's one UI thread, as the program runs everything on its
		/// one UI thread. Under Mono every BackgroundWorker reports its progress and completion to
		/// the first thread that made a control, so that thread must be this one and stay alive.
		/// </summary>
		public static void OnUi(Action action)
		{
			lock (_lock)
			{
				if (_invoker == null)
				{
					ManualResetEvent ready = new ManualResetEvent(false);
					Thread thread = new Thread(() =>
					{
						SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
						_invoker = new Control();
						_invoker.CreateControl();
						ready.Set();
						Application.Run();
					});
					thread.SetApartmentState(ApartmentState.STA);
					thread.IsBackground = true;
					thread.Start();
					ready.WaitOne();
				}
			}
			Exception failure = null;
			_invoker.Invoke((MethodInvoker)(() =>
			{
				try { action(); }
				catch (Exception e) { failure = e; }
			}));
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		public static T OnUi<T>(Func<T> func)
		{
			T result = default(T);
			OnUi(() => { result = func(); });
			return result;
		}
	
		static MainWindow _window;

		/// <summary>The tests that work in the main window: they run first, before other tests
		/// change the album store behind the window's album list.</summary>
		public const string MainWindowCollection = "Main window";

		/// <summary>
		/// The main window, built once on the UI thread as Program.Main builds it, on a data folder
		/// that holds no album yet, and kept open for the rest of the run: a process has one main
		/// window.
		/// </summary>
		public static MainWindow Window()
		{
			lock (_lock)
			{
				if (_window == null)
				{
					NewDataFolder();
					ElmDataModel data = ElmDataModel.GetInstance();
					foreach (DLAlbum a in new List<DLAlbum>(data.Albums))
					{
						data.DeleteAlbum(a.Id);
					}
					global::BraneDor.Properties.Settings.Default.LastAlbum = "";
					MainWindow window = new MainWindow();
					OnUi(() =>
					{
						window.Form = new BraneDor();
						window.Form.Show();
						window.Config = BraneDorConfig.GetInstance();
						window.StartAlbum = window.Config.Model.SelectedAlbum;
						window.SameModeController = ElementConfig.Mode == window.Config.Mode;
						CreatePanelControl create = Find<CreatePanelControl>(window.Form);
						window.StartCatalog = create.Visible ? create.GetActiveControlName() : null;
						Page page = window.Config.Model.SelectedAlbumPage;
						window.StartPageOnEditCanvas = page != null && window.Config.EditCanvas.Visible &&
							typeof(EPCanvas).GetProperty("Picture", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
								.GetValue(window.Config.EditCanvas, null) == page.Picture;
					});
					_window = window;
					// At the end of the run the window goes without its closing questions, which
					// would wait for an answer that never comes.
					AppDomain.CurrentDomain.DomainUnload += delegate { OnUi(() => window.Form.Dispose()); };
				}
				return _window;
			}
		}

		public class MainWindow
		{
			public BraneDor Form;
			public BraneDorConfig Config;
			/// <summary>The album the window came up on.</summary>
			public SBPixAlbum StartAlbum;
			public bool SameModeController;
			/// <summary>The catalog the Create tab showed at start, null where the tab was hidden.</summary>
			public string StartCatalog;
			public bool StartPageOnEditCanvas;
		}

		/// <summary>A picture of one colour.</summary>
		public static Bitmap Blank(int width, int height, Color color)
		{
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(color);
			}
			return bitmap;
		}

		public static bool IsRed(Color c)
		{
			return c.R > 200 && c.G < 60 && c.B < 60;
		}

		/// <summary>The first control of the type under the parent, depth first.</summary>
		public static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T ?? Find<T>(c);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class MainWindowFirst : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
		{
			// Before any test: Mono posts every BackgroundWorker's reports to the thread that first
			// touched Windows Forms' synchronization context, which must be the UI thread.
			TestEnv.OnUi(() => { });
			return testCollections.OrderBy(c => c.DisplayName == TestEnv.MainWindowCollection ? 0 : 1);
		}
	}
}
