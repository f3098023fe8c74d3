/*
 * Mirrors the album store of the data model into a pickable list of SBPixAlbum objects, keeping
 * both lists in the same order so that a list position also indexes model.Albums. The constructor
 * fills the list from the store and picks the first album. Adding, removing and saving then write
 * each change back to the store. Saving writes only the picked album.
 */
using System;

using Elm.DataLayer;

namespace Elm
{
    public class EditAlbumCollection : PickCollection<SBPixAlbum>
    {
        public EditAlbumCollection() : base()
        {
            LoadFromAlbumStore();
        }

        public void Save()
        {
            // PickIndex is used for both lists. This holds only while the list and model.Albums
            // stay in the same order, as LoadFromAlbumStore sets them up.
            SBPixAlbum album = this.Items[this.PickIndex];
            ElmDataModel model = ElmDataModel.GetInstance();
            DLAlbumList albums = model.Albums;
            DLAlbum dlAlbum = albums[this.PickIndex];

            dlAlbum.Name = album.Name;
            // The album is marked DIRTY before Save, and its info blob is rebuilt from the
            // in-memory album.
            dlAlbum.Status = DLStatus.DIRTY;
            dlAlbum.AlbumInfoBlob = album.GetAlbumInfoBlob();
            dlAlbum.Save();
        }

        /// <summary>
        /// Add the SBPixAlbum and saves it to the database
        /// </summary>
        /// <param name="item"></param>
        public void AddAlbum(SBPixAlbum item, DLAlbum dlAlbum)
        {
            // When no store album is passed in, a NEW one named after the item is made. The id the
            // model returns is then written back into the item.
            base.Add(item);

            ElmDataModel model = ElmDataModel.GetInstance();
            DLAlbum newAlbum = dlAlbum;
            if (newAlbum == null)
            {
                newAlbum = new DLAlbum(item.Name);
                newAlbum.Status = DLStatus.NEW;
            }

            item.Id = model.AddAlbum(newAlbum);
        }

        protected override void InsertItem(int index, SBPixAlbum item)
        {
            base.InsertItem(index, item);
        }


        protected override void RemoveItem(int index)
        {
            // The album is read before removal, because its Id is needed afterwards to delete the
            // matching store record.
            SBPixAlbum album = this.Items[index];
            base.RemoveItem(index);
            ElmDataModel model = ElmDataModel.GetInstance();
            model.DeleteAlbum(album.Id);
        }

        public bool FindAlbumByName(String name, ref int albumIndex)
        {
            bool found = false;
            // Linear scan that stops at the first name match. If nothing matches, albumIndex keeps
            // its incoming value.
            for (int i = 0; i < this.Count; i++)
            {
                SBPixAlbum album = this.Items[i];
                if (album.Name == name)
                {
                    found = true;
                    albumIndex = i;
                    break;
                }
            }
            return found;
        }

        private void LoadFromAlbumStore()
        {
            this.Loading = true;
            ElmDataModel model = ElmDataModel.GetInstance();
            DLAlbumList dbAlbums = model.Albums;

            foreach (DLAlbum a in dbAlbums)
            {
                SBPixAlbum album = new SBPixAlbum(a.Name, a.AlbumInfoBlob);
                album.Id = a.Id;
                // base.Add goes through InsertItem, so items are added while Loading is raised.
                base.Add(album);
            }

            // On an empty store, PickIndex is left untouched.
            if (this.Count > 0)
            {
                this.PickIndex = 0;
            }
            this.Loading = false;
        }
    }
}
