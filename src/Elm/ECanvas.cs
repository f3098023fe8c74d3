#define SupportDragDrop

using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.PiccoloX.Events;

using Elm.Catalog;
using Elm.Catalog.Core;
using Elm.Catalog.Element;

using Elm.Draw;
using Elm.Piccolo;

using DalnoLio;
using Video = DalnoLio;
using DevComponents.DotNetBar;

using Utility;

namespace Elm
{
	public class ECanvas : EPCanvas
	{
		#region FormDesigner code

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ECanvas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ECanvas";
			this.Controls.SetChildIndex(pcanvas, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private DragDropTypeAdapter<ElmSubCategoryItem> _dragDrop;
		private PicSelectionEventHandlerX _selectionEventHandler;
		protected ICanvasFactory<PNode> _canvasFactory;

		private Elm.Draw.Element[] _selectedElements = new Elm.Draw.Element[1];

		private EditTitlePanel _titlePanel;
		private EditModel _editModel;

		/// <summary>
		/// contains the default picture element information used mostly when creating a new page
		/// </summary>
		private DefaultPictureInfo _defaultPictureInfo;
		/// <summary>
		/// Provide a context menu for a canvas element.
		/// </summary>
		private ElementMenuFactory _elementMenuFactory;

		// This variable encapsulates default background picture state. 
		private bool _saveDefaultBackground;
		private bool _saveDefaultButtons = true;

		private ElmTrigger _elementTrigger;
		private bool _elementEventTriggerEnabled;

		#region Initialization

		public ECanvas()
			: base(true)
		{
			InitializeComponent();
			Initialize();
			// On the page editor a dropped background becomes the default for new pages.
			_saveDefaultBackground = true;
		}

		public ECanvas(int width, int height)
			: base(false, width, height)
		{
			InitializeComponent();
			Initialize();
		}

		private void Initialize()
		{
			_elementMenuFactory = new Elm.DotNetBar.DnbElementMenuFactory(this);

#if	SupportDragDrop
			this.AllowDrop = true;
#endif
			_canvasFactory = new PicEditFactory(this);
			InitDragLogic();
			InitSelectionLogic();


			// key sending to PCanvas
			pcanvas.KeyPress += new KeyPressEventHandler(pcanvas_KeyPress);
			pcanvas.KeyDown += new KeyEventHandler(pcanvas_KeyDown);

			//mouse sending out
			this.MouseMove += new MouseEventHandler(ECanvas_MouseMove);
			pcanvas.MouseMove += new MouseEventHandler(pcanvas_MouseMove);
			pcanvas.Camera.MouseMove += new PInputEventHandler(Camera_MouseMove);

			InitializeTitlePanel();

			pcanvas.InteractingRenderQuality = RenderQuality.HighQuality;
			pcanvas.AnimatingRenderQuality = RenderQuality.HighQuality;
		}

		public DefaultPictureInfo DefaultPictureInfo
		{
			get
			{
				return _defaultPictureInfo;
			}

			set
			{
				_defaultPictureInfo = value;
			}
		}

		#endregion



		public IEnumerable<Elm.Draw.Element> SelectedElementsIterator
		{
			get
			{
				// We will use the 'yield return' to return one element at a time
				// Refer to: http://msdn2.microsoft.com/en-us/library/9k7k7cf0.aspx

				foreach (PNode node in SelectedPNodes)
				{
					yield return ElementNodeMap[node];
				}
			}
		}

		public Elm.Draw.Element[] SelectedElements
		{
			get
			{
				return _selectedElements;
			}

			set
			{
				_selectedElements = value;
			}
		}

		public IEnumerable<PNode> SelectedPNodes
		{
			get
			{
				// We will use the 'yield return' to return one element at a time
				// Refer to: http://msdn2.microsoft.com/en-us/library/9k7k7cf0.aspx
				foreach (object obj in _selectionEventHandler.SelectionReference)
				{
					yield return (PNode)obj;
				}
			}
		}

		public bool SaveDefaultBackground
		{
			get
			{
				return _saveDefaultBackground;
			}
			set
			{
				_saveDefaultBackground = value;
			}
		}

		public bool SaveDefaultButtons
		{
			get
			{
				return _saveDefaultButtons;
			}
			set
			{
				_saveDefaultButtons = value;
			}
		}
		/// <summary>
		/// Handles the change of selecting elements.
		/// Sets the editmodel SelectedElements.
		/// Gets the element associated with the node.
		/// </summary>
		/// <param name="notfication"></param>
		public void selectionChanged (PNotification notfication) 
		{
			if (typeof (PSelectionEventHandler).IsInstanceOfType (notfication.Object)) 
			{
				PSelectionEventHandler ph = notfication.Object as PSelectionEventHandler;
				System.Collections.ICollection c = ph.SelectionReference;
				List<Elm.Draw.Element> elementlist = new List<Elm.Draw.Element>();
				foreach (PNode n in c)
				{
					Elm.Draw.Element elm = this.ElementNodeMap[n];
					elementlist.Add(elm);
				}
				Commander.Execute("SelectElements", (object)elementlist.ToArray());
			}
		}

		protected void SelectDefaultElement()
		{
			List<Elm.Draw.Element> elementlist = new List<Elm.Draw.Element>();
			foreach (Elm.Draw.Element elm in ElementNodeMap.Elements)
			{
				elementlist.Add(elm);
			}
			if (elementlist.Count > 0)
			{
				SelectedElements = new Elm.Draw.Element[] { elementlist[0] };
			}
			else
			{
				SelectedElements = new Elm.Draw.Element[] { };
			}
			
		}

		#region AddingElements
		public void AddNewElementInDefaultLocation(Elm.Draw.Element elm)
		{
			PointF location = new PointF(10f, 10f);
			AddNewElement(elm, location);
		}

		/// <summary>
		/// Fired when ElementTrigger's AddNewElement event is raised.
		/// Does not give the user the option to place the element.
		/// </summary>
		/// <param name="elm"></param>
		public void AddNewElement(Elm.Draw.Element elm, PointF location)
		{
			if(!NewElementFilter(elm, location))
			{
				AddNewElementDefault(elm, location);
			}

			pcanvas.Focus();

			if (!((elm is ElmBackImage) || (elm is ElmNavigate)))
			{
				PNode node = ElementNodeMap[elm];
				if(node != null)
				{
					_selectionEventHandler.UnselectAll();
					_selectionEventHandler.Select(node);
				}
			}
			else
			{
				GetEditModel().SelectElements(new Elm.Draw.Element[] { });
			}
			UpdateDisplay();
			CrashCheck();
		}

		public virtual void SetEditModel(EditModel editModel)
		{
			_editModel = editModel;
		}



		#endregion

		#region EditingElements

		public void EditText(Elm.Draw.ElmText element)
		{
			PText node = (PText)ElementNodeMap[element];
			EditText(node);
		}

		public void AddText(Font defaultFont)
		{
			TextEditForm tef = new TextEditForm(Commander);
			tef.AddText(defaultFont);
			tef.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			tef.ShowDialog(this);
		}

		public void EditText(PText picText)
		{
			TextEditForm tef = new TextEditForm(Commander);
			Elm.Draw.ElmText elm = (Elm.Draw.ElmText)ElementNodeMap[picText];
			tef.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			tef.EditText(elm);
			tef.ShowDialog(this);
		}

		#endregion

		#region RemovingElemnts
		// Top Level Entry --from Commands
		public void RemoveElements(Elm.Draw.Element[] elms)
		{
			foreach (Elm.Draw.Element e in elms)
			{
				RemoveElement(e);
			}
			SelectDefaultElement();
			UpdateDisplay();
		}

		protected void RemoveElement(Elm.Draw.Element elm)
		{
			if (!ElementNodeMap.Contains(elm))
			{
				return;
			}
			PNode node = ElementNodeMap[elm];

			ElementNodeMap.Remove(elm);
			RemoveFromCanvas(node);
			if (elm is Elm.Draw.ElmAudio)
			{
				ResetAudioElement();
			}
		}
		#endregion

		/// <summary>
		/// This method handles changes to the piccolo node of an
		/// element. The element itself has not changed so we need to do
		/// some tricky behind-the-scenes- work to make the new node. 
		/// </summary>
		/// <param name="oldNode"></param>
		/// <param name="newNode"></param>
		public void ReplacePNode(PNode oldNode, PNode newNode)
		{
			Elm.Draw.Element elm = ElementNodeMap[oldNode];
			ElementNodeMap.Remove(oldNode);
			ElementNodeMap.Add(elm, newNode);
		}

		/// <summary>
		/// Normalize the position of all the selected elements so the bounds start at 0,0
		/// </summary>
		public void NormalizePosition()
		{
			foreach (PNode n in SelectedPNodes)
			{
				NormalizePosition(n);
			}
		}

		public void OnVideoDoubleClick(object sender, VideoEventArgs e)
		{
			if (e.VideoSource.IsSourceAvailable())
			{
				PlayVideo(e.VideoSource.Filename, new PlayingDone(PlayAudio));
			}
			else
			{
				global::Utility.StockDialog.ShowError(e.VideoSource.GetLastMessage());
			}
		}

		/// <summary>
		/// Create a Picture object.
		/// </summary>
		/// <param name="name"></param>
		/// <returns>an SBPix initialized with a default playback color, size, etc</returns>
		public virtual SBPix CreateNewPicture(string name)
		{
			Size size = new Size(ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight);
			SBPix picture = new SBPix(name);
			picture.Size = size;

			InitializePicture(picture);
			return picture;
		}

		/// <summary>
		/// Initialize the Default Picture. Adds default an default background element, if available.
		/// </summary>
		public virtual void InitializePicture(SBPix picture)
		{
			InitializePicture(picture, _defaultPictureInfo);
		}
		
		/// <summary>
		/// Initialize the Default Picture withe the given DefaultPictureInfo. 
		/// Adds default an default background element, if available.
		/// </summary>
		public void InitializePicture(SBPix picture, DefaultPictureInfo defaultPictureInfo)
		{
			if(picture == null)
			{
				string message = "Argument cannot be null";
				throw new ArgumentNullException("picture", message);
			}

			if (ElementCount(picture) != 0)
			{
				string message = "picture must be empty to initialize";
				throw new InvalidOperationException(message);
			}

			if(defaultPictureInfo == null)
			{
				string message = "_defaultPictureInfo must be initialize";
				throw new InvalidOperationException(message);
			}

			if(defaultPictureInfo.Navigate != null)
			{
				foreach(NavigateSet set in defaultPictureInfo.Navigate.NavigateSets)
				{
					ElmButton button = new ElmButton(set, set.Command);
					ButtonInfo.LocateButton(button, ButtonInfo.CurrentLocation);
					picture.Add(button);
				}
			}

            if (defaultPictureInfo.Background != null)
            {
                picture.Add(defaultPictureInfo.Background);
            }
		}

		/// <summary>
		/// Stops any audio or video that is currently playing.
		/// </summary>
		public void StopAudio()
		{
			if (VideoPlayback != null)
			{
				VideoPlayback.StopPlayVideo();
			}
		}

		protected EditModel GetEditModel()
		{
			return _editModel;
		}
		private void RemoveExistingBackground()
		{
			if(BackgroundElement != null)
			{
				Commander.Execute("RemoveElement", BackgroundElement);
			}
		}

		private void RemoveExistingAudio()
		{
			if (AudioElement != null)
			{
				Commander.Execute("RemoveElement", AudioElement);
			}
		}

		/// <summary>
		/// Replace's the Piccolo node of an Element with a new Piccolo node based on the current element properties.
		/// For example when the font gets bigger
		/// </summary>
		/// <param name="e"></param>
		private void ReloadPNode(Elm.Draw.Element e)
		{
			PNode node = ElementNodeMap[e];
			if(node != null)
			{
				// this should really be protected and accessed via an interface
				PNode newNode = GetCanvasFactory().MakeDraw(e);

				PNode parent = node.Parent;
				int index = node.Parent.IndexOfChild(node);

				parent.AddChild(index, newNode);
				parent.RemoveChild(node);

				this.ReplacePNode(node, newNode);

				PText ptext = newNode as PText;
				if(ptext != null)
				{
					String size = ptext.Font.Size.ToString();
					Console.WriteLine(size);
				}

			}
		}

		private void InitSelectionLogic()
		{
			_selectionEventHandler = new PicSelectionEventHandlerX(pcanvas.Layer, this);

			// Register callback event for resize event.
			_selectionEventHandler.SetOnPNodeResizeCallback(OnPNodeResize);

			_selectionEventHandler.Rotation += new PicSelectionEventHandlerX.RotationHandler(HandleRotationFromCanvas);
			/* 
			piccolo selection event handler*/
			pcanvas.AddInputEventListener(_selectionEventHandler);
			pcanvas.Root.DefaultInputManager.KeyboardFocus = pcanvas.Camera.ToPickPath();
			PNotificationCenter.DefaultCenter.AddListener(this, "selectionChanged", PSelectionEventHandler.SELECTION_CHANGED_NOTIFICATION, _selectionEventHandler);

			//for handling rightClick menu.
			_selectionEventHandler.ElementMenuEnable += new PicSelectionEventHandlerX.HandleElementMenuEnable(HandleContextMenuPopup);
			/* piccolo selection event handler end*/

		}

		private void OnPNodeResize (object sender, ResizingArgs args)
		{
			if (sender is PNode)
			{
				// Do any updates you need to do...
				PNode n = sender as PNode;
				Elm.Draw.Element elm = this.ElementNodeMap[n];
				RectangleF b = NodeToElementBounds(n);

				// We need to Execute the Resize element command.
				Commander.Execute("ResizeElement", elm, b);

				ElmText eText = elm as ElmText;
				PText ptext = n as PText;
				if ((eText != null) && (ptext != null) )
				{
					CommandUpdateFont(eText, ptext.Font);
				}
			}
			return;
		}

		private void CommandUpdateFont(ElmText elm, Font font)
		{
			Commander.Execute("ModifyTextProperty", 
						elm,
						elm.Text,
						font,
						elm.ForeColor,
						elm.Alignment);
		}

		/// <summary>
		/// Gets the location of a node accounting for its parent's offset
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private RectangleF NodeToElementBounds(PNode node)
		{
			RectangleF bounds = node.Bounds;
			bounds.Offset(node.Offset);
			return bounds;
		}

		private void NormalizePosition(PNode node)
		{
			float offsetX = node.Offset.X;
			float offsetY = node.Offset.Y;
			node.Offset = new PointF(node.Bounds.X + offsetX, node.Bounds.Y + offsetY);
			node.Bounds = new RectangleF(0, 0, node.Bounds.Width, node.Bounds.Height);
		}

		protected int ElementCount(SBPix picture)
		{
			List<Elm.Draw.Element> elements = new List<Elm.Draw.Element>(picture.Elements);
			return elements.Count;
		}

		private void UpdateDefaultBackground(ElmBackImage elm)
		{
			if (SaveDefaultBackground)
			{
				DefaultPictureInfo.Background = elm;
				DefaultPictureInfo.ToFile();
			}
		}

		private void UpdateDefaultNavigate(ElmNavigate elm)
		{
			if (SaveDefaultButtons)
			{
				DefaultPictureInfo.Navigate = elm;
				DefaultPictureInfo.ToFile();
			}
		}

		private void InitializeTitlePanel()
		{
			// This is initialization for the new title control that hosts the text
			// box and other information.

			_titlePanel = new EditTitlePanel(this);
			_titlePanel.BackColor = this.BackColor;
		}

		private void UpdateDisplay()
		{
			Console.WriteLine("ECanvas - UpdateDisplay");
			bool audioEnabled = !(AudioElement == null);
			_titlePanel.AudioName = (audioEnabled) ? AudioElement.Name : "";
			_titlePanel.EnableAudio(audioEnabled);
		}

		#region Event Handlers

		private void pcanvas_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				Commander.Execute("RemoveElements");
				e.Handled = true;
			}
		}

