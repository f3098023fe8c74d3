using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elm.Draw;
using Elm.Piccolo;
using Elm.Utility;
using DalnoLio;
using global::Utility;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.PiccoloX.Components;

namespace Elm
{
	/// <summary>
	/// represents a canvas for an eBook object.
	/// </summary>
	public abstract class EPCanvas : UserControl, ICommandClient
	{
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			// Moves focus to the Piccolo canvas on hover, so it receives keyboard and wheel input
			// without a click.
			pcanvas.Focus();
		}

		#region initialize controls

		private void InitializeComponent()
		{
			this.pcanvas = new PCacheCanvas();
			this.msVideoPlayback = new VideoPlayback();
			this.qtVideoPlayback = new QtVideoPlayback();
			this.SuspendLayout();
			// 
			// msVideoPlayback
			// 
			this.msVideoPlayback.Location = new System.Drawing.Point(0, 0);
			this.msVideoPlayback.Name = "msVideoPlayback";
			this.msVideoPlayback.Size = new System.Drawing.Size(250, 203);
			this.msVideoPlayback.TabIndex = 1;
			this.msVideoPlayback.Visible = false;
			// 
			// qtVideoPlayback
			// 
			this.qtVideoPlayback.Location = new System.Drawing.Point(0, 0);
			this.qtVideoPlayback.Name = "qtVideoPlayback";
			this.qtVideoPlayback.Size = new System.Drawing.Size(250, 203);
			this.qtVideoPlayback.TabIndex = 2;
			this.qtVideoPlayback.Visible = false;
			// 
			// pcanvas
			// 
			this.pcanvas.AllowDrop = true;
			this.pcanvas.BackColor = System.Drawing.Color.White;
			this.pcanvas.GridFitText = false;
			this.pcanvas.Location = new System.Drawing.Point(0, 0);
			this.pcanvas.Name = "pcanvas";
			this.pcanvas.RegionManagement = true;
			this.pcanvas.Size = new System.Drawing.Size(150, 150);
			this.pcanvas.TabIndex = 0;
			this.pcanvas.Text = "pCacheCanvas1";
			// 
			// EPCanvas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.msVideoPlayback);
			this.Controls.Add(this.qtVideoPlayback);
			this.Controls.Add(this.pcanvas);
			this.Name = "EPCanvas";
			this.Size = new System.Drawing.Size(250, 203);
			this.Resize += new System.EventHandler(this.EPCanvas_Resize);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private System.ComponentModel.IContainer components = null;
		protected UMD.HCIL.PiccoloX.Components.PCacheCanvas pcanvas;
		private DalnoLio.VideoPlayback msVideoPlayback;
		private QtVideoPlayback qtVideoPlayback;

		/// <summary>
		/// Obtains the factory instance that converts a draw element to
		/// its visual representation.
		/// </summary>
		/// <returns></returns>
		protected abstract ICanvasFactory<PNode> GetCanvasFactory();

		/// <summary>
		/// Gets the panel that displays the title.
		/// </summary>
		public abstract Control TitlePanel
		{
			get;
		}

		#endregion

		/// <summary>
		/// initializes a new instance of the EPCanvas.
		/// </summary>
		public EPCanvas( bool keepOutLayer ) :
			this( keepOutLayer, ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight )
		{
			// Only this constructor subscribes to mode changes. A canvas built with an explicit
			// picture size never receives OnModeChange.
			InitializeModeHandler();
		}

		/// <summary>
		/// initializes a new instance of the EPCanvas for a picture of the given size.
		/// </summary>
		public EPCanvas( bool keepOutLayer, int pixWidth, int pixHeight )
		{
			InitializeComponent();
			InitializeVideoUtil();
			// InitializeComponent must run first because this setter touches pcanvas.
			// VideoPlayback is still null here, which the setter allows.
			CurrentDisplayMode = DisplayMode.Image;
			_resizer = new Resizer( pixWidth, pixHeight );
			// This sets a shared current resizer, so the most recently constructed canvas replaces
			// any earlier one.
			Resizer.Current = _resizer;
			// Pan and zoom are removed so the user cannot move the camera away from the fitted
			// scale that LayoutCanvas sets.
			pcanvas.RemoveInputEventListener( pcanvas.PanEventHandler );
			pcanvas.RemoveInputEventListener( pcanvas.ZoomEventHandler );
			AddButtonLayer();
			// LayoutCanvas lays out only once _resizer is assigned, so it must be assigned before
			// this call.
			LayoutCanvas();
		}

		private ButtonInfo _buttonInfo = new ButtonInfo();
		/// <summary>
		/// This is the total margin across both sides, so each side gets half (25 px).
		/// </summary>
		private int _canvasMargin = 50;

		private void AddButtonLayer()
		{
			_buttonLayer = new PLayer();
			_buttonLayer.Pickable = false;
			pcanvas.Camera.AddLayer( _buttonLayer );
		}
		PLayer _buttonLayer;

		public PNode BackgroundNode
		{
			get 
			{ 
				return ElementNodeMap[ _backgroundElement ];
			}
		}
		Element _backgroundElement;

		public ElmAudio AudioElement
		{
			get 
			{ 
				return _audioElement;
			}
		}
		ElmAudio _audioElement;


		/// <summary>
		/// Gets or sets the thickness of the frame around the canvas.  
		/// </summary>
		/// <remarks> Currently used to leave room to display artwork. </remarks>
		public int FrameThickness
		{
			get{ return _canvasMargin; }
			// Changing this does not relayout. It takes effect on the next resize or CanvasSize
			// assignment.
			set{ _canvasMargin = value; }
		}

		/// <summary>
		/// Gets the wrappped PCanvas.
		/// </summary>
		public PCanvas PCanvas
		{
			get{ return pcanvas; }
		}

		/// <summary>
		/// Gets the current size of the canvas.
		/// </summary>
		public Size CanvasSize
		{
			get 
			{ 
				return _resizer.OriginalSize;
			}
			set 
			{ 
				// While _resizer is null, the assigned size is silently dropped.
				if ( _resizer != null )
				{
					_resizer.OriginalSize = value;
					LayoutCanvas();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Elements that make up the current displayed image.
		/// </summary>
		protected virtual SBPix Picture
		{
			get{ return _sbp; }
			set{ SetSBPix( value ); }
		}
		SBPix _sbp;

		/// <summary>
		/// Gets a map that links Element objects to the nodes that represent them on 
		/// this EPCanvas.
		/// </summary>
		public virtual ElementNodeMap ElementNodeMap
		{
			get{ return _map; }
		}
		ElementNodeMap _map = new ElementNodeMap();

		/// <summary>
		/// Gets information about the buttons on the current page.
		/// </summary>
		protected ButtonInfo ButtonInfo
		{
			get{ return _buttonInfo; }
		}

		/// <summary>
		/// Gets or sets the Element that you want to be the background of the canvas.
		/// </summary>
		protected Element BackgroundElement
		{
			get{ return _backgroundElement; }
			set{ _backgroundElement= value; }
		}

		/// <summary>
		/// the current display mode of the canvas.
		/// </summary>
		protected DisplayMode CurrentDisplayMode
		{
			get
			{
				return _currentDisplayMode;
			}
			set
			{
				_currentDisplayMode = value;

				if (_currentDisplayMode == DisplayMode.Image)
				{
					pcanvas.Visible = true;
					// VideoPlayback stays null until audio or video is first played.
					if (VideoPlayback != null)
						VideoPlayback.Visible = false;
				}
				else
				{
					// Video Mode.
					pcanvas.Visible = false;
					if (VideoPlayback != null)
						VideoPlayback.Visible = true;

				}
			}
		}
		DisplayMode _currentDisplayMode;
		public enum DisplayMode { Video, Image }

		/// <summary>
		/// Called when playing a video has finished.
		/// </summary>
		protected delegate void PlayingDone();

		/// <summary>
		/// Gets the video playback control used to play video and audio elements.
		/// </summary>
		protected IVideoPlayback VideoPlayback
		{
			get{ return _videoPlayback; }
		}
		IVideoPlayback _videoPlayback;
		PlayingDone _callback;
		bool _crashCheckEnabled;

		/// <summary>
		/// draws an image of a SBPix on a canvas and saves it to a file with a 
		/// given file name.
		/// </summary>
		/// <remarks>
		/// is example code for other pieces of software to use as a reference for drawing
		/// a SBPix document of their own.
		/// </remarks>
		/// <param name="fileName"></param>
		public void SnapShot( string fileName )
		{
			// A separate off-screen canvas is used, so the displayed canvas, its map and its scale
			// are untouched, and the image does not depend on the window size.
			PCanvas pc = new PCanvas();
			PicRenderFactory picrf = new PicRenderFactory( pc );
			picrf.Load( _sbp );
			Image newImage = pc.Layer.ToImage();
			newImage.Save( fileName );
		}

		#region Canvas drawing and rendering methods

		protected virtual void AddElement( Element elm )
		{
			PNode pn = GetCanvasFactory().MakeDraw( elm );
			AddPNodeToCanvas( elm, pn );
			ElementNodeMap.Add( elm, pn );
			CheckForButtons( elm );
			// Only the last ElmBackImage and the last ElmAudio in the page's element list are
			// kept.
			CheckForBackground( elm );
			CheckForAudio( elm );
		}

		protected virtual void AddPNodeToCanvas( Element elm, PNode pnode )
		{
			if ( elm is ElmButton )
			{
				// Buttons go into a separate non-pickable layer on the camera, so the main layer's
				// picking does not include them.
				_buttonLayer.AddChild( pnode );
			}
			else 
			{
				pcanvas.Layer.AddChild(  pnode );
				// Elements with sequence order 0 are pushed behind everything added so far. Among
				// several of them, the later one in the list ends up furthest back.
				if ( elm.RequiredSequenceOrder == 0 )
				{
					pnode.MoveToBack();
				}
			}
		}

		private void CheckForBackground( Element elm )
		{
			ElmBackImage backImage = elm as ElmBackImage;
			if ( backImage != null )
			{
				_backgroundElement = backImage;
			}
		}

		/// <summary>
		/// checks to see if a given element should be flagged as a button.
		/// </summary>
		/// <param name="elm"></param>
		private void CheckForButtons( Element elm )
		{
			ElmButton eb = elm as ElmButton;
			if ( eb != null )
			{
				ButtonInfo.SetButton( eb );
			}
		}

		private void CheckForAudio( Element elm )
		{
			ElmAudio eAudio = elm as ElmAudio;
			if ( eAudio != null )
			{
				_audioElement = eAudio;
			}
		}

		protected void SetSBPix( SBPix sbp )
		{
			// OnPreNewPage runs before the reset, so overrides still see the old page's nodes and
			// map. A null page clears the canvas and still runs both hooks.
			OnPreNewPage();
			ResetCanvas();
			this._sbp = sbp;
			if ( sbp != null )
			{
				// The size is set before the elements are loaded, so the layout and camera scale
				// already match the new page when its nodes are added.
				CanvasSize = _sbp.Size;
				LoadCanvas();
			}
			OnPostNewPage();
			CrashCheck();
			// The overlap check runs before the flag is set, so the first page loaded never shows
			// the overlap warning. Every later page change does.
			_crashCheckEnabled = true;
		}

		protected void LoadCanvas()
		{
			OnPreLoadCanvas();
			if ( _sbp != null )
			{
				foreach ( Element elm in _sbp.Elements )
				{
					AddElement( elm );
				}
			}
			OnPostLoadCanvas();
		}

		protected void RemoveFromCanvas( PNode node )
		{
			// The main layer is checked before the button layer. A node found in neither is
			// ignored.
			if ( pcanvas.Layer.AllNodes.Contains( node ) )
			{
				pcanvas.Layer.RemoveChild( node );
			}
			else if ( _buttonLayer.AllNodes.Contains( node ) )
			{
				_buttonLayer.RemoveChild( node );
			}
		}

		protected void ResetAudioElement()
		{
			_audioElement = null;
		}

		protected virtual void OnPreLoadCanvas()
		{
		}

		protected virtual void OnPostLoadCanvas()
		{
		}

		protected virtual void OnPreNewPage()
		{
		}

		protected virtual void OnPostNewPage(){}

		protected Rectangle GetCanvasBounds()
		{
			//	Subtrack margins
			Size s = ClientRectangle.Size;
			s.Width = Math.Max( 0, s.Width - _canvasMargin );
			s.Height = Math.Max( 0, s.Height - _canvasMargin );
			// Clamps at zero when the window is smaller than the margin. Example: a 250x203 client
			// with a margin of 50 gives a 200x153 area at (25,25). With a margin of 51, the width
			// is 199 and the offset is 25, because integer division drops the odd pixel.
			int marginX = ( ClientRectangle.Size.Width - s.Width) / 2;
			int marginY = ( ClientRectangle.Size.Height - s.Height) / 2;
			Point p = new Point( marginX, marginY );
			return new Rectangle( p, s );
		}

		private void ResetCanvas()
		{
			// The nodes must be taken off the layers before Reset, because Reset empties the map
			// that lists them.
			RemoveRangeFromCanvas( ElementNodeMap.Nodes );
			ElementNodeMap.Reset();
			pcanvas.BackgroundImage = null;
			_backgroundElement = null;
			_audioElement= null;
			_buttonInfo.Reset();
		}

		private void RemoveRangeFromCanvas( ICollection<PNode> nodes )
		{
			foreach ( PNode pNode in nodes )
			{
				RemoveFromCanvas( pNode );
			}
		}

		#endregion

		#region Mode management

		private void InitializeModeHandler()
		{
			ElementConfig.Mode.ModeChange += new ModeController.HandleModeChange(Mode_ModeChange);
		}

		private void Mode_ModeChange( object sender, ModeChangeArgs args )
		{
			OnModeChange( args );
		}

		protected virtual void OnModeChange( ModeChangeArgs args )
		{
		}

		#endregion

		#region Crash Handling

		protected void CrashCheck()
		{
			if ( _crashCheckEnabled && CrashDetector.AnyCrashOnCanvas( this ) )
			{
				StockDialog.ShowError(  "Arrange videos on this page so they do not overlap." ); 
			}
		}

		#endregion

		#region Playing video and audio

		/// <summary>
		/// Instructs the EPCanvas object to play a video.
		/// </summary>
		/// <param name="fileName">path and name of video file to play</param>
		/// <param name="callback"></param>
		protected void PlayVideo( string fileName, PlayingDone callback )
		{
			_callback = callback;
			// The current player is stopped before a new one is chosen, because the chosen player
			// may be the other control.
			if ( VideoPlayback != null )
				VideoPlayback.StopPlayVideo();
			InitializeVideoPlayback( fileName );
			CurrentDisplayMode = DisplayMode.Video;
			VideoPlayback.StartPlayVideo( fileName );
		}

		/// <summary>
		/// plays back the audio associated with the current display image for 
		/// the elm that this eBook designer is displaying.
		/// </summary>
		public virtual void PlayAudio() 
		{ 
			if ( AudioElement != null )
			{
				string fileName = AudioElement.FileLocation;
				if ( AudioElement.IsValid() )
				{
					InitializeAudioPlayback( fileName );
					PlayAudioWithVideoPlayback( fileName );
					this.Invalidate ();
				}
				else
				{
					string title = Application.ProductName;
					string message = "The audio clip points to an invalid audio file.  \nPlease restore the audio file or replace with a valid audio clip. ";
					MessageBox.Show( message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

				}
			}
		}

		protected virtual void StopAudio()
		{
			if ( VideoPlayback != null )
				VideoPlayback.StopPlayVideo();
		}

		protected void PlayAudioWithVideoPlayback( string fileName )
		{
			// This path attaches no handlers of its own. When audio ends, the display mode is left
			// alone and no PlayingDone callback runs.
			_videoPlayback = msVideoPlayback;
			VideoPlayback.StartPlayVideo( fileName );
		}

		#endregion

		private void InitializeAudioPlayback( string fileName )
		{
				_videoPlayback = msVideoPlayback;
		}

		private void InitializeVideoPlayback( string fileName )
		{
			// Both players are hidden first so that only the one chosen here becomes visible when
			// the mode switches to Video.
			qtVideoPlayback.Visible = false;
			msVideoPlayback.Visible = false;

			// QuickTime is preferred whenever it reports it can play the file; everything else
			// falls back to msVideoPlayback.
			if ( qtVideoPlayback.CanPlay( fileName ) )
				_videoPlayback = qtVideoPlayback;
			else
				_videoPlayback = msVideoPlayback;

			if ( VideoPlayback != null )
			{
				// The player is sized and placed over pcanvas so the video covers exactly the page
				// area.
				VideoPlayback.Size = pcanvas.Size;
				VideoPlayback.Location = pcanvas.Location;
				AddVideoHandlers( VideoPlayback );
			}
		}

		private void AddVideoHandlers( IVideoPlayback videoPlayback )
		{
			videoPlayback.VideoStart += new EventHandler(videoPlayback_VideoStart);
			videoPlayback.VideoStop += new EventHandler(videoPlayback_VideoStop);
			videoPlayback.VideoError += new EventHandler(videoPlayback_VideoError);
		}

		private void RemoveVideoHandlers( IVideoPlayback videoPlayback )
		{
			videoPlayback.VideoStart -= new EventHandler(videoPlayback_VideoStart);
			videoPlayback.VideoStop -= new EventHandler(videoPlayback_VideoStop);
			videoPlayback.VideoError -= new EventHandler(videoPlayback_VideoError);
		}

		private void videoPlayback_VideoStart(object sender, EventArgs e)
		{
			CurrentDisplayMode = DisplayMode.Video;
		}

		private void videoPlayback_VideoStop(object sender, EventArgs e)
		{
			CurrentDisplayMode = DisplayMode.Image;
			// Handlers are detached here because PlayVideo attaches a fresh set each time. Without
			// this, events would fire more than once after repeated plays.
			RemoveVideoHandlers( VideoPlayback );
			// _callback is invoked without a null check, so PlayVideo callers must pass a
			// callback.
			_callback();
		}

		private void videoPlayback_VideoError(object sender, EventArgs e)
		{
			CurrentDisplayMode = DisplayMode.Image;
			RemoveVideoHandlers( VideoPlayback );
			string message;
			VideoErrorArgs args = e as VideoErrorArgs;
			if ( args != null )
				message = args.Message;
			else
				message = "Video error has occured.";
			MessageBox.Show( message );
			_callback();
		}

		public void InitializeVideoUtil()
		{
			// This publishes both player controls to the shared VideoUtil instance.
			VideoUtil.GetInstance().MsPlayback = msVideoPlayback;
			VideoUtil.GetInstance().QtPlayback = qtVideoPlayback;
		}

		#region Coordinate ( and size) conversion utilities

		/// <summary>
		/// converts a float value from client coordinates to canvas coordinates.
		/// </summary>
		/// <param name="val">number to convert</param>
		/// <returns>value in canvas notation</returns>
		public float ToCanvasF( float val )
		{
			float zoomLevel = _resizer.GetScaleFactor();
			return val / zoomLevel;
		}

		/// <summary>
		/// converts an int value from client coordinates to canvas coordinates with rounding.
		/// </summary>
		/// <param name="val">number to convert</param>
		/// <returns>value in canvas notation</returns>
		public int ToCanvas( float val )
		{
			return ( int ) Math.Round( ToCanvasF( val ));
		}

		/// <summary>
		/// converts a point  from client coordinates to canvas coordinates with rounding.
		/// </summary>
		/// <param name="clientLoc">value to convert</param>
		/// <returns>value in canvas notation</returns>
		public Point ToCanvas( Point clientLoc )
		{
			float zoomLevel = _resizer.GetScaleFactor();

			// Math.Round rounds midpoints to even. For example, at scale 0.5 a canvas value of 101
			// maps to client 50.5, which becomes 50, and a client value of 100 maps back to canvas
			// 200.
			int x = ( int ) Math.Round( clientLoc.X / zoomLevel );
			int y = ( int ) Math.Round( clientLoc.Y / zoomLevel );
			return new Point( x, y );
		}

		/// <summary>
		/// converts point from the cananvas coordinates to 
		/// client coordinates.
		/// </summary>
		/// <param name="canvasLoc">location on the canvas</param>
		/// <returns>equivalent location on the vieww</returns>
		public Point ToClient( Point canvasLoc )
		{
			float zoomLevel = _resizer.GetScaleFactor();
			int x = ( int )  Math.Round( canvasLoc.X * zoomLevel );
			int y = ( int )  Math.Round( canvasLoc.Y * zoomLevel );
			return new Point( x, y );
		}

		/// <summary>
		/// converts a size from client coordinates to canvas coordinates.
		/// </summary>
		/// <remarks>No rounding</remarks>
		/// <param name="size"></param>
		/// <returns></returns>
		public SizeF ToClientF( SizeF size )
		{
			return new SizeF( ToClientF( size.Width ), ToClientF( size.Height ));
		}

		/// <summary>
		/// converts a size from client coordinates to canvas coordinates with 
		/// rounding.
		/// </summary>
		/// <param name="size"></param>
		/// <returns></returns>
		public Size ToClientR( SizeF size )
		{
			return Size.Round( ToClientF( size ));
		}			

		/// <summary>
		/// converts an int value from canvas coordinates to client coordinates
		/// </summary>
		/// <param name="value">number to convert</param>
		/// <returns>value in client notation</returns>
		public int ToClient( int value )
		{
			return ( int ) Math.Round( ToClientF( value ));
		}

		/// <summary>
		/// converts a float value from canvas coordinates to client coordinates
		/// </summary>
		/// <remarks>No rounding is performed.</remarks>
		/// <param name="value">number to convert</param>
		/// <returns>value in client notation</returns>
		public float ToClientF( float value )
		{
			return value * _resizer.GetScaleFactor();
		}

		/// <summary>
		/// converts a float value from canvas coordinates to client coordinates 
		/// performing rounding in the conversion.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int ToClientR( float value )
		{
			return ( int ) Math.Round( ToClientF( value ));
		}

		#endregion

		public event EventHandler MediaStateChange;
		public event EventHandler MediaStopped;

		private void EPCanvas_Resize( object sender, EventArgs e )
		{
			LayoutCanvas();
		}

		private void LayoutCanvas()
		{
			if ( _resizer != null )
			{
				_resizer.AvailableBoundry = GetCanvasBounds();
				pcanvas.Size = _resizer.NewBoundry.Size;
				pcanvas.Location = _resizer.NewBoundry.Location;
			PCamera camera = pcanvas.Camera;
			RectangleF bounds = new RectangleF();
			bounds.Size = ElementConfig.DefaultPictureSize;
			camera.ViewScale = _resizer.GetScaleFactor();
			}
			Invalidate();
		}

		#region Command managment

		/// <summary>
		/// Gets the command library.
		/// </summary>
		public ICommander Commander
		{
			get{ return _commander; }
			set{ _commander = value; }
		}
		ICommander _commander = null;

		#endregion

		#region IDesignerView Members

		public PickTrigger<Page> PageTrigger
		{
			get{ return _pageTrigger; }
			set{ _pageTrigger = value; }
		}
		PickTrigger<Page> _pageTrigger;


		/// <summary>
		/// Instructs whether this EPCanvas object should listen to
		/// Page change messages sent by the EBCanvas object.
		/// </summary>
		public void EnablePageTrigger( bool enable )
		{
			// The flag comparison keeps the handler from being subscribed twice. Set PageTrigger
			// before enabling, since the handler binds to whichever trigger is set at that moment.
			if ( _pageEventTriggerEnabled != enable )
			{
				_pageEventTriggerEnabled= enable;
				if ( enable )
				{
					AddPageEventTriggers();
				}
				else
				{
					RemovePageEventTriggers();
				}
			}
		}
		bool _pageEventTriggerEnabled;

		private void AddPageEventTriggers()
		{
			if ( _pageTrigger != null )
			{
				_pageTrigger.PickChange += new PickTrigger<Page>.PickChangeHandler(PageTrigger_Refresh);
			}
		}
		private void RemovePageEventTriggers()
		{
			if ( _pageTrigger != null )
			{
				_pageTrigger.PickChange -= new PickTrigger<Page>.PickChangeHandler(PageTrigger_Refresh);
			}
		}

		private void PageTrigger_Refresh( object sender, PickArgs<Page> args )
		{
			if ( args.Replacement != null )
			{
				if ( Picture != args.Replacement.Picture )
				{
					Picture = args.Replacement.Picture;
				}
				else
				{
					// Set to same page.  
					// Perform post new page in case deleting current page
					// and new page is also the same page.
					OnPostNewPage();
				}
				// Ignotes any other selected changes.
			}
		}


		/// <summary>
		/// Gets the settings on the SBPISXAlbum the EPCanvas is based on.
		/// </summary>
		/// <remarks>Can be null.</remarks>
		public SBPixAlbumTrigger AlbumTrigger
		{
			get{ return _albumTrigger; }
			set
			{ 
				_albumTrigger = value; 
				InitializeAlbumTrigger();
			}
		}
		SBPixAlbumTrigger _albumTrigger;

		private void _albumTrigger_Refresh( SBPixAlbumRefreshArgs args )
		{
		}

		private void InitializeAlbumTrigger()
		{
			if ( _albumTrigger != null )
			{
				_albumTrigger.Refresh += new SBPixAlbumTrigger.RefreshHandler(_albumTrigger_Refresh);
			}
		}


		#endregion

		protected override void OnPaint( PaintEventArgs e )
		{
			if ( pcanvas.Visible )
			{
				// NewBoundry is the pcanvas rectangle in this control's coordinates, so the frame
				// and shadow are drawn just outside the page. This is skipped in video mode.
				Rectangle r = _resizer.NewBoundry;
				Console.WriteLine( "EPCanvas=" + r );
				using ( Pen p = new Pen( Color.Gray, 1.0f ) )
				{
					e.Graphics.DrawRectangle( p, r );
				}
				DrawDropShadow( e.Graphics, r, Color.DimGray );
			}	
			base.OnPaint (e);
		}

		private void DrawDropShadow( Graphics g, RectangleF r, Color c )
		{
			Brush brush = new SolidBrush( c );
			// The shadow is offset by 2.5% and is 1.5% thick. For a 400x300 page: the right strip
			// starts 10 px below the top and is 6 px wide; the bottom strip starts 7.5 px in from
			// the left and is 4.5 px high.
			float dw = r.Width * 0.025f;
			float dx = r.Width * 0.015f;

			RectangleF right = new RectangleF( r.Right,  r.Top + dw, dx, r.Bottom - r.Top - dw );
			g.FillRectangle( brush, right );

			float dh = r.Height * 0.025f;
			float dy = r.Height * 0.015f;

			// The bottom strip extends dx past the right edge so it meets the right strip at the
			// corner.
			RectangleF bottom = new RectangleF( r.Left + dh, r.Bottom, r.Right - r.Left - dh + dx, dy );
			g.FillRectangle( brush, bottom );
			brush.Dispose();
		}

		protected Resizer _resizer;

		private void AddKeepOutLayer()
		{

			int looseLeftRight = 36;
			int strictLeftRight = 27;
			int looseTopBottom = 72;
			int strictTopBottom = 54;
			PLayer keepoutLayer = new PLayer();
			pcanvas.Camera.AddLayer( keepoutLayer );
			RectangleF keepOutBounds = new RectangleF( 0, 0, ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight );
			keepoutLayer.Bounds = keepOutBounds;
			keepoutLayer.Pickable = false;
			PNode keepOutNode = NewAddKeepOutNode( looseLeftRight, strictLeftRight );
			keepoutLayer.AddChild( keepOutNode );
			PNode keepInNode = NewAddKeepOutNode( looseTopBottom, strictTopBottom );
			keepoutLayer.AddChild( keepInNode );
		}

		private PNode NewAddKeepOutNode( int leftRight, int topBottom )
		{
			RectangleF pageBorder = new RectangleF( 0, 0, ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight );
			RectangleF keepInBorder = pageBorder;
			keepInBorder.Inflate( -leftRight, -topBottom );
			int radius = 50;
			Brush brush = Brushes.Transparent;
			Pen pen = new Pen( Color.LightGray, 2.0f );
			pen.DashStyle = DashStyle.Dash;
			GraphicsPath roundRect = PicUtil.CreateRoundedRectangle( Rectangle.Ceiling( keepInBorder), radius );
			PPath keepOutNode = new PPath( roundRect );
			keepOutNode.Brush = brush;
			keepOutNode.Pen = pen;
			keepOutNode.Pickable = false;
			return keepOutNode;
		}

		#region VideoHandlingCode

		private void VideoPlayback_StateChange(object sender, EventArgs e)
		{
			PositionChangedEventArgs args = e as PositionChangedEventArgs;
			// If state changes to Stop then we want to display picturebox again.
			if (args.CurrentState == PositionChangedEventArgs.State.Done)
				CurrentDisplayMode = DisplayMode.Image;
			else if (args.CurrentState == PositionChangedEventArgs.State.Error)
			{
				MessageBox.Show("Error=" + args.Message);
				CurrentDisplayMode = DisplayMode.Image;
			}

			if (MediaStateChange != null)
				MediaStateChange(sender, e);

			if (MediaStopped != null && args.CurrentState == PositionChangedEventArgs.State.Done)
				MediaStopped(sender, new EventArgs());
		}

		private void VideoPlayback_PositionChanged(object sender, EventArgs e)
		{
		}

		#endregion

		#region Context Menu commands
		#endregion

		#region VerticalScale
		class VerticalScale
		{
			public VerticalScale()
			{
				_thickness = 20.0f;
			}

			public float Thickness
			{
				get{ return _thickness; }
				set{ _thickness = value; }
			}

			public void SetBounds( RectangleF overallBounds, RectangleF canvasBounds )
			{
				_bounds = new RectangleF( overallBounds.Left + 1,
											canvasBounds.Top, 
											_thickness + 1,
											canvasBounds.Height ); 
			}

			public void Refresh( Graphics g )
			{
				g.DrawRectangle( Pens.Black, Rectangle.Round( _bounds ));
				RectangleF inner = _bounds;
				inner.Inflate( -2, -2 );
				g.DrawRectangle( Pens.DimGray, Rectangle.Round( inner ));
				float interv = inner.Height / 10.0f;
				float y = inner.Top + interv;
				for ( int i = 0; i < 10; i++ )
				{
					Point interval1 =	new Point( ( int ) inner.Left,  (int)y );
					Point interval2 = new Point( ( int ) inner.Right,  (int)y );
					g.DrawLine( Pens.DimGray, interval1, interval2 ); 
					y += interv; // interval...
				}
			}

			private RectangleF _bounds;
			private float _thickness;
		}
		#endregion
	}
}
