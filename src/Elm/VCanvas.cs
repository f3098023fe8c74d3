using System;
using System.ComponentModel;
using System.Windows.Forms;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;

using Elm.Draw;
using Elm.Piccolo;
using DalnoLio;
using Utility;

namespace Elm
{
    /// <summary>
    /// Canvas used for viewing album pages.
    /// </summary>
    public partial class VCanvas : EPCanvas
	{
		public delegate void NavigateHandler(object sender, Elm.Draw.NavigatEventArgs e);

		protected ICanvasFactory<PNode>	_canvasFactory;
		private ViewModel				_model;
		private TitlePanel				_titlePanel;
		private ViewModel				_viewModel;			// model for current canvas
		private NavigateHandler			_navigate;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// ctor
		/// </summary>
		public VCanvas() : base(false)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The factory is created after InitializeComponent so it is built with a fully
			// initialized canvas.
			_canvasFactory = new PicViewFactory(this);
			InitializeTitlePanel();
		}

		/// <summary>
		/// Model for canvas
		/// </summary>
		public ViewModel Model
		{
			get { return _model; }
			set { _model = value; }
		}

		/// <summary>
		/// Given a view model, initialize the GUI
		/// </summary>
		/// <param name="viewModel"></param>
		public void SetViewModel(ViewModel viewModel)
		{
			// Must be set before the first page change; the title, page number and page count are
			// all read from this model, not from Model.
			_viewModel = viewModel;
		}

		/// <summary>
		/// To support the visitor pattern rendering.  Return a ICanvasFactory instance that can
		/// be used to create piccolo drawing objects corresponding to elements
		/// </summary>
		protected override ICanvasFactory<PNode> GetCanvasFactory()
		{
			return _canvasFactory;
		}

		/// <summary>
		/// Overridden from the base canvas.  Return the Control to be rendered as the edit bar of the canvas.
		/// We use a TitlePanel
		/// </summary>
		public override Control TitlePanel
		{
			get { return _titlePanel; }
		}

		protected override void OnPostNewPage()
		{
			// PageNumber is one-based: with CurrentPageIndex 0 and five pages the text reads
			// "Title - Page 1 of 5".
			_titlePanel.SetPage(PageNumber, NumberOfPages);
			_titlePanel.SetMessageText(String.Format("{0} - Page {1} of {2}", AlbumTitle, PageNumber, NumberOfPages));
		}

		private string AlbumTitle
		{
			get { return _viewModel.AlbumTitle; }
		}

		private int NumberOfPages
		{
			get { return _viewModel.TotalNumberOfPages; }
		}

		private int PageNumber
		{
			get { return _viewModel.CurrentPageIndex +1; }
		}

		private void InitializeTitlePanel()
		{
			_titlePanel 			= new TitlePanel();
			// The back color is copied once here; later changes to the canvas BackColor do not
			// reach the panel.
			_titlePanel.BackColor	= BackColor;
		}

		protected override void OnModeChange(ModeChangeArgs args)
		{
			// The base handler runs first, whatever the mode.
			base.OnModeChange(args);

			// Entering View needs nothing more here.
			if (args.OperatingMode == OperatingMode.View)
			{
				System.Console.WriteLine("Current is view");
				return;
			}

			// Leaving View for any other mode stops the audio; transitions that never involve View
			// leave audio untouched.
			if (args.LastMode == OperatingMode.View)
			{
				System.Console.WriteLine("Last is view");
				StopAudio();
			}
		}

		#region Support for triggering

		#region pickTrigger
		/// <summary>
		/// Register to receive pickTrigger events
		/// </summary>
		/// <param name="trigger"></param>
		public void SetPageTrigger(PickTrigger<Page> trigger)
		{
			// Each call adds another subscription, so registering the same trigger twice handles
			// each change twice.
			trigger.PickChange += new PickTrigger<Page>.PickChangeHandler(trigger_PageChange);
		}

		/// <summary>
		/// Register to receive pickTrigger events
		/// </summary>
		/// <param name="trigger"></param>
		public void SetPickTrigger(PickTrigger<Element> trigger)
		{
			trigger.PickChange += new PickTrigger<Element>.PickChangeHandler(trigger_PickChange);
		}

		/// <summary>
		/// Shows the picked page with its picked element highlighted, and plays its audio.
		/// </summary>
		private void trigger_PageChange(object sender, PickArgs<Page> args)
		{
			StopAudio();
			Picture = (args.Replacement != null) ? args.Replacement.Picture : null;
			// The model picks the page's element before this canvas has loaded the page.
			if (_viewModel.Picks.Pick != null)
			{
				SelectElement(_viewModel.Picks.Pick, true);
			}
			PlayAudio();
		}

		/// <summary>
		/// Moves the highlight from the element picked before to the one picked now.
		/// </summary>
		private void trigger_PickChange(object sender, PickArgs<Element> args)
		{
			if (args.Item != null)
			{
				SelectElement(args.Item, false);
			}
			if (args.Replacement != null)
			{
				SelectElement(args.Replacement, true);
			}
		}

		private void SelectElement(Element elm, bool enable)
		{
			try
			{
				// An element with no node in the map is skipped silently.
				PNode node = ElementNodeMap[elm];
		
				if (node != null)
				{
					((IHighLight)node).Highlight = enable;
				}
			}
			catch
			{
				// Any failure in the lookup or the cast is rethrown as this single exception,
				// without the original as inner exception.
				throw new Exception("Should be IHighLight");
			}
		}
		#endregion

		#region videoTrigger
		/// <summary>
		/// Register to receive videoTrigger events
		/// </summary>
		/// <param name="trigger"></param>
		public void SetVideoTrigger(VideoTrigger trigger)
		{
			trigger.VideoStart += new EventHandler<VideoEventHandlerArgs>(trigger_VideoStart);
		}

		/// <summary>
		/// Handler to Video Start Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trigger_VideoStart(object sender, VideoEventHandlerArgs e)
		{
			// Playback starts only when the source file is available; otherwise the source's last
			// message is shown and audio is left as it was.
			if (e.VideoSource.IsSourceAvailable())
			{
				PlayVideo(e.VideoSource.Filename, new PlayingDone(VideoDone));
			}
			else
			{
				StockDialog.ShowError(e.VideoSource.GetLastMessage());
			}
		}

		/// <summary>
		/// Handler for PlayingDone event.  This is used to replay the audio after a video that
		/// knocked out the audio has completedly playing.
		/// </summary>
		private void VideoDone()
		{
			System.Console.WriteLine("VCanvas - VidoDone, PlayAudio");
			// Audio resumes only when the video has finished playing.
			PlayAudio();
		}

		#endregion // videoTrigger
		#endregion // trigger

		/// <summary>
		/// Navigate to another page.  Using a delegate called after the canvas is updated to
		/// a new page
		/// </summary>
		public event NavigateHandler Navigate
		{
			add
			{
				_navigate += value;
			}
			remove
			{
				_navigate -= value;
			}
		}

		public void OnNavigate(object sender, NavigatEventArgs e)
		{
			if (_navigate != null)
			{
				// The canvas is always passed as sender; the sender argument is not forwarded.
				_navigate(this, e);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
} // end namespace
