/*
 * Turns mouse events on one WinForms control into drag-and-drop hooks that subclasses override.
 * The constructor always listens for mouse up and mouse move. Setting Source adds the mouse-down
 * listener, and setting Target turns on AllowDrop and adds the drop, enter and feedback listeners.
 * A single-click mouse-down records the start point; the first move more than five pixels away
 * sets Dragging and calls OnDragStart, and mouse-up clears both flags. GetBaseDataPresent and
 * GetBaseData use TypeX to scan a data object's formats for one that matches a base type or
 * interface.
 */
using System;
using System.Windows.Forms;
using Elm.Tools;

namespace Elm.Catalog.Core
{
	using TypeX = Elm.Tools.TypeX;
	public class DragDropAdapter
	{
		bool _dragging;
		/// <summary>
		/// Set by a single-click mouse-down and cleared once a drag starts or the button is
		/// released; OnMouseMove measures distance only while it is set.
		/// </summary>
		bool _checkForDragging;
		int _dragStartX;
		int _dragStartY;
		bool _target;
		bool _source;
		Control _control;
		public DragDropAdapter(Control control)
		{
			_control = control;
			_control.MouseUp += new MouseEventHandler(OnMouseUp);
			_control.MouseMove += new MouseEventHandler(OnMouseMove);	
		}

		protected bool Source
		{
			get
			{
				return _source;
			}
			set
			{
				// Comparing first means handlers are attached or detached only on a real change,
				// so setting true twice does not subscribe the same handler twice.
				if (_source != value)
				{
					_source = value;
					EnableSource(_source);
				}
			}
		}
		protected bool Target
		{
			get
			{
				return _target;
			}
			set
			{
				if (_target != value)
				{
					_target = value;
					EnableTarget(_target);
				}
			}
		}
		protected Control Control
		{
			get
			{
				return _control;
			}
		}
		public bool Dragging
		{
			get 
			{ 
				return _dragging; 
			}
		}
		protected virtual void OnMouseDown(object sender, MouseEventArgs e)
		{	
			// A double-click (Clicks of 2) arms no drag check, so it cannot start a drag.
			_checkForDragging = (e.Clicks == 1);
			_dragStartX = e.X;
			_dragStartY = e.Y;
			Console.WriteLine("OnMouseDown: " + e.Clicks);			
		}
		protected virtual void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			e.UseDefaultCursors = true;
		}
		protected virtual void OnDragEnter(object sender, DragEventArgs e)
		{
			Console.WriteLine("OnDragEnter");
		}
		protected virtual void OnDragDrop(object sender, DragEventArgs e)
		{
			Console.WriteLine("OnDragDrop");
		}
		protected virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
			Console.WriteLine("dragging=false");
			_dragging = false;
			_checkForDragging = false;
		}
		protected void OnMouseMove(object sender, MouseEventArgs e)
		{			
			if (!_dragging && _checkForDragging)
			{
				int dx = Math.Abs(_dragStartX - e.X);
				int dy = Math.Abs(_dragStartY - e.Y);
				// Start at (10,10) and move to (16,12): dx is 6, over the five-pixel threshold, so
				// the drag begins; a move to (15,15) gives 5 and 5 and does not.
				if (dx > 5 || dy > 5)
				{
					System.Console.WriteLine("ON_DRAG_START");
					_dragging = true;
					_checkForDragging = false;
					OnDragStart(sender, e);
					// The drag loop takes the mouse-up that ends the drag, so OnMouseUp never sees it.
					_dragging = false;
				}
			}
		}
		protected virtual void OnDragStart(object sender, MouseEventArgs e)
		{
			
		}

		private void EnableTarget(bool enable)
		{
			_control.AllowDrop = enable;
			if (enable)
			{
				_control.DragDrop += new DragEventHandler(OnDragDrop);
				_control.DragEnter += new DragEventHandler(OnDragEnter);
				_control.GiveFeedback += new GiveFeedbackEventHandler(OnGiveFeedback);
			}
			else
			{
				// Removing a newly made delegate works because delegates for the same method on
				// the same instance compare equal.
				_control.DragDrop -= new DragEventHandler(OnDragDrop);
				_control.DragEnter -= new DragEventHandler(OnDragEnter);
				_control.GiveFeedback -= new GiveFeedbackEventHandler(OnGiveFeedback);
			}
		}
		private void EnableSource(bool enable)
		{
			if (enable)
			{
				_control.MouseDown += new MouseEventHandler(OnMouseDown);
			}
			else
			{
				_control.MouseDown -= new MouseEventHandler(OnMouseDown);				
			}
		}

		/// <summary>
		/// Returns true at the first matching format; an empty format list gives false.
		/// </summary>
		protected bool GetBaseDataPresent(IDataObject data, System.Type baseType)
		{
			bool present = false;
			string[] formats = data.GetFormats(false);
			// special case for interfaces
			if (baseType.IsInterface)
			{
				for (int i = 0; i < formats.Length; i++)
				{
					// The short Name, as in GetBaseData: GetInterface finds no generic interface by
					// its FullName.
					if (TypeX.ImplementsInterface(formats[i], baseType.Name))
					{
						present = true;
						break;
					}
				}
			}
			// regular case
			else
			{
				for (int i = 0; i < formats.Length; i++)
				{
					if (TypeX.IsBaseType(formats[i], baseType.ToString()))
					{
						present = true;
						break;
					}
				}
			}

			return present;
		}
		/// <summary>
		/// Gives the data of the first matching format, or null when no format matches.
		/// </summary>
		protected object GetBaseData(IDataObject data, System.Type baseType)
		{
			object item = null;
			string[] formats = data.GetFormats(false);
			// special case for interfaces
			if (baseType.IsInterface)
			{
				for (int i = 0; i < formats.Length; i++)
				{
					if (TypeX.ImplementsInterface(formats[i], baseType.Name))
					{
						item = data.GetData(formats[i]);
						break;
					}
				}
			}
			// regular case
			else
			{
				for (int i = 0; i < formats.Length; i++)
				{
					if (TypeX.IsBaseType(formats[i], baseType.FullName))
					{
						item = data.GetData(formats[i]);
						break;
					}
				}
			}

			return item;
		}
	}
}
