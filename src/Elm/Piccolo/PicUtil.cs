/*
 * Builds a rounded-rectangle outline in a GraphicsPath, going clockwise from the top edge through
 * four straight edges and four quarter-circle corners. The float overload that fills a given path
 * does the work. The integer overloads convert to RectangleF, and the overloads that return a path
 * create a new one, which the caller owns and disposes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elm.Piccolo
{
	public class PicUtil
	{
		public static void CreateRoundedRectangle(RectangleF rect, float fillet_radius, GraphicsPath path)
		{			
			// Reset clears earlier figures, so a reused path holds only this outline.
			path.Reset();
			path.AddLine(rect.Left + fillet_radius, rect.Top, rect.Right - fillet_radius, rect.Top);
			// Each corner arc sits in a square of side 2r; for rect (0,0,100,50) and r of 10, this
			// arc lies in (80,0,20,20) and sweeps from -90 to 0 degrees.
			path.AddArc(rect.Right - fillet_radius * 2, rect.Top, fillet_radius * 2, fillet_radius * 2, -90, 90);
			path.AddLine(rect.Right, rect.Top + fillet_radius, rect.Right, rect.Bottom - fillet_radius);
            path.AddArc(rect.Right - fillet_radius * 2, rect.Bottom - fillet_radius * 2, fillet_radius * 2, fillet_radius * 2, 0, 90);
			path.AddLine(rect.Right - fillet_radius, rect.Bottom, rect.Left + fillet_radius, rect.Bottom);
			path.AddArc(rect.Left, rect.Bottom - fillet_radius * 2, fillet_radius * 2, fillet_radius * 2, 90, 90);
			path.AddLine(rect.Left, rect.Bottom - fillet_radius, rect.Left, rect.Top + fillet_radius);
			path.AddArc(rect.Left, rect.Top, fillet_radius * 2, fillet_radius * 2, 180, 90);
		}
		public static void CreateRoundedRectangle(Rectangle rect, int fillet_radius, GraphicsPath path)
		{
			CreateRoundedRectangle(new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height), fillet_radius, path);
		}
		public static GraphicsPath CreateRoundedRectangle(RectangleF rect, float fillet_radius)
		{
			GraphicsPath path = new GraphicsPath();
			CreateRoundedRectangle(rect, fillet_radius, path);
			return path;
		}
		public static GraphicsPath CreateRoundedRectangle(Rectangle rect, int fillet_radius)
		{
			return CreateRoundedRectangle(new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height), fillet_radius);
		}
	}	
}
