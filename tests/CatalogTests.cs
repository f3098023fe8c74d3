/*
 * Exercises the own-media catalog controls end to end: PhotoControl imports picture files through
 * a real file dialog, a catalog item is double-clicked, and list-box catalogs take drag-and-drop.
 * Every test that touches the database goes through MyPhotos. MyPhotos picks a data folder and the
 * "My Photos" subcategory once and shares them across the tests of the class, so earlier tests may
 * already have put items in it. Import tests start a DialogDriver before the call that opens
 * dialogs and stop it afterwards. RecordingCommander stands in for the commander so a test can
 * read the last command a control sent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elm;
using Elm.Catalog.Core;
using Elm.Catalog.Element;
using Elm.DataLayer;
using Elm.Draw;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The Create tab's own-media catalogs: importing files through PhotoControl (the project's
	/// LoadImageFiles behind it) and activating a catalog item.
	/// </summary>
	public class CatalogTests
	{
		[Fact]
		public void LoadPictures_TwoPictureFiles_AreInMyPhotosCatalogAndDatabase()
		{
			TestEnv.OnUi(() =>
			{
				string folder = TestEnv.NewFolder("photos");
				string first = NewPicture(folder);
				string second = NewPicture(folder);
				ElmSubCategory sub = MyPhotos();

				PhotoControl control = new PhotoControl(PhotoControl.LoadType.Photo, new RecordingCommander());
				control.Catalog = sub;
				// Both paths go in one string, each in double quotes and separated by a space, the
				// form a file dialog's name box takes for several files, e.g. "pic-a.png"
				// "pic-b.png".
				DialogDriver driver = new DialogDriver("\"" + first + "\" \"" + second + "\"");
				// The driver's Windows Forms timer ticks only while this thread pumps messages, so
				// it can act during LoadPictures only while that call runs a message loop, as a
				// modal dialog does.
				bool loaded = control.LoadPictures();
				driver.Stop();

				Assert.True(loaded);
				Assert.False(driver.ErrorListShown);
				List<string> inCatalog = sub.Items.Select(i => i.Name).ToList();
				Assert.Contains(Path.GetFileName(first), inCatalog);
				Assert.Contains(Path.GetFileName(second), inCatalog);

				List<string> inDatabase = NamesInDatabase(sub);
				Assert.Contains(Path.GetFileName(first), inDatabase);
				Assert.Contains(Path.GetFileName(second), inDatabase);
			});
		}

		[Fact]
		public void LoadPictures_FileOfAnotherKind_LeavesCatalogAsItWasAndShowsErrorList()
		{
			TestEnv.OnUi(() =>
			{
				string folder = TestEnv.NewFolder("notpicture");
				string notes = Path.Combine(folder, "notes-" + Guid.NewGuid().ToString("N") + ".txt");
				File.WriteAllText(notes, "not a picture");
				ElmSubCategory sub = MyPhotos();
				// The names are taken before the import because the shared subcategory may already
				// hold items from other tests. Both lists are sorted before comparing, so only the
				// set of names has to stay the same.
				List<string> before = NamesInDatabase(sub);

				PhotoControl control = new PhotoControl(PhotoControl.LoadType.Photo, new RecordingCommander());
				control.Catalog = sub;
				DialogDriver driver = new DialogDriver(notes);
				control.LoadPictures();
				driver.Stop();

				Assert.True(driver.ErrorListShown);
				Assert.DoesNotContain(Path.GetFileName(notes), sub.Items.Select(i => i.Name));
				Assert.Equal(before.OrderBy(n => n), NamesInDatabase(sub).OrderBy(n => n));
			});
		}

		[Fact]
		public void DoubleClickOnCatalogItem_ExecutesAddNewElementWithItsElement()
		{
			TestEnv.OnUi(() =>
			{
				string folder = TestEnv.NewFolder("activate");
				string picture = NewPicture(folder);
				string name = Path.GetFileName(picture);
				ElmSubCategory sub = MyPhotos();
				// The picture is put into the catalog directly rather than through the dialog, so
				// this test needs no DialogDriver.
				AddElements importer = new AddElements { ElmSubCategory = sub };
				importer.AddItem(name, "photo", picture, "");
				importer.Save();

				RecordingCommander commander = new RecordingCommander();
				PhotoControl control = new PhotoControl(PhotoControl.LoadType.Photo, commander);
				control.Catalog = sub;
				using (Form form = new Form())
				{
					control.Dock = DockStyle.Fill;
					form.Controls.Add(control);
					form.Show();
					// Shown panels read their catalog from the database.
					control.RefreshControl();

					// The item is matched by its text, the file name; Single fails if that name is
					// missing or listed twice.
					ListView list = TestEnv.Find<ListView>(control);
					ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == name);
					item.Selected = true;
					// OnDoubleClick is protected on Control, so it is called through reflection on
					// the list itself, raising the list's DoubleClick with the item selected.
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(list, new object[] { EventArgs.Empty });
				}

				// These run after the form is disposed; they only read what RecordingCommander
				// kept.
				Assert.Equal("AddNewElement", commander.Name);
				ElmPhoto photo = Assert.IsType<ElmPhoto>(commander.Arg);
				Assert.Equal(picture, photo.FileLocation);
			});
		}

		[Fact]
		public void AddItem_Photo_RecordsTheByteSizeOfItsThumbnail()
		{
			TestEnv.OnUi(() =>
			{
				string picture = NewPicture(TestEnv.NewFolder("thumbsize"));
				AddElements importer = new AddElements { ElmSubCategory = MyPhotos() };

				DLItem item = importer.AddItem(Path.GetFileName(picture), "photo", picture, "");

				Assert.Equal(item.ThumbNail.Length, item.ThumbNailSize);
			});
		}

		[Fact]
		public void ListBoxCatalog_ItemDraggedOver_IsOfferedACopy()
		{
			TestEnv.OnUi(() =>
			{
				DragEventArgs args = DragArgs(NewCatalogItem());

				// DragArgs starts Effect at None, so Copy here can only come from the control's
				// drag-enter handling.
				DragEvent(new ListBoxCatalogControl<IElm>(), "OnDragEnter", args);

				Assert.Equal(DragDropEffects.Copy, args.Effect);
			});
		}

		[Fact]
		public void ListBoxCatalog_ItemDropped_IsListed()
		{
			TestEnv.OnUi(() =>
			{
				ListBoxCatalogControl<IElm> control = new ListBoxCatalogControl<IElm>();
				ElmSubCategoryItem item = NewCatalogItem();

				DragEvent(control, "OnDragDrop", DragArgs(item));

				Assert.Equal(new object[] { item }, TestEnv.Find<ListBox>(control).Items.Cast<object>());
			});
		}

		[Fact]
		public void ListBoxCatalog_ItemDropped_StaysWhenTheCatalogIsShownAgain()
		{
			TestEnv.OnUi(() =>
			{
				ListBoxCatalogControl<IElm> control = new ListBoxCatalogControl<IElm>();
				Catalog<IElm> catalog = new Catalog<IElm>();
				control.Catalog = catalog;
				ElmSubCategoryItem item = NewCatalogItem();

				// OnDrop is called directly with an empty point. Setting the same Catalog again
				// then rebuilds the list, and the item must still be there in both the catalog and
				// the list box.
				control.OnDrop(Point.Empty, item);
				control.Catalog = catalog;

				Assert.Equal(new ICatalogItem<IElm>[] { item }, catalog.Items);
				Assert.Equal(new object[] { item }, TestEnv.Find<ListBox>(control).Items.Cast<object>());
			});
		}

		[Fact]
		public void ImageThumbBuilder_ReportsTheSizeOfItsThumb()
		{
			Elm.Tools.ImageThumbBuilder builder = new Elm.Tools.ImageThumbBuilder(TestEnv.Blank(100, 80, Color.Red));

			// The reported Width and Height must match the bitmap actually built from the 100 by
			// 80 source.
			Assert.Equal(new Size(builder.Width, builder.Height), builder.Thumb.Size);
		}

		[Fact]
		public void OnlineContentAssistant_HasItsAudioAndScrapsAreas()
		{
			Assert.Equal(new[] { "audio", "scraps" }, new Elm.Content.OnlineContentAssistant().ContentAreaNames);
		}

		#region test plumbing

		private static ElmSubCategoryItem NewCatalogItem()
		{
			return new ElmSubCategoryItem { Name = "dropped", Thumbbuilder = new Elm.Tools.FixedThumbBuilder(TestEnv.Blank(20, 20, Color.Red)) };
		}

		private static DragEventArgs DragArgs(object data)
		{
			// Key state and the x, y point are all zero; the drag allows Copy or Move and starts
			// with Effect None.
			return new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
		}

		/// <summary>Raises a drag event on the control's list box as a drag over it would.</summary>
		private static void DragEvent(Control control, string method, DragEventArgs args)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(TestEnv.Find<ListBox>(control), new object[] { args });
		}

		/// <summary>Records the last command it is asked to run.</summary>
		private class RecordingCommander : ICommander
		{
			/// <summary>
			/// Execute(string) sets only Name, so Arg keeps whatever an earlier call left there.
			/// </summary>
			public string Name;
			public object Arg;

			public event HandleCommandComplete CommandComplete;

			public void Execute(string cmdName)
			{
				Name = cmdName;
			}

			public void Execute(string cmdName, object oneArg)
			{
				Name = cmdName;
				Arg = oneArg;
			}

			public void Execute(string cmdName, object[] args)
			{
				Name = cmdName;
				Arg = args;
			}

			/// <summary>
			/// Undo and the flush do nothing, and NumberUndoCommands is always 0; only the last
			/// Execute call is kept.
			/// </summary>
			public void Undo()
			{
			}

			public void FlushUndoCommands()
			{
			}

			public int NumberUndoCommands()
			{
				return 0;
			}
		}

		/// <summary>
		/// Answers the modal dialogs of an import on the UI thread: types the given file names into
		/// the (Mono) open-file dialog and presses its Open button, and closes the error list,
		/// noting that it was shown.
		/// </summary>
		private class DialogDriver
		{
			/// <summary>
			/// A Windows Forms timer runs OnTick on the thread that started it, between messages,
			/// so the handler can touch the dialog's controls directly.
			/// </summary>
			private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
			private readonly string _fileNames;
			/// <summary>
			/// Set after the first answer so the open-file dialog is filled in only once, even if
			/// it is still visible on later ticks.
			/// </summary>
			private bool _answered;
			public bool ErrorListShown;

			public DialogDriver(string fileNames)
			{
				_fileNames = fileNames;
				_timer.Interval = 100;
				_timer.Tick += OnTick;
				_timer.Start();
			}

			public void Stop()
			{
				_timer.Stop();
				_timer.Dispose();
			}

			private void OnTick(object sender, EventArgs e)
			{
				// The open forms are copied first because closing a form removes it from
				// Application.OpenForms, which would break an enumeration still running over that
				// collection.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					// The error list is recognized by its type name alone; continue skips the
					// file-dialog check for the form just closed.
					if (form.GetType().Name == "FrmError")
					{
						ErrorListShown = true;
						form.Close();
						continue;
					}
					// A dialog window is recognized by a non-public "owner" field holding a
					// FileDialog. Forms without that field give null and are passed over.
					FieldInfo ownerField = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
					FileDialog dialog = ownerField == null ? null : ownerField.GetValue(form) as FileDialog;
					if (dialog != null && !_answered && form.Visible)
					{
						_answered = true;
						ComboBox fileName = (ComboBox)Field(dialog, "fileNameComboBox");
						fileName.Text = _fileNames;
						((Button)Field(dialog, "openSaveButton")).PerformClick();
					}
				}
			}

			private static object Field(FileDialog dialog, string name)
			{
				// Reads a non-public instance field declared on FileDialog itself, so the field
				// name must exist in the Windows Forms implementation the tests run on.
				return typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
			}
		}

		/// <summary>
		/// Static, so it outlives each test instance xUnit makes. The data folder is made only on
		/// the first call; later calls reuse both the folder and the subcategory.
		/// </summary>
		private static ElmSubCategory _myPhotos;

		/// <summary>
		/// The subcategory of the "My Photos" category, taken once as the create panel takes it at
		/// start-up.
		/// </summary>
		private static ElmSubCategory MyPhotos()
		{
			if (_myPhotos == null)
			{
				TestEnv.NewDataFolder();
				IElmCategory photos = new ElmCategoryManager().Categories.Single(c => c.CategoryName == "My Photos");
				_myPhotos = photos.SubCategories.First();
			}
			return _myPhotos;
		}

		private static List<string> NamesInDatabase(ElmSubCategory sub)
		{
			// A new ElmSubCategory over the same data object is loaded through CatalogManager, so
			// the names come from that load and not from sub.Items.
			ElmSubCategory reloaded = CatalogManager.GetInstance().LoadSubCat(new ElmSubCategory(sub.GetDataObject));
			return reloaded.Items.Select(i => i.Name).ToList();
		}

		private static string NewPicture(string folder)
		{
			// The "N" format gives 32 hex digits without hyphens, so every picture gets its own
			// file name even in a shared folder.
			string path = Path.Combine(folder, "pic-" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.CornflowerBlue);
					g.FillEllipse(Brushes.Gold, 5, 5, 20, 15);
				}
				bitmap.Save(path, ImageFormat.Png);
			}
			return path;
		}

		#endregion
	}
}
