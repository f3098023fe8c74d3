using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
	/// <summary>
	/// A row of named icons in a title panel. A right click on an icon opens its popup menu.
	/// </summary>
	public class IconTray : FlowLayoutPanel
	{
		Dictionary<string, Control> _icons = new Dictionary<string, Control>();

		public IconTray()
		{
			this.Name = "IconTray";
			this.WrapContents = false;
			this.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Adds an icon under the name and returns its control, so callers can handle its own
		/// events. The menu may be null.
		/// </summary>
		public Control AddIcon(string name, Image icon, IPopupMenu menu)
		{
			PictureBox box = new PictureBox();
			box.Name = name;
			box.Image = icon;
			box.SizeMode = PictureBoxSizeMode.AutoSize;
			if (menu != null)
			{
				box.MouseUp += delegate(object sender, MouseEventArgs e)
				{
					if (e.Button == MouseButtons.Right)
					{
						menu.Show(box.PointToScreen(e.Location));
					}
				};
			}
			Controls.Add(box);
			_icons.Add(name, box);
			return box;
		}

		/// <summary>
		/// A disabled icon is hidden, so it offers neither its menu nor its clicks.
		/// </summary>
		public void EnableIcon(string name, bool enable)
		{
			Control icon = _icons[name];
			icon.Enabled = enable;
			icon.Visible = enable;
		}
	}
}
