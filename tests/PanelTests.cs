/*
 * Drives the program's main window through its editor on the UI thread, one fresh album per test,
 * and checks the results on the edit model, the canvases' element-node maps and the pages read
 * back from the database. User input is imitated: protected mouse and click handlers are invoked
 * by reflection, element menus are recorded by MenuRecorder instead of shown, and modal dialogs
 * are filled or closed by Windows Forms timers (TextDialogDriver, CloseModals), since the call
 * that opens one waits until it closes. OnWindow always returns the window to the Scraps tab, so
 * tests that change shared state, such as settings, billing or the default picture file, restore
 * it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalnoLio;
using DevComponents.DotNetBar;
using Elm;
using Elm.DataLayer;
using Elm.Draw;
using UMD.HCIL.Piccolo;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The panels and canvas parts the main window joins: the element menu, the text dialog, the
	/// audio icon, drops on the edit canvas, the View tab's remote and page manager, the cover
	/// pages and Order DVD. The tests run in the program's main window, each on a new album.
	/// </summary>
	[Collection(TestEnv.MainWindowCollection)]
	public class PanelTests
	{
		[Fact]
		public void ElementMenu_ItemsRunTheirCommandsOnThePage()
		{
			// The fresh album's selected page is where each AddElement command puts its element,
			// and PageElements reads that same page.
			OnWindow((window, config) =>
			{
				ElmImage scrap = new ElmImage(Blank(20, Color.Blue));
				ElmDieCut dieCut = new ElmDieCut(Blank(20, Color.White));
				ElmText text = new ElmText("words");
				config.Commander.Execute("AddElement", scrap);
				config.Commander.Execute("AddElement", dieCut);
				config.Commander.Execute("AddElement", text);
				// Each ShowElementMenu call builds a new RecordingMenu, so Last always holds the
				// items of the most recent menu.
				MenuRecorder menus = new MenuRecorder(config.EditCanvas);

				menus.ShowElementMenu(dieCut, Point.Empty);
				Assert.True(menus.Last.ColorShown);
				Assert.DoesNotContain("EditText", menus.Last.Items.Keys);
				// Items run with a null sender; sending to back makes the die cut the first of the
				// page's elements, which the assert checks by list order.
				menus.Last.Click("SendToBack");
				Assert.Same(dieCut, PageElements(config).First());
				ColorPickerDropDown picker = new ColorPickerDropDown("ChangeColor", "Change Color");
				picker.SelectedColor = Color.Red;
				// The ChangeColor handler gets a picker set to red as its sender; (10,10) is the
				// centre of the 20 by 20 die cut image, so that pixel must be red afterwards.
				menus.Last.Items["ChangeColor"](picker, EventArgs.Empty);
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)dieCut.Image).GetPixel(10, 10).ToArgb());
				menus.Last.Click("Delete");
				Assert.DoesNotContain(dieCut, PageElements(config));

				// A text element's menu differs: no colour state, an EditText item and no Mirror
				// item.
				menus.ShowElementMenu(text, Point.Empty);
				Assert.False(menus.Last.ColorShown);
				Assert.Contains("EditText", menus.Last.Items.Keys);
				Assert.DoesNotContain("Mirror", menus.Last.Items.Keys);
				menus.Last.Click("BringToFront");
				Assert.Same(text, PageElements(config).Last());
			});
		}

		[Fact]
		public void TextButton_AddsTextThatADoubleClickEdits()
		{
			OnWindow((window, config) =>
			{
				// The driver's timer starts before AddText, so it can fill and confirm the text
				// dialog while AddText waits on it; disposing stops the timer even if no dialog
				// appeared.
				using (TextDialogDriver driver = new TextDialogDriver("Hello", 0))
				{
					config.EditCanvas.AddText(new Font("Arial", 20));
				}
				ElmText text = PageElements(config).OfType<ElmText>().Single();
				Assert.Equal("Hello", text.Text);
				Assert.Equal(20f, text.Font.Size);
				Assert.True(text.SizeF.Width > 0);

				// ElementNodeMap gives the canvas node drawn for the element; double-clicking it
				// opens the same dialog, here answered with "Bye" and alignment index 1.
				PNode node = config.EditCanvas.ElementNodeMap[text];
				using (TextDialogDriver driver = new TextDialogDriver("Bye", 1))
				{
					node.OnDoubleClick(null);
				}
				Assert.Equal("Bye", text.Text);
				Assert.Equal(StringAlignment.Center, text.Alignment);
				// The node drawn for the text must show the edited text as well, not only the
				// element.
				Assert.Equal("Bye", ((UMD.HCIL.Piccolo.Nodes.PText)config.EditCanvas.ElementNodeMap[text]).Text);
			});
		}

		[Fact]
		public void AudioIcon_ShownForPageAudio_DeleteRemovesIt()
		{
			OnWindow((window, config) =>
			{
				// Each call gets a new folder, so the audio file name can be the same in every
				// run.
				string wav = Path.Combine(TestEnv.NewFolder("audio"), "song.wav");
				File.WriteAllBytes(wav, new byte[64]);
				EditTitlePanel title = (EditTitlePanel)config.EditCanvas.TitlePanel;
				// The icon is found by its control name in the title panel's icon tray; it is
				// disabled while the page has no audio.
				Control icon = title.IconTray.Controls["EditTitlePanel.AudioIcon"];
				Assert.False(icon.Enabled);

				config.Commander.Execute("AddElement", new ElmAudio(wav));
				Assert.True(icon.Enabled);

				// The delete handler is called directly, with the icon as its sender.
				title.OnDeleteAudio(icon, EventArgs.Empty);
				Assert.False(icon.Enabled);
				Assert.Empty(PageElements(config).OfType<ElmAudio>());
			});
		}

		[Fact]
		public void DropImageOnFrame_PutsItInTheFrame()
		{
			OnWindow((window, config) =>
			{
				// The frame spans 200 to 400 across and 150 to 300 down, so its centre is
				// (300,225), the drop point used below.
				ElmNFrame frame = new ElmNFrame(Blank(100, Color.Gray), Blank(100, Color.White), Blank(100, Color.White));
				frame.LocationF = new PointF(200, 150);
				frame.SizeF = new SizeF(200, 150);
				config.Commander.Execute("AddElement", frame);
				ElmImage image = new ElmImage(Blank(30, Color.Red));

				// ToClient turns the point into canvas client coordinates; Dragged wraps the image
				// as a catalog item.
				config.EditCanvas.OnDrop(config.EditCanvas.ToClient(new Point(300, 225)), Dragged(image));

				// An image dropped on a frame becomes the frame's photo rather than a separate
				// element of the page.
				Assert.Same(image.Image, frame.Photo);
				Assert.DoesNotContain(image, PageElements(config));
			});
		}

		[Fact]
		public void IsBaseType_OfDraggedFormatNamingATypeOutsideTheProgram_IsFalse()
		{
			// A Bitmap names a type outside the element hierarchy, so it must not count as an
			// Element.
			Assert.False(Elm.TypeX.IsBaseType(typeof(Bitmap).FullName, typeof(Element).FullName));
		}

		[Fact]
		public void DropImage_TheNewElementIsSelected()
		{
			OnWindow((window, config) =>
			{
				ElmImage image = new ElmImage(Blank(30, Color.Red));

				config.EditCanvas.OnDrop(config.EditCanvas.ToClient(new Point(300, 225)), Dragged(image));

				// The selection holds exactly the dropped element and nothing else.
				Assert.Equal(new Elm.Draw.Element[] { image }, config.Model.SelectedElements);
			});
		}

		[Fact]
		public void EditTitlePanel_PreferredHeightHoldsItsLowerPanel()
		{
			OnWindow((window, config) =>
			{
				Control title = config.EditCanvas.TitlePanel;
				// The preferred height asked with Size.Empty must reach at least the bottom of
				// LowerPanel.
				Assert.True(title.Controls["LowerPanel"].Bottom <= title.GetPreferredSize(Size.Empty).Height);
			});
		}

		[Fact]
		public void NewPageButton_OnlyALeftClickReleasedOnItAddsAPage()
		{
			OnWindow((window, config) =>
			{
				// Find searches all nested controls; the mouse events go to the button's child
				// control named image.
				Control image = config.EditCanvas.TitlePanel.Controls.Find("btnNewPage", true).Single().Controls["image"];

				// A right click, and a left press released at (200,10), must both leave the album
				// at its one page; only a left press and release at (10,10) adds a page.
				PressAndRelease(image, MouseButtons.Right, new Point(10, 10));
				PressAndRelease(image, MouseButtons.Left, new Point(200, 10));
				Assert.Single(config.Model.AlbumPages);
				PressAndRelease(image, MouseButtons.Left, new Point(10, 10));
				Assert.Equal(2, config.Model.AlbumPages.Count());
			});
		}

		[Fact]
		public void DropBackground_BecomesTheBackgroundOfNewPages()
		{
			OnWindow((window, config) =>
			{
				// The defaults object is kept so the finally block can reset the background it
				// stores.
				DefaultPictureInfo defaults = config.EditCanvas.DefaultPictureInfo;
				try
				{
					ElmBackImage background = new ElmBackImage(Blank(50, Color.Yellow));
					// A dropped background is stored in the default picture file, which is read
					// back here from its path.
					config.EditCanvas.OnDrop(new Point(10, 10), Dragged(background));
					Assert.NotNull(DefaultPictureInfo.FromFile(defaults.FullPathName).Background);

					// With -1, AddNewPage adds a page that becomes the selected one, and it must
					// start with exactly one background element.
					config.Commander.Execute("AddNewPage", -1);
					Assert.Single(PageElements(config).OfType<ElmBackImage>());
				}
				finally
				{
					// The data folder is shared by the tests: later pages start plain again.
					defaults.Background = null;
					// Writing the file as well keeps later FromFile reads in step with the reset
					// object.
					defaults.ToFile();
				}
			});
		}

		[Fact]
		public void PictureInfoFile_HoldingAnotherKindOfData_IsRefused()
		{
			// A serialized SBPix is written where a DefaultPictureInfo is expected, so reading it
			// must throw instead of returning a wrong type.
			string path = Path.Combine(TestEnv.NewFolder("defaults"), "DefaultPicture.dat");
			Serialize.ToFile(path, new SBPix("page"));

			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => DefaultPictureInfo.FromFile(path));
		}

		[Fact]
		public void Remote_StepsThroughThreePagePreviewByItsArrows()
		{
			OnWindow((window, config) =>
			{
				// Three pages, each with a Prev and a Next button, already saved through the
				// model.
				List<Page> pages = NewAlbumWithArrows(config, 3);
				((ITabGroup)window).SelectTabPage("Preview");
				ViewModel view = config.ViewModel;
				// The remote control's wheel is its single ImageMap; Press sends it left-button
				// events at wheel coordinates.
				ImageMap wheel = window.GetRemoteControl().Controls.OfType<ImageMap>().Single();
				Assert.Equal(0, view.CurrentPageIndex);
				AssertPreviewShows(config, pages[0]);

				// The next arrow is highlighted first: select turns to page 2.
				Press(wheel, 72, 72);
				Assert.Equal(1, view.CurrentPageIndex);
				AssertPreviewShows(config, pages[1]);

				// Right steps round to the previous arrow; select goes back.
				Press(wheel, 120, 72);
				// After the right step, the highlighted pick is the previous arrow.
				Assert.Equal(NavCommand.Prev, ((ElmButton)view.Picks.Pick).Command);
				Press(wheel, 72, 72);
				Assert.Equal(0, view.CurrentPageIndex);

				// Left from the next arrow, then select: back from page 1 is the last page.
				Press(wheel, 25, 72);
				Press(wheel, 72, 72);
				Assert.Equal(2, view.CurrentPageIndex);
				AssertPreviewShows(config, pages[2]);
			});
		}

		[Fact]
		public void PageManager_MovesThirdPageToFrontAndDeletes_AlbumKeepsTheOrder()
		{
			OnWindow((window, config) =>
			{
				List<Page> pages = NewAlbumWithArrows(config, 3);
				// The album Id is kept to read its stored pages back after each change.
				int albumId = config.Model.SelectedAlbum.Id;
				((ITabGroup)window).SelectTabPage("Page Mgr");
				// The page manager is the body panel the designer shows in PageManager mode.
				PageMgrControl manager = (PageMgrControl)window.Designer.GetBodyPanel(OperatingMode.PageManager);
				ListView list = TestEnv.Find<ListView>(manager);
				Assert.Equal(3, list.Items.Count);

				// Two left moves bring the third page to the front: [0,1,2] becomes [0,2,1] and
				// then [2,0,1], in the model and in the stored order, compared by page Id.
				list.Items[2].Selected = true;
				Click(manager.TitlePanel, "btnMoveLeft");
				Click(manager.TitlePanel, "btnMoveLeft");
				Page[] moved = { pages[2], pages[0], pages[1] };
				Assert.Equal(moved, config.Model.AlbumPages.ToArray());
				Assert.Equal(moved.Select(p => p.DLPage.Id), StoredPages(albumId).Select(p => p.Id));

				list.Items[0].Selected = true;
				// Delete removes the selected first item, which is now pages[2].
				Click(manager.TitlePanel, "btnDelete");
				Assert.Equal(2, list.Items.Count);
				Assert.Equal(new[] { pages[0], pages[1] }, config.Model.AlbumPages.ToArray());
				Assert.Equal(new[] { pages[0].DLPage.Id, pages[1].DLPage.Id }, StoredPages(albumId).Select(p => p.Id));
			});
		}

		[Fact]
		public void CoverPages_NewAlbumHasCaseAndDisc_TheirTextIsStored()
		{
			OnWindow((window, config) =>
			{
				// A new album already has its case cover page named COVER and its disc cover page
				// named DVD.
				SBPixAlbum album = config.Model.SelectedAlbum;
				Assert.Equal("COVER", album.CaseCoverPage.Name);
				Assert.Equal("DVD", album.DVDCoverPage.Name);

				((ITabGroup)window).SelectTabPage("CreateCover");
				// The cover tab picks the disc cover first; btnEditCover then switches to the case
				// cover, so each text lands on its own cover page.
				Assert.Same(album.DVDCoverPage, config.Model.SelectedAlbumPage);
				config.Commander.Execute("AddElement", new ElmText("disc text"));
				Click(config.CoverCanvas.TitlePanel, "btnEditCover");
				Assert.Same(album.CaseCoverPage, config.Model.SelectedAlbumPage);
				config.Commander.Execute("AddElement", new ElmText("case text"));
				((ITabGroup)window).SelectTabPage("Scraps");
				config.Model.SaveAlbum();

				DLAlbumPageList covers = new DLAlbumPageList();
				// Read fills its first list with the album's pages and its second with the cover
				// pages; only the covers are checked here.
				new DbAlbumPages().Read(new DLAlbumPageList(), covers, album.Id);
				Assert.Equal(new[] { "case text" }, StoredTexts(covers, "COVER"));
				Assert.Equal(new[] { "disc text" }, StoredTexts(covers, "DVD"));
			});
		}

		[Fact]
		public void OrderDvdOnCoverTitle_EmptyCovers_ShowsTheAlbumErrors_ThenNotCompleted()
		{
			OnWindow((window, config) =>
			{
				((ITabGroup)window).SelectTabPage("CreateCover");

				// The filter takes every modal form, so each error box and the final message are
				// closed and their texts collected.
				List<string> texts = CloseModals(form => true, () => Click(config.CoverCanvas.TitlePanel, "btnOrderDvd"));

				Assert.Contains(texts, t => t.Contains("No Disk cover created."));
				Assert.Contains(texts, t => t.Contains("No DVD Cover page created."));
				Assert.Contains("The DVD order was not completed.", texts);
			});
		}

		[Fact]
		public void OrderDvd_PaidButNotSent_SaysTheOrderFailed()
		{
			OnWindow((window, config) =>
			{
				// One page plus texts on both covers, so the order reaches payment instead of the
				// empty-cover errors of the test above.
				NewAlbumWithArrows(config, 1);
				((ITabGroup)window).SelectTabPage("CreateCover");
				Click(config.CoverCanvas.TitlePanel, "btnEditCover");
				config.Commander.Execute("AddElement", new ElmText("case title"));
				config.Commander.Execute("AddElement", new ElmText("case subtitle"));
				Click(config.CoverCanvas.TitlePanel, "btnEditDisk");
				config.Commander.Execute("AddElement", new ElmText("disc title"));
				config.Commander.Execute("AddElement", new ElmText("disc subtitle"));
				// The setting's value is kept so the finally block can put it back for later
				// tests.
				object webServices = global::BraneDor.Properties.Settings.Default["WebServicesURL"];
				// Nothing answers there, so the paid order can't be sent.
				global::BraneDor.Properties.Settings.Default["WebServicesURL"] = "http://127.0.0.1:1/";
				// The billing service is marked paid here and unpaid again in the finally block.
				PaymentService.BillingService.SetPaid("T1", "SUCCESS\ninvoice=I1");
				try
				{
					// The payment dialog is left out of the filter, so the timer never closes it;
					// other modal forms are closed and their texts collected.
					List<string> texts = CloseModals(form => !(form is PaymentControl.PayControlDialog),
						() => Click(config.CoverCanvas.TitlePanel, "btnOrderDvd"));

					Assert.Contains("The DVD order failed: the album could not be sent. Please try again later.", texts);
				}
				finally
				{
					PaymentService.BillingService.SetUnpaid();
					global::BraneDor.Properties.Settings.Default["WebServicesURL"] = webServices;
				}
			});
		}

		#region test plumbing

		/// <summary>Element menus that keep their items instead of showing them.</summary>
		private class MenuRecorder : ElementMenuFactory
		{
			/// <summary>
			/// The menu created by the latest NewElementMenu call.
			/// </summary>
			public RecordingMenu Last;

			public MenuRecorder(ECanvas canvas)
				: base(canvas)
			{
			}

			/// <summary>
			/// The factory calls this for each menu it builds; returning a RecordingMenu captures
			/// the items.
			/// </summary>
			protected override ElementMenu NewElementMenu(ECanvas canvas)
			{
				Last = new RecordingMenu(canvas);
				return Last;
			}
		}

		private class RecordingMenu : ElementMenu
		{
			/// <summary>
			/// Keyed by item name; a second item with the same name would make Add throw.
			/// </summary>
			public readonly Dictionary<string, EventHandler> Items = new Dictionary<string, EventHandler>();
			public bool ColorShown;

			public RecordingMenu(ECanvas canvas)
				: base(canvas)
			{
			}

			public override void AddTextMenuItem(string name, string text, Image image, EventHandler handler)
			{
				Items.Add(name, handler);
			}

			public override void AddColorPicker(string name, string text, Image image, EventHandler handler)
			{
				Items.Add(name, handler);
			}

			public override void SetColorMenuState(bool state)
			{
				ColorShown = state;
			}

			/// <summary>
			/// Nothing is shown, so no popup appears and the test goes on at once.
			/// </summary>
			public override void Show(PointF location)
			{
			}

			/// <summary>
			/// An unknown name throws KeyNotFoundException, which fails the test.
			/// </summary>
			public void Click(string name)
			{
				Items[name](null, EventArgs.Empty);
			}
		}

		/// <summary>A catalog item whose element is the given one, as a drag from a catalog brings it.</summary>
		private static Elm.Catalog.Element.ElmSubCategoryItem Dragged(Elm.Draw.Element element)
		{
			// The item's builder hands back the test's own element, so asserts can compare by
			// reference.
			Elm.Catalog.Element.ElmSubCategoryItem item = new Elm.Catalog.Element.ElmSubCategoryItem();
			item.ElmBuilder = new OneElement(element);
			return item;
		}

		private class OneElement : IElmBuilder
		{
			/// <summary>
			/// The same instance is returned on every MakeElement call.
			/// </summary>
			private readonly Elm.Draw.Element _element;

			public OneElement(Elm.Draw.Element element)
			{
				_element = element;
			}

			public IElm MakeElement()
			{
				return _element;
			}
		}

		/// <summary>
		/// Fills in the text dialog when it opens (its text, and the alignment by list index) and
		/// presses OK.
		/// </summary>
		private class TextDialogDriver : IDisposable
		{
			/// <summary>
			/// A Windows Forms timer ticks on the UI thread, also while a modal dialog runs its own
			/// message loop.
			/// </summary>
			private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

			public TextDialogDriver(string text, int alignment)
			{
				_timer.Interval = 100;
				// Every 100 ms the first open TextEditForm is sought; the timer stops once one is
				// found, so only one dialog is filled.
				_timer.Tick += delegate
				{
					TextEditForm form = Application.OpenForms.OfType<TextEditForm>().FirstOrDefault();
					if (form != null)
					{
						_timer.Stop();
						form.Controls["txtText"].Text = text;
						((ComboBox)form.Controls["cboAlignment"]).SelectedIndex = alignment;
						((Button)form.Controls["btnOk"]).PerformClick();
					}
				};
				_timer.Start();
			}

			public void Dispose()
			{
				_timer.Stop();
				_timer.Dispose();
			}
		}

		/// <summary>
		/// Runs the test on the UI thread in the program's main window, in the editor and on a new
		/// album of the test's own; the window is left in the editor again.
		/// </summary>
		private static void OnWindow(Action<global::BraneDor.BraneDor, BraneDorConfig> test)
		{
			// The same window is reused by every test in the collection.
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				ITabGroup tabs = window.Form;
				// Scraps is selected before the new album is made, and again in the finally block
				// whatever the test did.
				tabs.SelectTabPage("Scraps");
				try
				{
					NewAlbum(window.Config);
					test(window.Form, window.Config);
				}
				finally
				{
					tabs.SelectTabPage("Scraps");
				}
			});
		}

		private static void NewAlbum(BraneDorConfig config)
		{
			// A GUID keeps each album name unique across tests and runs.
			config.Commander.Execute("AddNewAlbum", "album " + Guid.NewGuid().ToString("N"));
		}

		/// <summary>
		/// The new album made of the given number of pages, each with a previous and a next arrow.
		/// </summary>
		private static List<Page> NewAlbumWithArrows(BraneDorConfig config, int count)
		{
			// The new album starts with one page, so pages are added only from the second one on;
			// for a count of 3 that is two AddNewPage calls, each new page getting its own arrows.
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
				{
					config.Commander.Execute("AddNewPage", -1);
				}
				config.Commander.Execute("AddElement", Arrow(NavCommand.Prev, 20));
				config.Commander.Execute("AddElement", Arrow(NavCommand.Next, 560));
			}
			// The current page is saved before the model's page list is returned.
			config.Model.SavePage();
			return config.Model.AlbumPages.ToList();
		}

		private static ElmButton Arrow(NavCommand command, int x)
		{
			// The arrow's four images: two green, one yellow and one red.
			NavigateSet set = new NavigateSet(command, Blank(40, Color.Green), Blank(40, Color.Green),
				Blank(40, Color.Yellow), Blank(40, Color.Red));
			ElmButton button = new ElmButton(set, command);
			button.LocationF = new PointF(x, 420);
			button.SizeF = new SizeF(40, 40);
			return button;
		}

		private static Bitmap Blank(int size, Color color)
		{
			Bitmap bitmap = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(color);
			}
			return bitmap;
		}

		private static List<Elm.Draw.Element> PageElements(BraneDorConfig config)
		{
			return config.Model.SelectedAlbumPage.Picture.Elements.ToList();
		}

		/// <summary>
		/// The preview canvas holds the page's elements, its highlighted one marked.
		/// </summary>
		private static void AssertPreviewShows(BraneDorConfig config, Page page)
		{
			Elm.Utility.ElementNodeMap map = config.ViewCanvas.ElementNodeMap;
			foreach (Elm.Draw.Element elm in page.Picture.Elements)
			{
				Assert.NotNull(map[elm]);
			}
			// The node of the preview's current pick must be drawn highlighted.
			Assert.True(((IHighLight)map[config.ViewModel.Picks.Pick]).Highlight);
		}

		/// <summary>
		/// Presses and releases the left button at a point of the remote's wheel.
		/// </summary>
		private static void Press(ImageMap wheel, int x, int y)
		{
			// The same arguments serve press and release, making a click at that point.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			Invoke(wheel, "OnMouseDown", e);
			Invoke(wheel, "OnMouseUp", e);
		}

		/// <summary>Presses a button at (10,10) of the control and releases it at the given point.</summary>
		private static void PressAndRelease(Control control, MouseButtons button, Point release)
		{
			Invoke(control, "OnMouseDown", new MouseEventArgs(button, 1, 10, 10, 0));
			Invoke(control, "OnMouseUp", new MouseEventArgs(button, 1, release.X, release.Y, 0));
		}

		private static void Click(Control parent, string buttonName)
		{
			Invoke(parent.Controls.Find(buttonName, true).Single(), "OnClick", EventArgs.Empty);
		}

		private static void Invoke(Control control, string method, EventArgs e)
		{
			// The lookup uses the runtime type and non-public instance methods with the exact
			// argument type, which finds protected handlers such as OnClick(EventArgs); if none
			// matches, m is null and the next line throws.
			MethodInfo m = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Type[] { e.GetType() }, null);
			m.Invoke(control, new object[] { e });
		}

		/// <summary>The album's pages as stored, in their order.</summary>
		private static List<DLAlbumPage> StoredPages(int albumId)
		{
			DLAlbumPageList pages = new DLAlbumPageList();
			// The stored pages go in the first list, in their order; the cover pages go in the
			// second, which is discarded.
			new DbAlbumPages().Read(pages, new DLAlbumPageList(), albumId);
			return pages.Cast<DLAlbumPage>().ToList();
		}

		private static string[] StoredTexts(DLAlbumPageList covers, string name)
		{
			DLAlbumPage page = covers.Cast<DLAlbumPage>().Single(p => p.Name == name);
			// The stored page data is converted back into a picture to read its texts.
			SBPix picture = SBPixConverter.Convert(page.PageData);
			return picture.Elements.OfType<ElmText>().Select(t => t.Text).ToArray();
		}

		/// <summary>
		/// Runs the action while a timer closes the modal forms it opens that the filter takes,
		/// and returns their texts.
		/// </summary>
		private static List<string> CloseModals(Func<Form, bool> filter, Action action)
		{
			List<string> texts = new List<string>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					// ToArray takes a snapshot, since closing forms changes Application.OpenForms
					// while it is being read.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && filter(f)).ToArray())
					{
						Collect(form, texts);
						form.Close();
					}
				};
				timer.Start();
				// The action runs on the UI thread; modal forms it opens run message loops in
				// which the timer keeps ticking.
				action();
			}
			// The timer is disposed when the using block ends, so later modal forms are not
			// closed.
			return texts;
		}

		/// <summary>The texts of the control and its children, with a message box's message.</summary>
		private static void Collect(Control control, List<string> texts)
		{
			// A null Text is recorded as an empty string.
			texts.Add(control.Text ?? "");
			// Message boxes that hold their message in a non-public msgbox_text field add it too,
			// since that text is not held by any child control.
			FieldInfo message = control.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (message != null)
			{
				texts.Add((string)message.GetValue(control));
			}
			foreach (Control child in control.Controls)
			{
				Collect(child, texts);
			}
		}

		#endregion
	}
}
