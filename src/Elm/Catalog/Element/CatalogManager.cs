/*
 * Keeps one shared CatalogManager that tracks the active catalog control and the subcategory whose
 * items are loaded, releasing the previous one's data when another takes its place. LoadSubCat
 * reloads a subcategory's thumbnails from the database and wraps each item in builders, while
 * RefreshControl refreshes the new control and flushes the old. The download methods open the
 * scraps and audio catalog dialogs and then refresh the active control. CheckForWebUpdates asks a
 * network service for a database patch version and, when it differs from the stored one, applies
 * the listed deletions and stores the new password and patch version.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Elm.Catalog.Core;
using Elm.DataLayer;
using Elm.Tools;
using Payment;
using Utility;



namespace Elm.Catalog.Element
{
    /// <summary>
    /// A singleton class to assist navigating between control panels 
    /// and updating them from the DB
    /// </summary>
    public class CatalogManager
    {
        // Singleton instance of class
        private static CatalogManager _catLogManager;


        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static CatalogManager GetInstance()
        {
            if (_catLogManager == null)
            {
                _catLogManager = new CatalogManager();
            }

            return _catLogManager;
        }
        
        /// <summary>
        /// Refreshes the active control after the dialog returns; passing the active control itself
        /// means no flush happens.
        /// </summary>
        public void DownLoadScraps()
        {
            PackageInstaller downloader = new PackageInstaller();
            Payment.ScrapsDialog.LaunchScrapsCatalog(downloader, ElementConfig.AppClientRectangle, ElementConfig.AppMainForm);
            this.RefreshControl(this._activeCtrl);
        }

        public void DownLoadAudio()
        {
            PackageInstaller downloader = new PackageInstaller();
            ScrapsDialog.LaunchAudioCatalog(downloader, ElementConfig.AppClientRectangle, ElementConfig.AppMainForm);
            this.RefreshControl(this._activeCtrl);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        CatalogManager()
        {
            _list = new List<ElementCatalogPanelControl>();

        }

        /// <summary>
        /// Load the sub cat based on it's database pk. 
        /// </summary>
        /// <param name="subCat">subCat</param>
        /// <returns></returns>
        public ElmSubCategory LoadSubCat(ElmSubCategory subCat)
        {
            EventTimer timer = new EventTimer();

            ElmDataModel dataModel = ElmDataModel.GetInstance();
         
            int subCatId = subCat.GetDataObject.Id;
            subCat.Clear();

            // Load all the items for the current sub category            
            DLSubCategory dlsub = subCat.GetDataObject;
            dlsub.ClearItems();
            dataModel.GetSubCategoryThumbs(subCatId, dlsub.Items);

            foreach (DLItem item in dlsub.Items) 
            {
                ElmSubCategoryItem scItem = new ElmSubCategoryItem();
                scItem.Name = item.Name;
                ElmDbbuilder builder = new ElmDbbuilder(item);
                ByteThumbBuilder thumbBuilder = new ByteThumbBuilder(item.ThumbNail);
                item.ThumbNail = null;
                scItem.ElmBuilder = builder;
                scItem.Thumbbuilder = thumbBuilder;
                subCat.Add(scItem);
            }

          
            // Reloading the same subcategory keeps it; only a switch to a different one clears the
            // previous one's items.
            if ((_activeSub != null) && (_activeSub != subCat))
            {
                _activeSub.Clear();
                _activeSub.GetDataObject.ClearItems();
            }

            _activeSub = subCat;

            timer.LogTime("Sub cat creation:");

         
            return subCat;
        }

        /// <summary>
        /// Appends without checking for duplicates.
        /// </summary>
        public void Add(ElementCatalogPanelControl panel)
        {
            _list.Add(panel);
        }

        /// <summary>
        /// Refreshes the given control if it is a catalog panel or photo control, flushes the
        /// previous active control when it differs, then makes the given control active. Passing
        /// null flushes the active control and leaves none active.
        /// </summary>
        public void RefreshControl(Control control)
        {
            if (control != null)
            {
                // Update the control with the latest data
                if (control is ElementCatalogPanelControl)
                {                
                    ElementCatalogPanelControl panel = control as ElementCatalogPanelControl;
                    panel.RefreshControl();
                }
                else if (control is PhotoControl)
                {
                  PhotoControl photoControl = control as PhotoControl;
                    photoControl.RefreshControl();
                }
            }

            // Flush the active control. Catalog controls represent a large amount of data
            // When the active control changes, clear the previous control to conserve memory
            if ((this._activeCtrl != null) && (control != this._activeCtrl))
            {
                this.FlushControl(this._activeCtrl);
            }
                       
            _activeCtrl = control;
        }

        /// <summary>
        /// Controls of any other type are left untouched.
        /// </summary>
        private void FlushControl(Control control)
        {
            if (control != null)
            {
                // Release the data held by the control
                if (control is ElementCatalogPanelControl)
                {
                    ElementCatalogPanelControl panel = control as ElementCatalogPanelControl;
                    panel.FlushControl();
                }
                else if (control is PhotoControl)
                {
                    PhotoControl photoControl = control as PhotoControl;
                    photoControl.FlushControl();
                }
            }
        }

        #region URL Updates

        /// <summary>
        /// NetRequestComplete is passed as the callback that receives the result.
        /// </summary>
        public void CheckForWebUpdates()
        {
            NetUpdate.Instance.ReqestUpdate(ApplicationX.AppInfoString, NetRequestComplete);
        }

        /// <summary>
        /// Acts only on a completed request whose patch version differs from the stored one:
        /// deletes the listed scraps, stores a non-empty password in ApplicationX and the version
        /// record, and records the new patch version. A matching version is ignored, so deletions
        /// run once per version change.
        /// </summary>
        private void NetRequestComplete(NetUpdate info)
        {
            if (info.Status == UpdateInfoStatus.Complete)
            {
                string dbUpdateVersion = info.GetUpdateVersion();
                if (dbUpdateVersion != ApplicationX.DBPatchVersion)
                {
                    ProcessDeleteScapsCmd(info.GetDeleteList());
                    string password = info.GetPassword();
                    DbVersionInfo version = new DbVersionInfo();
                    if (password != null && password.Length > 0)
                    {
                        ApplicationX.Password = password;
                        version.Password = password;    
                    }

                    ApplicationX.DBPatchVersion = dbUpdateVersion;
                    version.DbPatch = dbUpdateVersion;
                    version.UpdateVersionInfo();
                }
            }
        }

        /// <summary>
        /// A null list does nothing; each name is traced and then deleted through a new DbItems.
        /// </summary>
        private void ProcessDeleteScapsCmd(string[] deleteList)
        {
            if (deleteList != null)
            {
                foreach (string name in deleteList)
                {
                    System.Diagnostics.Trace.Write(" Delete Scrap: ");
                    System.Diagnostics.Trace.WriteLine(name);

                    DbItems items = new DbItems();
                    items.DeleteByName(name);
                }
            }
        }


        #endregion

        /// <summary>
        /// Returns the live list, so callers that change it change the manager's list.
        /// </summary>
        public List<ElementCatalogPanelControl> CatList
        {
            get { return _list; }
        }

        /// <summary>
        /// the list of catalog files to browse, this allows
        /// us to swtich between catalog files and update the
        /// controls as required
        /// </summary>
        List<ElementCatalogPanelControl> _list = new List<ElementCatalogPanelControl>();

        // The active control
        private Control _activeCtrl = null;

        // The active sub cat
        private ElmSubCategory _activeSub = null;
    }
}
