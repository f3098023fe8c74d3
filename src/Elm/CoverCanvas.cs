/*
 * Edits the cover and disc pages of the selected album on a canvas that switches between a disc
 * layout and a cover layout. The mode always comes from the edit model. After each canvas load,
 * InitializeDisplay sizes the canvas to match that mode and shows only that mode's guide layer.
 * When an album is picked, any missing cover or disc page is created as a picture holding the
 * default background, if one is set. Title panel events run page-switch commands or pass an order
 * request on, and in cover mode the paint pass draws Back, Front and Edge labels above the resize
 * boundary.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Elm.Draw;
using DalnoLio;
using System.Windows.Forms;
using Elm.Catalog;
using Elm.Utility;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.PiccoloX;

namespace Elm
{
    public class CoverCanvas : ECanvas, ICoverMode
    {
        private CoverTitlePanel _titlePanel;
        /// <summary>
        /// Guide layers are built once and added to the camera in the constructor; EnableCoverGuide
        /// and EnableDiskGuide then make exactly one of them visible.
        /// </summary>
        private PLayer _diskGuideLayer;
        private PLayer _coverGuideLayer;

        #region Properties

        /// <summary>
        /// Read from the model on each access, so the canvas keeps no mode of its own.
        /// </summary>
        private EditModel.CoverModeType Display
        {
            get { return this.GetEditModel().CoverMode; }
        }

        /// <summary>
        /// Needs a selected album; with none, reading Name throws NullReferenceException.
        /// </summary>
        private string AlbumTitle
        {
            get { return GetEditModel().SelectedAlbum.Name; }
        }

        public override Control TitlePanel
        {
            get { return _titlePanel; }
        }


        #endregion

        #region public
        public CoverCanvas()
            : base(ElementConfig.DefaultCoverSize.Width, ElementConfig.DefaultCoverSize.Height)
        {
            // The panel is created before AddTitleEventHandlers subscribes to its events, which
            // would otherwise fail on a null panel.
            _titlePanel = new CoverTitlePanel(this);
            AddDiskGuideLayer();
            AddCoverGuideLayer();
            AddTitleEventHandlers();
        }

        public EditModel.CoverModeType GetCoverMode()
        {
            return Display;
        }

        /// <summary>
        /// Every album picked in the model gets its case cover and disc pages if it has none.
        /// </summary>
        public override void SetEditModel(EditModel editModel)
        {
            base.SetEditModel(editModel);
            editModel.AlbumCollectionTrigger.PickChange +=
                new PickTrigger<SBPixAlbum>.PickChangeHandler(Album_PickChange);
        }

        /// <summary>
        /// Ignores the pick arguments and works on the model's SelectedAlbum. Each page is made
        /// only when its slot is null, so picking the same album again adds no extra pages.
        /// </summary>
        private void Album_PickChange(object sender, PickArgs<SBPixAlbum> args)
        {
            EditModel model = GetEditModel();
            SBPixAlbum album = model.SelectedAlbum;
            if (album == null)
                return;

            if (album.CaseCoverPage == null)
                album.CaseCoverPage = model.AddCoverPage(CreateNewDvdCover("COVER"), "COVER");

            if (album.DVDCoverPage == null)
                album.DVDCoverPage = model.AddCoverPage(CreateNewDvdDisk("DVD"), "DVD");
        }

        /// <summary>
        /// Create the SBPix element for the SBPix picture
        /// that represents the Cover part of the DVD.
        /// </summary>
        public SBPix CreateNewDvdCover(string name)
        {
            Size cover = ElementConfig.DefaultCoverSize;
            // Same width and height as DefaultCoverSize; the new picture holds no elements, so
            // InitializeDvdDiskOrCover accepts it.
            Size coverSize = new Size(cover.Width, ElementConfig.DefaultCoverSize.Height);

            SBPix picture = new Elm.SBPix(name);
            picture.Size = coverSize;
            InitializeDvdDiskOrCover(picture, DefaultPictureInfo);
            return picture;
        }

        public SBPix CreateNewDvdDisk(string name)
        {
            Size disk = ElementConfig.DefaultDiskSize;
            // Disc pictures take DefaultDiskSize and otherwise follow the same path as covers.
            Size diskSize = new Size(disk.Width, ElementConfig.DefaultDiskSize.Height);

            SBPix picture = new Elm.SBPix(name);
            picture.Size = diskSize;
            InitializeDvdDiskOrCover(picture, DefaultPictureInfo);
            return picture;
        }

        /// <summary>
        /// Checks run in order: a null picture, then a picture that already holds elements, then
        /// missing default info. Only after all three pass is the background added, and with no
        /// background the picture stays empty.
        /// </summary>
        public void InitializeDvdDiskOrCover(SBPix picture, DefaultPictureInfo defaultPictureInfo)
        {
            if (picture == null)
            {
                string msg = "Argument cannot be null";
                throw new ArgumentNullException("picture", msg);
            }
            if (ElementCount(picture) != 0)
            {
                string msg = "picture must be empty to initialize";
                throw new InvalidOperationException(msg);
            }
            if (defaultPictureInfo == null)
            {
                string msg = "_defaultPictureInfo must be initialize";
                throw new InvalidOperationException(msg);
            }

            if (DefaultPictureInfo.Background != null)
                picture.Add(DefaultPictureInfo.Background);
        }


        /// <summary>
        /// Adds nothing for this canvas; the two create methods add the background themselves.
        /// </summary>
        public override void InitializePicture(SBPix picture)
        { }
        #endregion

        #region Protected Methods

        #region Handle Title Event

        private void AddTitleEventHandlers()
        {
            _titlePanel.EditCover += new EventHandler(_titlePanel_EditCover);
            _titlePanel.EditDisk += new EventHandler(_titlePanel_EditDisk);
            _titlePanel.OrderDvd += new EventHandler(_titlePanel_OrderDvd);   
        }

        #endregion

        /// <summary>
        /// Hides pcanvas while the size and guide layer change, and shows it again after
        /// Invalidate. A mode other than Disk or Cover leaves the size and guides unchanged.
        /// </summary>
        private void InitializeDisplay()
        {
            pcanvas.Visible = false;
            switch (Display)
            {
                case EditModel.CoverModeType.Disk:
                    SetDiskCanvasSize();
                    EnableDiskGuide();
                    break;

                case EditModel.CoverModeType.Cover:
                    pcanvas.Visible = false;
                    SetCoverCanvasSize();
                    EnableCoverGuide();
                    break;
            }
            this.Invalidate();
            pcanvas.Visible = true;
        }

        /// <summary>
        /// Tells cover mode from disk mode by the cover guide's visibility, which the Enable
        /// methods set.
        /// </summary>
        private bool IsCoverEnabled()
        {
            return _coverGuideLayer.Visible;
        }

        #region Enable/Disable Guide Layers

        private void EnableCoverGuide()
        {
            _diskGuideLayer.Visible = false;
            _coverGuideLayer.Visible = true;
        }

        private void EnableDiskGuide()
        {
            _coverGuideLayer.Visible = false;
            _diskGuideLayer.Visible = true;
        }

        private void SetDiskCanvasSize()
        {
            CanvasSize = ElementConfig.DefaultDiskSize;
        }

        private void SetCoverCanvasSize()
        {
            CanvasSize = ElementConfig.DefaultCoverSize;
        }

        /// <summary>
        /// Builds the layer only the first time, then adds it to the camera's layers.
        /// </summary>
        private void AddDiskGuideLayer()
        {
            if (_diskGuideLayer == null)
            {
                _diskGuideLayer = CreateDiskGuideLayer();
            }
            pcanvas.Camera.AddLayer(_diskGuideLayer);
        }

        private void AddCoverGuideLayer()
        {
            if (_coverGuideLayer == null)
            {
                _coverGuideLayer = CreateCoverGuideLayer();
            }
            pcanvas.Camera.AddLayer(_coverGuideLayer);
        }

        private PLayer CreateCoverGuideLayer()
        {
            CoverGuideBuilder builder = new CoverGuideBuilder();
            return builder.BuildGuide();
        }

        private PLayer CreateDiskGuideLayer()
        {
            DiskGuideBuilder builder = new DiskGuideBuilder();
            return builder.BuildGuide();
        }

        #endregion

        protected override Elm.Draw.ICanvasFactory<PNode> GetCanvasFactory()
        {
            return _canvasFactory;
        }

        /// <summary>
        /// Copies the selected album's name into the title panel, so it needs a selected album (see
        /// AlbumTitle).
        /// </summary>
        protected override void OnPostNewPage()
        {
            _titlePanel.AlbumTitle = AlbumTitle;
        }
        #endregion

        #region Override Protected Methods
        /// <summary>
        /// Sizes the canvas and picks the guide for the current mode before the base handling runs.
        /// </summary>
        protected override void OnPostLoadCanvas()
        {
            InitializeDisplay();
            base.OnPostLoadCanvas();
        }

        /// <summary>
        /// Title labels are drawn only when the canvas is visible and in cover mode, and they are
        /// drawn before base.OnPaint onto the same Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(this.pcanvas.Visible)
                if (Display == EditModel.CoverModeType.Cover)
                {
                    Rectangle rectangle = _resizer.NewBoundry;
                    DrawTitleText(e.Graphics, rectangle);
                }
            base.OnPaint(e);
        }

        /// <summary>
        /// Puts three labels on one line just above the rectangle: Back flush left, Front flush
        /// right and Edge centred. The line sits the rounded height of "Back" plus 3 pixels above
        /// Top, so for Top 100 and height 18.6, y = 100 - 19 - 3 = 78. For Left 10, Right 410 and
        /// an Edge width of 37.5, w = 200, dx = 18 and x = 192.
        /// </summary>
        private void DrawTitleText(Graphics g, Rectangle rectangle)
        {
            SizeF textSize;

            int x = rectangle.Left;
            int y = rectangle.Top - 40;

            Font f = new Font("Arial", 12);
            string s = "Back";
            textSize = g.MeasureString(s, f);

            x = rectangle.Left;
            y = rectangle.Top - (int)Math.Round(textSize.Height) - 3;

            Console.WriteLine("x=" + x + " y=" + y);

            g.DrawString(s, f, Brushes.Black, x, y);

            s = "Front";
            textSize = g.MeasureString(s, f);
            x = rectangle.Right - (int)Math.Round(textSize.Width);

            g.DrawString(s, f, Brushes.Black, x, y);

            s = "Edge";
            textSize = g.MeasureString(s, f);
            int w = (rectangle.Right - rectangle.Left) / 2;
            int dx = (int)textSize.Width / 2;
                
            x = rectangle.Left + w - dx;

            g.DrawString(s, f, Brushes.Black, x, y);
        }

        #endregion

        #region Handle Event

        /// <summary>
        /// Switches pages only through named commands run by Commander; the mode is not set here.
        /// </summary>
        private void _titlePanel_EditDisk(object sender, EventArgs e)
        {
            Commander.Execute("SetDiskPage");
        }

        private void _titlePanel_EditCover(object sender, EventArgs e)
        {
            Commander.Execute("SetCoverPage");
        }

        //Handle Order Dvd Event
        public event EventHandler OrderDvd;
        /// <summary>
        /// Relays the panel's request with the panel as sender; with no subscribers, the request is
        /// dropped.
        /// </summary>
        private void _titlePanel_OrderDvd(object sender, EventArgs e)
        {
            if (OrderDvd != null)
                OrderDvd(sender, e);
        }

        #endregion
    }
}
