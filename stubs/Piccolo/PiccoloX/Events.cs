// Stand-in for Piccolo.NET (namespace UMD.HCIL.PiccoloX.Events): the selection handler.
// Written from the calls this program makes.
using System.Collections;
using System.Windows.Forms;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.PiccoloX.Handles;

namespace UMD.HCIL.PiccoloX.Events
{
	/// <summary>
	/// Selects children of the selectable parent: a press on one selects it alone (with Shift it
	/// is added or taken away), a press on anything else clears the selection, and a drag moves
	/// every selected node. A selected node is decorated with bounds handles; every change of the
	/// selection is posted as SELECTION_CHANGED_NOTIFICATION with this handler as its object.
	/// No marquee is drawn.
	/// </summary>
	public class PSelectionEventHandler : PDragSequenceEventHandler
	{
		public static string SELECTION_CHANGED_NOTIFICATION = "SELECTION_CHANGED_NOTIFICATION";

		readonly PNode selectableParent;
		readonly ArrayList selection = new ArrayList();

		public PSelectionEventHandler(PNode marqueeParent, PNode selectableParent)
		{
			this.selectableParent = selectableParent;
		}

		/// <summary>The live collection of selected nodes.</summary>
		public ICollection SelectionReference
		{
			get { return selection; }
		}

		public void Select(PNode node)
		{
			if (selection.Contains(node))
				return;
			selection.Add(node);
			DecorateSelectedNode(node);
			PostSelectionChanged();
		}

		void Unselect(PNode node)
		{
			if (!selection.Contains(node))
				return;
			selection.Remove(node);
			UndecorateSelectedNode(node);
			PostSelectionChanged();
		}

		public void UnselectAll()
		{
			if (selection.Count == 0)
				return;
			foreach (PNode node in selection.ToArray())
				UndecorateSelectedNode(node);
			selection.Clear();
			PostSelectionChanged();
		}

		public virtual void DecorateSelectedNode(PNode node)
		{
			PBoundsHandle.AddBoundsHandlesTo(node);
		}

		/// <summary>Takes every bounds handle off the node.</summary>
		void UndecorateSelectedNode(PNode node)
		{
			for (int i = node.ChildrenCount - 1; i >= 0; i--)
			{
				if (node[i] is PBoundsHandle)
					node.RemoveChild(node[i]);
			}
		}

		void PostSelectionChanged()
		{
			PNotificationCenter.DefaultCenter.PostNotification(SELECTION_CHANGED_NOTIFICATION, this);
		}

		/// <summary>The picked node or the ancestor of it that is a child of the selectable parent.</summary>
		PNode SelectableNode(PNode picked)
		{
			for (PNode n = picked; n != null; n = n.Parent)
			{
				if (n.Parent == selectableParent)
					return n;
			}
			return null;
		}

		public override void OnMouseDown(object sender, PInputEventArgs e)
		{
			PNode node = SelectableNode(e.PickedNode);
			bool extend = (e.Modifiers & Keys.Shift) == Keys.Shift;
			if (node == null)
			{
				if (!extend)
					UnselectAll();
			}
			else if (extend)
			{
				if (selection.Contains(node))
					Unselect(node);
				else
					Select(node);
			}
			else if (!selection.Contains(node))
			{
				UnselectAll();
				Select(node);
			}
			base.OnMouseDown(sender, e);
		}

		/// <summary>Only a press on a selectable node starts a drag.</summary>
		protected override bool ShouldStartDragInteraction(PInputEventArgs e)
		{
			return base.ShouldStartDragInteraction(e) && SelectableNode(e.PickedNode) != null;
		}

		protected override void OnDrag(object sender, PInputEventArgs e)
		{
			base.OnDrag(sender, e);
			foreach (PNode node in selection.ToArray())
			{
				System.Drawing.SizeF delta = e.GetDeltaRelativeTo(node.Parent);
				node.OffsetBy(delta.Width, delta.Height);
			}
		}
	}
}
