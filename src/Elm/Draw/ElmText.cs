/*
 * Serializable text element whose string, font, colour and alignment are plain get/set properties.
 * New instances use 24-point Arial, Color.Empty and the default StringAlignment value, Near.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;


using UMD.HCIL.Piccolo;

namespace Elm.Draw
{
    [Serializable]
    public class ElmText : Element
	{
        private string _text;
        private Font _font;
        private Color _foreColor;
        private StringAlignment _alignment;


        public ElmText(string text)
        {
            _text = text;
            _font = new Font("Arial", 24.0f);
            // Color.Empty is distinct from Color.Black; Color.IsEmpty tells the two apart.
            _foreColor = Color.Empty;
        }

        public string Text
        {
            get { return _text; }
            set {_text = value; }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public StringAlignment Alignment
        {
            get { return _alignment;  }
            set {_alignment =  value; }
        }
    }
}
