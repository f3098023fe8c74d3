/*
 * Drives the edit model through a real Commander with named commands, then checks the page, the
 * album list and the stored rows after each command and after Undo. The constructor gives every
 * test a fresh album of three pages, opened in a new EditModel. The tests expect the page shown
 * first to hold three elements: the non-button element that Marked returns sits first in drawing
 * order, at (100, 100). Page rereads the current elements on each call, so counts and indexes
 * reflect the last command. StoredPageCount and StoredAlbumNames read rows back through the data
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BraneDor.Command;
using Elm;
using Elm.DataLayer;
using Elm.Draw;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// Commands driven through the commander on the edit model, as the menus and canvases send
	/// them: the page after the command and after its undo.
	/// </summary>
	[Collection("Album model")]
	public class CommandTests
	{
		private readonly EditModel _model;
		private readonly Commander _commander;

		public CommandTests()
		{
			_model = AlbumMaker.Open(AlbumMaker.Make(3));
			_commander = new Commander(_model);
		}

		#region element add / remove

		[Fact]
		public void AddElement_IsOnPage_UndoTakesItOff()
		{
			Element element = new ElmText("added");

			_commander.Execute("AddElement", element);
			Assert.Contains(element, Page());

			_commander.Undo();
			Assert.DoesNotContain(element, Page());
			// With the only command undone, nothing is left to undo.
			Assert.Equal(0, _commander.NumberUndoCommands());
		}

		[Fact]
		public void AddElements_Pasted_AreOnPage_UndoTakesThemOff()
		{
			// The array is cast to object so the one-argument overload receives it as a single
			// value rather than as an argument list.
			_commander.Execute("SelectElements", (object)new Element[] { Marked() });
			_commander.Execute("CopyElements");
			Element[] pasted = _model.CopyElements;

			// Casting Element[] to object[] instead picks the overload that takes an argument
			// array, so each pasted element is one argument; one copy on a page of three makes
			// four.
			_commander.Execute("AddElements", (object[])pasted);
			Assert.Equal(4, Page().Count);
			Assert.Contains(pasted[0], Page());

			_commander.Undo();
			Assert.Equal(3, Page().Count);
		}

		[Fact]
		public void RemoveElements_OfSelection_UndoPutsItBackAtItsPlace()
		{
			Element marked = Marked();
			_commander.Execute("SelectElements", (object)new Element[] { marked });

			_commander.Execute("RemoveElements");
			Assert.DoesNotContain(marked, Page());
			Assert.Empty(_model.SelectedElements);

			_commander.Undo();
			// Undo must put the element back at index 0, its old drawing position, not append it.
			Assert.Equal(0, Page().IndexOf(marked));
			Assert.Equal(3, Page().Count);
		}

		#endregion

		#region move / order

		[Fact]
		public void MoveElement_Moves_UndoMovesBack()
		{
			Element marked = Marked();

			_commander.Execute("MoveElement", marked, new PointF(300, 50));
			Assert.Equal(new PointF(300, 50), marked.LocationF);

			_commander.Undo();
			Assert.Equal(new PointF(100, 100), marked.LocationF);
		}

		[Fact]
		public void MoveElementToFont_BringsToFront_UndoPutsBackItsPlace()
		{
			Element marked = Marked();

			_commander.Execute("MoveElementToFont", marked);
			// Index 2 is the last of the three, the front; undo moves it back to 0.
			Assert.Equal(2, Page().IndexOf(marked));

			_commander.Undo();
			Assert.Equal(0, Page().IndexOf(marked));
		}

		[Fact]
		public void MoveElementForeward_OnTopElement_UndoLeavesItOnTop()
		{
			Element top = Page()[2];

			_commander.Execute("MoveElementForeward", top);
			_commander.Undo();

			// The top element has nowhere further forward to go, and undoing the move must not
			// shift it either.
			Assert.Equal(2, Page().IndexOf(top));
		}

		#endregion

		#region mirror

		[Fact]
		public void MirrorElement_OfDrawnPhotoAndImage_FlipsThem_UndoFlipsBack()
		{
			ElmPhoto photo = new ElmPhoto();
			photo.Image = RedThenBlue();
			ElmImage image = new ElmImage(RedThenBlue());
			foreach (Element element in new Element[] { photo, image })
			{
				_commander.Execute("AddElement", element);

				_commander.Execute("MirrorElement", new object[] { element, MirrorType.MirrorX });
				// The 2 by 1 picture is red on the left and blue on the right; mirroring along X
				// swaps them, so pixel (0, 0) turns blue. Colors are compared through ToArgb
				// because Color equality also compares names.
				Assert.Equal(Color.Blue.ToArgb(), LeftPixel(element));

				_commander.Undo();
				Assert.Equal(Color.Red.ToArgb(), LeftPixel(element));
			}
		}

		/// <summary>A picture drawn as the program draws its pictures: red, its right half blue.</summary>
		private static Bitmap RedThenBlue()
		{
			Bitmap bitmap = TestEnv.Blank(2, 1, Color.Red);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.FillRectangle(Brushes.Blue, 1, 0, 1, 1);
			}
			return bitmap;
		}

		private static int LeftPixel(Element element)
		{
			Image image = element is ElmPhoto ? ((ElmPhoto)element).Image : ((ElmImage)element).Image;
			return ((Bitmap)image).GetPixel(0, 0).ToArgb();
		}

		#endregion

		#region page add / delete

		[Fact]
		public void AddNewPage_StoresTheEditsOfThePageLeft()
		{
			Element element = new ElmText("added");
			element.Name = "added";
			_commander.Execute("AddElement", element);

			// Leaving the page for the new one must store the text added above; a model reopened
			// from the database has to find it.
			_commander.Execute("AddNewPage", -1);

			EditModel reopened = AlbumMaker.Open(_model.SelectedAlbum.Name);
			Assert.Contains(reopened.SelectedAlbumPage.Picture.Elements, e => e.Name == "added");
		}

		[Fact]
		public void AddNewPage_AfterCurrent_UndoRemovesItAndReturnsToPage()
		{
			_model.NextPage();

			_commander.Execute("AddNewPage", -1);
			Assert.Equal(4, _model.AlbumPages.Count());
			// NextPage made index 1 current, so with -1 the new page lands at index 2 and the
			// count goes from 3 to 4; the new page starts empty.
			Assert.Equal(2, _model.SelectedAlbumPageIndex);
			Assert.Empty(Page());

			_commander.Undo();
			Assert.Equal(3, _model.AlbumPages.Count());
			Assert.Equal("p1", AlbumMaker.Mark(_model.SelectedAlbumPage));
			// Undo must also delete the page's row, leaving three stored pages.
			Assert.Equal(3, StoredPageCount());
		}

		[Fact]
		public void AddNewPage_AfterFirst_StoredPagesKeepNumbersFromOneInOrder()
		{
			_commander.Execute("AddNewPage", -1);

			DLAlbumPageList pages = new DLAlbumPageList();
			new DbAlbumPages().Read(pages, new DLAlbumPageList(), _model.SelectedAlbum.Id);
			// Inserting after the first page must renumber the stored pages so the numbers run 1
			// to 4 with no gap or repeat.
			Assert.Equal(new[] { 1, 2, 3, 4 }, pages.Select(p => p.PageNumber));
		}

		[Fact]
		public void PageDelete_RemovesPage_UndoBringsItBackWithItsElements()
		{
			_commander.Execute("PageDelete", 1);
			// Pages are told apart by AlbumMaker.Mark; deleting index 1 removes "p1".
			Assert.Equal(new[] { "p0", "p2" }, _model.AlbumPages.Select(AlbumMaker.Mark));
			Assert.Equal(2, StoredPageCount());

			_commander.Undo();
			Assert.Equal(new[] { "p0", "p1", "p2" }, _model.AlbumPages.Select(AlbumMaker.Mark));
			Assert.Equal("p1", AlbumMaker.Mark(_model.SelectedAlbumPage));
			Assert.Equal(3, StoredPageCount());
		}

		[Fact]
		public void PastePage_GoesIntoTheAlbumToo()
		{
			_model.CopyPage(0);
			_model.PastePage(1);

			// After a paste, the model's page list and the album's Pix must hold the same pages in
			// the same order.
			Assert.Equal(_model.AlbumPages, _model.SelectedAlbum.Pix);
			Assert.Equal(4, StoredPageCount());
		}

		[Fact]
		public void ReorderPages_MovesThePageInTheAlbumToo()
		{
			// Page 0 moves to the end, and the album's Pix must follow the model's new order.
			_model.ReorderPages(0, 2, 1);

			Assert.Equal(new[] { "p1", "p2", "p0" }, _model.AlbumPages.Select(AlbumMaker.Mark));
			Assert.Equal(_model.AlbumPages, _model.SelectedAlbum.Pix);
		}

		[Fact]
		public void PageChange_DropsUndoOfThePageLeft()
		{
			Element element = new ElmText("added");
			element.Name = "added";
			_commander.Execute("AddElement", element);

			_commander.Execute("NextPage");
			// Changing page clears the undo list, so this Undo has nothing to take back and the
			// text added on the first page stays there.
			_commander.Undo();

			Assert.Equal(0, _commander.NumberUndoCommands());
			_model.PrevPage();
			Assert.Contains(Page(), e => e.Name == "added");
		}

		#endregion

		#region albums

		[Fact]
		public void AddNewAlbum_BecomesCurrentWithOnePage_UndoDeletesIt()
		{
			SBPixAlbum before = _model.SelectedAlbum;
			string name = "new-" + Guid.NewGuid().ToString("N");

			_commander.Execute("AddNewAlbum", name);
			Assert.Equal(name, _model.SelectedAlbum.Name);
			Assert.Single(_model.AlbumPages);
			Assert.Contains(name, StoredAlbumNames());

			_commander.Undo();
			// Undo must bring back the very same album object, not a reloaded copy.
			Assert.Same(before, _model.SelectedAlbum);
			Assert.DoesNotContain(_model.Albums, a => a.Name == name);
			Assert.DoesNotContain(name, StoredAlbumNames());
		}

		[Fact]
		public void SavePage_OfNewAlbumWithoutCoverPages_StoresTheEdits()
		{
			// The album made here is the case without cover pages, and SavePage must still write
			// the text added to it.
			_commander.Execute("AddNewAlbum", "new-" + Guid.NewGuid().ToString("N"));
			Element element = new ElmText("added");
			element.Name = "added";
			_commander.Execute("AddElement", element);

			_model.SavePage();

			EditModel reopened = AlbumMaker.Open(_model.SelectedAlbum.Name);
			Assert.Contains(reopened.SelectedAlbumPage.Picture.Elements, e => e.Name == "added");
		}

		[Fact]
		public void SaveAsAlbum_CopyBecomesCurrentWithThePages()
		{
			string name = "copy-" + Guid.NewGuid().ToString("N");
			// Saved first so the copy is made from a stored album.
			_model.SaveAlbum();

			_commander.Execute("SaveAsAlbum", _model.SelectedAlbum, name);

			Assert.Equal(name, _model.SelectedAlbum.Name);
			Assert.Equal(new[] { "p0", "p1", "p2" }, _model.AlbumPages.Select(AlbumMaker.Mark));
			Assert.NotNull(_model.SelectedAlbum.CaseCoverPage);
			Assert.NotNull(_model.SelectedAlbum.DVDCoverPage);
		}

		[Fact]
		public void DeleteAlbum_Current_AnotherAlbumBecomesCurrent()
		{
			SBPixAlbum album = _model.SelectedAlbum;

			_commander.Execute("DeleteAlbum", album);

			Assert.NotNull(_model.SelectedAlbum);
			Assert.NotSame(album, _model.SelectedAlbum);
			Assert.DoesNotContain(album, _model.Albums);
			Assert.DoesNotContain(album.Name, StoredAlbumNames());
			Assert.Null(ElmDataModel.GetInstance().GetAlbum(album.Id));
		}

		[Fact]
		public void DeleteAlbum_ListedBeforeCurrent_NewPagesStillGoToCurrentAlbum()
		{
			// Made first so it is listed before the opened album. After it is deleted, new pages
			// must still be stored under the current album: two pages plus one gives three.
			string earlier = AlbumMaker.Make(1);
			EditModel model = AlbumMaker.Open(AlbumMaker.Make(2));
			Commander commander = new Commander(model);

			commander.Execute("DeleteAlbum", model.Albums.Single(a => a.Name == earlier));
			commander.Execute("AddNewPage", -1);

			DLAlbumPageList pages = new DLAlbumPageList();
			new DbAlbumPages().Read(pages, new DLAlbumPageList(), model.SelectedAlbum.Id);
			Assert.Equal(3, pages.Count);
		}

		#endregion

		private List<Element> Page()
		{
			return _model.SelectedAlbumPage.Picture.Elements.ToList();
		}

		private Element Marked()
		{
			// Single fails unless the page holds exactly one element that is not an ElmButton.
			return Page().Single(e => !(e is ElmButton));
		}

		/// <summary>The number of the album's pages the database holds.</summary>
		private int StoredPageCount()
		{
			DLAlbumPageList pages = new DLAlbumPageList();
			new DbAlbumPages().Read(pages, new DLAlbumPageList(), _model.SelectedAlbum.Id);
			return pages.Count;
		}

		private static List<string> StoredAlbumNames()
		{
			DLAlbumList albums = new DLAlbumList();
			new DbAlbums().Read(albums);
			return albums.Select(a => a.Name).ToList();
		}
	}
}
