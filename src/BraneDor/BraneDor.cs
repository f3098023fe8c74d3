/*
 * Hosts the main window of an album editor: it builds the menus, tool tabs and designer panel,
 * then ties them to the shared configuration, mode controller, model and command dispatcher. The
 * constructor runs startup under a splash screen in a fixed order, and BraneDor_Shown finishes it
 * by starting network and update checks and closing the splash. Tab changes and View menu items
 * all lead into SelectDisplayPage, which shows the named page in whichever side panel accepts it
 * and then sets the operating mode. Mode changes in turn decide which canvas receives model
 * triggers and reload the preview. Editing menu items become named commands sent to the commander,
 * while album, print, import and export items open dialogs. On closing, an untitled album must be
 * named or deleted, or the close is cancelled, before window placement and the last album name are
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using Elm.Draw;
using Elm.Catalog.Core;
using Elm.Catalog.Element;
using Elm.DataLayer;
using DalnoLio;
using System.Security.Cryptography;
using Elm.Catalog;
using Elm;

using Dvd;
using Payment;
using Utility;

using TabItem = DevComponents.DotNetBar.TabItem;
using TabStripTabChangedEventArgs = DevComponents.DotNetBar.TabStripTabChangedEventArgs;

namespace BraneDor
{
	public class BraneDor : System.Windows.Forms.Form, ICommandClient, ITabGroup
	{
        /// <summary>
        /// Set once in the constructor from BraneDorConfig.InitializeInstance. Almost every handler
        /// reaches the model, mode controller, canvases and commander through it, so nothing may
        /// use it before that call.
        /// </summary>
        private BraneDorConfig _config;

        /// <summary>
        /// Created with the form but shown only from BraneDor_Shown, after which the field is set
        /// to null.
        /// </summary>
        private PromoDialog _promoDialog = new PromoDialog();

		/// <summary>
		/// Name of the page last passed to SelectDisplayPage. It starts empty, so the first request
		/// for any non-empty name is treated as a change. GetSelectedTabPageName returns it.
		/// </summary>
		string _activeDisplayPage = "";
		/// <summary>
		/// Maps each tool tab's Text to its TabItem and is filled once by AddTabsToMap.
		/// Hashtable.Add throws on a repeated key, so tab texts must be unique and the map must not
		/// be filled twice.
		/// </summary>
		Hashtable _tabMap = new Hashtable();

		/// <summary>
		/// Page manager panel built in code rather than by the designer. It is registered with the
		/// designer panel for PageManager mode and refreshed with UpdateList whenever that mode is
		/// entered through the tabs or SetCurrentMode.
		/// </summary>
		private PageMgrControl _pageMgrCtrl;


		/// <summary>
		/// Startup sequence in which order matters. Controls from InitializeComponent must exist
		/// before anything touches them. The configuration must exist before LoadFormSettings,
		/// which reads AdvancedFeatures from it. Each canvas is registered with the designer for
		/// its mode before the mode handlers are attached and before PanelMode is set to Edit.
		/// </summary>
		public BraneDor()
		{
            Trace.WriteLine("Starting Splash");
            // The splash stays up until BraneDor_Shown closes it, so all constructor work happens
            // behind it.
            SplashScreen.Splasher.Show(typeof(SplashScreen.frmSplash));
			SplashScreen.Splasher.Status = "Initializing ...";
            
            InitializeComponent();

			InitializeFormManager();
			// Runs before InitializeInstance below, so the mode from settings is already applied
			// when the configuration is built.
			InitializeApplicationMode();

			//only the constructors can call and retain the reference to the instance
            Trace.WriteLine("Reading Config File");
			// Later code in this class also reaches the same config through
			// BraneDorConfig.GetInstance().
			_config = BraneDorConfig.InitializeInstance(this);

			//These are done for resizing and positioning the window on the screen
            Trace.WriteLine("Loading form settings");
			LoadFormSettings();
			
			// Lets code holding the configuration switch pages through SelectTabPage on this form.
			_config.TabGroup = this;
			
			Designer.SetPanel(OperatingMode.View, _config.ViewCanvas, 
				_config.ViewCanvas.TitlePanel);

			Designer.SetPanel(OperatingMode.Edit, _config.EditCanvas, 
				_config.EditCanvas.TitlePanel);

			Designer.SetPanel(OperatingMode.CoverEdit, _config.CoverCanvas, 
				_config.CoverCanvas.TitlePanel);


			// Multicast handlers run in subscription order. The designer panel switches its
			// visible panel first, then Mode_ModeChange moves the element and page triggers, and
			// the page manager handler added further down runs last.
			_config.Mode.ModeChange += 
				new ModeController.HandleModeChange(Designer.HandleModeChange);

			_config.Mode.ModeChange += 
				new ModeController.HandleModeChange(Mode_ModeChange);

			InitializeModeHandler();


            // The page manager is wired to the model's album trigger before it is registered for
            // PageManager mode.
            _pageMgrCtrl = new PageMgrControl();
            _pageMgrCtrl.WireControl(_config.Model.AlbumTrigger);

			Designer.SetPanel(OperatingMode.PageManager, _pageMgrCtrl, 
				_pageMgrCtrl.TitlePanel);

			_config.Mode.ModeChange += 
				new ModeController.HandleModeChange(_pageMgrCtrl.HandleModeChange);

			// All four panels are registered by this point, so Edit can be shown as the starting
			// panel.
			Designer.PanelMode = OperatingMode.Edit;

			// From here on StatusMessage writes to lblStatus.
			StatusMessage.InitializeInstance(lblStatus);

            Debug.WriteLine("Loading Catalogs");
			// Builds the tab map and fills the create panel with catalog categories.
			LoadCatalogs();

			// Both canvases listen to the same model triggers, and the enable calls decide which
			// one reacts. At start the edit canvas takes both, and the cover canvas has its
			// element trigger off, matching the non-cover branch of SetElementTriggers.
			_config.EditCanvas.PageTrigger = 
				_config.Model.PageCollectionTrigger;

			_config.EditCanvas.ElementTrigger = _config.Model.ElementTrigger;
            _config.EditCanvas.EnableElementTrigger(true);
			_config.EditCanvas.EnablePageTrigger(true);

			_config.CoverCanvas.PageTrigger = 
				_config.Model.PageCollectionTrigger;

			_config.CoverCanvas.ElementTrigger = _config.Model.ElementTrigger;
			_config.CoverCanvas.EnableElementTrigger(false);

            Trace.WriteLine("Triggers complete");

			// The edit canvas gets the commander only after its triggers are wired. The Commander
			// property reads it from the configuration.
			InitCommander();

			// The refresh runs after the triggers above are enabled, so the edit canvas is already
			// connected when the model first refreshes.
			_config.Model.OnRefresh();

			createPanelControl.AddDefaultControls();
			viewPanelControl.AddDefaultControls();


            // Any download jobs left in the downloader are cancelled at startup.
            WebDownLoader wd = new WebDownLoader();
            wd.CancelDownloadJobs();
        }

		#region _config.Mode.ModeChange

		/// <summary>
		/// Subscribes on ElementConfig.Mode, a separate source from _config.Mode, so
		/// BraneDor_ModeChange runs for mode changes raised there.
		/// </summary>
		private void InitializeModeHandler()
		{
           ElementConfig.Mode.ModeChange +=
                new ModeController.HandleModeChange(BraneDor_ModeChange);
		}

		/// <summary>
		/// Keeps trigger routing in step with every mode change raised by _config.Mode.
		/// </summary>
		private void Mode_ModeChange(object sender, ModeChangeArgs args)
		{
			SetElementTriggers(args.OperatingMode);
		}

        /// <summary>
        /// Only entering View reloads the preview. Leaving View does nothing here.
        /// </summary>
        private void BraneDor_ModeChange(object sender, ModeChangeArgs args)
        {
            if(args.OperatingMode == OperatingMode.View)
            {
                UpdateViewModel();
            }
        }

        /// <summary>
        /// Copies the selected album and its pages from the edit model into the view model, so the
        /// preview shows the current state each time it is loaded.
        /// </summary>
        private void UpdateViewModel()
        {
            SBPixAlbum album = BraneDorConfig.GetInstance().Model.SelectedAlbum;
            IEnumerable<Page> pages =
                BraneDorConfig.GetInstance().Model.AlbumPages;

            BraneDorConfig.GetInstance().ViewModel.LoadAlbum(album, pages);
        }

		/// <summary>
		/// Only one canvas reacts to the model's element and page triggers at a time. CoverEdit
		/// gives them to the cover canvas. Every other mode, including View and PageManager, gives
		/// them back to the edit canvas and calls EditAlbumPages on the model.
		/// </summary>
		private void SetElementTriggers(OperatingMode mode)
		{
			BraneDorConfig config = BraneDorConfig.GetInstance();
			if(mode ==  OperatingMode.CoverEdit)
			{
                config.EditCanvas.EnableElementTrigger(false);
				config.EditCanvas.EnablePageTrigger(false);

				config.CoverCanvas.EnableElementTrigger(true);
				config.CoverCanvas.EnablePageTrigger(true);
			}
			else
			{
				config.EditCanvas.EnableElementTrigger(true);
				config.EditCanvas.EnablePageTrigger(true);

				config.CoverCanvas.EnableElementTrigger(false);
				config.CoverCanvas.EnablePageTrigger(false);
				config.Model.EditAlbumPages();
			}
		}

		#endregion _config.Mode.ModeChange

		/// <summary>
		/// Designer-created panel that shows the control registered for the current operating mode.
		/// </summary>
		public DesignerPanel Designer
		{
			get
			{
				return designerPanel;
			}
		}

		/// <summary>
		/// Returns the view canvas held by the configuration, not a control of this form.
		/// </summary>
		public VCanvas GetViewCanvas()
		{
			return _config.ViewCanvas;
		}

		/// <summary>
		/// Delegates to the view panel control.
		/// </summary>
		public RemoteControl GetRemoteControl()
		{
			return viewPanelControl.GetRemoteControl();
		}

		private void InitializeFormManager()
		{
			FormInformation.InitializeInstance(this, dotNetBarManager1);
		}

		private void InitCommander()
		{
            Debug.WriteLine("InitCommander");
			_config.EditCanvas.Commander = Commander;
            Debug.WriteLine("InitCommander finished");
		}

		#region Load Catalogs

		/// <summary>
		/// Keys are tab Text values. With the tabs added in InitializeComponent these are "Create",
		/// "View" and "Make DVD". A second call would throw on the first repeated key.
		/// </summary>
		private void AddTabsToMap()
		{
            Debug.WriteLine("AddTabsToMap");
			foreach(TabItem item in toolTabs1.Tabs)
			{
				_tabMap.Add(item.Text, item);
			}
            Debug.WriteLine("AddTabsToMap Finished");
		}

		/// <summary>
		/// Returns null when no tab has that text, as the Hashtable indexer does for a missing key.
		/// </summary>
		private TabItem FindTab(string name)
		{
			return (TabItem)_tabMap[name];
		}

		/// <summary>
		/// The tab map is built first. Then each category from a new ElmCategoryManager is added to
		/// the create panel in the order returned, and the Scraps page is shown as the starting
		/// page.
		/// </summary>
		private void LoadCatalogs()
		{
            Debug.WriteLine("AddTabsToMap");
			AddTabsToMap();

			ElmCategoryManager elmCatMgr = new ElmCategoryManager();


			foreach(IElmCategory category in elmCatMgr.Categories)
			{
				createPanelControl.AddCategory(category);
			}
			
			createPanelControl.DisplayControl("Scraps");
            Debug.WriteLine("AddTabsToMap Finished");
		}

		#endregion

		private void BraneDor_Load(object sender, System.EventArgs e)
		{
            
		}

		/// <summary>
		/// Reads the Mode string from application settings and hands it unchanged to
		/// ApplicationX.SetMode.
		/// </summary>
		private void InitializeApplicationMode()
		{
			string prop = global::BraneDor.Properties.Settings.Default.Mode;
			ApplicationX.SetMode(prop);
		}

		/// <summary>
		/// Adds the element behind an activated catalog item through the AddNewElement command, the
		/// same command path that other edits use.
		/// </summary>
		private void Trigger_Activate(object sender, 
			CatalogTriggerArgs<IElm> args)
		{
			IElm element = args.CatalogItem.Element;
			Commander.Execute("AddNewElement", element);
		}
		
		#region Menus

		private void catalogToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void canvasDemoToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void dragDemoToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void scratchToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void backgroundToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
		}

		private void revisionHistoryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RevHistForm revHist = new RevHistForm();
			revHist.ShowDialog();
			ExportAlbum ea = new ExportAlbum();
		}

		private void helpAndSupportCenterToolStripMenuItem_Click(object sender, EventArgs e)
		{
            System.Diagnostics.Process.Start("http://www.eldevex.example");
		}
		#endregion

		#region _tabsTools_SelectedIndexChanged
		/// <summary>
		/// Chooses the mode from the selected tab's Text. "Preview" gives View, "Page Mgr" gives
		/// PageManager and refreshes the page list, and any other text gives Edit.
		/// </summary>
		private void _tabsTools_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabItem tabItem = toolTabs1.SelectedTab;

			if(tabItem.Text == "Preview")
			{
				_config.Mode.CurrentMode = OperatingMode.View;
			}
			else if(tabItem.Text == "Page Mgr")
			{
				_config.Mode.CurrentMode = OperatingMode.PageManager;
				_pageMgrCtrl.UpdateList();
			}
			else
			{
				_config.Mode.CurrentMode = OperatingMode.Edit;
			}
			
		}

		/// <summary>
		/// The Options item only calls NormalizePosition on the edit canvas.
		/// </summary>
		private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_config.EditCanvas.NormalizePosition();
		}
		#endregion

		#region ExitToolStripMenuItem_Click
		/// <summary>
		/// The current page is saved through the commander before exiting. Application.Exit raises
		/// FormClosing, so OkToCloseApp still decides whether the window closes. Exceptions from
		/// Exit are ignored.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_config.Commander.Execute("SaveCurrentPage");

            try
            {
                System.Windows.Forms.Application.Exit();
            }
            catch { }
		}
		#endregion

		#region Start Up Shut Down
		/// <summary>
		/// Either maximises the window or restores the saved bounds, never both. The export, import
		/// and separator items start hidden in InitializeComponent and are shown only when
		/// AdvancedFeatures is on.
		/// </summary>
		private void LoadFormSettings()
		{
			if (global::BraneDor.Properties.Settings.Default.MainFullScreen)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				this.Left = global::BraneDor.Properties.Settings.Default.MainScreenLeft;
				this.Top = global::BraneDor.Properties.Settings.Default.MainScreenTop;
				this.Height = global::BraneDor.Properties.Settings.Default.MainScreenHeight;
				this.Width = global::BraneDor.Properties.Settings.Default.MainScreenWidth;
			}

			if(BraneDorConfig.GetInstance().AdvancedFeatures)
			{
				this.exportMenuItem.Visible = true;
				this.importStripMenuItem.Visible = true;
				this.toolStripSeparator7.Visible = true;
			}
		}

		/// <summary>
		/// Bounds are written only in the Normal state. Example: closing while maximised stores
		/// MainFullScreen true and keeps the earlier bounds, so the next start maximises. Closing
		/// while minimised stores false and also keeps the earlier bounds, so the next start
		/// restores the last normal placement.
		/// </summary>
		private void SaveFormSettings()
		{
			bool isMax = false;

			if (this.WindowState == FormWindowState.
				Maximized)
			{
				isMax = true;
			}

			global::BraneDor.Properties.Settings.Default.MainFullScreen = isMax;

			if (this.WindowState == FormWindowState.
				Normal)
			{
				global::BraneDor.Properties.Settings.Default.MainScreenLeft = this.Left;
				global::BraneDor.Properties.Settings.Default.MainScreenTop = this.Top;
				global::BraneDor.Properties.Settings.Default.MainScreenHeight = this.Height;
				global::BraneDor.Properties.Settings.Default.MainScreenWidth = this.Width;
			}

			// The selected album's name is stored as LastAlbum; there is none once the untitled
			// album was deleted on closing.
			if (_config.Model.SelectedAlbum != null)
			{
				global::BraneDor.Properties.Settings.Default.LastAlbum = _config.Model.SelectedAlbum.Name;
			}
			global::BraneDor.Properties.Settings.Default.Save();
		}

		#endregion

		#region Tool Bar Button Click

		private void newPageMenuItem_Click(object sender, EventArgs e)
		{
			_config.Commander.Execute("AddNewPage", -1);
		}


        /// <summary>
        /// Deletes the page at the model's selected index through the PageDelete command.
        /// </summary>
        private void DeletePageStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = _config.Model.SelectedAlbumPageIndex;
            _config.Commander.Execute("PageDelete", index);
        }

		private void DeleteElementtoolStripMenuItem_Click(object sender, EventArgs e)
		{
			Commander.Execute("RemoveElements");
		}
		#endregion

		#region BringToFrontToolStripMenuItem_Click
		/// <summary>
		/// Acts only when exactly one element is selected; with none or several the click does
		/// nothing. The three handlers below follow the same rule. Each command string must match
		/// the registered name exactly as written.
		/// </summary>
		private void bringToFrontToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Element[] elements = _config.Model.SelectedElements;
			if (elements.Length == 1)
			{
				Commander.Execute("MoveElementToFont", elements[0]);
			}
		}

		private void sendToBackToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Element[] elements = _config.Model.SelectedElements;
			if (elements.Length == 1)
			{
				Commander.Execute("MoveElementToBack", elements[0]);
			}
		}

		private void moveForwardToolStripMenuItem_Click(object sender, 
			EventArgs e)
		{
			Element[] elements = _config.Model.SelectedElements;
			if (elements.Length == 1)
			{
				Commander.Execute("MoveElementForeward", elements[0]);
			}
		}

		private void moveBackwardToolStripMenuItem_Click(object sender, 
			EventArgs e)
		{
			Element[] elements = _config.Model.SelectedElements;
			if (elements.Length == 1)
			{
				Commander.Execute("MoveElementBackward", elements[0]);
			}
		}
		#endregion

        #region CopyElementStripMenuItem_Click

        private void CopyElementStripMenuItem_Click(object sender, EventArgs e)
        {
            Commander.Execute("CopyElements");
        }

        /// <summary>
        /// When the model's CopyElements is null, paste does nothing. Otherwise the elements are
        /// handed to AddElements as an object array.
        /// </summary>
        private void PasteElementStripMenuItem_Click(object sender, EventArgs e)
        {
            Element[] elements = _config.Model.CopyElements;
            if (elements != null)
            {
                Commander.Execute("AddElements", (object[])elements);
            }
        }

        /// <summary>
        /// MirrorElement takes a two-item argument array: first the single selected element, then
        /// the mirror axis. Mirror passes MirrorX and Flip passes MirrorY, and both need exactly
        /// one selection.
        /// </summary>
        private void MirrorElementStripMenuItem_Click(object sender, EventArgs e)
        {
            Element[] elements = _config.Model.SelectedElements;
            if (elements.Length == 1)
            {
                object[] targs = new object[2];

                targs[0] = elements[0];
                targs[1] = MirrorType.MirrorX;

                Commander.Execute("MirrorElement", targs);
            }
        }

        #endregion

        #region FlipElementStripMenuItem_Click

        private void FlipElementStripMenuItem_Click(object sender, EventArgs e)
        {
            Element[] elements = _config.Model.SelectedElements;
            if (elements.Length == 1)
            {
                object[] targs = new object[2];

                targs[0] = elements[0];
                targs[1] = MirrorType.MirrorY;

                Commander.Execute("MirrorElement", targs);
            }
        }

        #endregion CopyElementStripMenuItem_Click
		#region _config.Commander

		/// <summary>
		/// Reads through to the configuration's commander. The setter is empty, so assigning this
		/// property has no effect.
		/// </summary>
		public ICommander Commander
		{
			get
			{
				return _config.Commander;
			}
			set{}
		}

		#endregion

		#region ITabGroup member
		/// <summary>
		/// ITabGroup entry point for other code. It goes through the same SelectDisplayPage path as
		/// the menus and tabs.
		/// </summary>
		public void SelectTabPage(string name)
		{
			SelectDisplayPage(name);

		}

		public string GetSelectedTabPageName()
		{
			return _activeDisplayPage;
		}


		#endregion

		#region toolTabs1_SelectedTabChanged
		/// <summary>
		/// Matches the new tab by Name, not Text, and asks that tab's panel which page it is
		/// showing. A tab with any other name leaves pageName empty. SelectDisplayPage treats that
		/// as a change, and SetCurrentMode maps it to Edit.
		/// </summary>
		private void toolTabs1_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
		{
			TabItem item = e.NewTab;
			string name = item.Name;
			string pageName = "";

			if(name == "tabCreate")
			{
				pageName = createPanelControl.GetActiveControlName();
			}
			else if(name == "tabView")
			{
				pageName = viewPanelControl.GetActiveControlName();
			}
			else if(name == "tabMakeDVD")
			{
				pageName = makeDVDPanel1.GetActiveControlName();
			}

			SelectDisplayPage(pageName);
		}

		/// <summary>
		/// Maps a page name to an operating mode and menu state. New and Delete Page are enabled
		/// first and turned off only for "CreateCover". "Preview" gives View, "Page Mgr" gives
		/// PageManager with a refreshed list, "Order" and "CreateCover" both give CoverEdit, and
		/// every other name gives Edit. The Edit menu is disabled for Preview, Page Mgr and Order.
		/// </summary>
		private void SetCurrentMode(string pageName)
		{
            NewPageStripMenuItem.Enabled = true;
            DeletePageStripMenuItem.Enabled = true;

            if (pageName == "Preview")
			{
                _config.Mode.CurrentMode = OperatingMode.View;
                editToolStripMenuItem1.Enabled = false;
			}
			else if(pageName == "Page Mgr")
			{
				_config.Mode.CurrentMode = OperatingMode.PageManager;
				_pageMgrCtrl.UpdateList();
                editToolStripMenuItem1.Enabled = false;
			}
            else if (pageName == "Order")
            {
                _config.Mode.CurrentMode = OperatingMode.CoverEdit;
                editToolStripMenuItem1.Enabled = false;
            }
            else if (pageName == "CreateCover")
            {
                _config.Mode.CurrentMode = OperatingMode.CoverEdit;
                makeDVDPanel1.UpdateCreateCover();
                editToolStripMenuItem1.Enabled = true;
                NewPageStripMenuItem.Enabled = false;
                DeletePageStripMenuItem.Enabled = false;

            }
			else
			{
                _config.Mode.CurrentMode = OperatingMode.Edit;
                editToolStripMenuItem1.Enabled = true;
			}
		}

		/// <summary>
		/// When the name equals the active page, it only records the name again. Otherwise the
		/// panels are asked in the order create, view, make DVD. The first whose DisplayControl
		/// accepts the name gets its tab selected, and later panels are not asked. SetCurrentMode
		/// runs even if no panel accepted the name. Example: with "Scraps" active and "Preview"
		/// requested, the panels are tried, the mode becomes View and _activeDisplayPage becomes
		/// "Preview". A second "Preview" call then changes nothing.
		/// </summary>
		private void SelectDisplayPage(string name)
		{
			if(_activeDisplayPage != name)
			{
				if (createPanelControl.DisplayControl(name) == true)
				{
					toolTabs1.SelectedTab = tabCreate;
				}
				else if (viewPanelControl.DisplayControl(name) == true)
				{
					toolTabs1.SelectedTab = tabView;
				}
				else if(makeDVDPanel1.DisplayControl(name) == true)
				{
					toolTabs1.SelectedTab = tabMakeDVD;
				}
					
				SetCurrentMode(name);
			}

			// Recorded on both paths, so GetSelectedTabPageName reflects the last request.
			_activeDisplayPage = name;
		}
		#endregion

		private void undoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Commander.Undo();
		}

		private void orderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			makeDVDPanel1.CreateDVD();
		}

		private void loadPhotosMenuItem_Click(object sender, EventArgs e)
		{
            createPanelControl.LoadPictures();
		}

		private void loadVideosMenuItem_Click(object sender, EventArgs e)
		{
            createPanelControl.LoadVideos();
		}

		private void LoadAudioMenuItem_Click(object sender, EventArgs e)
		{
            createPanelControl.LoadAudio();
		}

		/// <summary>
		/// Downloads go through the shared CatalogManager instance.
		/// </summary>
		private void DownloadScrapsMenuItem_Click(object sender, EventArgs e)
		{
			CatalogManager.GetInstance().DownLoadScraps();
		}

		private void DownloadAudioMenuItem_Click(object sender, EventArgs e)
		{
			CatalogManager.GetInstance().DownLoadAudio();
		}

		#region BraneDor_FormClosing
		/// <summary>
		/// Asks for a name, starting from an empty field. The loop body ends in break, so it runs
		/// at most once and acts as a single check. On OK the album is renamed to the entered text
		/// and true is returned. Any other result leaves the album untouched and returns false.
		/// </summary>
		public bool RenameDefaultAlbum()
		{
			bool retVal = false;
			string text = "";

			InputDialog dlg = new InputDialog();
			
			DialogResult dr = dlg.Show("Album Name",
				"Enter album name", text);

			while(dr == DialogResult.OK)
			{
				text = dlg.Input;
				_config.Model.RenameAlbum(text);
				retVal = true;
				break;
			}

			return retVal;
		}

		/// <summary>
		/// Only the default album needs a decision. Yes allows closing only if the rename dialog is
		/// confirmed. Cancel keeps the window open. No deletes the album and allows closing. Any
		/// other album returns true without a prompt.
		/// </summary>
		private bool OkToCloseApp()
		{
			bool retVal = true;

			if(_config.Model.IsDefaultAlbum() == true)
			{
				DialogResult dres = MessageBox.Show("Do you want " +
					"to name the album - untitled ?", Application.ProductName,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

				if(dres == DialogResult.Yes)
				{
					retVal = RenameDefaultAlbum();
				}
				else if(dres == DialogResult.Cancel)
				{
					retVal = false;
				}
				else //if dres == DialogResult.No
				{
					_config.Model.DeleteAlbum();
					retVal = true;
				}
			}
		
			return retVal;
		}

		/// <summary>
		/// Settings are saved only when closing goes ahead. Cancelling the event keeps the form
		/// open and leaves the stored settings unchanged.
		/// </summary>
		private void BraneDor_FormClosing(object sender, 
			System.Windows.Forms.FormClosingEventArgs e)
		{
			if(OkToCloseApp() == true)
			{
                SaveFormSettings();
			}
			else
			{
				e.Cancel = true;
			}
		}
		#endregion

		/// <summary>
		/// The item's Tag holds the page name, for example "Page Mgr" for Organize or "CreateCover"
		/// for DVD Cover, so every item wired to this handler needs a Tag set in
		/// InitializeComponent.
		/// </summary>
		private void ViewMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem) sender;
			string pageName = item.Tag.ToString();

            SelectDisplayPage(pageName);
        }

		#region MenuProcessing
		private void newAlbumStripMenuItem_Click(object sender, EventArgs e)
		{
			ProcessAlbumMenuEvent(AlbumForm.AlbumCmdType.New);
		}

		private void openAlbumStripMenuItem_Click(object sender, EventArgs e)
		{
			ProcessAlbumMenuEvent(AlbumForm.AlbumCmdType.Open);
		}

		private void SaveAsStripMenuItem_Click(object sender, EventArgs e)
		{
			ProcessAlbumMenuEvent(AlbumForm.AlbumCmdType.SaveAs);
		}

		private void DeleteAlbumMenuItem_Click(object sender, EventArgs e)
		{
			ProcessAlbumMenuEvent(AlbumForm.AlbumCmdType.Delete);
		}

		/// <summary>
		/// Covers new, open, save-as and delete. The preview is reloaded at once only in View mode.
		/// Other modes pick up the change when View is next entered through BraneDor_ModeChange.
		/// </summary>
		private void ProcessAlbumMenuEvent(AlbumForm.AlbumCmdType cmdType)
		{
			// The using block disposes the dialog whether or not it was confirmed. Nothing is
			// refreshed on Cancel.
			using (AlbumForm dlg = new AlbumForm(cmdType))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if (_config.Mode.CurrentMode == OperatingMode.View)
					{
						UpdateViewModel();
					}
				}
			}
		}

		/// <summary>
		/// The wait cursor is shown for the duration of the save.
		/// </summary>
		private void SaveStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			_config.Model.SaveAlbum();
			this.Cursor = Cursors.Default;
		}

		#endregion
		#region PrintMenuProcessing
		/// <summary>
		/// Builds a fresh PrintAlbum from the selected album's pages for each print. The document
		/// prints only when the dialog returns OK. Any exception, from building or printing, shows
		/// one message naming the configured DVD output path.
		/// </summary>
		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
            try
            {
                Dvd.PrintAlbum printAlbum = new Dvd.PrintAlbum();
                printAlbum.AddPageRange(_config.Model.AlbumPages);
                printDialog1.Document = printAlbum.Document;
                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    printAlbum.Document.Print();
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Failed: is there something open in "  + _config.DvdOutputPath);
            }
		}

        /// <summary>
        /// Ignores the item's Tag and shows whatever page the make DVD panel reports as active.
        /// </summary>
        private void DVDCoverMenuItem_Click(object sender, EventArgs e)
        {
            string pageName = makeDVDPanel1.GetActiveControlName();
            SelectDisplayPage( pageName);
        }


		/// <summary>
		/// Uses the same building steps as print, but the document goes to the preview dialog.
		/// Exceptions show the same message.
		/// </summary>
		private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
            try
            {
                Dvd.PrintAlbum printAlbum = new Dvd.PrintAlbum();
                printAlbum.AddPageRange(_config.Model.AlbumPages);
                printPreviewDialog1.Document = printAlbum.Document;
                printPreviewDialog1.ShowDialog();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Failed: is there something open in "+  _config.DvdOutputPath);
            }
		}

		/// <summary>
		/// A new PrintAlbum with no pages added supplies the document whose page settings the
		/// dialog edits.
		/// </summary>
		private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Dvd.PrintAlbum printAlbum = new Dvd.PrintAlbum();
			pageSetupDialog.Document = printAlbum.Document;
			pageSetupDialog.ShowDialog();
		}
		#endregion

		/// <summary>
		/// The album is saved first, so the data-layer copy fetched by Id includes current edits.
		/// Any exception during export is reduced to one message.
		/// </summary>
		private void exportMenuItem_Click(object sender, EventArgs e)
		{
            _config.Model.SaveAlbum();

			SBPixAlbum album = _config.Model.SelectedAlbum;

			ElmDataModel dataModel = ElmDataModel.GetInstance();
		
			// The data-layer album is fetched by the selected album's Id from the ElmDataModel
			// singleton. Only the Export call itself is inside the try.
			DLAlbum dlAlbum = dataModel.GetAlbum(album.Id);

            ExportAlbum ea = new ExportAlbum();
            try
            {
                ea.Export("CCC", dlAlbum);
            }
            catch
            {
                MessageBox.Show("Export Failed");
            }
		}

		/// <summary>
		/// Only .zip files are offered. The return value of Import decides the add: false adds
		/// nothing and shows no message, while an exception shows "Import Failed".
		/// </summary>
		private void importStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Import Files (*.zip)|*.zip";

			if(dlg.ShowDialog()==DialogResult.OK)
			{
				try
				{
					string path = dlg.FileName;

					ImportAlbum importer = new ImportAlbum();
					if (importer.Import(path))
						_config.Model.AddImportedAlbum(importer.Album);
				}
				catch
				{
					MessageBox.Show("Import Failed");
				}
			}
		}

		/// <summary>
		/// Both this menu item and the HelpRequested handler below open the help table of contents
		/// for this form.
		/// </summary>
		private void HelpMenuItem_Click(object sender, EventArgs e)
		{
            HelpSystem.GetInstance().DisplayTableContents(this);
		}

		private void BraneDor_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
            HelpSystem.GetInstance().DisplayTableContents(this);
		}

        /// <summary>
        /// Runs when the form is first shown. Network start and the web update check run while the
        /// splash is still up. The splash is closed before the promo dialog is shown. Setting
        /// _promoDialog to null drops the form's reference to it after use.
        /// </summary>
        private void BraneDor_Shown(object sender, EventArgs e)
        {
            Trace.WriteLine("NetConf.Start=" + ApplicationX.AppInfoString);
            
            NetConf.Start();

            Trace.WriteLine("CheckForWebUpdates");
            // Check for web updates for templates, catalogs, etc...
            CatalogManager.GetInstance().CheckForWebUpdates();
            
            SplashScreen.Splasher.Close();
            Trace.WriteLine("Closing Splash window");

            Trace.WriteLine("Enter BraneDor_Shown");

            _promoDialog.ShowWhenReady();            
            _promoDialog = null;

            Trace.WriteLine("Exit BraneDor_Shown");
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Container that owns the image lists, the DotNetBar manager and the tab items created
		/// with it. Dispose releases them through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem demoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem catalogToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem canvasDemoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dragDemoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem scratchToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newAlbumStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dVDToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem orderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpAndSupportCenterToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		/// <summary>
		/// Edit menu; SetCurrentMode enables or disables it as a whole for each page.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
		/// <summary>
		/// Handed to StatusMessage in the constructor.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem previewToolStripMenuItem1;
		private DesignerPanel designerPanel;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadPhotosMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openAlbumStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteAlbumStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadVideosMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem ViewStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem myPhotosToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem videoToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem audioToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem scrapsToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem backgroundsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem scrapsToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem dieCutsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem arrowsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem SaveAsStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeletePageStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteElementtoolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem bringToFrontToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sendToBackToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem moveForwardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveBackwardToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem PagemanagerStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DVDCoverStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PreviewStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ImageList imageList16X16;
		private System.Windows.Forms.ImageList imageList64X64;
		private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
		private DevComponents.DotNetBar.DockSite dockSite4;
		private DevComponents.DotNetBar.DockSite dockSite1;
		private DevComponents.DotNetBar.DockSite dockSite2;
		private DevComponents.DotNetBar.DockSite dockSite3;
		private DevComponents.DotNetBar.DockSite dockSite5;
		private DevComponents.DotNetBar.DockSite dockSite6;
		private DevComponents.DotNetBar.DockSite dockSite7;
		private DevComponents.DotNetBar.DockSite dockSite8;
		/// <summary>
		/// Holds the Create, View and Make DVD tabs. Its SelectedTabChanged event drives
		/// toolTabs1_SelectedTabChanged, and SelectDisplayPage sets its SelectedTab.
		/// </summary>
		private DevComponents.DotNetBar.TabControl toolTabs1;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
		private DevComponents.DotNetBar.TabItem tabMakeDVD;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel15;
		private DevComponents.DotNetBar.TabItem tabCreate;
		/// <summary>
		/// Each side panel answers DisplayControl for the page names it holds. SelectDisplayPage
		/// asks them in the order create, view, make DVD.
		/// </summary>
		private CreatePanelControl createPanelControl;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
		private DevComponents.DotNetBar.TabItem tabView;
		private ViewPanelControl viewPanelControl;
		private makeDVDPanel makeDVDPanel1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
		/// <summary>
		/// Hidden by default. LoadFormSettings shows it together with importStripMenuItem and
		/// toolStripSeparator7 when AdvancedFeatures is on.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem SaveStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LoadAudioMenuItem;
		private System.Windows.Forms.ToolStripMenuItem NewPageStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem CopyElementStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PasteElementStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem MirrorElementStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem DownloadAudioMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DownloadScrapsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DVDCoverMenuItem;
		private System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem FlipStripMenuItem;

		/// <summary>
		/// Key names given to the 16x16 image list in InitializeComponent. Entry i names the image
		/// at index i of the stored image stream, so the order must follow that stream.
		/// </summary>
		private static readonly string[] SmallImageKeys = new string[]
		{
			"ZoomOut.png", "Accesibility.png", "Account.png", "AccountBalance.png", "AccountNew.png",
			"AccountOpen.png", "AccountSuspendClose.png", "Add.png", "AddressBook.png", "AirPlane2.png",
			"AirPlane.png", "AppointmentDelete.png", "AppointmentNew.png", "ArrowDown.png", "ArrowDownStart.png",
			"ArrowLeft.png", "ArrowLeftStart.png", "ArrowRight.png", "ArrowRightStart.png", "ArrowUp.png",
			"ArrowUpStart.png", "At.png", "Atom.png", "Back.png", "BarCode.png",
			"BarGraph.png", "Battery.png", "Bell.png", "BlueFlag.png", "Boat.png",
			"Book.png", "BookOpen.png", "Box.png", "Bus.png", "ButtonBack.png",
			"ButtonForward.png", "Cabinet.png", "CabinetOpen.png", "Calc.png", "Calendar.png",
			"CalendarMonth.png", "CalendarOneDay.png", "CalendarWeek.png", "CalendarWorkWeek.png", "Car.png",
			"CardFolder.png", "Categories.png", "CD.png", "CDAudio.png", "CheckMark.png",
			"Clipboard.png", "Clock.png", "CollapseAll.png", "ColorPicker.png", "ColorScheme.png",
			"ColumnDelete.png", "ColumnWidth.png", "Component2.png", "Component.png", "ComponentPiece.png",
			"Connect.png", "ConnectWait.png", "Contact.png", "ContactEdit.png", "ContactNew.png",
			"ContextMenu.png", "Copy.png", "Customize.png", "Cut.png", "Database.png",
			"DatabaseEdit.png", "DatabaseNew.png", "DatabaseSearch.png", "DatabaseSecure.png", "DatabaseTable.png",
			"DatabaseTableEdit.png", "DatabaseTableNew.png", "DatabaseTableSecure.png", "DateTime.png", "Delete.png",
			"Diagram.png", "Direction.png", "Document2.png", "Document2New.png", "Document3.png",
			"Document3New.png", "Document.png", "DocumentAdd.png", "DocumentAttach.png", "DocumentEdit.png",
			"DocumentExport.png", "DocumentFromTemplate.png", "DocumentImport.png", "DocumentNew.png", "DocumentPersonal.png",
			"DocumentSecurity.png", "DocumentTools.png", "Down.png", "Download.png", "ExcelExport.png",
			"Execute.png", "Exit2.png", "Exit.png", "ExpandAll.png", "Filter.png",
			"FilterApply.png", "FilterDelete.png", "FilterEdit.png", "FilterNew.png", "FolderCard.png",
			"FolderClosed.png", "FolderMoveTo.png", "FolderNew.png", "FolderOpen.png", "FolderSecurity.png",
			"FolderWithDoc.png", "Funds.png", "FundsApprove.png", "Gear.png", "Globe.png",
			"Go.png", "GreenFlag.png", "Hand.png", "Harddrive.png", "Help.png",
			"Home2.png", "Home.png", "Hotel.png", "Hourglass.png", "HTMLDocument.png",
			"Hyperlink.png", "Info.png", "Key.png", "Layout.png", "LayoutPageWithTitle.png",
			"LayoutParagraph.png", "LayoutTable.png", "LayoutTableTwoColumn.png", "LcdScreen.png", "LightBulb.png",
			"LilacFlag.png", "Linegraph.png", "Link.png", "Linkbreak.png", "MagicWand.png",
			"Mail2.png", "Mail2New.png", "Mail.png", "MailNew.png", "MailTools.png",
			"Minus.png", "Mobile.png", "MousePointer.png", "MoveDown.png", "MoveLeft.png",
			"MoveRight.png", "MoveUp.png", "Navigateback.png", "NavigateForward.png", "NoAccess.png",
			"Note.png", "NoteNew.png", "Notepage.png", "NotePageNew.png", "OK.png",
			"OpenFile.png", "OrangeFlag.png", "Orgchart.png", "PageHeight.png", "PageWidth.png",
			"Paste.png", "Pen.png", "Pencil.png", "PersonalDocuments.png", "Photo.png",
			"PhotoNew.png", "Piechart.png", "Plus.png", "Pointgraph.png", "Preview.png",
			"Printer.png", "ProjectTracking.png", "Radioactive.png", "RecordDel.png", "RecordNew.png",
			"RecordNext.png", "RecordPrevious.png", "Recycle.png", "RedFlag.png", "Redo.png",
			"Refresh.png", "Relationship.png", "Remember.png", "Report.png", "Reportbook.png",
			"ReportTools.png", "Restart.png", "RowDelete.png", "RowHeight.png", "Save.png",
			"Search.png", "SearchDocument.png", "SearchNReplace.png", "Server.png", "ServerExecute.png",
			"ServerSchedule.png", "Speaker.png", "SpellCheck.png", "Stamp.png", "StandBy.png",
			"Sync.png", "Table.png", "TableExport.png", "TableImport.png", "TableNew.png",
			"TableSearch.png", "TableSelectAll.png", "TableSelectColumn.png", "TableSelectRow.png", "TaskBoard.png",
			"TaskChecked.png", "TaskList.png", "TaskNew.png", "TextCenter.png", "TextJustify.png",
			"TextLeft.png", "TextRight.png", "Tools.png", "Tunes.png", "Undo.png",
			"Up.png", "User2.png", "User2Delete.png", "User2New.png", "User3.png",
			"User4.png", "User5.png", "User.png", "UserBlue.png", "UserDelete.png",
			"UserDeleteBlue.png", "UserDeleteGreen.png", "UserDenyAccess.png", "UserEdit.png", "UserEditBlue.png",
			"UserEditGreen.png", "UserGreen.png", "UserGroup.png", "UserNew.png", "UserNewBlue.png",
			"UserNewGreen.png", "WebServer.png", "Window.png", "WindowFullscreen.png", "WindowHorizontalSplit.png",
			"WindowList.png", "WindowVerticalSplit.png", "WordExport.png", "YellowFlag.png", "Zoom11.png",
			"ZoomIn.png"
		};

		/// <summary>
		/// Key names for the 64x64 image list, applied the same way by index. The array is kept
		/// separate from SmallImageKeys, and some entries differ from it in letter case.
		/// </summary>
		private static readonly string[] LargeImageKeys = new string[]
		{
			"ZoomOut.png", "Accesibility.png", "Account.png", "AccountBalance.png", "AccountNew.png",
			"AccountOpen.png", "AccountSuspendClose.png", "Add.png", "Addressbook.png", "Airplane2.png",
			"Airplane.png", "AppointmentDelete.png", "AppointmentNew.png", "ArrowDown.png", "ArrowDownStart.png",
			"ArrowLeft.png", "ArrowLeftStart.png", "ArrowRight.png", "ArrowRightStart.png", "ArrowUp.png",
			"ArrowUpStart.png", "At.png", "Atom.png", "Back.png", "Barcode.png",
			"Bargraph.png", "Battery.png", "Bell.png", "BlueFlag.png", "Boat.png",
			"Book.png", "BookOpen.png", "Box.png", "Bus.png", "ButtonBack.png",
			"ButtonForward.png", "Cabinet.png", "CabinetOpen.png", "Calc.png", "Calendar.png",
			"CalendarMonth.png", "CalendarOneDay.png", "CalendarWeek.png", "CalendarWorkWeek.png", "Car.png",
			"CardFolder.png", "Categories.png", "Cd.png", "CdAudio.png", "CheckMark.png",
			"Clipboard.png", "Clock.png", "CollapseAll.png", "Colorpicker.png", "Colorscheme.png",
			"ColumnDelete.png", "ColumnWidth.png", "Component2.png", "Component.png", "ComponentPiece.png",
			"Connect.png", "ConnectWait.png", "Contact.png", "ContactEdit.png", "ContactNew.png",
			"ContextMenu.png", "Copy.png", "Customize.png", "Cut.png", "Database.png",
			"DatabaseEdit.png", "DatabaseNew.png", "DatabaseSearch.png", "DatabaseSecure.png", "DatabaseTable.png",
			"DatabaseTableEdit.png", "DatabaseTableNew.png", "DatabaseTableSecure.png", "DateTime.png", "Delete.png",
			"Diagram.png", "Direction.png", "Document2.png", "Document2New.png", "Document3.png",
			"Document3New.png", "Document.png", "DocumentAdd.png", "DocumentAttach.png", "DocumentEdit.png",
			"DocumentExport.png", "DocumentFromTemplate.png", "DocumentImport.png", "DocumentNew.png", "DocumentPersonal.png",
			"DocumentSecurity.png", "DocumentTools.png", "Down.png", "Download.png", "ExcelExport.png",
			"Execute.png", "Exit2.png", "Exit.png", "ExpandAll.png", "Filter.png",
			"FilterApply.png", "FilterDelete.png", "FilterEdit.png", "FilterNew.png", "FolderCard.png",
			"FolderClosed.png", "FolderMoveto.png", "FolderNew.png", "FolderOpen.png", "FolderSecurity.png",
			"FolderWithDoc.png", "Funds.png", "FundsApprove.png", "Gear.png", "Globe.png",
			"Go.png", "GreenFlag.png", "Hand.png", "Harddrive.png", "Help.png",
			"Home2.png", "Home.png", "Hotel.png", "Hourglass.png", "HTMLDocument.png",
			"Hyperlink.png", "Info.png", "Key.png", "Layout.png", "LayoutPageWithTitle.png",
			"LayoutParagraph.png", "LayoutTable.png", "LayoutTableTwoColumn.png", "LcdScreen.png", "LightBulb.png",
			"LilacFlag.png", "Linegraph.png", "Link.png", "Linkbreak.png", "MagicWand.png",
			"Mail2.png", "Mail2New.png", "Mail.png", "MailNew.png", "MailTools.png",
			"Minus.png", "Mobile.png", "MousePointer.png", "MoveDown.png", "MoveLeft.png",
			"MoveRight.png", "MoveUp.png", "Navigateback.png", "NavigateForward.png", "NoAccess.png",
			"Note.png", "NoteNew.png", "Notepage.png", "NotePageNew.png", "OK.png",
			"OpenFile.png", "OrangeFlag.png", "Orgchart.png", "PageHeight.png", "PageWidth.png",
			"Paste.png", "Pen.png", "Pencil.png", "PersonalDocuments.png", "Photo.png",
			"PhotoNew.png", "Piechart.png", "Plus.png", "Pointgraph.png", "Preview.png",
			"Printer.png", "ProjectTracking.png", "Radioactive.png", "RecordDel.png", "RecordNew.png",
			"RecordNext.png", "RecordPrevious.png", "Recycle.png", "RedFlag.png", "Redo.png",
			"Refresh.png", "Relationship.png", "Remember.png", "Report.png", "Reportbook.png",
			"ReportTools.png", "Restart.png", "RowDelete.png", "RowHeight.png", "Save.png",
			"Search.png", "SearchDocument.png", "SearchNReplace.png", "Server.png", "ServerExecute.png",
			"ServerSchedule.png", "Speaker.png", "SpellCheck.png", "Stamp.png", "StandBy.png",
			"Sync.png", "Table.png", "TableExport.png", "TableImport.png", "TableNew.png",
			"TableSearch.png", "TableSelectAll.png", "TableSelectColumn.png", "TableSelectRow.png", "TaskBoard.png",
			"TaskChecked.png", "TaskList.png", "TaskNew.png", "TextCenter.png", "TextJustify.png",
			"TextLeft.png", "TextRight.png", "Tools.png", "Tunes.png", "Undo.png",
			"Up.png", "User2.png", "User2Delete.png", "User2New.png", "User3.png",
			"User4.png", "User5.png", "User.png", "UserBlue.png", "UserDelete.png",
			"UserDeleteBlue.png", "UserDeleteGreen.png", "UserDenyAccess.png", "UserEdit.png", "UserEditBlue.png",
			"UserEditGreen.png", "UserGreen.png", "UserGroup.png", "UserNew.png", "UserNewBlue.png",
			"UserNewGreen.png", "WebServer.png", "Window.png", "WindowFullscreen.png", "WindowHorizontalSplit.png",
			"WindowList.png", "WindowVerticalSplit.png", "WordExport.png", "YellowFlag.png", "Zoom11.png",
			"ZoomIn.png"
		};

		/// <summary>
		/// Disposes the designer container, which releases the components created with it, before
		/// the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout code. The menu item Tags set here are the page names that
		/// ViewMenuItem_Click passes to SelectDisplayPage. The export, import and page setup items
		/// and the Action menu start hidden. The image lists receive their key names by index from
		/// the two arrays above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneDor));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newAlbumStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openAlbumStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteAlbumStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveAsStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.loadPhotosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadVideosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LoadAudioMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.DownloadAudioMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownloadScrapsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.NewPageStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeletePageStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteElementtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.CopyElementStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteElementStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MirrorElementStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FlipStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.bringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendToBackToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.moveForwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveBackwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ViewStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.videoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.audioToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.scrapsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.backgroundsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.scrapsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.dieCutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.PagemanagerStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DVDCoverStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PreviewStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.arrowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dVDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previewToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.DVDCoverMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpAndSupportCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.demoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.catalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.canvasDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dragDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.scratchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.imageList16X16 = new System.Windows.Forms.ImageList(this.components);
			this.imageList64X64 = new System.Windows.Forms.ImageList(this.components);
			this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
			this.dockSite4 = new DevComponents.DotNetBar.DockSite();
			this.dockSite1 = new DevComponents.DotNetBar.DockSite();
			this.dockSite2 = new DevComponents.DotNetBar.DockSite();
			this.dockSite8 = new DevComponents.DotNetBar.DockSite();
			this.dockSite5 = new DevComponents.DotNetBar.DockSite();
			this.dockSite6 = new DevComponents.DotNetBar.DockSite();
			this.dockSite7 = new DevComponents.DotNetBar.DockSite();
			this.dockSite3 = new DevComponents.DotNetBar.DockSite();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.toolTabs1 = new DevComponents.DotNetBar.TabControl();
			this.tabControlPanel15 = new DevComponents.DotNetBar.TabControlPanel();
			this.createPanelControl = new CreatePanelControl();
			this.tabCreate = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
			this.makeDVDPanel1 = new makeDVDPanel();
			this.tabMakeDVD = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
			this.viewPanelControl = new ViewPanelControl();
			this.tabView = new DevComponents.DotNetBar.TabItem(this.components);
			this.designerPanel = new DesignerPanel();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.menuStrip.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolTabs1)).BeginInit();
			this.toolTabs1.SuspendLayout();
			this.tabControlPanel15.SuspendLayout();
			this.tabControlPanel3.SuspendLayout();
			this.tabControlPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.editToolStripMenuItem1,
			this.ViewStripMenuItem,
			this.dVDToolStripMenuItem,
			this.helpToolStripMenuItem,
			this.actionToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(632, 24);
			this.menuStrip.TabIndex = 1;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newAlbumStripMenuItem,
			this.openAlbumStripMenuItem,
			this.DeleteAlbumStripMenuItem,
			this.SaveStripMenuItem,
			this.SaveAsStripMenuItem,
			this.toolStripMenuItem5,
			this.loadPhotosMenuItem,
			this.loadVideosMenuItem,
			this.LoadAudioMenuItem,
			this.toolStripSeparator9,
			this.DownloadAudioMenuItem,
			this.DownloadScrapsMenuItem,
			this.toolStripMenuItem1,
			this.exportMenuItem,
			this.importStripMenuItem,
			this.toolStripSeparator7,
			this.pageSetupToolStripMenuItem,
			this.printPreviewToolStripMenuItem,
			this.printToolStripMenuItem,
			this.toolStripSeparator1,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// newAlbumStripMenuItem
			// 
			this.newAlbumStripMenuItem.Name = "newAlbumStripMenuItem";
			this.newAlbumStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.newAlbumStripMenuItem.Text = "New Album ...";
			this.newAlbumStripMenuItem.Click += new System.EventHandler(this.newAlbumStripMenuItem_Click);
			// 
			// openAlbumStripMenuItem
			// 
			this.openAlbumStripMenuItem.Name = "openAlbumStripMenuItem";
			this.openAlbumStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.openAlbumStripMenuItem.Text = "Open Album ...";
			this.openAlbumStripMenuItem.Click += new System.EventHandler(this.openAlbumStripMenuItem_Click);
			// 
			// DeleteAlbumStripMenuItem
			// 
			this.DeleteAlbumStripMenuItem.Name = "DeleteAlbumStripMenuItem";
			this.DeleteAlbumStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.DeleteAlbumStripMenuItem.Text = "Delete Album ...";
			this.DeleteAlbumStripMenuItem.Click += new System.EventHandler(this.DeleteAlbumMenuItem_Click);
			// 
			// SaveStripMenuItem
			// 
			this.SaveStripMenuItem.Name = "SaveStripMenuItem";
			this.SaveStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.SaveStripMenuItem.Text = "Save";
			this.SaveStripMenuItem.Click += new System.EventHandler(this.SaveStripMenuItem_Click);
			// 
			// SaveAsStripMenuItem
			// 
			this.SaveAsStripMenuItem.Name = "SaveAsStripMenuItem";
			this.SaveAsStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.SaveAsStripMenuItem.Text = "Save Album As ...";
			this.SaveAsStripMenuItem.Click += new System.EventHandler(this.SaveAsStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(199, 6);
			// 
			// loadPhotosMenuItem
			// 
			this.loadPhotosMenuItem.Name = "loadPhotosMenuItem";
			this.loadPhotosMenuItem.Size = new System.Drawing.Size(202, 22);
			this.loadPhotosMenuItem.Text = "Load Photos ...";
			this.loadPhotosMenuItem.Click += new System.EventHandler(this.loadPhotosMenuItem_Click);
			// 
			// loadVideosMenuItem
			// 
			this.loadVideosMenuItem.Name = "loadVideosMenuItem";
			this.loadVideosMenuItem.Size = new System.Drawing.Size(202, 22);
			this.loadVideosMenuItem.Text = "Load Videos ...";
			this.loadVideosMenuItem.Click += new System.EventHandler(this.loadVideosMenuItem_Click);
			// 
			// LoadAudioMenuItem
			// 
			this.LoadAudioMenuItem.Name = "LoadAudioMenuItem";
			this.LoadAudioMenuItem.Size = new System.Drawing.Size(202, 22);
			this.LoadAudioMenuItem.Text = "Load Audio Clips ...";
			this.LoadAudioMenuItem.Click += new System.EventHandler(this.LoadAudioMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(199, 6);
			// 
			// DownloadAudioMenuItem
			// 
			this.DownloadAudioMenuItem.Name = "DownloadAudioMenuItem";
			this.DownloadAudioMenuItem.Size = new System.Drawing.Size(202, 22);
			this.DownloadAudioMenuItem.Text = "Download Audio Clips ...";
			this.DownloadAudioMenuItem.Click += new System.EventHandler(this.DownloadAudioMenuItem_Click);
			// 
			// DownloadScrapsMenuItem
			// 
			this.DownloadScrapsMenuItem.Name = "DownloadScrapsMenuItem";
			this.DownloadScrapsMenuItem.Size = new System.Drawing.Size(202, 22);
			this.DownloadScrapsMenuItem.Text = "Download Scraps ...";
			this.DownloadScrapsMenuItem.Click += new System.EventHandler(this.DownloadScrapsMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(199, 6);
			// 
			// exportMenuItem
			// 
			this.exportMenuItem.Name = "exportMenuItem";
			this.exportMenuItem.Size = new System.Drawing.Size(202, 22);
			this.exportMenuItem.Text = "Export Album ...";
			this.exportMenuItem.Visible = false;
			this.exportMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
			// 
			// importStripMenuItem
			// 
			this.importStripMenuItem.Name = "importStripMenuItem";
			this.importStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.importStripMenuItem.Text = "Import Album ...";
			this.importStripMenuItem.Visible = false;
			this.importStripMenuItem.Click += new System.EventHandler(this.importStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(199, 6);
			this.toolStripSeparator7.Visible = false;
			// 
			// pageSetupToolStripMenuItem
			// 
			this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
			this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.pageSetupToolStripMenuItem.Text = "Page Set&up...";
			this.pageSetupToolStripMenuItem.Visible = false;
			this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
			// 
			// printPreviewToolStripMenuItem
			// 
			this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
			this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
			this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.printToolStripMenuItem.Text = "&Print...";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem1
			// 
			this.editToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.NewPageStripMenuItem,
			this.DeletePageStripMenuItem,
			this.DeleteElementtoolStripMenuItem,
			this.toolStripSeparator8,
			this.CopyElementStripMenuItem,
			this.PasteElementStripMenuItem,
			this.MirrorElementStripMenuItem,
			this.FlipStripMenuItem,
			this.toolStripSeparator4,
			this.bringToFrontToolStripMenuItem,
			this.sendToBackToolStripMenuItem1,
			this.moveForwardToolStripMenuItem,
			this.moveBackwardToolStripMenuItem,
			this.toolStripSeparator5,
			this.undoToolStripMenuItem});
			this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
			this.editToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem1.Text = "&Edit";
			// 
			// NewPageStripMenuItem
			// 
			this.NewPageStripMenuItem.Name = "NewPageStripMenuItem";
			this.NewPageStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.NewPageStripMenuItem.Text = "New Page";
			this.NewPageStripMenuItem.Click += new System.EventHandler(this.newPageMenuItem_Click);
			// 
			// DeletePageStripMenuItem
			// 
			this.DeletePageStripMenuItem.Name = "DeletePageStripMenuItem";
			this.DeletePageStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.DeletePageStripMenuItem.Text = "Delete Page";
			this.DeletePageStripMenuItem.Click += new System.EventHandler(this.DeletePageStripMenuItem_Click);
			// 
			// DeleteElementtoolStripMenuItem
			// 
			this.DeleteElementtoolStripMenuItem.Name = "DeleteElementtoolStripMenuItem";
			this.DeleteElementtoolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.DeleteElementtoolStripMenuItem.Text = "Delete Element";
			this.DeleteElementtoolStripMenuItem.Click += new System.EventHandler(this.DeleteElementtoolStripMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(157, 6);
			// 
			// CopyElementStripMenuItem
			// 
			this.CopyElementStripMenuItem.Image = global::BraneDor.Properties.Resources.Copy;
			this.CopyElementStripMenuItem.Name = "CopyElementStripMenuItem";
			this.CopyElementStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
			this.CopyElementStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.CopyElementStripMenuItem.Text = "Copy";
			this.CopyElementStripMenuItem.Click += new System.EventHandler(this.CopyElementStripMenuItem_Click);
			// 
			// PasteElementStripMenuItem
			// 
			this.PasteElementStripMenuItem.Image = global::BraneDor.Properties.Resources.Paste;
			this.PasteElementStripMenuItem.Name = "PasteElementStripMenuItem";
			this.PasteElementStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
			this.PasteElementStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.PasteElementStripMenuItem.Text = "Paste";
			this.PasteElementStripMenuItem.Click += new System.EventHandler(this.PasteElementStripMenuItem_Click);
			// 
			// MirrorElementStripMenuItem
			// 
			this.MirrorElementStripMenuItem.Name = "MirrorElementStripMenuItem";
			this.MirrorElementStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.MirrorElementStripMenuItem.Text = "Mirror";
			this.MirrorElementStripMenuItem.Click += new System.EventHandler(this.MirrorElementStripMenuItem_Click);
			// 
			// FlipStripMenuItem
			// 
			this.FlipStripMenuItem.Name = "FlipStripMenuItem";
			this.FlipStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.FlipStripMenuItem.Text = "Flip";
			this.FlipStripMenuItem.Click += new System.EventHandler(this.FlipElementStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
			// 
			// bringToFrontToolStripMenuItem
			// 
			this.bringToFrontToolStripMenuItem.Name = "bringToFrontToolStripMenuItem";
			this.bringToFrontToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.bringToFrontToolStripMenuItem.Text = "Bring To Front";
			this.bringToFrontToolStripMenuItem.Click += new System.EventHandler(this.bringToFrontToolStripMenuItem_Click);
			// 
			// sendToBackToolStripMenuItem1
			// 
			this.sendToBackToolStripMenuItem1.Name = "sendToBackToolStripMenuItem1";
			this.sendToBackToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
			this.sendToBackToolStripMenuItem1.Text = "Send To Back";
			this.sendToBackToolStripMenuItem1.Click += new System.EventHandler(this.sendToBackToolStripMenuItem_Click);
			// 
			// moveForwardToolStripMenuItem
			// 
			this.moveForwardToolStripMenuItem.Name = "moveForwardToolStripMenuItem";
			this.moveForwardToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.moveForwardToolStripMenuItem.Text = "Move Forward";
			this.moveForwardToolStripMenuItem.Click += new System.EventHandler(this.moveForwardToolStripMenuItem_Click);
			// 
			// moveBackwardToolStripMenuItem
			// 
			this.moveBackwardToolStripMenuItem.Name = "moveBackwardToolStripMenuItem";
			this.moveBackwardToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.moveBackwardToolStripMenuItem.Text = "Move Backward";
			this.moveBackwardToolStripMenuItem.Click += new System.EventHandler(this.moveBackwardToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Z";
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.undoToolStripMenuItem.Text = "&Undo";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// ViewStripMenuItem
			// 
			this.ViewStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.myPhotosToolStripMenuItem,
			this.videoToolStripMenuItem1,
			this.audioToolStripMenuItem1,
			this.toolStripSeparator2,
			this.scrapsToolStripMenuItem1,
			this.backgroundsToolStripMenuItem,
			this.scrapsToolStripMenuItem2,
			this.dieCutsToolStripMenuItem,
			this.toolStripSeparator3,
			this.PagemanagerStripMenuItem,
			this.DVDCoverStripMenuItem,
			this.PreviewStripMenuItem,
			this.toolStripSeparator6,
			this.arrowsToolStripMenuItem,
			this.textToolStripMenuItem});
			this.ViewStripMenuItem.Name = "ViewStripMenuItem";
			this.ViewStripMenuItem.Size = new System.Drawing.Size(41, 20);
			this.ViewStripMenuItem.Text = "View";
			// 
			// myPhotosToolStripMenuItem
			// 
			this.myPhotosToolStripMenuItem.Name = "myPhotosToolStripMenuItem";
			this.myPhotosToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.myPhotosToolStripMenuItem.Tag = "Photo";
			this.myPhotosToolStripMenuItem.Text = "Photos";
			this.myPhotosToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// videoToolStripMenuItem1
			// 
			this.videoToolStripMenuItem1.Name = "videoToolStripMenuItem1";
			this.videoToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
			this.videoToolStripMenuItem1.Tag = "Video";
			this.videoToolStripMenuItem1.Text = "Video";
			this.videoToolStripMenuItem1.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// audioToolStripMenuItem1
			// 
			this.audioToolStripMenuItem1.Name = "audioToolStripMenuItem1";
			this.audioToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
			this.audioToolStripMenuItem1.Tag = "Audio";
			this.audioToolStripMenuItem1.Text = "Audio";
			this.audioToolStripMenuItem1.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(143, 6);
			// 
			// scrapsToolStripMenuItem1
			// 
			this.scrapsToolStripMenuItem1.Name = "scrapsToolStripMenuItem1";
			this.scrapsToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
			this.scrapsToolStripMenuItem1.Tag = "Scraps";
			this.scrapsToolStripMenuItem1.Text = "Scraps";
			this.scrapsToolStripMenuItem1.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// backgroundsToolStripMenuItem
			// 
			this.backgroundsToolStripMenuItem.Name = "backgroundsToolStripMenuItem";
			this.backgroundsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.backgroundsToolStripMenuItem.Tag = "Backgrounds";
			this.backgroundsToolStripMenuItem.Text = "Backgrounds";
			this.backgroundsToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// scrapsToolStripMenuItem2
			// 
			this.scrapsToolStripMenuItem2.Name = "scrapsToolStripMenuItem2";
			this.scrapsToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
			this.scrapsToolStripMenuItem2.Tag = "Borders";
			this.scrapsToolStripMenuItem2.Text = "Borders";
			this.scrapsToolStripMenuItem2.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// dieCutsToolStripMenuItem
			// 
			this.dieCutsToolStripMenuItem.Name = "dieCutsToolStripMenuItem";
			this.dieCutsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.dieCutsToolStripMenuItem.Tag = "Die Cuts";
			this.dieCutsToolStripMenuItem.Text = "Die Cuts";
			this.dieCutsToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
			// 
			// PagemanagerStripMenuItem
			// 
			this.PagemanagerStripMenuItem.Name = "PagemanagerStripMenuItem";
			this.PagemanagerStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.PagemanagerStripMenuItem.Tag = "Page Mgr";
			this.PagemanagerStripMenuItem.Text = "Organize";
			this.PagemanagerStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// DVDCoverStripMenuItem
			// 
			this.DVDCoverStripMenuItem.Name = "DVDCoverStripMenuItem";
			this.DVDCoverStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.DVDCoverStripMenuItem.Tag = "CreateCover";
			this.DVDCoverStripMenuItem.Text = "DVD Cover";
			this.DVDCoverStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// PreviewStripMenuItem
			// 
			this.PreviewStripMenuItem.Name = "PreviewStripMenuItem";
			this.PreviewStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.PreviewStripMenuItem.Tag = "Preview";
			this.PreviewStripMenuItem.Text = "Preview";
			this.PreviewStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(143, 6);
			// 
			// arrowsToolStripMenuItem
			// 
			this.arrowsToolStripMenuItem.Name = "arrowsToolStripMenuItem";
			this.arrowsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.arrowsToolStripMenuItem.Tag = "Arrows";
			this.arrowsToolStripMenuItem.Text = "Arrows";
			this.arrowsToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// textToolStripMenuItem
			// 
			this.textToolStripMenuItem.Name = "textToolStripMenuItem";
			this.textToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.textToolStripMenuItem.Tag = "Text";
			this.textToolStripMenuItem.Text = "Text";
			this.textToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// dVDToolStripMenuItem
			// 
			this.dVDToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.previewToolStripMenuItem1,
			this.DVDCoverMenuItem,
			this.orderToolStripMenuItem});
			this.dVDToolStripMenuItem.Name = "dVDToolStripMenuItem";
			this.dVDToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
			this.dVDToolStripMenuItem.Text = "&DVD";
			// 
			// previewToolStripMenuItem1
			// 
			this.previewToolStripMenuItem1.Name = "previewToolStripMenuItem1";
			this.previewToolStripMenuItem1.Size = new System.Drawing.Size(137, 22);
			this.previewToolStripMenuItem1.Tag = "Preview";
			this.previewToolStripMenuItem1.Text = "&Preview";
			this.previewToolStripMenuItem1.Click += new System.EventHandler(this.ViewMenuItem_Click);
			// 
			// DVDCoverMenuItem
			// 
			this.DVDCoverMenuItem.Name = "DVDCoverMenuItem";
			this.DVDCoverMenuItem.Size = new System.Drawing.Size(137, 22);
			this.DVDCoverMenuItem.Tag = "dvdcover";
			this.DVDCoverMenuItem.Text = "DVD Cover";
			this.DVDCoverMenuItem.Click += new System.EventHandler(this.DVDCoverMenuItem_Click);
			// 
			// orderToolStripMenuItem
			// 
			this.orderToolStripMenuItem.Name = "orderToolStripMenuItem";
			this.orderToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.orderToolStripMenuItem.Text = "&Order DVD";
			this.orderToolStripMenuItem.Click += new System.EventHandler(this.orderToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.helpAndSupportCenterToolStripMenuItem,
			this.HelpMenuItem,
			this.toolStripMenuItem2,
			this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// helpAndSupportCenterToolStripMenuItem
			// 
			this.helpAndSupportCenterToolStripMenuItem.Name = "helpAndSupportCenterToolStripMenuItem";
			this.helpAndSupportCenterToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
			this.helpAndSupportCenterToolStripMenuItem.Text = "Visit EldeVex on the Web";
			this.helpAndSupportCenterToolStripMenuItem.Click += new System.EventHandler(this.helpAndSupportCenterToolStripMenuItem_Click);
			// 
			// HelpMenuItem
			// 
			this.HelpMenuItem.Name = "HelpMenuItem";
			this.HelpMenuItem.Size = new System.Drawing.Size(266, 22);
			this.HelpMenuItem.Text = "Help";
			this.HelpMenuItem.Click += new System.EventHandler(this.HelpMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(263, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// actionToolStripMenuItem
			// 
			this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.demoToolStripMenuItem});
			this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
			this.actionToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
			this.actionToolStripMenuItem.Text = "Action";
			this.actionToolStripMenuItem.Visible = false;
			// 
			// demoToolStripMenuItem
			// 
			this.demoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.catalogToolStripMenuItem,
			this.canvasDemoToolStripMenuItem,
			this.dragDemoToolStripMenuItem,
			this.scratchToolStripMenuItem});
			this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
			this.demoToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.demoToolStripMenuItem.Text = "Demo";
			// 
			// catalogToolStripMenuItem
			// 
			this.catalogToolStripMenuItem.Name = "catalogToolStripMenuItem";
			this.catalogToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.catalogToolStripMenuItem.Text = "Catalog";
			this.catalogToolStripMenuItem.Click += new System.EventHandler(this.catalogToolStripMenuItem_Click);
			// 
			// canvasDemoToolStripMenuItem
			// 
			this.canvasDemoToolStripMenuItem.Name = "canvasDemoToolStripMenuItem";
			this.canvasDemoToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.canvasDemoToolStripMenuItem.Text = "Canvas Demo";
			this.canvasDemoToolStripMenuItem.Click += new System.EventHandler(this.canvasDemoToolStripMenuItem_Click);
			// 
			// dragDemoToolStripMenuItem
			// 
			this.dragDemoToolStripMenuItem.Name = "dragDemoToolStripMenuItem";
			this.dragDemoToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.dragDemoToolStripMenuItem.Text = "Drag Demo";
			this.dragDemoToolStripMenuItem.Click += new System.EventHandler(this.dragDemoToolStripMenuItem_Click);
			// 
			// scratchToolStripMenuItem
			// 
			this.scratchToolStripMenuItem.Name = "scratchToolStripMenuItem";
			this.scratchToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.scratchToolStripMenuItem.Text = "Scratch";
			this.scratchToolStripMenuItem.Click += new System.EventHandler(this.scratchToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(632, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblStatus});
			this.statusStrip1.Location = new System.Drawing.Point(0, 424);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(632, 22);
			this.statusStrip1.TabIndex = 3;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// lblStatus
			// 
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(48, 17);
			this.lblStatus.Text = "Position:";
			// 
			// imageList16X16
			// 
			this.imageList16X16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16X16.ImageStream")));
			this.imageList16X16.TransparentColor = System.Drawing.Color.Transparent;
			for (int i = 0; i < SmallImageKeys.Length; i++)
			{
				this.imageList16X16.Images.SetKeyName(i, SmallImageKeys[i]);
			}
			// 
			// imageList64X64
			// 
			this.imageList64X64.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList64X64.ImageStream")));
			this.imageList64X64.TransparentColor = System.Drawing.Color.Transparent;
			for (int i = 0; i < LargeImageKeys.Length; i++)
			{
				this.imageList64X64.Images.SetKeyName(i, LargeImageKeys[i]);
			}
			// 
			// dotNetBarManager1
			// 
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
			this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
			this.dotNetBarManager1.BottomDockSite = this.dockSite4;
			this.dotNetBarManager1.DefinitionName = "";
			this.dotNetBarManager1.EnableFullSizeDock = false;
			this.dotNetBarManager1.LeftDockSite = this.dockSite1;
			this.dotNetBarManager1.ParentForm = this;
			this.dotNetBarManager1.RightDockSite = this.dockSite2;
			this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite8;
			this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite5;
			this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite6;
			this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite7;
			this.dotNetBarManager1.TopDockSite = this.dockSite3;
			// 
			// dockSite4
			// 
			this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockSite4.Location = new System.Drawing.Point(0, 446);
			this.dockSite4.Name = "dockSite4";
			this.dockSite4.Size = new System.Drawing.Size(632, 0);
			this.dockSite4.TabIndex = 9;
			this.dockSite4.TabStop = false;
			// 
			// dockSite1
			// 
			this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
			this.dockSite1.Location = new System.Drawing.Point(0, 0);
			this.dockSite1.Name = "dockSite1";
			this.dockSite1.Size = new System.Drawing.Size(0, 446);
			this.dockSite1.TabIndex = 6;
			this.dockSite1.TabStop = false;
			// 
			// dockSite2
			// 
			this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
			this.dockSite2.Location = new System.Drawing.Point(632, 0);
			this.dockSite2.Name = "dockSite2";
			this.dockSite2.Size = new System.Drawing.Size(0, 446);
			this.dockSite2.TabIndex = 7;
			this.dockSite2.TabStop = false;
			// 
			// dockSite8
			// 
			this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockSite8.Location = new System.Drawing.Point(0, 446);
			this.dockSite8.Name = "dockSite8";
			this.dockSite8.Size = new System.Drawing.Size(632, 0);
			this.dockSite8.TabIndex = 13;
			this.dockSite8.TabStop = false;
			// 
			// dockSite5
			// 
			this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
			this.dockSite5.Location = new System.Drawing.Point(0, 0);
			this.dockSite5.Name = "dockSite5";
			this.dockSite5.Size = new System.Drawing.Size(0, 446);
			this.dockSite5.TabIndex = 10;
			this.dockSite5.TabStop = false;
			// 
			// dockSite6
			// 
			this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
			this.dockSite6.Location = new System.Drawing.Point(632, 0);
			this.dockSite6.Name = "dockSite6";
			this.dockSite6.Size = new System.Drawing.Size(0, 446);
			this.dockSite6.TabIndex = 11;
			this.dockSite6.TabStop = false;
			// 
			// dockSite7
			// 
			this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
			this.dockSite7.Location = new System.Drawing.Point(0, 0);
			this.dockSite7.Name = "dockSite7";
			this.dockSite7.Size = new System.Drawing.Size(632, 0);
			this.dockSite7.TabIndex = 12;
			this.dockSite7.TabStop = false;
			// 
			// dockSite3
			// 
			this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
			this.dockSite3.Location = new System.Drawing.Point(0, 0);
			this.dockSite3.Name = "dockSite3";
			this.dockSite3.Size = new System.Drawing.Size(632, 0);
			this.dockSite3.TabIndex = 8;
			this.dockSite3.TabStop = false;
			// 
			// splitContainer2
			// 
			this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new System.Drawing.Point(0, 24);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.Controls.Add(this.toolTabs1);
			this.splitContainer2.Panel2.Controls.Add(this.designerPanel);
			this.splitContainer2.Size = new System.Drawing.Size(632, 400);
			this.splitContainer2.SplitterDistance = 210;
			this.splitContainer2.SplitterWidth = 5;
			this.splitContainer2.TabIndex = 0;
			// 
			// toolTabs1
			// 
			this.toolTabs1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.toolTabs1.CanReorderTabs = true;
			this.toolTabs1.ColorScheme.TabBackground = System.Drawing.Color.FromArgb(255, 255, 232);
			this.toolTabs1.ColorScheme.TabBackground2 = System.Drawing.Color.White;
			this.toolTabs1.ColorScheme.TabItemBackground = System.Drawing.Color.White;
			this.toolTabs1.ColorScheme.TabItemBackground2 = System.Drawing.Color.White;
			this.toolTabs1.ColorScheme.TabItemBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(217, 231, 249), 0F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(182, 210, 245), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(125, 170, 230), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(216, 231, 250), 1F)});
			this.toolTabs1.ColorScheme.TabItemHotBackground = System.Drawing.Color.Empty;
			this.toolTabs1.ColorScheme.TabItemHotBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(218, 232, 250), 0F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(192, 217, 246), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(203, 223, 248), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(243, 247, 253), 1F)});
			this.toolTabs1.ColorScheme.TabItemSelectedBackground = System.Drawing.SystemColors.Desktop;
			this.toolTabs1.ColorScheme.TabItemSelectedBackground2 = System.Drawing.SystemColors.Info;
			this.toolTabs1.ColorScheme.TabItemSelectedBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(227, 239, 255), 0F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(215, 232, 255), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(203, 223, 248), 0.45F),
			new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(238, 244, 253), 1F)});
			this.toolTabs1.Controls.Add(this.tabControlPanel15);
			this.toolTabs1.Controls.Add(this.tabControlPanel3);
			this.toolTabs1.Controls.Add(this.tabControlPanel4);
			this.toolTabs1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolTabs1.Location = new System.Drawing.Point(0, 0);
			this.toolTabs1.Name = "toolTabs1";
			this.toolTabs1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolTabs1.SelectedTabIndex = 0;
			this.toolTabs1.Size = new System.Drawing.Size(208, 398);
			this.toolTabs1.Style = DevComponents.DotNetBar.eTabStripStyle.RoundHeader;
			this.toolTabs1.TabIndex = 1;
			this.toolTabs1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.MultilineWithNavigationBox;
			this.toolTabs1.Tabs.Add(this.tabCreate);
			this.toolTabs1.Tabs.Add(this.tabView);
			this.toolTabs1.Tabs.Add(this.tabMakeDVD);
			this.toolTabs1.Text = "tabControl1";
			this.toolTabs1.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(this.toolTabs1_SelectedTabChanged);
			// 
			// tabControlPanel15
			// 
			this.tabControlPanel15.Controls.Add(this.createPanelControl);
			this.tabControlPanel15.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanel15.Location = new System.Drawing.Point(0, 25);
			this.tabControlPanel15.Name = "tabControlPanel15";
			this.tabControlPanel15.Padding = new System.Windows.Forms.Padding(1);
			this.tabControlPanel15.Size = new System.Drawing.Size(208, 373);
			this.tabControlPanel15.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
			this.tabControlPanel15.Style.BackColor2.Color = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabControlPanel15.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel15.Style.BorderColor.Color = System.Drawing.Color.FromArgb(172, 168, 153);
			this.tabControlPanel15.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
			this.tabControlPanel15.Style.GradientAngle = -90;
			this.tabControlPanel15.TabIndex = 15;
			this.tabControlPanel15.TabItem = this.tabCreate;
			// 
			// createPanelControl
			// 
			this.createPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.createPanelControl.Location = new System.Drawing.Point(1, 1);
			this.createPanelControl.Name = "createPanelControl";
			this.createPanelControl.Size = new System.Drawing.Size(206, 371);
			this.createPanelControl.TabIndex = 0;
			// 
			// tabCreate
			// 
			this.tabCreate.AttachedControl = this.tabControlPanel15;
			this.tabCreate.BackColor = System.Drawing.SystemColors.Window;
			this.tabCreate.BackColor2 = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabCreate.Name = "tabCreate";
			this.tabCreate.Text = "Create";
			// 
			// tabControlPanel3
			// 
			this.tabControlPanel3.Controls.Add(this.makeDVDPanel1);
			this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanel3.Location = new System.Drawing.Point(0, 25);
			this.tabControlPanel3.Name = "tabControlPanel3";
			this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
			this.tabControlPanel3.Size = new System.Drawing.Size(208, 373);
			this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
			this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(172, 168, 153);
			this.tabControlPanel3.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
			this.tabControlPanel3.Style.GradientAngle = -90;
			this.tabControlPanel3.TabIndex = 3;
			this.tabControlPanel3.TabItem = this.tabMakeDVD;
			// 
			// makeDVDPanel1
			// 
			this.makeDVDPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.makeDVDPanel1.Location = new System.Drawing.Point(1, 1);
			this.makeDVDPanel1.Name = "makeDVDPanel1";
			this.makeDVDPanel1.Size = new System.Drawing.Size(206, 371);
			this.makeDVDPanel1.TabIndex = 0;
			// 
			// tabMakeDVD
			// 
			this.tabMakeDVD.AttachedControl = this.tabControlPanel3;
			this.tabMakeDVD.BackColor = System.Drawing.SystemColors.Window;
			this.tabMakeDVD.BackColor2 = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabMakeDVD.Name = "tabMakeDVD";
			this.tabMakeDVD.Text = "Make DVD";
			// 
			// tabControlPanel4
			// 
			this.tabControlPanel4.Controls.Add(this.viewPanelControl);
			this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanel4.Location = new System.Drawing.Point(0, 25);
			this.tabControlPanel4.Name = "tabControlPanel4";
			this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
			this.tabControlPanel4.Size = new System.Drawing.Size(208, 373);
			this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
			this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(172, 168, 153);
			this.tabControlPanel4.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
			this.tabControlPanel4.Style.GradientAngle = -90;
			this.tabControlPanel4.TabIndex = 16;
			this.tabControlPanel4.TabItem = this.tabView;
			// 
			// viewPanelControl
			// 
			this.viewPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewPanelControl.Location = new System.Drawing.Point(1, 1);
			this.viewPanelControl.Name = "viewPanelControl";
			this.viewPanelControl.Size = new System.Drawing.Size(206, 371);
			this.viewPanelControl.TabIndex = 0;
			// 
			// tabView
			// 
			this.tabView.AttachedControl = this.tabControlPanel4;
			this.tabView.BackColor = System.Drawing.SystemColors.Window;
			this.tabView.BackColor2 = System.Drawing.SystemColors.GradientInactiveCaption;
			this.tabView.BorderColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.tabView.Name = "tabView";
			this.tabView.Text = "View";
			// 
			// designerPanel
			// 
			this.designerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designerPanel.Location = new System.Drawing.Point(0, 0);
			this.designerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.designerPanel.Name = "designerPanel";
			this.designerPanel.PanelMode = OperatingMode.Edit;
			this.designerPanel.Size = new System.Drawing.Size(415, 398);
			this.designerPanel.TabIndex = 1;
			// 
			// printDialog1
			// 
			this.printDialog1.UseEXDialog = true;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			// 
			// BraneDor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.splitContainer2);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip);
			this.Controls.Add(this.dockSite1);
			this.Controls.Add(this.dockSite2);
			this.Controls.Add(this.dockSite3);
			this.Controls.Add(this.dockSite4);
			this.Controls.Add(this.dockSite5);
			this.Controls.Add(this.dockSite6);
			this.Controls.Add(this.dockSite7);
			this.Controls.Add(this.dockSite8);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BraneDor";
			this.Text = "EldeVex";
			this.Shown += new System.EventHandler(this.BraneDor_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BraneDor_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.BraneDor_HelpRequested);
			this.Load += new System.EventHandler(this.BraneDor_Load);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolTabs1)).EndInit();
			this.toolTabs1.ResumeLayout(false);
			this.tabControlPanel15.ResumeLayout(false);
			this.tabControlPanel3.ResumeLayout(false);
			this.tabControlPanel4.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
