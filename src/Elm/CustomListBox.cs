using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elm
{
    public class CustomListBox : ListBox
    {
        public CustomListBox() : base()
        {
            // Variable mode is needed for MeasureItem to be raised and set each item's height.
            DrawMode = DrawMode.OwnerDrawVariable;
            this.DrawItem += new DrawItemEventHandler(DrawItemHandler);
            this.MeasureItem += new MeasureItemEventHandler(MeasureItemHandler);

            Items.Add("test123");
            Items.Add("test123");
            Items.Add("test123");
        }

        private void DrawItemHandler(Object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Draws the same text for every item regardless of its content. The font and brush are
            // created on each draw and disposed after it.
            using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(Color.Red))
            {
                e.Graphics.DrawString("Test", font, brush, e.Bounds);
            }
        }

        private void MeasureItemHandler(Object sender, MeasureItemEventArgs e)
        {
            // Fixed height sized to fit the 14-point bold text.
            e.ItemHeight = 22;
        }
    }
}
