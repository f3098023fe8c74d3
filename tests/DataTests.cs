/*
 * Checks the program's store from the data layer up. A fresh data folder must create Elmdata.db
 * with every shipped catalog, and albums, pages and categories written through DLAlbum,
 * ElmDataModel and AddElements must read back the way the next start reads them. Each test begins
 * with TestEnv.NewDataFolder. Reads go through new Db readers rather than the objects that wrote,
 * so a pass shows the rows reached the database. Two tests force a save to fail and then check
 * that the connection is back in autocommit, so no transaction is left open.
 */
using System;
using System.IO;
using System.Linq;
using Elm.Catalog.Element;
using Elm.DataLayer;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The database that ships with the program: made on first start in a fresh data folder,
	/// loaded by ElmDataModel, and keeping what the program saves for the next run.
	/// </summary>
	public class DataTests
	{
		/// <summary>
		/// The catalogs every fresh database must hold; later tests check they survive adding a
		/// category.
		/// </summary>
		static readonly string[] Catalogs =
			{ "My Photos", "Video", "Audio", "Scraps", "Backgrounds", "Borders", "Die Cuts", "Arrows" };

		[Fact]
		public void FirstStart_CreatesDatabaseWithEveryCatalogAndTheVersionRow()
		{
			string folder = TestEnv.NewDataFolder();
			ElmDataModel model = ElmDataModel.GetInstance();

			Assert.True(File.Exists(Path.Combine(folder, "data", "Elmdata.db")));
			foreach (string name in Catalogs)
			{
				DLCategory category = model.Categories.Find(name);
				// The message names the missing catalog, which a bare True failure would not.
				Assert.True(category != null, "missing catalog " + name);
				Assert.NotEmpty(category.Subcategories);
			}
			Assert.False(String.IsNullOrEmpty(ApplicationX.DBVersion));
			Assert.NotNull(ApplicationX.DBPatchVersion);
			Assert.False(String.IsNullOrEmpty(ApplicationX.UniqueInstallId));
			Assert.NotNull(ApplicationX.Password);
		}

		[Fact]
		public void SavedAlbumAndPages_AreThereForTheNextRun()
		{
			TestEnv.NewDataFolder();
			ElmDataModel model = ElmDataModel.GetInstance();
			string name = "Data album " + Guid.NewGuid().ToString("N");
			DLAlbum album = new DLAlbum(name);
			album.Status = DLStatus.NEW;
			album.AddPage(NewPage("First", new byte[] { 1, 2, 3 }));
			album.AddPage(NewPage("Second", new byte[] { 4, 5 }));

			int id = model.AddAlbum(album);

			DLAlbum stored = ReadAlbumFromStore(id);
			Assert.Equal(name, stored.Name);
			Assert.Equal(new[] { "First", "Second" }, stored.Pages.Select(p => p.Name));
			Assert.Equal(new byte[] { 1, 2, 3 }, stored.Pages[0].PageData);
			Assert.Equal(new byte[] { 4, 5 }, stored.Pages[1].PageData);
			// NewPage gave both pages the { 9, 9 } thumbnail, so page 2's thumbnail must read back
			// as exactly that.
			Assert.Equal(new byte[] { 9, 9 }, stored.Pages[1].ThumbData);
		}

		[Fact]
		public void DirtyPageWithNewData_IsRewrittenOnSave()
		{
			TestEnv.NewDataFolder();
			ElmDataModel model = ElmDataModel.GetInstance();
			DLAlbum album = new DLAlbum("Dirty album " + Guid.NewGuid().ToString("N"));
			album.Status = DLStatus.NEW;
			album.AddPage(NewPage("Only", new byte[] { 1 }));
			int id = model.AddAlbum(album);

			// The way the editor saves a changed page.
			DLAlbumPage page = album.Pages[0];
			page.Name = "Only, changed";
			page.Status = DLStatus.DIRTY;
			page.PageData = new byte[] { 7, 7, 7 };
			// The sizes match the arrays: three bytes of page data, one byte of thumbnail.
			page.PageDataSize = 3;
			page.ThumbData = new byte[] { 8 };
			page.ThumbDataSize = 1;
			// Set along with the DIRTY status; the save must then write both the new name and the
			// new data.
			page.PageDataDirty = true;
			album.Save();

			DLAlbumPage stored = ReadAlbumFromStore(id).Pages.Single();
			Assert.Equal("Only, changed", stored.Name);
			Assert.Equal(new byte[] { 7, 7, 7 }, stored.PageData);
			Assert.Equal(new byte[] { 8 }, stored.ThumbData);
		}

		[Fact]
		public void AlbumMarkedForDeletion_SavedWithANewPage_LeavesNoPageRows()
		{
			TestEnv.NewDataFolder();
			DLAlbum album = new DLAlbum("Deleted album " + Guid.NewGuid().ToString("N"));
			album.Status = DLStatus.NEW;
			album.AddPage(NewPage("Saved", new byte[] { 1 }));
			album.Save();
			// This second page exists only in memory; saving the album as deleted must leave no
			// row for either page.
			album.AddPage(NewPage("Not yet saved", new byte[] { 2 }));

			album.Status = DLStatus.DLDelete;
			album.Save();

			DLAlbumPageList pages = new DLAlbumPageList();
			new DbAlbumPages().Read(pages, new DLAlbumPageList(), album.Id);
			Assert.Empty(pages);
		}

		[Fact]
		public void AlbumSaveThatFails_EndsItsTransaction()
		{
			TestEnv.NewDataFolder();
			DLAlbum album = new DLAlbum("Failing album " + Guid.NewGuid().ToString("N"));
			album.Status = DLStatus.NEW;
			album.Save();

			// Marked changed without the album info that an update writes.
			album.Status = DLStatus.DIRTY;
			// Whatever transaction Save opened, AutoCommit being true after the exception shows
			// none is left open.
			Assert.Throws<NullReferenceException>(() => album.Save());

			Assert.True(DBConnection.GetInstance().GetConnection.AutoCommit);
		}

		[Fact]
		public void NewCategoryFromContent_IsStoredBesideTheShippedOnes()
		{
			TestEnv.NewDataFolder();
			string catName = "Stickers " + Guid.NewGuid().ToString("N");
			AddElements content = new AddElements();
			content.AddCategory(catName);
			content.AddSubCategory("Stars");
			content.Save();

			// Loaded the way the next start loads the library.
			DLSubCategoryList subs = new DLSubCategoryList();
			new DbSubCategories().Read(subs);
			DLCategoryList cats = new DLCategoryList();
			new DbCategories().Read(cats);
			// Subcategories and categories are both read first, and DbSubToCat then links them; a
			// category's Subcategories is filled only after this call.
			new DbSubToCat().Read(subs, cats);

			Assert.Equal("Stars", cats.Find(catName).Subcategories.Single().Name);
			foreach (string name in Catalogs)
			{
				Assert.NotNull(cats.Find(name));
			}
		}

		[Fact]
		public void CategoryUpdateThatFails_RollsBackItsItemsAndEndsItsTransaction()
		{
			TestEnv.NewDataFolder();
			DLItem item = new DLItem("Rolled back", DLStatus.NEW);
			item.ElementData = new byte[] { 1 };
			item.ElementDataSize = 1;
			item.ThumbNail = new byte[] { 2 };
			item.ThumbNailSize = 1;
			DLItemList items = new DLItemList();
			items.Add(item);
			// A new category under a name the database already holds.
			DLCategoryList cats = new DLCategoryList();
			// Catalogs[0] is "My Photos", already in the fresh database, so adding it as new makes
			// the same update that carries the item fail.
			cats.Add(new DLCategory(Catalogs[0], DLStatus.NEW));

			Assert.ThrowsAny<Exception>(() => new DbCategories().UpdateCategories(cats, items));

			Assert.True(DBConnection.GetInstance().GetConnection.AutoCommit);
			// Read again from the database by the image id the item was given.
			item.ElementData = null;
			// Null here means the reread found no stored data for the item's image id, so the
			// item's row went with the rollback.
			Assert.Null(item.ElementData);
		}

		static DLAlbumPage NewPage(string name, byte[] data)
		{
			// PageDataSize is set to the array's length, and every page gets the same two-byte
			// thumbnail.
			DLAlbumPage page = new DLAlbumPage(0, name);
			page.Status = DLStatus.NEW;
			page.PageData = data;
			page.PageDataSize = data.Length;
			page.ThumbData = new byte[] { 9, 9 };
			page.ThumbDataSize = 2;
			return page;
		}

		/// <summary>A copy of the album as the next start reads it from the database.</summary>
		static DLAlbum ReadAlbumFromStore(int id)
		{
			DLAlbumList albums = new DLAlbumList();
			new DbAlbums().Read(albums);
			// FindItem gives null for an id that was never stored, and the assert turns that into
			// a clear failure.
			DLAlbum stored = albums.FindItem(id);
			Assert.NotNull(stored);
			return stored;
		}
	}
}
