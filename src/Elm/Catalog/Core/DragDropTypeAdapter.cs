using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elm.Catalog.Core
{
	/// <summary>
	/// Implements basic source/target splitting. You may define drag
	/// event handlers and potential drop handlers of the type U 
	/// associated with this control. This control will inspect the data and take out
	/// only the handled type.
	/// </summary>
	/// <typeparam name="U">Supported data type for Drag/Drop pair</typeparam>
	public class DragDropTypeAdapter<U> : DragDropAdapter
	{

        /// <summary>
        /// The potential drop of type U is quried via this delegate
        /// </summary>
        /// <param name="p">Point in local caller client space</param>
        /// <param name="data">The type offered in drag</param>
        /// <returns></returns>
        public delegate bool AllowDrop(Point p,U data);
        public delegate void DragHandler(Point p, out U data);
        public delegate void DropHandler(Point p, U data);

      
        DragHandler _dragHandler;
        DropHandler _dropHandler;
        AllowDrop _allowDrop;

        public DragDropTypeAdapter(Control control) : base(control)
        {
		}


	
		/// <summary>
		/// Assign a handler to EXPORT drag for the type U
		/// from this control
		/// </summary>
		/// <param name="dragHandler"></param>
        public void SetDragHandler(DragHandler dragHandler)
        {
            _dragHandler = dragHandler;
            Source = (dragHandler != null);
        }

		/// <summary>
		/// Assign a handler to IMPORT drop of the type U
		/// into this control
		/// </summary>
		/// <param name="dropHandler"></param>
        public void SetDropHandler(DropHandler dropHandler)
        {
            _dropHandler = dropHandler;
            Target = (dropHandler != null);
        }

        public void SetAllowDrop(AllowDrop allowDrop)
        {
            _allowDrop = allowDrop;
        }

        protected override void OnDragStart(object sender, MouseEventArgs e)
        {
            if (_dragHandler != null)
            {
                U data;
                _dragHandler(new Point(e.X,e.Y),out data);
                if (data != null)
                {
                    Control.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }

        protected override void OnDragEnter(object sender, DragEventArgs e)
        {
            base.OnDragEnter(sender, e);
            if (GetBaseDataPresent(e.Data, typeof(U)))
            {
                U data = (U)GetBaseData(e.Data, typeof(U));
                Point p = Control.PointToClient(new Point(e.X, e.Y));
                e.Effect = (_allowDrop == null || _allowDrop(p, data)) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragDrop(object sender, DragEventArgs e)
        {
            base.OnDragDrop(sender, e);
            if (_dropHandler != null && Dragging == false)
            {
                U data =(U)GetBaseData(e.Data, typeof(U));
                if (data != null)
                {
                    Point p = Control.PointToClient(new Point(e.X, e.Y));
                    _dropHandler(p, data);
                }
             }
        }

        /// <summary>
        /// Translate an absolute point to the client window point
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Point ScreenToClient(int x, int y)
        {
            Point p = Control.PointToScreen(new Point(Control.Location.X, Control.Location.Y));
            return new Point(x - p.X, y - p.Y);
        }
      

	}

}
