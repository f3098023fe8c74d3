using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elm;
using Elm.DataLayer;
using Elm.Draw;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The album model: albums with pages stored in the database, loaded into EditModel, paged
	/// with next/previous, shown by the preview's ViewModel and by the edit canvas.
	/// </summary>
	[Collection("Album model")]
	public class ModelTests
	{
		[Fact]
		public void AlbumFromDatabase_LoadsIntoEditModel_AndPagesSwitchWithNextAndPrevious()
		{
			string name = AlbumMaker.Make(3);

			EditModel model = AlbumMaker.Open(name);

			Assert.Equal(name, model.SelectedAlbum.Name);
			Assert.Equal(3, model.AlbumPages.Count());
			Assert.Equal(0, model.SelectedAlbumPageIndex);
			Assert.Equal("p0", AlbumMaker.Mark(model.SelectedAlbumPage));

			model.NextPage();
			model.NextPage();
			Assert.Equal(2, model.SelectedAlbumPageIndex);
			Assert.Equal("p2", AlbumMaker.Mark(model.SelectedAlbumPage));

			model.PrevPage();
			Assert.Equal("p1", AlbumMaker.Mark(model.SelectedAlbumPage));
		}

		[Fact]
		public void NextPage_OnLastPage_StaysOnLastPage()
		{
			EditModel model = AlbumMaker.Open(AlbumMaker.Make(2));

			model.NextPage();
			model.NextPage();

			Assert.Equal(1, model.SelectedAlbumPageIndex);
			Assert.Equal("p1", AlbumMaker.Mark(model.SelectedAlbumPage));
		}

		[Fact]
		public void PickingAlbumAgain_DoesNotAddItsPagesAgain()
		{
			string other = AlbumMaker.Make(1);
			EditModel model = AlbumMaker.Open(AlbumMaker.Make(3));
			SBPixAlbum album = model.SelectedAlbum;

			model.SelectedAlbum = model.Albums.Single(a => a.Name == other);
			model.SelectedAlbum = album;

			Assert.Equal(3, album.PageCount);
			Assert.Equal(3, model.AlbumPages.Count());
		}

		[Fact]
		public void ViewModelLoadAlbum_FillsPreviewPages_FirstPagePickedWithItsButtons()
		{
			EditModel model = AlbumMaker.Open(AlbumMaker.Make(3));
			ViewModel preview = new ViewModel();

			preview.LoadAlbum(model.SelectedAlbum, model.AlbumPages);

			Assert.Equal(3, preview.TotalNumberOfPages);
			Assert.Equal(0, preview.CurrentPageIndex);
			Assert.Equal("p0", AlbumMaker.Mark(preview.Pages.Pick));
			Assert.Equal(2, preview.Picks.Count);
			Assert.True(preview.Picks.All(e => e is ElmButton));

			preview.Pages.Previous();
			Assert.Equal("p2", AlbumMaker.Mark(preview.Pages.Pick));
		}

		[Fact]
		public void ViewModel_PagesWithoutArrows_PreviewsEachPage()
		{
			List<Page> pages = new List<Page>();
			for (int i = 0; i < 2; i++)
			{
				Page page = new Page(0, "page " + i);
				page.Picture = new SBPix("page " + i);
				page.Picture.Add(new ElmText("photo " + i));
				pages.Add(page);
			}
			ViewModel preview = new ViewModel();

			preview.LoadAlbum(new SBPixAlbum("no arrows"), pages);
			Assert.Same(pages[0], preview.Pages.Pick);
			Assert.Empty(preview.Picks);

			preview.Pages.Next();
			Assert.Same(pages[1], preview.Pages.Pick);
		}

		[Fact]
		public void PreviewLeavingEditedPage_KeepsTheEditsOfTheEditModel()
		{
			EditModel model = AlbumMaker.Open(AlbumMaker.Make(2));
			Element added = new ElmText("added");
			model.AddElement(added);
			ViewModel preview = new ViewModel();
			preview.LoadAlbum(model.SelectedAlbum, model.AlbumPages);

			preview.Pages.Next();
			GC.Collect();
			GC.WaitForPendingFinalizers();

			Assert.Contains(added, model.SelectedAlbumPage.Picture.Elements);
		}

		[Fact]
		public void EditCanvas_ShowsTheFirstPagePicked()
		{
			string name = AlbumMaker.Make(2);
			TestEnv.OnUi(() =>
			{
				// What the main window sets up before it builds its canvases.
				if (ElementConfig.Mode == null)
				{
					ElementConfig.Mode = new ModeController();
				}
				if (FormInformation.GetInstance() == null)
				{
					FormInformation.InitializeInstance(new Form(), new DevComponents.DotNetBar.DotNetBarManager());
				}
				EditModel model = new EditModel();
				PageCanvas canvas = new PageCanvas();
				canvas.SetEditModel(model);
				canvas.PageTrigger = model.PageCollectionTrigger;
				canvas.EnablePageTrigger(true);

				model.SetInitialAlbum(name);

				Assert.Same(model.SelectedAlbumPage.Picture, canvas.Shown);
				Assert.Equal("p0", AlbumMaker.Mark(model.SelectedAlbumPage));
			});
		}

		/// <summary>The edit canvas, with a way to see the picture it shows.</summary>
		private class PageCanvas : ECanvas
		{
			public SBPix Shown
			{
				get { return Picture; }
			}
		}
	}

	/// <summary>
	/// Albums written to the test database through the data layer, each page holding an element
	/// named after it ("p0", "p1", ...) and a Prev and a Next button, with the case and disc
	/// cover pages.
	/// </summary>
	internal static class AlbumMaker
	{
		public static string Make(int pages)
		{
			TestEnv.NewDataFolder();
			string name = "album-" + Guid.NewGuid().ToString("N");
			DLAlbum album = new DLAlbum(name);
			album.Status = DLStatus.DLNew;
			album.AlbumInfoBlob = new SBPixAlbum(name).GetAlbumInfoBlob();
			for (int i = 0; i < pages; i++)
			{
				album.AddPage(StorePage("page " + i, Picture("p" + i)));
			}
			album.AddCoverPage(StorePage("COVER", new SBPix("COVER")));
			album.AddCoverPage(StorePage("DVD", new SBPix("DVD")));
			ElmDataModel.GetInstance().AddAlbum(album);
			// The pages are read back from the database when next asked for.
			album.FlushPages();
			return name;
		}

		/// <summary>A new edit model on the album, as the program picks its album.</summary>
		public static EditModel Open(string name)
		{
			EditModel model = new EditModel();
			model.SetInitialAlbum(name);
			return model;
		}

		/// <summary>The name of the page's element that is not a button.</summary>
		public static string Mark(Page page)
		{
			return page.Picture.Elements.Single(e => !(e is ElmButton)).Name;
		}

		public static SBPix Picture(string mark)
		{
			SBPix picture = new SBPix(mark);
			ElmText element = new ElmText(mark);
			element.Name = mark;
			element.LocationF = new PointF(100, 100);
			picture.Add(element);
			picture.Add(Button(NavCommand.Prev, 20));
			picture.Add(Button(NavCommand.Next, 560));
			return picture;
		}

		private static ElmButton Button(NavCommand command, float x)
		{
			Bitmap image = new Bitmap(40, 20);
			ElmButton button = new ElmButton(new NavigateSet(command, image, image, image, image), command);
			button.LocationF = new PointF(x, 440);
			return button;
		}

		private static DLAlbumPage StorePage(string name, SBPix picture)
		{
			DLAlbumPage page = new DLAlbumPage(0, name);
			int size;
			page.PageData = SBPixConverter.Convert(picture, out size);
			page.PageDataSize = size;
			// Cover pages are stored without a thumbnail, as the program stores them.
			if (name != "COVER" && name != "DVD")
			{
				page.ThumbData = Serialize.Convert(new Bitmap(8, 6), out size);
				page.ThumbDataSize = size;
			}
			page.Status = DLStatus.DLNew;
			return page;
		}
	}
}
