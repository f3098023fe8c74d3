// Stand-in for DevComponents DotNetBar: ButtonX, a push button built on the Windows Forms Button.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A push button with text, image and tag; Checked shows it as the pressed one of
	/// a group.</summary>
	public class ButtonX : Button
	{
		private bool _checked;

		public ButtonX()
		{
			// The designer code gives some buttons a transparent back colour.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UseVisualStyleBackColor = true;
		}

		/// <summary>True draws the button as pressed down and its text in bold.</summary>
		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked != value)
				{
					_checked = value;
					FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
					Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Draws the face itself: the designer's buttons are only 16 pixels high, in which the
		/// Forms button clips its text away.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			ControlPaint.DrawButton(e.Graphics, ClientRectangle, _checked ? ButtonState.Pushed : ButtonState.Normal);
			if (Image != null)
			{
				e.Graphics.DrawImage(Image, 2, (Height - Image.Height) / 2);
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}
	}
}
