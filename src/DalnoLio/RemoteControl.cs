using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalnoLio
{
	/// <summary>
	/// Das Auswahl-Rad, so wie es in der View-Reihe verwendet wird
	/// </summary>
	public partial class RemoteControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Bildnummern im Imagemap
		/// </summary>
		private const int ImageDefault = 0;
		private const int ImageRight = 1;
		private const int ImageDown = 2;
		private const int ImageLeft = 3;
		private const int ImageUp = 4;
		private const int ImageSelect = 5;

		public class ActionArgs
		{
			public readonly ControlId ControlId;

			public ActionArgs(ControlId controlId)
			{
				ControlId = controlId;
			}
		}
		public delegate void ActionHandler(object sender, ActionArgs args);
		public event ActionHandler Action;

		/// <summary>
		/// ControlIds, die das Control von außen erhällt
		/// </summary>
		public enum ControlId
		{
			ControlUp,
			ControlDown,
			ControlLeft,
			ControlRight,
			ControlPlay,
			ControlStop,
			ControlPause,
			ControlCenter,
		}

		/// <summary>
		/// Mapt die Controls auf ControlIds
		/// </summary>
		public class ControlMap : DualMap<ControlId, Control>
		{
			public ICollection<Control> Controls
			{
				get { return GetMap2().Keys; }
			}

		}

		Hashtable _imageMap = new Hashtable();		// Key -> ImageList index
		Hashtable _controlActionMap = new Hashtable();		// Key -> ControlId
		ControlMap _map = new ControlMap();
		private ImageList imageListIold;
		private System.ComponentModel.IContainer components;
		private ImageList imageList1;

		/// <summary>
		/// CTor
		/// </summary>
		public RemoteControl()
		{
			// InitializeComponent must run first, because MapControls uses imageMap1 and
			// imageList1.
			InitializeComponent();
			MapControls();
			InitializeEventHandlers();
		}

		/// <summary>
		/// Zeigt das Control zur ControlId an
		/// </summary>
		public void ShowControl(ControlId id)
		{
			Control control = _map[id];
			control.Visible = true;
		}

		/// <summary>
		/// Versteckt das Control zur ControlId
		/// </summary>
		public void HideControl(ControlId id)
		{
			Control control = _map[id];
			control.Visible = false;
		}

		/// <summary>
		/// Ruft Events bei Aktion
		/// </summary>
		private void OnAction(ControlId id)
		{
			// With no subscribers the action is dropped.
			if (Action != null)
			{
				Action(this, new ActionArgs(id));
			}
		}

		/// <summary>
		/// Event-Handler für Pfeil-Buttons
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			ControlId id = _map[sender as Control];
			OnAction(id);
		}

		/// <summary>
		/// Event-Handler für Pfeil-Buttons
		/// </summary>
		private void btn_MouseDown(object sender, MouseEventArgs e)
		{
			Button btn = sender as Button;
			// The thicker border shows that the button is pressed, until MouseUp sets it back to
			// 0.
			btn.FlatAppearance.BorderSize = 2;
		}

		/// <summary>
		/// Event-Handler für Pfeil-Buttons
		/// </summary>
		private void btn_MouseUp(object sender, MouseEventArgs e)
		{
			Button btn = sender as Button;
			btn.FlatAppearance.BorderSize = 0;
		}

		/// <summary>
		/// Image-Maps
		/// </summary>
		private void MapControls()
		{
			// Polygone

			imageMap1.Image = imageList1.Images[ImageDefault];
			// Region keys must match the keys in _imageMap and _controlActionMap exactly.
			// Coordinates are in pixels of the 150×150 imageMap1.
			imageMap1.AddPolygon("Up", new Point(50, 38), new Point(64, 00), new Point(100, 38));
			imageMap1.AddPolygon("Right", new Point(107, 46), new Point(146, 74), new Point(107, 96));
			imageMap1.AddPolygon("Down", new Point(50, 105), new Point(100, 105), new Point(72, 148));
			imageMap1.AddPolygon("Left", new Point(39, 47), new Point(39, 99), new Point(0, 70));
			imageMap1.AddRectangle("Select", 54, 54, 90, 90);

			// _imageMap

			_imageMap.Add("Up",ImageUp);
			_imageMap.Add("Right",ImageRight);
			_imageMap.Add("Down",ImageDown);
			_imageMap.Add("Left",ImageLeft);
			_imageMap.Add("Select",ImageSelect);

			// _controlActionMap
			_controlActionMap.Add("Up", ControlId.ControlUp);
			_controlActionMap.Add("Right", ControlId.ControlRight);
			_controlActionMap.Add("Down", ControlId.ControlDown);
			_controlActionMap.Add("Left", ControlId.ControlLeft);
			_controlActionMap.Add("Select", ControlId.ControlCenter);
		}

		/// <summary>
		/// Events verdrahten
		/// </summary>
		private void InitializeEventHandlers()
		{
			// Each mapped control must be a Button, or the foreach cast throws
			// InvalidCastException.
			foreach (Button btn in _map.Controls)
			{
				btn.Click += new EventHandler(btn_Click);
				btn.MouseDown += new MouseEventHandler(btn_MouseDown);
				btn.MouseUp += new MouseEventHandler(btn_MouseUp);
			}
		}

		/// <summary>
		/// Wählt ein Image anhand des Schlüssels und löst ein Event aus
		/// </summary>
		private void imageMap1_RegionMouseDown(int index, string key)
		{
			// Index into imageList1 taken from the Image constants, so those constants must follow
			// the order of the images in the designer (0 to 5). A key with no entry here or in
			// _controlActionMap makes the unboxing casts throw.
			int image = (int)_imageMap[key];
			imageMap1.Image = imageList1.Images[image];
			ControlId id = (ControlId)_controlActionMap[key];
			if (Action != null)
			{
				Action(this,new ActionArgs(id));
			}
		}

		/// <summary>
		/// Setzt das Default-Image
		/// </summary>
		private void imageMap1_RegionMouseUp()
		{
			// Index 0 is the default wheel image, restored whenever the mouse is released over a
			// region.
			imageMap1.Image = imageList1.Images[ImageDefault];
		}
	}
}
