/*
 * Round-trips albums through ExportAlbum and ImportAlbum and checks the zip entries, the stored
 * copy and the media files unpacked to new paths. NewThreePageAlbum stores the source album.
 * Export and Import run the real operations inside TestEnv.OnUi and assert that they report
 * success, and ReadAlbumFromStore reads back through DbAlbums. For cancellation,
 * CancelWhileStoreIsBusy blocks the database from a second SQLite connection, closes the status
 * window once it appears, and then releases the lock. The last test adds a die cut to the library
 * and rebuilds the element from its stored item.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elm;
using Elm.Catalog.Element;
using Elm.DataLayer;
using Elm.Draw;
using Elm.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// Export Album and Import Album of the File menu (ExportAlbum / ImportAlbum), and a library
	/// element stored as a catalogue item and made again from it.
	/// </summary>
	public class ExportImportTests
	{
		[Fact]
		public void ExportThenImport_GivesNewAlbumWithTheSamePagesAndMedia()
		{
			string audio = NewAudioFile();
			DLAlbum source = NewThreePageAlbum(audio);

			string zip = Export(source);
			List<string> entries = ZipEntries(zip);
			Assert.Contains("Album.dat", entries);
			Assert.Contains("Album.map", entries);
			// The one audio file both pages use is packed once.
			Assert.Single(entries.Where(e => e.EndsWith(".wav")));

			DLAlbum imported = Import(zip).Album;

			// The import gets a new name with this prefix and a new id, so it sits beside the
			// source album rather than replacing it.
			Assert.StartsWith("Import_Album_", imported.Name);
			Assert.NotEqual(source.Id, imported.Id);
			DLAlbum stored = ReadAlbumFromStore(imported.Id);
			Assert.Equal(new[] { "Page 1", "Page 2", "Page 3" }, stored.Pages.Select(p => p.Name));
			List<DLAlbumPage> sourcePages = ReadAlbumFromStore(source.Id).Pages.ToList();
			for (int i = 0; i < 3; i++)
			{
				// The stored PageData of both albums is decoded, and the pages are compared by
				// element types in order and by the texts of their ElmText elements.
				List<Element> before = SBPixConverter.Convert(sourcePages[i].PageData).Elements.ToList();
				List<Element> after = SBPixConverter.Convert(stored.Pages[i].PageData).Elements.ToList();
				Assert.Equal(before.Select(e => e.GetType()), after.Select(e => e.GetType()));
				Assert.Equal(before.OfType<ElmText>().Select(t => t.Text), after.OfType<ElmText>().Select(t => t.Text));
				foreach (ElmAudio media in after.OfType<ElmAudio>())
				{
					// The media now refers to the copy that came out of the zip.
					Assert.NotEqual(audio, media.FileName);
					// The copy must hold the same bytes at a different path.
					Assert.Equal(File.ReadAllBytes(audio), File.ReadAllBytes(media.FileName));
				}
			}
			Assert.NotNull(stored.Pages[0].ThumbData);
		}

		[Fact]
		public void Export_ReferencedFileGone_Fails()
		{
			string audio = NewAudioFile();
			DLAlbum source = NewThreePageAlbum(audio);
			File.Delete(audio);

			// ThrowsAny passes for IOException or any subclass of it, such as a missing-file
			// error.
			Assert.ThrowsAny<IOException>(() => Export(source));
		}

		[Fact]
		public void Export_CancelledWhileRunning_WritesNoArchive()
		{
			DLAlbum source = NewThreePageAlbum(NewAudioFile());
			source.FlushPages();
			string exportRoot = Path.Combine(TestEnv.NewDataFolder(), "EMM-Export");
			// Counted first so that a zip left by an earlier export in the same folder is not
			// taken as written now.
			int before = Zips(exportRoot).Count();

			bool done = CancelWhileStoreIsBusy(() => new ExportAlbum().Export("CCC", ElmDataModel.GetInstance().GetAlbum(source.Id)));

			// The cancelled export must report not done, and no new zip may appear.
			Assert.False(done);
			Assert.Equal(before, Zips(exportRoot).Count());
		}

		[Fact]
		public void Import_CancelledWhileRunning_SaysDoneOnlyWhenItAddedTheAlbum()
		{
			string zip = Export(NewThreePageAlbum(NewAudioFile()));
			ImportAlbum importer = new ImportAlbum();

			bool done = CancelWhileStoreIsBusy(() => importer.Import(zip));

			// Either outcome passes; the check is that true goes with an Album set and false with
			// none.
			Assert.Equal(done, importer.Album != null);
		}

		[Fact]
		public void ImportedAlbum_IsInTheEditorsAlbumListAtTheStoresPosition()
		{
			DLAlbum source = NewThreePageAlbum(NewAudioFile());
			string zip = Export(source);
			EditModel editor = null;
			// The editor is built before the import, so the album can reach its list only through
			// AddImportedAlbum.
			TestEnv.OnUi(() => editor = new EditModel());

			ImportAlbum importer = Import(zip);
			// As the File menu does after an import.
			TestEnv.OnUi(() => editor.AddImportedAlbum(importer.Album));

			// The new album must come last, and the editor's ids must match the data model's in
			// the same order.
			Assert.Equal(importer.Album.Id, editor.Albums.Last().Id);
			Assert.Equal(ElmDataModel.GetInstance().Albums.Select(a => a.Id), editor.Albums.Select(a => a.Id));
		}

		[Fact]
		public void DieCutAddedToTheLibrary_IsMadeAgainFromItsCatalogueItem()
		{
			TestEnv.NewDataFolder();
			string file = Path.Combine(TestEnv.NewFolder("diecut"), "heart-" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap shape = new Bitmap(30, 20, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(shape))
				{
					g.Clear(Color.Transparent);
					// The crimson block covers (5, 5) to (14, 12) on a transparent 30 by 20
					// canvas. Pixel (7, 7) lies inside it and (0, 0) stays fully transparent,
					// which the asserts check after the round trip.
					g.FillRectangle(Brushes.Crimson, 5, 5, 10, 8);
				}
				shape.Save(file, ImageFormat.Png);
			}

			AddElements content = new AddElements();
			content.AddCategory("Die Cuts");
			content.AddSubCategory("General");
			DLItem added = content.AddItem(Path.GetFileName(file), "diecut", file, "");
			content.Save();

			DLItemList items = new DLItemList();
			DLSubCategory sub = ElmDataModel.GetInstance().FindCategory("Die Cuts").FindSubCategory("General");
			// The subcategory's thumb list fills items, and the added item is picked out of it by
			// its id.
			ElmDataModel.GetInstance().GetSubCategoryThumbs(sub.Id, items);
			DLItem item = items.Single(i => i.Id == added.Id);
			ElmDieCut made = Assert.IsType<ElmDieCut>(new ElmDbbuilder(item).MakeElement());

			Assert.True(made.SingleColor);
			Bitmap image = (Bitmap)made.Image;
			Assert.Equal(new Size(30, 20), image.Size);
			Assert.Equal(Color.Crimson.ToArgb(), image.GetPixel(7, 7).ToArgb());
			Assert.Equal(0, image.GetPixel(0, 0).A);
		}

		#region test plumbing

		/// <summary>
		/// A saved album of three pages. Pages 1 and 3 hold the same audio file, and every page
		/// holds a text.
		/// </summary>
		private static DLAlbum NewThreePageAlbum(string audio)
		{
			TestEnv.NewDataFolder();
			DLAlbum album = new DLAlbum("Export album " + Guid.NewGuid().ToString("N"));
			album.Status = DLStatus.NEW;
			for (int n = 1; n <= 3; n++)
			{
				SBPix pix = new SBPix("Page " + n, new Size(640, 480));
				// Page 2 has no audio, so pages 1 and 3 share the one file.
				if (n != 2)
				{
					pix.Add(new ElmAudio(audio));
				}
				pix.Add(new ElmText("Text of page " + n));

				DLAlbumPage page = new DLAlbumPage(0, "Page " + n);
				page.Status = DLStatus.NEW;
				int size;
				// size receives each encoded length in turn: first the page data's, then the
				// thumbnail's below.
				page.PageData = SBPixConverter.Convert(pix, out size);
				page.PageDataSize = size;
				using (Bitmap thumb = new Bitmap(64, 48))
				{
					page.ThumbData = Serialize.Convert(thumb, out size);
				}
				page.ThumbDataSize = size;
				album.AddPage(page);
			}
			ElmDataModel.GetInstance().AddAlbum(album);
			return album;
		}

		private static string NewAudioFile()
		{
			string file = Path.Combine(TestEnv.NewFolder("media"), "song.wav");
			byte[] data = new byte[5000];
			// A fixed seed gives the same 5000 bytes on every run.
			new Random(7).NextBytes(data);
			File.WriteAllBytes(file, data);
			return file;
		}

		/// <summary>Exports the album as the File menu does and returns the zip it wrote.</summary>
		private static string Export(DLAlbum album)
		{
			string exportRoot = Path.Combine(TestEnv.NewDataFolder(), "EMM-Export");
			// Zips already present are remembered so that Single picks the one this export added;
			// it fails if none or more than one appeared.
			HashSet<string> before = new HashSet<string>(Zips(exportRoot));
			bool done = false;
			TestEnv.OnUi(() => done = new ExportAlbum().Export("CCC", ElmDataModel.GetInstance().GetAlbum(album.Id)));
			Assert.True(done);
			return Zips(exportRoot).Single(z => !before.Contains(z));
		}

		private static ImportAlbum Import(string zip)
		{
			ImportAlbum importer = new ImportAlbum();
			bool done = false;
			TestEnv.OnUi(() => done = importer.Import(zip));
			Assert.True(done);
			return importer;
		}

		/// <summary>
		/// Runs the export or import on the UI thread while another connection holds the database,
		/// so the work waits for it; the user closes the progress window, which cancels, and the
		/// database is let go.
		/// </summary>
		private static bool CancelWhileStoreIsBusy(Func<bool> work)
		{
			string db = Path.Combine(Path.Combine(TestEnv.NewDataFolder(), "data"), "Elmdata.db");
			using (SQLiteConnection other = new SQLiteConnection("data source=" + db))
			{
				other.Open();
				// BEGIN EXCLUSIVE takes SQLite's exclusive lock at once rather than at the first
				// write, and holds it until the ROLLBACK in the timer.
				new SQLiteCommand("BEGIN EXCLUSIVE", other).ExecuteNonQuery();
				return TestEnv.OnUi(() =>
				{
					// A Windows Forms timer fires only while this thread pumps messages, so it
					// checks for the status window only while work keeps a message loop running.
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
					timer.Tick += (s, e) =>
					{
						Form status = Application.OpenForms.OfType<StatusFrm>().FirstOrDefault();
						if (status != null)
						{
							// The timer is stopped first so the window is closed and the lock
							// released only once.
							timer.Stop();
							status.Close();
							new SQLiteCommand("ROLLBACK", other).ExecuteNonQuery();
						}
					};
					timer.Start();
					// finally disposes the timer even when work throws; the second connection
					// closes when the using block ends.
					try { return work(); }
					finally { timer.Dispose(); }
				});
			}
		}

		private static IEnumerable<string> Zips(string root)
		{
			// A missing folder counts as no zips, e.g. before the first export.
			return Directory.Exists(root) ? Directory.GetFiles(root, "*.zip", SearchOption.AllDirectories) : new string[0];
		}

		private static List<string> ZipEntries(string zip)
		{
			List<string> names = new List<string>();
			using (ZipFile file = new ZipFile(zip))
			{
				foreach (ZipEntry entry in file)
				{
					names.Add(entry.Name);
				}
			}
			return names;
		}

		/// <summary>A copy of the album as the next start reads it from the database.</summary>
		private static DLAlbum ReadAlbumFromStore(int id)
		{
			DLAlbumList albums = new DLAlbumList();
			new DbAlbums().Read(albums);
			// FindItem gives null for an id that was never stored, and the assert reports that.
			DLAlbum stored = albums.FindItem(id);
			Assert.NotNull(stored);
			return stored;
		}

		#endregion
	}
}
