/*
 * Renders one album page onto a printer page. MakeImage loads the page's picture into a reused
 * canvas through the render factory and takes the camera's image, and Print draws that image into
 * a rectangle worked out from the document's default page bounds. SetPage must be called before
 * Print.
 */
using System.Drawing.Printing;
using System.Drawing;
using Elm.Piccolo;
using Elm.Draw;
using UMD.HCIL.Piccolo;
using PaymentControl;
using Payment;
using Elm.Utility;
using Elm;

namespace Dvd
{
    public class PrintPage
    {
        private int _count;
        private PicRenderFactory _factory;
        private PCanvas _canvas;
        private PrintDocument _document;
        private Page _page;

        public PrintPage( PrintDocument document )
        {
            _document = document;
            _canvas = new PCanvas();
            _factory = new PicRenderFactory( _canvas );
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        private Rectangle Bounds
        {
            get { return _document.DefaultPageSettings.Bounds; }
        }

        public void Print( Graphics g )
        {
            using( Image image = MakeImage( _page ) )
            {
                Rectangle bounds = GetFinalBounds( image.Size );

                g.DrawImage( image, bounds.X, bounds.Y, bounds.Width, bounds.Height );
            }
        }

        public Rectangle GetFinalBounds( Size imageSize )
        {
            // Padding is a tenth of the page width, taken off every side: bounds of 1100 by 850
            // give padding 110 and leave 880 by 630, starting 110 in, and Resizer's NewBoundry for
            // that area becomes the drawing rectangle.
            Resizer r = new Resizer( imageSize.Width, imageSize.Height );
            int paddingX = Bounds.Width / 10;
            Rectangle available = Bounds;
            available.Inflate( -paddingX, -paddingX );
            r.AvailableBoundry = available;
            return r.NewBoundry;
        }

                public void SetPage(Page page)
        {
            _page = page;
        }

        private Image MakeImage( Page page )
        {
            // One factory and canvas serve every page, so they are reset before each load.
            _factory.Reset();
            _factory.ShowDrawing = true;
            _factory.ShowNavigate = true;
            _factory.NavigateLayer = NavigateLayer.None;
            _factory.Load( page.Picture );

            return _canvas.Camera.ToImage();
        }
    }
}
