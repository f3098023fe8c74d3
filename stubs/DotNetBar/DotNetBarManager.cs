// Stand-in for DevComponents DotNetBar: DotNetBarManager, the form's bar manager. It keeps the
// settings the designer code gives it and raises ItemClick for the items of the popups
// registered with it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	public class DotNetBarManager : Component
	{
		private readonly List<eShortcut> _autoDispatchShortcuts = new List<eShortcut>();

		/// <summary>Raised after the Click of any item of a registered popup; sender is the item.</summary>
		public event EventHandler ItemClick;

		public DotNetBarManager()
		{
		}

		public DotNetBarManager(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public List<eShortcut> AutoDispatchShortcuts
		{
			get { return _autoDispatchShortcuts; }
		}

		public DockSite TopDockSite { get; set; }
		public DockSite BottomDockSite { get; set; }
		public DockSite LeftDockSite { get; set; }
		public DockSite RightDockSite { get; set; }
		public DockSite ToolbarTopDockSite { get; set; }
		public DockSite ToolbarBottomDockSite { get; set; }
		public DockSite ToolbarLeftDockSite { get; set; }
		public DockSite ToolbarRightDockSite { get; set; }
		public string DefinitionName { get; set; }
		public bool EnableFullSizeDock { get; set; }
		public Form ParentForm { get; set; }
		public eDotNetBarStyle Style { get; set; }

		/// <summary>Makes clicks on the popup's items raise ItemClick of this manager.</summary>
		public void RegisterPopup(ButtonItem popup)
		{
			popup.Manager = this;
		}

		internal void OnItemClick(ButtonItem item)
		{
			if (ItemClick != null)
			{
				ItemClick(item, EventArgs.Empty);
			}
		}
	}
}
