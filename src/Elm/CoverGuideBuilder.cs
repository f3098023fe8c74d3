/*
 * Builds a non-pickable Piccolo layer of guide shapes for the cover canvas, sized from
 * ElementConfig.DefaultCoverSize and a few fixed pixel widths, plus a barcode image from the
 * resources. BuildGuide draws a thick dark outline of the canvas and of a side panel.
 * OriginalBuildGuide instead fills one translucent path holding the canvas rectangle and three
 * panels. Both methods add the barcode node last, so it draws above the outlines.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Activities;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
    public class CoverGuideBuilder
    {
        int _canvasWidth = ElementConfig.DefaultCoverSize.Width;
        int _canvasHeight = ElementConfig.DefaultCoverSize.Height;

        int _coverWidth = 1025;

        int _coverHeight = ElementConfig.DefaultCoverSize.Height;

        /// <summary>
        /// The side panel starts at x = _coverWidth, so with a width of 108 it spans 1025 to 1133.
        /// </summary>
        int _sideWidth = 108;
        int _sideHeight = ElementConfig.DefaultCoverSize.Height;

        int _border = 6;
        /// <summary>
        /// An alpha of 32 out of 255 keeps the guide fill mostly see-through.
        /// </summary>
        Color _guideColor = Color.FromArgb(32, 80, 80, 120);
        

        public PLayer BuildGuide()
        {
            PLayer layer = new PLayer();
            // Non-pickable guides are skipped by Piccolo's picking, so they don't catch mouse
            // events meant for the content below.
            layer.Pickable = false;
            // Top layer with the outline of the canvas and the side panel
            PPath topLayer = PPath.CreateRectangle(0, 0, _canvasWidth, _canvasHeight);
            topLayer.Pickable = false;
            // A transparent brush leaves only the pen outlines visible.
            topLayer.Brush = new SolidBrush(Color.Transparent);
            topLayer.Pen = new Pen(Color.DarkSlateGray , _border);
            RectangleF rectF = new RectangleF(_coverWidth, 0, _sideWidth, _sideHeight);
            // -_border / 2 is -3 in integer division, so the side rectangle becomes x 1028, width
            // 102.
            rectF.Inflate(-_border / 2, -_border / 2);
            topLayer.AddRectangle(rectF.X, rectF.Y, rectF.Width, rectF.Height);

            layer.AddChild(topLayer);

            // Make barcode
            PNode barcode = MakeCoverBarcode();
            layer.AddChild(barcode);

            return layer;
        }
        public PLayer OriginalBuildGuide()
        {
            

            PLayer layer = new PLayer();
            layer.Pickable = false;
            // Main path to do all dirty work
            PPath myPPath = PPath.CreateRectangle(0, 0, _canvasWidth, _canvasHeight);
            myPPath.Pickable = false;
            myPPath.Brush = new SolidBrush(_guideColor);

            // The panels sit side by side: at 0, at _coverWidth, and at _coverWidth + _sideWidth
            // (1133). The right panel reuses the cover width and height.
            AddPanelNoBorder(myPPath, 0, 0, _coverWidth, _coverHeight);
            AddPanel(myPPath, _coverWidth, 0, _sideWidth, _sideHeight);
            AddPanelNoBorder(myPPath, _coverWidth + _sideWidth, 0, _coverWidth, _coverHeight);
            layer.AddChild(myPPath);

            // Make barcode
            PNode barcode = MakeCoverBarcode();
            layer.AddChild(barcode);



            return layer;
        }

        PNode MakeCoverBarcode()
        {
            System.Drawing.Image image = Elm.Properties.Resources.barcode_cover;

            PImage pImage = new PImage(image);

            int imgWidth = image.Width;
            int imgHeight = image.Height;

         
            // x = 6 + 50 = 56. y places the image's bottom edge 56 px above _coverHeight; for
            // example, a 40 px high image gets y = _coverHeight - 96.
            int x = _border + 50;
            int y = _coverHeight - imgHeight - _border - 50;

            pImage.SetOffset(x, y);
            // Bounds is set to the image's own size at the origin, and SetOffset does the
            // positioning.
            pImage.Bounds = new RectangleF(0, 0, imgWidth, imgHeight);

            pImage.Pickable = false;


            return pImage;
        }    

        void AddPanelNoBorder(PPath path, int x, int y, int w, int h)
        {
            RectangleF rectF = new RectangleF(x, y, w, h);
            path.AddRectangle(rectF.X, rectF.Y, rectF.Width, rectF.Height);
        }

        void AddPanel(PPath path, int x, int y, int w, int h)
        {

            RectangleF rectF = new RectangleF(x, y, w, h);
            // AddPanel shrinks by the full border on each side, so a panel 108 wide becomes 96,
            // unlike the half-border inset in BuildGuide.
            rectF.Inflate(-_border, -_border);
            path.AddRectangle(rectF.X, rectF.Y, rectF.Width, rectF.Height);
        }
        
    }
}
