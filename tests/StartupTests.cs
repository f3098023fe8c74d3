using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Elm;
using Elm.DataLayer;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The main window started as Program.Main starts it (new BraneDor(), shown on the UI thread's
	/// message loop), on a data folder that holds no album yet. A process has one main window, so
	/// the tests share it.
	/// </summary>
	[Collection(TestEnv.MainWindowCollection)]
	public class StartupTests
	{
		[Fact]
		public void Start_WithoutAlbums_ComesUpOnUntitledWithScrapsOnCreateTab()
		{
			TestEnv.MainWindow window = TestEnv.Window();

			Assert.Equal("untitled", window.StartAlbum.Name);
			Assert.Equal("Scraps", window.StartCatalog);
			Assert.True(window.StartPageOnEditCanvas);
			Assert.True(window.SameModeController);
		}

		[Fact]
		public void Close_OnUntitled_AsksToNameIt_AndCancelKeepsTheWindowOpen()
		{
			List<string> buttons = new List<string>();
			bool stillOpen = false;

			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				BraneDor form = window.Form;
				window.Config.Commander.Execute("SetAlbum", window.StartAlbum);
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
				answer.Interval = 200;
				answer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						if (open != form && open.Modal && buttons.Count == 0)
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
	}
}
