/*
 * Renders each page of a picture into the files a DVD menu page needs and records them in a batch
 * XML file. Construction prepares the output folder, removing any files already there, and sets
 * the page counter to -1 so the first page's files are numbered P0. For each page, AddPage renders
 * a full-colour JPEG and three transparent PNG navigation overlays (clear, focus and select). It
 * uses one render factory that is switched between a high-colour canvas and a nearest-neighbour
 * canvas. It then adds button rectangles from the navigable elements in navigation order, copies
 * the videos and the page audio, and rewrites the batch XML with every page added so far. Cover
 * and disk images are rendered at their own sizes with no border offset, and missing or
 * overlapping videos are written to an error log instead of stopping the build.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using Elm.Draw;
using Elm.Piccolo;
using Elm.Utility;
using System.Collections;
using System.Collections.Generic;
using Utility;
using Elm;

namespace Dvd
{
	using DalnoLio = Elm.Draw.DalnoLio;
	/// <summary>
	/// Summary description for DvdPageBuilder.
	/// </summary>
	public class PageBuilder
	{
        // ctors

        public PageBuilder ( string outPath )
        {
            // The output path must be set before Reset, because Reset prepares that folder.
            _outPathName = outPath;
            // create the factories once
            // use the factories repeatedly
            _highColorFactory = new PicRenderFactory (new PCanvas ());
            // Both factories are built once and reused. SetHighColor only changes which one
            // _factory points to, so every render resets and configures it again.
            _lowColorFactory = new PicRenderFactory (new LowColorCanvas ());
            SetHighColor (true);

            // Reset also empties the output folder and sets the page counter to -1.
            Reset();
        }

        /// <summary>
        /// Used only by MakeCoverThumbnail. This constructor sets no output path and does not call
        /// Reset, so no folder is touched and _batchXml stays null; only the rendering members work
        /// on such an instance.
        /// </summary>
        private PageBuilder ( )
        {
            _highColorFactory = new PicRenderFactory (new PCanvas ());
            _lowColorFactory = new PicRenderFactory (new LowColorCanvas ());
            SetHighColor (true);
        }

        /// <summary>
        /// Returns the canvas of whichever factory is active, so it changes after each SetHighColor
        /// call.
        /// </summary>
        private PCanvas Canvas { get { return _factory.Canvas; } }

        /// <summary>
        /// For now return the only one stock audio track.
        /// </summary>
        private string StockAudioFullFileName
        {
            // A fixed file in the application's common data folder, used by the SBPix overload of
            // SaveAudio.
            get { return Path.Combine ( ApplicationPath, "PX_img.mp2" ); }
        }

        private string ApplicationPath
        {
            get { return ApplicationX.ApplicationCommonData; }
        }



        private string AudioFullFileName
        {
            get { return Path.Combine ( _outPathName, AudioFileName ); }
        }


        private string AudioFileName
        {
            // With _count at 2, the names are P2_IMG.MP2, P2_NAV.PNG, P2_NAV_HIGHLIGHT.PNG,
            // P2_NAV_SELECT.PNG and P2_IMG.JPG. They depend only on the counter, so they change as
            // soon as NextFileName runs.
            get { return "P" + _count + "_IMG.MP2"; }
        }

        private string ClearNavigationFullFileName
        {
            get { return Path.Combine ( _outPathName, ClearNavigationFileName ); }
        }

        private string ClearNavigationFileName
        {
            get { return "P" + _count + "_NAV.PNG"; }
        }
         
        private string SelectNavigationFullFileName
        {
            get { return Path.Combine ( _outPathName, SelectNavigationFileName ); }
        }

        /// <summary>
        /// Focus overlays use the HIGHLIGHT suffix and are recorded in the XML as
        /// Buttons.Highlight.
        /// </summary>
        private string FocusNavigationFileName
        {
            get { return "P" + _count + "_NAV_HIGHLIGHT.PNG"; }
        }
         
        private string FocusNavigationFullFileName
        {
            get { return Path.Combine ( _outPathName, FocusNavigationFileName ); }
        }

        private string SelectNavigationFileName
        {
            get { return "P" + _count + "_NAV_SELECT.PNG"; }
        }

        private string ImageFullFileName
        {
            get { return Path.Combine ( _outPathName, ImageFileName ); }
        }


        private string ImageFileName
        {
            get { return "P" + _count + "_IMG.JPG"; }
        }

        public void AddPage ( Page page )
        {
            // The counter must move on first, because every file name property below reads _count.
            // The first page after Reset becomes P0.
            NextFileName ( );

            // The main image is rendered with the high-colour canvas; the three overlay renders
            // then switch to the low-colour canvas.
            SavePageImage ( page );

            SaveNavigateClearImage ( page );
            SaveNavigateFocusImage ( page );
            SaveNavigateSelectImage ( page );
            
            DvdPage dvdPage = new DvdPage();

            // The XML stores bare file names, not full paths, so the batch file refers to files
            // relative to the output folder.
            dvdPage.Image = this.ImageFileName;
            dvdPage.Buttons.Image = this.ClearNavigationFileName;
            dvdPage.Buttons.Highlight = this.FocusNavigationFileName;
            dvdPage.Buttons.Select = this.SelectNavigationFileName;

            AddButtons ( page, dvdPage );
            SaveVideo ( page, dvdPage );
            SaveAudio ( page, dvdPage );

            // The whole batch XML is rewritten after each page, so after every AddPage the file
            // lists all pages added since Reset.
            _batchXml.DvdPages.Add ( dvdPage );
            SaveBatchXml();
        } // end AddPage

        public void SaveCoverPageImage ( Page page, string fileName )
        {
            // Uses high colour and sets every layer offset back to zero, undoing the border shift
            // left by page renders, so the picture starts at the image origin.
            this.SetHighColor (true );

            ClearOuterBackground();

            this._factory.Reset();
            _factory.ShowDrawing = true;
            _factory.ShowNavigate = true;
            _factory.NavigateLayer = NavigateLayer.Normal;
            _factory.Load ( page.Picture );

            Image image;

            image = this.MakeCoverImage ( );

            // fileName is relative to the output folder. Its extension is replaced when saving, so
            // cover.png is written as cover.jpg.
            string fullFileName = Path.Combine ( _outPathName, fileName );

            SaveImageAndDispose ( image, fullFileName );
        }


        private void SaveImageAndDispose ( Image image, string fileName )
        {
            // The image is saved as a JPEG at the shared quality setting and then disposed, so
            // callers must not use it afterwards.
            string full = Path.ChangeExtension ( fileName, ".jpg" );
            ImageUtil.SaveJPGWithCompressionSetting ( image, full, DvdBatchConstants.JpegQuality );
            image.Dispose ();
        }

        public void SaveDiskPageImage ( Page page, string fileName )
        {
            this.SetHighColor (true );

            ClearOuterBackground();

            this._factory.Reset();
            _factory.ShowDrawing = true;
            _factory.ShowNavigate = true;
            _factory.NavigateLayer = NavigateLayer.Normal;
            _factory.Load ( page.Picture );
            
            Image image;

            // Takes the same steps as the cover render and differs only in the output size.
            image = this.MakeDiskImage ( );

            string fullFileName = Path.Combine ( _outPathName, fileName );

            SaveImageAndDispose ( image, fullFileName );
        }

        public IErrorLog GetErrorLog ()
        {
            return this._errors;
        }

        private void SetHighColor ( bool enable )
        {
            _factory = enable ? _highColorFactory : _lowColorFactory;
        }

        private void AddButtons ( Page page, DvdPage dvdPage )
        {
            // The navigable elements are put into navigation order, so the button names 0, 1, 2
            // and so on follow that order, not the order of the collection.
            ICollection<Element> navigables = ElmUtility.GetNavigable ( page.Picture.Elements );

            List<Element> elements = new List<Element> ( navigables );

            Element[] unordered = elements.ToArray();
            Element[] ordered = ElementAssist.OrderNavigationElements ( unordered );

            int count = ordered.Length;

            for ( int i = 0; i < count; i ++ )
            {
                Element element = ordered[i];
                Button b = new Button();
                b.Name = String.Format("{0}", i );
                // Coordinates are shifted by the border so buttons line up with the bordered
                // image. X stays in picture units, while Y goes through ElementConfig.ToDvdHeight.
                // The ushort cast drops fractions: an element at X 10.7 with a border width of 20
                // gives X0 = 30.
                b.X0 = (ushort) ( element.LocationF.X + GetBorderWidth() );
                b.X1 = (ushort) ( element.LocationF.X +element.SizeF.Width + GetBorderWidth() );
                b.Y0 = (ushort) ElementConfig.ToDvdHeight ( element.LocationF.Y + GetBorderHeight() );
                b.Y1 = (ushort) ElementConfig.ToDvdHeight ( 
                    element.LocationF.Y +
                    element.SizeF.Height + GetBorderHeight() );
                dvdPage.Buttons.Add ( b );
            }
        }

        private void AddButtonsOld ( Page page, DvdPage dvdPage )
        {
            ICollection<Element> navigables = ElmUtility.GetNavigable ( page.Picture.Elements );

            int order = 0;

            foreach ( Element element in navigables )
            {
                Button b = new Button();
                b.Name = String.Format("{0}", order );
                b.X0 = (ushort) ( element.LocationF.X + GetBorderWidth() );
                b.X1 = (ushort) ( element.LocationF.X +element.SizeF.Width + GetBorderWidth() );
                b.Y0 = (ushort) ElementConfig.ToDvdHeight ( element.LocationF.Y + GetBorderHeight() );
                b.Y1 = (ushort) ElementConfig.ToDvdHeight ( 
                    element.LocationF.Y +
                    element.SizeF.Height + GetBorderHeight() );
                dvdPage.Buttons.Add ( b );
                order ++;
            }
        }

        private void SaveVideo ( Page page, DvdPage dvdPage )
        {
            // Videos come in on-page order, so the video index in the file names follows that
            // order.
            DalnoLio[] videoElements = GetVideoElementsInOrder ( page );

            for ( int videoIndex = 0; videoIndex < videoElements.Length; videoIndex++ )
            {
                DalnoLio ev = videoElements[videoIndex];
                // A missing source is logged and skipped, and the page is still built. Later
                // videos keep their loop index, so if video 1 is missing the files are V_p_0 and
                // V_p_2.
                if ( ! ev.VideoSource.IsSourceAvailable () )
                {
                    string message = "The video " + ev.VideoSource.Filename + " is missing";
                    this._errors.AddErrorMessage ( message );
                    continue;
                }

                string videoName = ev.VideoSource.Filename;
                string extension = Path.GetExtension ( videoName );
                int pageIndex = page.PageNumber;
                // The page number comes from the page itself, not from _count. Page 3's second
                // video with an .avi source becomes V_3_1.avi.
                string targetVideoFileName = MakeVideoFileName ( pageIndex, videoIndex, extension );
                string targetVideoFullName = Path.Combine ( _outPathName, targetVideoFileName );
                // File.Copy with two arguments throws IOException if the target already exists;
                // Reset empties the folder beforehand.
                File.Copy ( videoName, targetVideoFullName );
                Video video = new Video();
                video.MixedValue= Path.GetFileName( targetVideoFullName );

                dvdPage.Vidoes.Add ( video );
            }
        }

        private DalnoLio[] GetVideoElementsInOrder ( Page page )
        {
            DalnoLio[] videos = GetVideoElements ( page );
            int count = videos.Length;
            DalnoLio[] reordered = new DalnoLio[count];

            // With no videos, the empty array is returned as it is.
            if ( count > 0 )
            {
                PointF[] locations = new PointF[count];

                for ( int index = 0; index < count; index++ )
                {
                    locations[index] = videos[index].LocationF;
                }

                // Order gives, for each output position, the index of the source video. For
                // example, {2,0,1} puts videos[2] first.
                int[] order = PointOrder.Order ( locations );

                for ( int index = 0; index < count; index++ )
                {
                    reordered[index] = videos[order[index]];
                }
            }

            return reordered;
        }

        private DalnoLio[] GetVideoElements ( Page page )
        {
            ArrayList videos = new ArrayList();

            // Collects DalnoLio elements in the picture's own element order;
            // GetVideoElementsInOrder reorders them afterwards.
            foreach ( Element e in page.Picture.Elements )
            {
                DalnoLio ev = e as DalnoLio;

                if ( ev != null )
                {
                    videos.Add ( ev );
                }
            }

            // The typed ToArray overload is needed to get a DalnoLio[] rather than an object[].
            return (DalnoLio[]) videos.ToArray( typeof( DalnoLio ) );
        }



        private string MakeVideoFileName ( int pageIndex, int videoIndex, string extension )
        {
            return "V_" + pageIndex + "_" + videoIndex + extension;
        }

        private void SavePageImage ( Page page )
        {
            this.SetHighColor (true );

            this._factory.Reset();
            _factory.ShowDrawing = true;
            _factory.ShowNavigate = true;
            _factory.NavigateLayer = NavigateLayer.Normal;
            _factory.Load ( page.Picture );
            // An overlap is only reported, and the image is still rendered and saved. Page numbers
            // in the message are one-based, so PageNumber 0 shows as page 1.
            if ( CrashDetector.AnyCrashOnCanvas ( page.Picture ))
            {
                this._errors.AddErrorMessage ( "Videos on page "
                    + ( page.PageNumber + 1 ) + " are overlapping." );
            }
            // Sizes the canvas to the bordered picture and shifts every layer by the border width
            // and height, centring the picture inside the border.
            SetOuterBackground ( Color.Black );
            Image image;
            image = this.MakeImage ();
            // The image is rendered at the bordered size and then scaled to the final DVD size;
            // ResizeImage disposes the bordered image.
            image = ResizeImage ( image );

            SaveImageAndDispose ( image, ImageFullFileName );
        }

        private void SaveNavigateClearImage ( Page page )
        {
            // Overlays use the low-colour canvas, whose camera draws with nearest-neighbour
            // interpolation, so button edges are not blended with neighbouring pixels.
            this.SetHighColor (false );

            this._factory.Reset();
            // Drawing is hidden and only the navigation layer is shown, in its clear state, which
            // gives an image of the buttons alone.
            _factory.ShowDrawing = false;
            _factory.ShowNavigate = true;
            _factory.NavigateLayer = NavigateLayer.Clear;
            _factory.Load ( page.Picture );
            SetOuterBackground ( Color.Transparent );
            Image image;
            image = this.MakeImage ();
            image = ResizeImage ( image );
            // Saved as PNG here, since SaveImageAndDispose always writes a JPEG.
            image.Save ( ClearNavigationFullFileName, ImageFormat.Png );
            image.Dispose ();
        }

        private void SaveNavigateFocusImage ( Page page )
        {
            this.SetHighColor (false );

            this._factory.Reset();
            _factory.ShowDrawing = false;
            _factory.ShowNavigate = true;
            // Same as the clear overlay, but with the navigation layer in its focus state.
            _factory.NavigateLayer = NavigateLayer.Focus;
            _factory.Load ( page.Picture );
            SetOuterBackground ( Color.Transparent );
            Image image;
            image = this.MakeImage ();
            image = ResizeImage ( image );
            image.Save ( FocusNavigationFullFileName, ImageFormat.Png );
            image.Dispose ();
        }

        private void SaveNavigateSelectImage ( Page page )
        {
            this.SetHighColor (false );

            this._factory.Reset();
            _factory.ShowDrawing = false;
            _factory.ShowNavigate = true;
            // Same again, but with the navigation layer in its select state.
            _factory.NavigateLayer = NavigateLayer.Select;
            _factory.Load ( page.Picture );
            SetOuterBackground ( Color.Transparent );
            Image image;
            image = this.MakeImage ();
            image = ResizeImage ( image );
            image.Save ( SelectNavigationFullFileName, ImageFormat.Png );
            image.Dispose ();
        }

        private void SaveAudio ( SBPix picture, string audioFullName)
        {
            File.Copy ( StockAudioFullFileName, audioFullName );
        }

        private void SaveAudio ( Page page, DvdPage dvdPage )
        {
            // Only the first audio element is used. With none, Audio stays null and the attribute
            // is left out of the XML.
            ElmAudio audio = GetAudio ( page.Picture );
        	if ( audio != null )
            {
                string sourceName = audio.FileLocation;
                // The target keeps the source file name, so pages that share one audio file copy
                // to the same target name.
                string targetName = Path.GetFileName ( sourceName );
                string targetFullName = Path.Combine ( _outPathName, targetName );
                FileX.StrongCopy ( sourceName, targetFullName );
                dvdPage.Audio = targetName;
            }
        }

        private string GetAudioTargetName ( string audioSourceFullPathName )
        {
            return Path.GetFileName ( audioSourceFullPathName );
        }

        private void SaveBatchXml ( )
        {
            XmlSerializer ser = new XmlSerializer ( typeof ( BatchXml ) );
            // FileMode.Create truncates any existing batch.xml, so each save replaces the previous
            // file completely.
            using ( FileStream s = new FileStream ( this.FullBatchXmlFileName, FileMode.Create ) )
            {
                ser.Serialize ( s, _batchXml );
            }
        }

        private string FullBatchXmlFileName
        {
            get { return Path.Combine ( _outPathName, _batchXmlFileName ); }
        }

        private void NextFileName()
        {
            ++ _count;
        }

        public void Reset()
        {
            // A new BatchXml drops the pages from any earlier build.
            _batchXml = new BatchXml();

            PreparePath ();

            this._factory.Reset();
            // Starts at -1 so that the next NextFileName call gives 0.
            _count = -1;
        }

        private void PreparePath ()
        {

            try
            {
                // An existing folder has its files removed and is then created again.
                // CreateDirectory does nothing on an existing folder, so both branches end with
                // the folder in place.
                if ( ! Directory.Exists ( _outPathName ) )
                {
                    Directory.CreateDirectory ( _outPathName );
                }
                else
                {
                    DirectoryX.StrongDeleteAllFiles( _outPathName, false );
                    Directory.CreateDirectory ( _outPathName );
                }
            }
            catch (Exception e )
            {
                // Any failure is thrown again as InvalidOperationException with the original as
                // its inner exception, so callers see one exception type.
                throw new InvalidOperationException ( "Failed to prepare the path for building the page", e );
            }
        }

        private void ClearOuterBackground()
        {
            float dx = 0;
            float dy = 0;

            for (int i = 0; i < Canvas.Camera.LayerCount; i++ )
            {
                Canvas.Camera.LayersReference[i].SetOffset ( dx, dy );
            }

        }

        private void SetOuterBackground ( Color backColor )
        {
            // The canvas bounds cover the whole bordered picture, so the camera renders the border
            // area as well.
            Canvas.Bounds = new Rectangle ( 0, 0, 
                ElementConfig.BorderedPictureWidth,
                ElementConfig.BorderedPictureHeight );
            
            int dx = GetBorderWidth();
            int dy = GetBorderHeight();

            for (int i = 0; i < Canvas.Camera.LayerCount; i++ )
            {
                Canvas.Camera.LayersReference[i].SetOffset ( dx, dy );
            }
        }

        private int GetBorderWidth ()
        {
            // Each side gets half of the extra width. A bordered width of 760 and a picture width
            // of 720 give 20, and integer division drops the remainder of an odd difference.
            return ( ElementConfig.BorderedPictureWidth - ElementConfig.DefaultPictureWidth ) / 2;
        }

        private int GetBorderHeight ()
        {
            return ( ElementConfig.BorderedPictureHeight - ElementConfig.DefaultPictureHeight ) / 2;
        }

        private Image MakeImage ()
        {
            return Canvas.Camera.ToImage(
                ElementConfig.BorderedPictureWidth,
                ElementConfig.BorderedPictureHeight, null );
        }

        private Image MakeCoverImage ( )
        {
            return Canvas.Camera.ToImage ( ElementConfig.DefaultCoverSize.Width, 
                ElementConfig.DefaultCoverSize.Height, null );
        }

        private Image MakeDiskImage ( )
        {
            return Canvas.Camera.ToImage(
                ElementConfig.DefaultDiskSize.Width,
                ElementConfig.DefaultDiskSize.Height, null );
        }

        /// <summary>
        /// Resize the bordered image to the final DVD picture size. The bordered image is disposed,
        /// so the caller must not use it afterwards.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private Image ResizeImage ( Image image )
        {
            Image resized = new Bitmap ( image, ElementConfig.FinalDvdPictureSize );
            image.Dispose ();
            return resized;
        }

        public static Image MakeCoverThumbnail ( Page page )
        {
            // A throwaway builder with no output folder. The returned image is not saved, and the
            // caller owns it and must dispose it.
            PageBuilder dvdPageBuilder = new PageBuilder ( );

            dvdPageBuilder.SetHighColor (true );

            dvdPageBuilder.ClearOuterBackground();

            dvdPageBuilder._factory.Reset();
            dvdPageBuilder._factory.ShowDrawing = true;
            dvdPageBuilder._factory.ShowNavigate = true;
            dvdPageBuilder._factory.NavigateLayer = NavigateLayer.Normal;
            dvdPageBuilder._factory.Load ( page.Picture );

            return dvdPageBuilder.MakeCoverImage ( );
        }

        public static ElmAudio GetAudio ( SBPix picture )
        {
            // ea is reassigned for each element, so if nothing matches, the last failed cast
            // leaves it null; the first match ends the loop.
            ElmAudio ea = null;

            foreach ( Element e in picture.Elements )
            {
                ea = e as ElmAudio;
                if ( ea != null )
                    break;
            }

            return ea;
        }

        #region dvd builder nested

        public class LowColorCanvas : PCanvas
        {
            protected override PCamera CreateBasicScenegraph()
            {
                // Replaces the default scene graph so that this canvas's camera is a
                // LowColorCamera.
                return LowColorCreateBasicScenegraph();
            }

            public PCamera LowColorCreateBasicScenegraph()
            {
                PRoot root = new PRoot();
                PLayer layer = new PLayer();
                PCamera camera = new LowColorCamera();

                root.AddChild(camera);
                root.AddChild(layer);
                // Adding the layer to the camera makes the camera render it; the root holds both,
                // so they belong to one scene graph.
                camera.AddLayer(layer);

                return camera;
            }
        }

        /// <summary>
        /// A camera that renders using NearestNeighbor interpolation to
        /// obtain a speed up over bicubic interpolation.
        /// </summary>
        public class LowColorCamera : PCamera
        {
            /// <summary>
            /// Override scalinging and drawing to setup environment.
            /// </summary>
            /// <param name="g"></param>
            /// <param name="displayRect"></param>
            protected override void ScaleAndDraw(System.Drawing.Graphics g, System.Drawing.RectangleF displayRect)
            {
                // The scale is the smaller of the width and height ratios, so the whole source
                // fits and keeps its aspect ratio. A 720x480 source drawn into 360x360 gives s =
                // min(0.5, 0.75) = 0.5.
                System.Drawing.RectangleF sourceRect = this.FullBounds;

                g.TranslateTransform(displayRect.X, displayRect.Y);
                float s = displayRect.Width / sourceRect.Width;

                if ((displayRect.Height / sourceRect.Height) < s)
                {
                    s = displayRect.Height / sourceRect.Height;
                }

                // just scale the graphics by the display factor
                g.ScaleTransform(s, s);

                // don't translate based on the scale (graphics is scaled that way implicitly)
                g.TranslateTransform(-sourceRect.X, -sourceRect.Y);

                // setup graphics and draw the layers
                PPaintContext pc = new PPaintContext(g, null);

                // The interpolation mode is set on the paint context's graphics before FullPaint,
                // so every layer draws with it.
                pc.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                FullPaint(pc);
            }
        }

        #endregion

        ///////////////////////////////
        // data             

        private int _count;
        private string _outPathName;

        /// <summary>
        /// Always points at one of the two factories below, chosen by SetHighColor; every render
        /// goes through it.
        /// </summary>
        private PicRenderFactory _factory;
        private PicRenderFactory _lowColorFactory;
        private PicRenderFactory _highColorFactory;

        private string _navigationFileName;
        private string _ImageFileName;
        private BatchXml _batchXml;
        /// <summary>
        /// The batch XML file name, placed inside the output folder.
        /// </summary>
        private string _batchXmlFileName = "batch.xml";
        /// <summary>
        /// Collects messages about missing and overlapping videos across all pages. Reset does not
        /// clear it.
        /// </summary>
        private ErrorLog _errors = new ErrorLog();
    }
}
