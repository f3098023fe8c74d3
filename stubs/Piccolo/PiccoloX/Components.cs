// Stand-in for Piccolo.NET (namespace UMD.HCIL.PiccoloX.Components): a canvas that keeps its last
// rendering in a bitmap. Written from the calls this program makes.
using System.Drawing;
using UMD.HCIL.Piccolo;

namespace UMD.HCIL.PiccoloX.Components
{
	/// <summary>
	/// Paints from a cached bitmap of the scene, rendered again only after something in the scene
	/// changed. With RegionManagement only the changed area of the control is redrawn on screen;
	/// GridFitText fits text to the pixel grid in the rendering.
	/// </summary>
	public class PCacheCanvas : PCanvas
	{
		Bitmap cache;
		bool cacheValid;

		public bool GridFitText { get; set; }

		public bool RegionManagement { get; set; }

		internal override void InvalidateScene(RectangleF? canvasArea)
		{
			cacheValid = false;
			base.InvalidateScene(RegionManagement ? canvasArea : null);
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			cacheValid = false;
			base.OnSizeChanged(e);
		}

		internal override void PaintView(Graphics g)
		{
			if (Width <= 0 || Height <= 0)
				return;
			if (cache == null || cache.Width != Width || cache.Height != Height)
			{
				if (cache != null)
					cache.Dispose();
				cache = new Bitmap(Width, Height);
				cacheValid = false;
			}
			if (!cacheValid)
			{
				using (Graphics cg = Graphics.FromImage(cache))
				{
					cg.Clear(BackColor);
					RenderScene(cg, GridFitText);
				}
				cacheValid = true;
			}
			g.DrawImageUnscaled(cache, 0, 0);
		}
	}
}
