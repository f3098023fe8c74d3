using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elm;
using Elm.DataLayer;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The main window started as Program.Main starts it (Application.Run(new BraneDor())), on a
	/// data folder that holds no album yet. A process has one main window, so the tests share it.
	/// </summary>
	public class StartupTests : IClassFixture<StartupTests.MainWindow>
	{
		readonly MainWindow _window;

		public StartupTests(MainWindow window)
		{
			_window = window;
		}

		[Fact]
		public void Start_WithoutAlbums_ComesUpOnUntitledWithScrapsOnCreateTab()
		{
			string album = null;
			string createPage = null;
			bool createPanelShown = false;
			bool pageOnEditCanvas = false;
			bool sameModeController = false;

			_window.Run(form =>
			{
				BraneDorConfig config = BraneDorConfig.GetInstance();
				album = config.Model.SelectedAlbum.Name;

				CreatePanelControl create = Find<CreatePanelControl>(form);
				createPage = create.GetActiveControlName();
				createPanelShown = create.Visible;

				Page page = config.Model.SelectedAlbumPage;
				PropertyInfo picture = typeof(EPCanvas).GetProperty("Picture", BindingFlags.Instance | BindingFlags.NonPublic);
				pageOnEditCanvas = page != null && config.EditCanvas.Visible &&
					picture.GetValue(config.EditCanvas, null) == page.Picture;
				sameModeController = ElementConfig.Mode == config.Mode;
			});

			Assert.Equal("untitled", album);
			Assert.Equal("Scraps", createPage);
			Assert.True(createPanelShown);
			Assert.True(pageOnEditCanvas);
			Assert.True(sameModeController);
		}

		[Fact]
		public void Close_OnUntitled_AsksToNameIt_AndCancelKeepsTheWindowOpen()
		{
			List<string> buttons = new List<string>();
			bool stillOpen = false;

			_window.Run(form =>
			{
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
				answer.Interval = 200;
				answer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						if (open != form && buttons.Count == 0)
						{
							foreach (Control c in open.Controls)
							{
								if (c is Button)
								{
									buttons.Add(c.Text);
								}
							}
							open.DialogResult = DialogResult.Cancel;
							break;
						}
					}
				};
				answer.Start();
				form.Close();
				answer.Stop();

				stillOpen = !form.IsDisposed && form.Visible;
			});

			Assert.Contains("Yes", buttons);
			Assert.Contains("No", buttons);
			Assert.Contains("Cancel", buttons);
			Assert.True(stillOpen);
		}

		static T Find<T>(Control parent) where T : Control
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

		/// <summary>
		/// Empties the album store, then runs the main window on its own thread until the tests
		/// are done; the message loop is then left without closing the window.
		/// </summary>
		public class MainWindow : IDisposable
		{
			readonly Thread _thread;
			readonly ManualResetEvent _shown = new ManualResetEvent(false);
			BraneDor _form;
			Exception _failure;

			public MainWindow()
			{
				TestEnv.NewDataFolder();
				ElmDataModel data = ElmDataModel.GetInstance();
				foreach (DLAlbum a in new List<DLAlbum>(data.Albums))
				{
					data.DeleteAlbum(a.Id);
				}
				global::BraneDor.Properties.Settings.Default.LastAlbum = "";

				_thread = new Thread(() =>
				{
					try
					{
						_form = new BraneDor();
						_form.Shown += delegate { _form.BeginInvoke((MethodInvoker)delegate { _shown.Set(); }); };
						Application.Run(_form);
					}
					catch (Exception e)
					{
						_failure = e;
					}
					_shown.Set();
					if (_form != null)
					{
						_form.Dispose();
					}
				});
				_thread.SetApartmentState(ApartmentState.STA);
				_thread.Start();
				_shown.WaitOne(TimeSpan.FromMinutes(2));
			}

			/// <summary>Runs check on the window's thread.</summary>
			public void Run(Action<BraneDor> check)
			{
				if (_failure != null)
				{
					throw new Exception("the main window failed to start", _failure);
				}
				Assert.True(_form != null && _form.IsHandleCreated, "the main window did not come up");
				_form.Invoke((MethodInvoker)delegate { check(_form); });
			}

			public void Dispose()
			{
				if (_form != null && _form.IsHandleCreated)
				{
					_form.BeginInvoke((MethodInvoker)delegate { Application.ExitThread(); });
				}
				_thread.Join(TimeSpan.FromMinutes(1));
			}
		}
	}
}