		private void pcanvas_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 26)  //control z
			{
				Commander.Undo();
				e.Handled = true;
			}
			else if (e.KeyChar == 3)  //control c
			{
				Commander.Execute("CopyElements");
				e.Handled = true;
			}
			else if (e.KeyChar == 22)  //control v
			{
				Elm.Draw.Element[] elms = _editModel.CopyElements;
				if (elms != null)
				{
					Commander.Execute("AddElements", elms);
				}
				e.Handled = true;
			}

			CrashCheck();
		}

		public override Control TitlePanel
		{
			get
			{
				return _titlePanel;
			}
		}
		#endregion

		#region EPCanvas Methods

		protected override void AddElement(Elm.Draw.Element elm)
		{
			base.AddElement(elm);
			UpdateDisplay();
		}

		protected override ICanvasFactory<PNode> GetCanvasFactory()
		{
			return _canvasFactory;
		}

		protected override void OnPreLoadCanvas()
		{
			if (ElementCount(Picture) == 0)
			{
				this.InitializePicture(Picture);
			}
		}

		protected override void OnPostLoadCanvas()
		{
			UpdateDisplay();
			base.OnPostLoadCanvas();
		}



		protected override void OnPostNewPage()
		{
			// This method is called from ECatalog whenever the user
			// wishes to do a page transition, either within an album
			// or between albums.
			// We need to update the title bar control here, to reflect
			// the new album name and page details.

			_titlePanel.SetPage(PageNumber, NumberOfPages);
			_titlePanel.SetMessageText(AlbumTitle + " - Page " + PageNumber + " of " + NumberOfPages);

		}



		private string AlbumTitle
		{
			get
			{
				return _editModel.SelectedAlbum.Name;
			}
		}

		private int NumberOfPages
		{
			get
			{
				IEnumerable<Page> p = _editModel.AlbumPages;
				List<Page> paged_album = new List<Page>(p);
				return paged_album.Count;
			}
		}

		private int PageNumber
		{
			get
			{
				return (_editModel.SelectedAlbumPageIndex + 1);
			}
		}
		/// <summary>
		/// Handle certain functions when we enter or leave a mode 
		/// </summary>
		/// <param name="args"></param>

		protected override void OnModeChange(ModeChangeArgs args)
		{
			base.OnModeChange(args);
			if (args.LastMode == OperatingMode.Edit)
			{
				StopAudio();
			}
		}

		#endregion
		private void HandleContextMenuPopup(object sender, ElementMenuEnableArgs args)
		{
			Point canvasPt = Point.Round(args.Location);
			Point clientPt = ToClient(canvasPt);
			// We need to put it into the screen coordinates, because DevComponents
			// cannot show something at a location on the screen.
			Point screenPt = PointToScreen(clientPt);
			
			Elm.Draw.Element elm = ElementNodeMap[args.Node];
			if (elm != null)
			{
				_elementMenuFactory.ShowElementMenu(elm, screenPt);
			}
		}

		private void HandleRotationFromCanvas(object sender,
		   RotationHandlerArgs args)
		{
			if (args.State == RotationState.End)
			{
				// Most elements on the canvas should now be working okay with the 0.0f,0.0f
				// position at the top left of the canvas.
				Point pt = Point.Round(args.Node.LocalToGlobal(new PointF(0, 0)));
				// We need to record the position as well as the rotation angle.
				Commander.Execute("RotateElement", ElementNodeMap[args.Node], args.Angle, pt);
			}

			return;
		}

		/// <summary>
		/// This handles updating the element whether it has been moved from dragging
		/// through the canvas or a MultipleTranslate
		/// </summary>
		public void OnMoved(object sender)
		{
			foreach (PNode n in SelectedPNodes)
			{
				if (ElementNodeMap.Contains(n))
				{
					NormalizePosition(n);
					Elm.Draw.Element elm = ElementNodeMap[n];
					PointF pos = n.LocalToGlobal(new PointF(0, 0));
					Commander.Execute("MoveElement", elm, pos);
				}
			}
		}

		#region DEBUG CODE
		private void ECanvas_MouseMove(object sender, MouseEventArgs e)
		{
			StatusMessage.GetInstance().Message = "Press F1 for help.";
		}

		private void pcanvas_MouseMove(object sender, MouseEventArgs e)
		{
			Point devicePosition = new Point(e.X, e.Y);
			PointF canvasPosition = this.pcanvas.Camera.LocalToView(devicePosition);
			StatusMessage.GetInstance().Message = string.Format(@"({0},{1})", canvasPosition.X, canvasPosition.Y);
		}

		private void Camera_MouseMove(object sender, PInputEventArgs e)
		{
			pcanvas.Camera.LocalToView(e.CanvasPosition);
		}

		/// <summary>
		/// Closes the media once it reports that it has stopped.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_PositionChanged(object sender, Video.PositionChangedEventArgs e)
		{
			Video.Media m = sender as Video.Media;
			string stat = m.Status();
			if (stat == "stopped")
			{
				Console.WriteLine(stat);
				m.Close();
			}
		}
		#endregion

		#region Element Trigger support

		public ElmTrigger ElementTrigger
		{
			get
			{
				return _elementTrigger;
			}
			set
			{
				if (value == null)
				{
					return;
				}
				_elementTrigger = value;
			}
		}

		public void EnableElementTrigger(bool enable)
		{
			if (_elementEventTriggerEnabled != enable)
			{
				_elementEventTriggerEnabled = enable;
				if (enable)
				{
					AddElementTriggerEventHandlers();
				}
				else
				{
					RemoveElementTriggerEventHandlers();
				}
			}
		}

		private void AddElementTriggerEventHandlers()
		{
			if (_elementTrigger == null)
			{
				return;
			}
			_elementTrigger.AddNewElement += new ElmTrigger.HandleAddNewElement(_elementTrigger_AddNewElement);
			_elementTrigger.AddElement += new ElmTrigger.HandleAddElement(_elementTrigger_AddElement);
			_elementTrigger.SelectElementChange += new ElmTrigger.HandleSelectElementChange(_elementTrigger_SelectElementChange);
			_elementTrigger.DelElements += new ElmTrigger.HandleDelElements(_elementTrigger_DelElements);
			_elementTrigger.ChangeElementOrder += new ElmTrigger.HandleChangeElementOrder(_elementTrigger_ChangeElementOrder);
			_elementTrigger.ModifyElements += new ElmTrigger.HandleModifyElements(_elementTrigger_ModifyElements);
			_elementTrigger.ChangeElementRotation += new ElmTrigger.HandleChangeElementRotation(_elementTrigger_ChangeElementRotation);
			_elementTrigger.ResizeElement += new ElmTrigger.HandleResizeElement(_elementTrigger_ResizeElement);
			_elementTrigger.ElementMoved += new ElmTrigger.HandleElementMoved(_elementTrigger_ElementMoved);
		}

		private void RemoveElementTriggerEventHandlers()
		{
			if (_elementTrigger == null)
			{
				return;
			}
			_elementTrigger.AddNewElement -= new ElmTrigger.HandleAddNewElement(_elementTrigger_AddNewElement);
			_elementTrigger.AddElement -= new ElmTrigger.HandleAddElement(_elementTrigger_AddElement);
			_elementTrigger.SelectElementChange -= new ElmTrigger.HandleSelectElementChange(_elementTrigger_SelectElementChange);
			_elementTrigger.DelElements -= new ElmTrigger.HandleDelElements(_elementTrigger_DelElements);
			_elementTrigger.ChangeElementOrder -= new ElmTrigger.HandleChangeElementOrder(_elementTrigger_ChangeElementOrder);
			_elementTrigger.ModifyElements -= new ElmTrigger.HandleModifyElements(_elementTrigger_ModifyElements);
			_elementTrigger.ChangeElementRotation -= new ElmTrigger.HandleChangeElementRotation(_elementTrigger_ChangeElementRotation);
			_elementTrigger.ResizeElement -= new ElmTrigger.HandleResizeElement(_elementTrigger_ResizeElement);
			_elementTrigger.ElementMoved -= new ElmTrigger.HandleElementMoved(_elementTrigger_ElementMoved);
		}

		private void _elementTrigger_AddNewElement(ElmEventArgs e)
		{
			AddNewElementInDefaultLocation(e.Elm);
		}

		private void _elementTrigger_ElementMoved(object sender, ElmEventArgs e)
		{
			PNode n = ElementNodeMap[e.Elm];
			PointF l = e.Elm.LocationF;
			n.Offset = l;
		}

		private void _elementTrigger_ChangeElementRotation(ElmEventArgs e)
		{
			PNode n = ElementNodeMap[e.Elm];
			n.Rotation = e.Elm.Rotation;
		}

		private void _elementTrigger_ModifyElements(ElmEventArgs e)
		{
			foreach (Elm.Draw.Element elm in e.Elms)
			{
				ReloadPNode(elm);
			}
		}

		private void _elementTrigger_ChangeElementOrder(ElmEventArgs e)
		{
			if (e == null || e.Elm == null)
			{
				throw new InvalidOperationException();
			}

			int index;
			PNode n = ElementNodeMap[e.Elm];
			switch (e.Order)
			{
				case ElmTrigger.ElementOrder.FRONT:
					n.MoveToFront();
					break;

				case ElmTrigger.ElementOrder.BACK:
					// Behind all, or in front of the first child where that is the background,
					// as the page orders its elements.
					if (IsBackground(n.Parent[0]))
						n.MoveInFrontOf(n.Parent[0]);
					else
						n.MoveToBack();
					break;

				case ElmTrigger.ElementOrder.UP:
					index = n.Parent.IndexOfChild(n);
					if (index + 1 < n.Parent.ChildrenCount)
					{
						PNode node2 = n.Parent[index + 1];
						n.MoveInFrontOf(node2);
					}
					break;

				case ElmTrigger.ElementOrder.DOWN:
					index = n.Parent.IndexOfChild(n);
					if (index - 1 > 0 || (index == 1 && !IsBackground(n.Parent[0])))
					{
						PNode node2 = n.Parent[index - 1];
						n.MoveInBackOf(node2);
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// The page keeps its first place for the background only (RequiredSequenceOrder 0).
		/// </summary>
		private bool IsBackground(PNode node)
		{
			Elm.Draw.Element elm = ElementNodeMap[node];
			return elm != null && elm.RequiredSequenceOrder == 0;
		}

		private void _elementTrigger_DelElements(ElmEventArgs e)
		{
			RemoveElements(e.Elms);
		}

		private void _elementTrigger_SelectElementChange(ElmEventSelectArgs e)
		{
			SelectedElements = e.SelectedArray;
			UpdateSelectedNodes();
		}

		private void UpdateSelectedNodes()
		{
		}

		private void _elementTrigger_AddElement(ElmEventArgs e)
		{
			AddElement(e.Elm);
		}

		protected void UpdateOnCanvas(Elm.Draw.Element element, PNode node)
		{
			ElementNodeMap.Remove(element);
			pcanvas.Layer.RemoveChild(node);
			AddElement(element);
		}

		private void _elementTrigger_ResizeElement(ElmEventArgs e)
		{
			Elm.Draw.Element element = e.Elm;
			PNode node = ElementNodeMap[element];
			RectangleF bounds = this.NodeToElementBounds(node);
			System.Drawing.Rectangle roundbound = System.Drawing.Rectangle.Round(bounds);
			if ((roundbound.Location != element.LocationF) || (roundbound.Size != element.SizeF))
			{
				PicCanvasFactory.InitializeNode(element, ref node);
			}
		}

		#endregion

		#region Filter new elements to allow, insert... where appropriate

		/// <summary>
		/// Method to filter new Elements. Allows ElmImage and ElmPhoto to reside
		/// on IElmHolders, e.g, ElmFrame. Removes existant background elements when a new 
		/// ElmBackgroundImage is added and adds it to _defaultBackgroundInfo. Removes 
		/// existing audio elements when a new one is added.
		/// </summary>
		/// <param name="e">The element to add and possibly insert somewhere other than default</param>
		/// <returns></returns>
		bool NewElementFilter(Elm.Draw.Element e, PointF location)
		{
			// default does not get filtered, dropping done elsewhere
			bool filtered = false;

			if (FilterOnHolder(e, location))
			{
				filtered = true;
			}
			// gets(adds?) filtered here 
			else if (e is ElmNavigate)
			{
				FilterNavigate(e as ElmNavigate, location);
				UpdateDefaultNavigate(e as ElmNavigate);
				filtered = true;

			}
			else if (e is ElmBackImage)
			{
				RemoveExistingBackground();
				UpdateDefaultBackground(e as ElmBackImage); 
				filtered = false;
			}
			else if (e is ElmAudio)
			{
				RemoveExistingAudio();
				filtered = false; // it would be weird if we couldn't add our audio without a drop
			}

			return filtered;
		}



		bool FilterOnHolder(Elm.Draw.Element e, PointF location)
		{
			bool filtered = false;

			if ((e is ElmImage) || (e is ElmPhoto))
			{
				PNode node = GetPNodeAtLocation(location);
				Elm.Draw.Element holder = ElementNodeMap[node];

				if (typeof(IElmHolder).IsInstanceOfType(holder))
				{
					IElmHolder frame = holder as IElmHolder;
					if (frame.AllowsElement(e))
					{
						Commander.Execute("AddToHolder", e, frame);
						filtered = true;
					}
				}
			}

			return filtered;

		}
		/// <summary>
		/// Gets rid of the existing navigate element - you can only have one, create the buttons
		/// </summary>
		/// <param name="e"></param>
		public void FilterNavigate(Elm.Draw.ElmNavigate e, PointF location)
		{
			foreach (NavigateSet set in e.NavigateSets)
			{
				UpdateNavigateButton(set.Command, e, set);
			}
		}
		private void UpdateNavigateButton(NavCommand command, ElmNavigate e, NavigateSet set)
		{
			// kill the existing button
			ElmButton button = ButtonInfo.GetButton(command);
			if (button != null)
			{
				Commander.Execute("RemoveElement", button);
			}

			// make the new button
			ElmButton nButton = new ElmButton(set, command);
			// locate it in the default location
			ButtonInfo.LocateButton(nButton, ButtonInfo.CurrentLocation);
			// add it to the elm
			Commander.Execute("AddElement", nButton);
		}



		#endregion

		#region DragDrop Code
		public void AddNewElementDefault(Elm.Draw.Element e, PointF dropPoint)
		{
			e.LocationF = Point.Ceiling(dropPoint);
			Commander.Execute("AddElement", e);
		}
		/// <summary>
		/// Returns the node whose bounds hold the location, or null.
		/// The location is already in page coordinates: OnDrop converts it through the camera.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		private PNode GetPNodeAtLocation(PointF pt)
		{
			Point loc = Point.Ceiling(pt);

			PNode n = null;

			foreach (PNode node in this.ElementNodeMap.Nodes)
			{
				RectangleF bounds = node.LocalToGlobal(node.Bounds);
				Console.WriteLine("Pt: " + loc + "  " + bounds);
				if (bounds.Contains(loc))
				{
					Console.WriteLine("** Pt: " + loc + "  " + bounds);
					n = node;
					break;
				}
			}
			return n;
		}



		#region Drag Drop Support

		#region DragDrop Data Type ElmSubCategoryItem



#if	SupportDragDrop
		private void InitDragLogic()
		{
			// We don't want to take over PCamera when they're doing something else
			this.pcanvas.Layer.RemoveInputEventListener(this.pcanvas.PanEventHandler);
			this.pcanvas.Layer.RemoveInputEventListener(this.pcanvas.ZoomEventHandler);

			_dragDrop = new DragDropTypeAdapter<ElmSubCategoryItem>(pcanvas);
			_dragDrop.SetDropHandler(new DragDropTypeAdapter<ElmSubCategoryItem>.DropHandler(OnDrop));
			_dragDrop.SetAllowDrop(new DragDropTypeAdapter<ElmSubCategoryItem>.AllowDrop(CheckVideoAllowDrop));
		}

		public bool CheckVideoAllowDrop(System.Drawing.Point location, ElmSubCategoryItem data)
		{
			return true;
		}

		public void OnDrop(System.Drawing.Point p, ElmSubCategoryItem data)
		{
			PointF viewPosition = this.pcanvas.Camera.LocalToView(p);
			Elm.Draw.Element elm = data.Element as Elm.Draw.Element;
			AddNewElement(elm, viewPosition);
		}


#endif
		#endregion
		#endregion

		#endregion
	}
}
