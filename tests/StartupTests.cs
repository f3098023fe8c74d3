/*
 * Checks the start state of the main window and the album dialogs' behaviour, using the one window
 * TestEnv.Window builds for the whole run. Each test does its UI work inside TestEnv.OnUi on the
 * single UI thread. It copies results into locals and asserts on them after OnUi returns. Dialogs
 * that block, such as the closing question and ShowDialog, are answered by a Windows Forms timer,
 * whose Tick runs on the same thread inside the dialog's modal loop. Several tests first execute
 * SetAlbum with the start album so that the window is working on "untitled" again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
			// The Start values were recorded once, when the window was first built, so they
			// describe the start state even if earlier tests have changed the window since.
			TestEnv.MainWindow window = TestEnv.Window();

			Assert.Equal("untitled", window.StartAlbum.Name);
			Assert.Equal("Scraps", window.StartCatalog);
			// True only when a page is selected, the edit canvas is visible, and the canvas's
			// non-public Picture is that page's picture.
			Assert.True(window.StartPageOnEditCanvas);
			Assert.True(window.SameModeController);
		}

		[Fact]
		public void Close_OnUntitled_AsksToNameIt_AndCancelKeepsTheWindowOpen()
		{
			// Filled by the timer. The Count == 0 check means only the first modal dialog's
			// buttons are collected.
			List<string> buttons = new List<string>();
			bool stillOpen = false;

			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				BraneDor form = window.Form;
				// Other tests in this collection add albums, so this switches back to "untitled"
				// to make closing ask for a name.
				window.Config.Commander.Execute("SetAlbum", window.StartAlbum);
				// Ticks every 200 ms on the UI thread, which lets it reach the question dialog
				// while form.Close() is still blocked inside it.
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
				answer.Interval = 200;
				answer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						// Skips the main window and picks the first other modal form, which is the
						// closing question.
						if (open != form && open.Modal && buttons.Count == 0)
						{
							foreach (Control c in open.Controls)
							{
								if (c is Button)
								{
									buttons.Add(c.Text);
								}
							}
							// Setting DialogResult on a modal form ends its ShowDialog with
							// Cancel, as if the user had pressed Cancel.
							open.DialogResult = DialogResult.Cancel;
							break;
						}
					}
				};
				answer.Start();
				form.Close();
				// Stopped here so it cannot answer dialogs shown by later tests.
				answer.Stop();

				// The window counts as open only if it is both undisposed and still visible after
				// Close returned.
				stillOpen = !form.IsDisposed && form.Visible;
			});

			Assert.Contains("Yes", buttons);
			Assert.Contains("No", buttons);
			Assert.Contains("Cancel", buttons);
			Assert.True(stillOpen);
		}

		[Fact]
		public void Designer_BodyStartsBelowTheTitleAndReachesTheBottom()
		{
			TestEnv.MainWindow window = TestEnv.Window();
			Rectangle title = Rectangle.Empty, body = Rectangle.Empty, shown = Rectangle.Empty;
			TestEnv.OnUi(() =>
			{
				title = window.Form.Designer.TitleControl.Bounds;
				body = window.Form.Designer.BodyControl.Bounds;
				shown = window.Form.Designer.DisplayRectangle;
			});

			// Equal edges mean no gap and no overlap between the title and the body.
			Assert.Equal(title.Bottom, body.Top);
			// DisplayRectangle is the designer's client area, so the body must reach its bottom
			// edge.
			Assert.Equal(shown.Bottom, body.Bottom);
		}

		[Fact]
		public void NewAlbum_TakenName_WarnsAndKeepsTheDialogOpen()
		{
			TestEnv.MainWindow window = TestEnv.Window();
			bool openAfterWarning = false;
			DialogResult result = DialogResult.None;
			TestEnv.OnUi(() =>
			{
				window.Config.Commander.Execute("SetAlbum", window.StartAlbum);
				using (AlbumForm dlg = new AlbumForm(AlbumForm.AlbumCmdType.New))
				{
					// The step goes from 0 (type a name and click OK) to 1 (waiting for the
					// warning) to 2 (warning answered; record visibility and cancel).
					int step = 0;
					System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
					user.Interval = 200;
					user.Tick += delegate
					{
						// Recomputed on every tick. Any modal form other than the dialog is taken
						// to be the warning.
						Form warning = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != dlg);
						if (step == 0)
						{
							// The start album already exists in the store, so its name is taken.
							TestEnv.Find<TextBox>(dlg).Text = window.StartAlbum.Name;
							// BeginInvoke queues the click so that it, and any warning it shows,
							// runs after this Tick handler has returned.
							dlg.BeginInvoke((MethodInvoker)Ok(dlg).PerformClick);
							step = 1;
						}
						else if (warning != null)
						{
							warning.DialogResult = DialogResult.OK;
							step = 2;
						}
						else if (step == 2)
						{
							openAfterWarning = dlg.Visible;
							dlg.DialogResult = DialogResult.Cancel;
						}
					};
					user.Start();
					// Blocks until the timer sets the dialog's result to Cancel.
					result = dlg.ShowDialog();
					user.Stop();
				}
			});

			Assert.True(openAfterWarning);
			Assert.Equal(DialogResult.Cancel, result);
		}

		[Fact]
		public void NewAlbum_NameTypedThenCleared_DisablesOk()
		{
			// Called only so that the data folder and main window exist before the dialog is
			// built.
			TestEnv.Window();
			bool okWithName = false, okWithoutName = true;
			TestEnv.OnUi(() =>
			{
				using (AlbumForm dlg = new AlbumForm(AlbumForm.AlbumCmdType.New))
				{
					// Show, not ShowDialog, so the test keeps running and can change the text
					// directly.
					dlg.Show();
					TextBox name = TestEnv.Find<TextBox>(dlg);
					name.Text = "a";
					okWithName = Ok(dlg).Enabled;
					name.Text = "";
					okWithoutName = Ok(dlg).Enabled;
				}
			});

			Assert.True(okWithName);
			Assert.False(okWithoutName);
		}

		[Fact]
		public void SaveAs_OnUntitledWithNoName_KeepsItsName()
		{
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				window.Config.Commander.Execute("SetAlbum", window.StartAlbum);
				using (AlbumForm dlg = new AlbumForm(AlbumForm.AlbumCmdType.SaveAs))
				{
					dlg.Show();
					// The name box is left empty, so OK is clicked with no name typed.
					Ok(dlg).PerformClick();
				}
			});

			Assert.Equal("untitled", window.StartAlbum.Name);
		}

		private static Button Ok(Form dlg)
		{
			// Single throws unless exactly one direct child button has the text "OK".
			return dlg.Controls.OfType<Button>().Single(b => b.Text == "OK");
		}
	}
}
