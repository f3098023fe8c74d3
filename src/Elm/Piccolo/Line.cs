/*
 * Represents a segment by two endpoints, derives its line equation A*x + B*y = C, and intersects
 * two such lines by Cramer's rule.
 */
using System;
using System.Drawing;

namespace Elm.Piccolo
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line
	{
		private PointF _p1;
		private PointF _p2;
		private string _message;

		public Line( PointF p1, PointF p2 )
		{
			_message = "";
			_p1 = p1;
			_p2 = p2;
		}

		public PointF Point1
		{
			get{ return _p1; } set{ _p1 = value; }
		}

		public PointF Point2
		{
			get{ return _p2; } set{ _p2 = value; }
		}

		/// <summary>
		/// A, B and C are recomputed from the endpoints on each read, so moving a point updates
		/// them.
		/// </summary>
		public float A
		{
			get{ return _p2.Y - _p1.Y; }
		}

		public float B
		{
			get{ return _p1.X - _p2.X; }
		}

		public float C
		{
			get{ return A * _p1.X + B * _p1.Y; }
		}

		public PointF Intersection( Line that ) {
			double a1 = A;
			double b1 = B;
			double c1 = C;

			double a2 = that.A;
			double b2 = that.B;
			double c2 = that.C;

			PointF p = PointF.Empty;

			// Example: the line (0,0)-(2,2) against (0,2)-(2,0) has a2=-2, b2=-2, c2=-4, so
			// d = 2*(-2) - (-2)*(-2) = -8, x=1, y=1.
			double d = ( a1 * b2 ) - ( a2 * b1 );

			// Parallel or coincident lines give d = 0, and the method then returns PointF.Empty,
			// which is also the point (0,0).
			if ( d != 0 ) {
				double x = ( ( b2 * c1 ) - ( b1 * c2 ) ) / d;
				double y = ( ( a1 * c2 ) - ( a2 * c1 ) ) / d;

				p = new PointF( ( float )x, ( float )y );
			}

			return p;
		}

		/// <summary>
		/// Checks that the point lies within the endpoints' bounding box, edges included; for
		/// (0,0)-(2,2), (1,1) passes and (1,5) fails on Y.
		/// </summary>
		public bool IsPointOnLine( PointF point ) {
			double minX = Math.Min( _p1.X, _p2.X );
			double maxX = Math.Max( _p1.X, _p2.X );

			double minY = Math.Min( _p1.Y, _p2.Y );
			double maxY = Math.Max( _p1.Y, _p2.Y );

			bool b1 = ( point.X >= minX && point.X <= maxX );
			bool b2 = ( point.Y >= minY && point.Y <= maxY );

			return (b1 && b2);
		}

		public override string ToString()
		{
			return "{" + _p1.ToString() + "," + _p2.ToString() + "}";
		}
	}
}
