/*
 * Builds a non-pickable Piccolo layer for the disk canvas from ElementConfig sizes. It holds a
 * translucent dark path made of the canvas rectangle plus a disk-sized ellipse, a separately
 * filled circle for the center hole, and a disk barcode image near the bottom of the disk. The
 * children are added in that order, so the barcode draws on top.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Activities;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
    public class DiskGuideBuilder
    {
        int _canvasWidth = ElementConfig.DefaultDiskSize.Width;
        int _canvasHeight = ElementConfig.DefaultDiskSize.Height;
        int _diskDiameter = ElementConfig.DefaultDiskSize.Width;
        int _holeDiameter = ElementConfig.DefaultDiskHoleDiameter;
        Color _guideColor = Color.FromArgb(220, 80, 80, 80);


        public PLayer BuildGuide()
        {
            PLayer layer = new PLayer();
            layer.Pickable = false;

            // Base for the doughnut
            layer.AddChild(DoughnutPath());

            // Make center hole
            layer.AddChild(HolePath());

            // Make barcode
            PNode barcode = MakeDiskBarcode();
            layer.AddChild(barcode);

            return layer;
        }

        PPath DoughnutPath()
        {

            // Main path to do all dirty work
            PPath path = PPath.CreateRectangle(0, 0, _canvasWidth, _canvasHeight);
            path.Pickable = false;

            // These offsets center the ellipse. Because _diskDiameter equals the canvas width, x
            // is 0 and y is half the height difference.
            int x = (_canvasWidth - _diskDiameter) / 2;
            int y = (_canvasHeight - _diskDiameter) / 2;
            // The ellipse is added to the same path as the canvas rectangle, so one brush fills
            // both figures.
            path.AddEllipse(x, y, _diskDiameter, _diskDiameter);
            path.Brush = new SolidBrush(_guideColor);
            return path;
        }

        PPath HolePath()
        {
            // The hole is centered the same way; for example, a 600 px wide canvas and a 40 px
            // hole give x = 280.
            int x = (_canvasWidth - _holeDiameter) / 2;
            int y = (_canvasHeight - _holeDiameter) / 2;
            PPath path = PPath.CreateEllipse(x, y, _holeDiameter, _holeDiameter);
            path.Pickable = false;

            path.Brush = new SolidBrush(_guideColor);
            return path;
        }

        PNode MakeDiskBarcode()
        {
            System.Drawing.Image image = Elm.Properties.Resources.barcode_disk;

            PImage pImage = new PImage(image);

            int imgWidth = image.Width;
            int imgHeight = image.Height;

            // Both coordinates are measured from the canvas origin using only the diameter. x
            // centers the image across _diskDiameter, and y puts its bottom edge 15 px above
            // _diskDiameter.
            int x = _diskDiameter / 2 - imgWidth / 2;
            int y = _diskDiameter - imgHeight - 15;

            pImage.SetOffset(x, y);
            pImage.Bounds = new RectangleF(0, 0, imgWidth, imgHeight);

            pImage.Pickable = false;


            return pImage;
        }



    }
}
