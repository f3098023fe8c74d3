/*
 * Call AddText or EditText before showing the dialog. Both go through SetValues, which fills the
 * text box and the alignment list and sets _font and _color; the Font and Color buttons change
 * these fields and Apply reads them. The text box previews the chosen font and colour. OK is
 * disabled while the text is empty, and only OK sets DialogResult.OK, so Cancel closes the dialog
 * without running a command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Elm.Draw;

namespace Elm
{
	/// <summary>
	/// Dialog that adds a text element to the page, or changes the text, font, colour and
	/// alignment of an existing one. OK runs "AddNewElement" or "ModifyTextProperty".
	/// </summary>
	public class TextEditForm : Form
	{
		#region FormDesigner code

		private System.ComponentModel.IContainer components = null;
		private TextBox txtText;
		private Button btnFont;
		private Button btnColor;
		private ComboBox cboAlignment;
		private Label lblAlignment;
		private Button btnOk;
		private Button btnCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtText = new TextBox();
			this.btnFont = new Button();
			this.btnColor = new Button();
			this.cboAlignment = new ComboBox();
			this.lblAlignment = new Label();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// txtText
			// 
			this.txtText.AcceptsReturn = true;
			this.txtText.Location = new Point(12, 12);
			this.txtText.Multiline = true;
			this.txtText.Name = "txtText";
			this.txtText.ScrollBars = ScrollBars.Vertical;
			this.txtText.Size = new Size(360, 100);
			this.txtText.TabIndex = 0;
			this.txtText.TextChanged += new EventHandler(this.txtText_TextChanged);
			// 
			// btnFont
			// 
			this.btnFont.Location = new Point(12, 122);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new Size(80, 25);
			this.btnFont.TabIndex = 1;
			this.btnFont.Text = "Font...";
			this.btnFont.Click += new EventHandler(this.btnFont_Click);
			// 
			// btnColor
			// 
			this.btnColor.Location = new Point(98, 122);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new Size(80, 25);
			this.btnColor.TabIndex = 2;
			this.btnColor.Text = "Color...";
			this.btnColor.Click += new EventHandler(this.btnColor_Click);
			// 
			// lblAlignment
			// 
			this.lblAlignment.AutoSize = true;
			this.lblAlignment.Location = new Point(190, 127);
			this.lblAlignment.Name = "lblAlignment";
			this.lblAlignment.Text = "Align:";
			// 
			// cboAlignment
			// 
			this.cboAlignment.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboAlignment.Items.AddRange(new object[] { "Left", "Center", "Right" });
			this.cboAlignment.Location = new Point(240, 123);
			this.cboAlignment.Name = "cboAlignment";
			this.cboAlignment.Size = new Size(132, 21);
			this.cboAlignment.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new Point(216, 160);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 25);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(297, 160);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// TextEditForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(384, 197);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.btnFont);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.lblAlignment);
			this.Controls.Add(this.cboAlignment);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TextEditForm";
			this.ShowInTaskbar = false;
			this.Text = "Text";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// These are in the same order as the Left, Center and Right items of cboAlignment, so a
		/// list index maps straight to a StringAlignment and back.
		/// </summary>
		private static readonly StringAlignment[] Alignments =
			{ StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };

		private ICommander _commander;
		/// <summary>
		/// The element being edited; null while a new text is added.
		/// </summary>
		private ElmText _element;
		private Font _font;
		private Color _color = Color.Black;

		public TextEditForm(ICommander commander)
		{
			InitializeComponent();
			_commander = commander;
		}

		/// <summary>
		/// Prepares the dialog for a new text element in the given font.
		/// </summary>
		public void AddText(Font defaultFont)
		{
			_element = null;
			Text = "Add Text";
			SetValues("", defaultFont, Color.Black, StringAlignment.Near);
		}

		/// <summary>
		/// Prepares the dialog for changing the given text element.
		/// </summary>
		public void EditText(ElmText element)
		{
			_element = element;
			Text = "Edit Text";
			// An element that never had a colour chosen is drawn in black.
			Color color = element.ForeColor.IsEmpty ? Color.Black : element.ForeColor;
			SetValues(element.Text, element.Font, color, element.Alignment);
		}

		private void SetValues(string text, Font font, Color color, StringAlignment alignment)
		{
			txtText.Text = text;
			_font = font;
			_color = color;
			// StringAlignment has just these three values, so IndexOf finds each one. For example,
			// Center gives 1, which selects "Center".
			cboAlignment.SelectedIndex = Array.IndexOf(Alignments, alignment);
			// TextChanged keeps this up to date later; this sets it for the starting text. For
			// example, AddText's empty string disables OK.
			btnOk.Enabled = (text.Length > 0);
			ShowFontAndColor();
		}

		private void ShowFontAndColor()
		{
			txtText.Font = _font;
			txtText.ForeColor = _color;
		}

		private StringAlignment SelectedAlignment
		{
			get { return Alignments[cboAlignment.SelectedIndex]; }
		}

		/// <summary>
		/// Runs the command for the dialog's values and closes the dialog.
		/// </summary>
		private void Apply()
		{
			if (_element == null)
			{
				ElmText elm = new ElmText(txtText.Text);
				elm.Font = _font;
				elm.ForeColor = _color;
				elm.Alignment = SelectedAlignment;
				// Only a new element is measured here; the modify command gets the text and font
				// but no size.
				elm.SizeF = MeasureText(elm.Text, _font);
				_commander.Execute("AddNewElement", elm);
			}
			else
			{
				_commander.Execute("ModifyTextProperty", _element, txtText.Text, _font, _color, SelectedAlignment);
			}
			// Setting DialogResult closes the modal dialog. It comes after Execute, so an
			// exception there leaves the dialog open.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The size the text takes when drawn in the font, rounded up to whole pixels.
		/// </summary>
		private static SizeF MeasureText(string text, Font font)
		{
			// MeasureString needs a Graphics, and a 1x1 bitmap gives one without a window.
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// Size.Ceiling rounds each side up, so 57.3 x 13.8 becomes 58 x 14. The Size
				// converts back to the SizeF that ElmText.SizeF takes.
				return Size.Ceiling(g.MeasureString(text, font));
			}
		}

		#region Event Handlers

		private void txtText_TextChanged(object sender, EventArgs e)
		{
			btnOk.Enabled = (txtText.Text.Length > 0);
		}

		private void btnFont_Click(object sender, EventArgs e)
		{
			using (FontDialog dlg = new FontDialog())
			{
				dlg.Font = _font;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					_font = dlg.Font;
					ShowFontAndColor();
				}
			}
		}

		private void btnColor_Click(object sender, EventArgs e)
		{
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = _color;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					_color = dlg.Color;
					ShowFontAndColor();
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Apply();
		}

		#endregion
	}
}
