using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elm;
using Elm.Draw;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// Print and Print Preview of the File menu (Dvd.PrintAlbum / PrintPage). They need a print
	/// system with a default printer (CUPS with a PDF queue): Mono's printing throws "No printers are
	/// installed" without one, even for a preview.
	/// </summary>
	[Collection(TestEnv.MainWindowCollection)]
	public class PrintTests
	{
		[Fact]
		public void ThreePageAlbum_PreviewsAsThreeLandscapePages_WithEachElementInPlace()
		{
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				BraneDorConfig config = window.Config;
				config.Commander.Execute("AddNewAlbum", "print album " + Guid.NewGuid().ToString("N"));
				ElmImage[] elements = new ElmImage[3];
				for (int i = 0; i < 3; i++)
				{
					if (i > 0)
					{
						config.Commander.Execute("AddNewPage", -1);
					}
					elements[i] = new ElmImage(TestEnv.Blank(120, 80, Color.Red));
					Image read = elements[i].Image;
					elements[i].LocationF = new PointF(60 + 160 * i, 100);
					elements[i].SizeF = new SizeF(120, 80);
					config.Commander.Execute("AddElement", elements[i]);
				}
				Size pictureSize = config.Model.SelectedAlbumPage.Picture.Size;

				// As the File menu builds it.
				Dvd.PrintAlbum printAlbum = new Dvd.PrintAlbum();
				printAlbum.AddPageRange(config.Model.AlbumPages);
				PreviewPrintController preview = new PreviewPrintController();
				printAlbum.Document.PrintController = preview;
				List<bool> landscape = new List<bool>();
				printAlbum.Document.PrintPage += (s, e) => landscape.Add(e.PageSettings.Landscape);
				printAlbum.Print();
				PreviewPageInfo[] pages = preview.GetPreviewPageInfo();

				Assert.Equal(3, pages.Length);
				Assert.Equal(new[] { true, true, true }, landscape);
				// The page picture is fitted, centred, into the page bounds less a tenth of their
				// width on every side.
				Rectangle area = printAlbum.Document.DefaultPageSettings.Bounds;
				area.Inflate(-area.Width / 10, -area.Width / 10);
				float scale = Math.Min((float)area.Width / pictureSize.Width, (float)area.Height / pictureSize.Height);
				PointF origin = new PointF(area.X + (area.Width - pictureSize.Width * scale) / 2,
					area.Y + (area.Height - pictureSize.Height * scale) / 2);
				for (int page = 0; page < 3; page++)
				{
					Bitmap image = (Bitmap)pages[page].Image;
					for (int spot = 0; spot < 3; spot++)
					{
						RectangleF b = new RectangleF(elements[spot].LocationF, elements[spot].SizeF);
						Color c = image.GetPixel((int)(origin.X + (b.X + b.Width / 2) * scale),
							(int)(origin.Y + (b.Y + b.Height / 2) * scale));
						Assert.True(spot == page ? TestEnv.IsRed(c) : c.ToArgb() == Color.White.ToArgb(),
							"page " + (page + 1) + ", place of page " + (spot + 1) + "'s element: " + c);
					}
				}
			});
		}

		[Fact]
		public void PrintFromFileMenu_AlbumWithNoPages_PrintsNothingAndShowsNoFailure()
		{
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				BraneDorConfig config = window.Config;
				config.Commander.Execute("AddNewAlbum", "print album " + Guid.NewGuid().ToString("N"));
				config.Commander.Execute("PageDelete", 0);
				Assert.Empty(config.Model.AlbumPages);
				List<string> messages = new List<string>();
				Timer timer = new Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						if (text != null)
						{
							messages.Add((string)text.GetValue(form));
							form.Close();
						}
						else if (form.AcceptButton != null)
						{
							// The print dialog: OK, as the user prints.
							form.AcceptButton.PerformClick();
						}
						else
						{
							form.Close();
						}
					}
				};
				timer.Start();
				try
				{
					((ToolStripMenuItem)typeof(global::BraneDor.BraneDor)
						.GetField("printToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic)
						.GetValue(window.Form)).PerformClick();
				}
				finally
				{
					timer.Stop();
					// Other tests find the window on an album with a page.
					config.Commander.Execute("AddNewAlbum", "album " + Guid.NewGuid().ToString("N"));
				}

				Assert.Empty(messages);
			});
		}
	}
}
