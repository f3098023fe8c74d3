// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo.Util): transforms, paint context, node
// lists and filters, notifications. Written from the calls this program makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UMD.HCIL.Piccolo.Util
{
	public enum RenderQuality
	{
		LowQuality,
		HighQuality
	}

	public static class PUtil
	{
		public static PointF CenterOfRectangle(RectangleF r)
		{
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>The point grown by w on the left and right and by h above and below.</summary>
		public static RectangleF InflatedRectangle(PointF center, float w, float h)
		{
			RectangleF r = new RectangleF(center, SizeF.Empty);
			r.Inflate(w, h);
			return r;
		}
	}

	/// <summary>The graphics a node paints on.</summary>
	public class PPaintContext
	{
		readonly Graphics graphics;

		/// <summary>The canvas may be null when painting off-screen.</summary>
		public PPaintContext(Graphics graphics, PCanvas canvas)
		{
			this.graphics = graphics;
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}

		/// <summary>
		/// Puts a node's transform in front of the current one and returns the one to restore.
		/// The whole transform is assigned (not multiplied in, nor saved as graphics state), which
		/// keeps a clip that is in force correct under GDI+ on Mono.
		/// </summary>
		internal Matrix PushTransform(PMatrix transform)
		{
			Matrix saved = graphics.Transform;
			Matrix combined = transform.ToMatrix();
			combined.Multiply(saved, MatrixOrder.Append);
			graphics.Transform = combined;
			return saved;
		}

		internal void PopTransform(Matrix saved)
		{
			graphics.Transform = saved;
		}

		internal static void ApplyQuality(Graphics g, RenderQuality quality)
		{
			if (quality == RenderQuality.HighQuality)
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
			}
			else
			{
				g.SmoothingMode = SmoothingMode.HighSpeed;
				g.InterpolationMode = InterpolationMode.NearestNeighbor;
				g.TextRenderingHint = TextRenderingHint.SystemDefault;
			}
		}
	}

	/// <summary>Chooses nodes for PNode.GetAllNodes.</summary>
	public interface PNodeFilter
	{
		bool Accept(PNode aNode);
		bool AcceptChildrenOf(PNode aNode);
	}

	public class PNodeList : List<PNode>
	{
	}

	/// <summary>
	/// An affine transform in the GDI+ convention: a point (x, y) maps to
	/// (x*m11 + y*m21 + dx, x*m12 + y*m22 + dy).
	/// </summary>
	public class PMatrix : ICloneable
	{
		internal double m11 = 1, m12, m21, m22 = 1, dx, dy;

		public PMatrix()
		{
		}

		internal PMatrix(double m11, double m12, double m21, double m22, double dx, double dy)
		{
			this.m11 = m11;
			this.m12 = m12;
			this.m21 = m21;
			this.m22 = m22;
			this.dx = dx;
			this.dy = dy;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>The transform that applies a, then b.</summary>
		internal static PMatrix Multiply(PMatrix a, PMatrix b)
		{
			return new PMatrix(
				a.m11 * b.m11 + a.m12 * b.m21,
				a.m11 * b.m12 + a.m12 * b.m22,
				a.m21 * b.m11 + a.m22 * b.m21,
				a.m21 * b.m12 + a.m22 * b.m22,
				a.dx * b.m11 + a.dy * b.m21 + b.dx,
				a.dx * b.m12 + a.dy * b.m22 + b.dy);
		}

		internal PMatrix Inverse()
		{
			double det = m11 * m22 - m12 * m21;
			if (det == 0)
				throw new InvalidOperationException("The transform cannot be inverted.");
			double i11 = m22 / det, i12 = -m12 / det, i21 = -m21 / det, i22 = m11 / det;
			return new PMatrix(i11, i12, i21, i22, -(dx * i11 + dy * i21), -(dx * i12 + dy * i22));
		}

		/// <summary>Turns by degrees (clockwise on screen) about the point (x, y) given before this transform.</summary>
		internal void RotateAt(double degrees, double x, double y)
		{
			double radians = degrees * Math.PI / 180;
			double cos = Math.Cos(radians), sin = Math.Sin(radians);
			PMatrix rotate = Multiply(Multiply(new PMatrix(1, 0, 0, 1, -x, -y), new PMatrix(cos, sin, -sin, cos, 0, 0)),
				new PMatrix(1, 0, 0, 1, x, y));
			PMatrix result = Multiply(rotate, this);
			m11 = result.m11; m12 = result.m12; m21 = result.m21; m22 = result.m22; dx = result.dx; dy = result.dy;
		}

		/// <summary>The rotation in degrees, 0 up to 360.</summary>
		internal double Rotation
		{
			get
			{
				double degrees = Math.Atan2(m12, m11) * 180 / Math.PI;
				if (degrees < 0)
					degrees += 360;
				return degrees;
			}
		}

		internal double Scale
		{
			get { return Math.Sqrt(m11 * m11 + m12 * m12); }
		}

		internal PointF Transform(PointF p)
		{
			return new PointF((float)(p.X * m11 + p.Y * m21 + dx), (float)(p.X * m12 + p.Y * m22 + dy));
		}

		internal SizeF Transform(SizeF s)
		{
			return new SizeF((float)(s.Width * m11 + s.Height * m21), (float)(s.Width * m12 + s.Height * m22));
		}

		/// <summary>The bounding rectangle of the mapped rectangle.</summary>
		internal RectangleF Transform(RectangleF r)
		{
			PointF[] corners = {
				Transform(new PointF(r.Left, r.Top)), Transform(new PointF(r.Right, r.Top)),
				Transform(new PointF(r.Right, r.Bottom)), Transform(new PointF(r.Left, r.Bottom)) };
			float left = corners[0].X, top = corners[0].Y, right = left, bottom = top;
			foreach (PointF c in corners)
			{
				left = Math.Min(left, c.X);
				top = Math.Min(top, c.Y);
				right = Math.Max(right, c.X);
				bottom = Math.Max(bottom, c.Y);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		internal PointF InverseTransform(PointF p)
		{
			return Inverse().Transform(p);
		}

		internal SizeF InverseTransform(SizeF s)
		{
			return Inverse().Transform(s);
		}

		/// <summary>The bounding rectangle of the rectangle mapped back through the inverse.</summary>
		public RectangleF InverseTransform(RectangleF r)
		{
			return Inverse().Transform(r);
		}

		internal Matrix ToMatrix()
		{
			return new Matrix((float)m11, (float)m12, (float)m21, (float)m22, (float)dx, (float)dy);
		}
	}

	public class PNotification
	{
		readonly object source;

		internal PNotification(object source)
		{
			this.source = source;
		}

		/// <summary>The object that posted the notification.</summary>
		public object Object
		{
			get { return source; }
		}
	}

	/// <summary>
	/// Delivers notifications to listeners: a listener names a public method taking a
	/// PNotification, and is called for notifications of the given name from the given sender
	/// (a null name or sender matches any).
	/// </summary>
	public class PNotificationCenter
	{
		static PNotificationCenter defaultCenter;

		class Registration
		{
			public object Listener;
			public MethodInfo Method;
			public string Name;
			public object Sender;
		}

		readonly List<Registration> registrations = new List<Registration>();

		public static PNotificationCenter DefaultCenter
		{
			get
			{
				if (defaultCenter == null)
					defaultCenter = new PNotificationCenter();
				return defaultCenter;
			}
		}

		public void AddListener(object listener, string callbackMethodName, string notificationName, object sender)
		{
			MethodInfo method = listener.GetType().GetMethod(callbackMethodName,
				BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(PNotification) }, null);
			if (method == null)
				throw new ArgumentException("No public method " + callbackMethodName + "(PNotification) on " + listener.GetType());
			registrations.Add(new Registration { Listener = listener, Method = method, Name = notificationName, Sender = sender });
		}

		public void PostNotification(string notificationName, object sender)
		{
			PNotification notification = new PNotification(sender);
			foreach (Registration r in registrations.ToArray())
			{
				if ((r.Name == null || r.Name == notificationName) && (r.Sender == null || r.Sender == sender))
				{
					try
					{
						r.Method.Invoke(r.Listener, new object[] { notification });
					}
					catch (TargetInvocationException ex)
					{
						ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
					}
				}
			}
		}
	}
}
