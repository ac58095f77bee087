/*
 * An axis-aligned rectangle value built from two corner points and a validity flag. The corners
 * may be stored in either order ("mirrored"), so containment, intersection and clipping first
 * normalise them with UnMirror, and Expand and Intersection reapply the orientation through the
 * mirror factors and Mirror. The type also maps points and rectangles between containers through
 * Util.Transform, scales and fits rectangles, grows bounding boxes, clips segments and lines using
 * clipT, and tests overlap with circles and ellipses. Read and Write handle the two corners and
 * then the flag, in the same order.
 */
#region Using Directives

using Renmevik.Common;

#endregion

namespace Renmevik.Math
{
	#region Rect2 Class Declaration

	public struct Rect2
	{
		#region Constructors
		private Vector2 m_v0;      // coordinate of the lower left corner. 
		private Vector2 m_v1;       // coordinate of the upper right corner.
		/// <summary>
		/// A default Rect2, including new Rect2(), has this flag false and both corners at (0,0).
		/// </summary>
		private bool m_isValid;
		
		/// <summary>
		/// A negative w or h puts the second corner before the first, which gives a mirrored
		/// rectangle.
		/// </summary>
		public Rect2(double x, double y, double w, double h)
		{
			m_v0 = new Vector2(x, y);
			m_v1 = m_v0 + new Vector2(w, h);
			m_isValid = true;
		}

		public Rect2(Vector2 v0, Vector2 v1)
		{
			m_v0 = v0; m_v1 = v1;
			m_isValid = true;
		}
		
		public Rect2(bool valid)
		{
			m_v0 = new Vector2(0, 0); m_v1 = new Vector2(0, 0);
			m_isValid = valid;
		}

		#endregion
	
		#region Validity

		public bool IsValid
		{
			get { return m_isValid; }
			set { m_isValid = value; }
		}

		/// <summary>
		/// Width and Height are absolute values, so mirroring does not matter here; the test is an
		/// exact comparison with zero.
		/// </summary>
		public bool HasZeroArea
		{
			get { return Width == 0.0 || Height == 0.0; }
		}
		
		public static Rect2 Invalid()
		{
			return new Rect2(false);
		}

		#endregion

		#region Simple accessors

		/// <summary>
		/// Unlike Width and Height, Size is signed and has negative components on mirrored axes.
		/// </summary>
		public Vector2 Size
        {
			get { return m_v1 - m_v0; }
		}
	
		public double Width
		{	// horizontal side 
			get { return System.Math.Abs(m_v1.X - m_v0.X); }
		}
	
		public double Height
		{	// vertical side 
			get { return System.Math.Abs(m_v1.Y - m_v0.Y); }
		}
		#endregion

		#region Corners

		public Vector2 P00 { get { return m_v0; } set { m_v0 = value; } }

		public Vector2 P10
		{
			get { return new Vector2(m_v1.X, m_v0.Y); }
			// The setter writes into both stored corners: x into the second corner and y into the
			// first.
			set { m_v1.X = value.X; m_v0.Y = value.Y; }
		}
		
		public Vector2 P01
		{
			get { return new Vector2(m_v0.X, m_v1.Y); }
			set { m_v0.X = value.X; m_v1.Y = value.Y; }
		}

		public Vector2 P11 { get { return m_v1; } set { m_v1 = value; } }

		/// <summary>
		/// Only indices 0 and 1 are used; any other index reads as an invalid vector, and a write
		/// to it is ignored.
		/// </summary>
		public Vector2 this[int i]
		{
			get {
					if (i == 0) return m_v0;
					if (i == 1) return m_v1;
					return Vector2.Invalid();
				}

			set {
					if (i == 0) m_v0 = value;
					if (i == 1) m_v1 = value;
				}
		}

		#endregion

		#region Equality

		/// <summary>
		/// Raw corners are compared, so a rectangle and its mirror covering the same area are
		/// unequal, as are rectangles that differ only in validity.
		/// </summary>
		public static bool operator == (Rect2 line1, Rect2 line2)
		{
			return (line1.m_v0 == line2.m_v0)
				&& (line1.m_v1 == line2.m_v1)
				&& (line1.m_isValid == line2.m_isValid);
		}

		public static bool operator != (Rect2 line1, Rect2 line2)
		{
			return ! (line1 == line2);
		}
		
		#endregion		

		#region Tests

		public bool Contains(Vector2 v)
		{
			// The border counts as inside, and the validity flag is not checked.
			Rect2 containerNonM = UnMirror();
		
			// For double test consistency write the statment in the form  "0.0 <= x <= 1.0",
			// but be sure to get the inequality in the same direction. 
			if (v[0] >= containerNonM[0][0])
				if (v[0] <= containerNonM[1][0])
					if (v[1] >= containerNonM[0][1])
						if (v[1] <= containerNonM[1][1])
							return true;
		
			return false;
		}

		#endregion

		#region Transforms

		/// <summary>
		/// Each axis is mapped linearly, so a container stored in reverse order flips that axis; a
		/// source container of zero width or height sends that coordinate to the result container's
		/// first corner.
		/// </summary>
		public static Vector2 Transform(Vector2 p, Rect2 containerOfP, Rect2 containerOfResult)
		{
			double x = Util.Transform(p.X, containerOfP.m_v0.X, containerOfP.m_v1.X, containerOfResult.m_v0.X, containerOfResult.m_v1.X); 
			double y = Util.Transform(p.Y, containerOfP.m_v0.Y, containerOfP.m_v1.Y, containerOfResult.m_v0.Y, containerOfResult.m_v1.Y);

			return new Vector2(x, y);
		}

		// Use "this" as p 

		public Rect2 Transform(Rect2 containerOfThis, Rect2 containerOfResult)
		{
			// A default rectangle is invalid, so it is returned as is when any input is invalid or
			// the source container is degenerate.
			Rect2 result = new Rect2();
			
			if (!IsValid
						||
					!containerOfThis.IsValid
						||
					!containerOfResult.IsValid
						||
					containerOfThis.Width == 0.0
						||
					containerOfThis.Height == 0.0
				)
			{
				return result;
			}

			double x1 = Util.Transform(this.m_v0.X, containerOfThis.m_v0.X, containerOfThis.m_v1.X, containerOfResult.m_v0.X, containerOfResult.m_v1.X); 
			double y1 = Util.Transform(this.m_v0.Y, containerOfThis.m_v0.Y, containerOfThis.m_v1.Y, containerOfResult.m_v0.Y, containerOfResult.m_v1.Y);

			double x2 = Util.Transform(this.m_v1.X, containerOfThis.m_v0.X, containerOfThis.m_v1.X, containerOfResult.m_v0.X, containerOfResult.m_v1.X);
			double y2 = Util.Transform(this.m_v1.Y, containerOfThis.m_v0.Y, containerOfThis.m_v1.Y, containerOfResult.m_v0.Y, containerOfResult.m_v1.Y);

			double width = x2 - x1;
			double height = y2 - y1;

			// width and height stay signed here, so a reversed target container yields a mirrored
			// result.
			result = new Rect2(x1, y1, width, height);

			return result;
		}

		#endregion	

		public Rect2 Shift(Vector2 d)
		{
			return new Rect2(this.m_v0 + d, this.m_v1 + d);
		}

		#region Scale

		/// <summary>
		/// Corners are scaled about the origin by the absolute factors, and then swapped per
		/// negative factor. Example: hFactor -2 on (1,0)-(3,1) gives (2,0)-(6,1), then (6,0)-(2,1).
		/// </summary>
		public Rect2 Scale(double hFactor, double vFactor)
		{
			Vector2 w0 = new Vector2(System.Math.Abs(hFactor) * m_v0.X, System.Math.Abs(vFactor) * m_v0.Y);
			Vector2 w1 = new Vector2(System.Math.Abs(hFactor) * m_v1.X, System.Math.Abs(vFactor) * m_v1.Y);
			
			Rect2 scaled = new Rect2(w0, w1);

			// Examples - 
			//		hFactor == 1, vFactor == -1: mirror around the x axis.
			//		hFactor == -1, vFactor == 1: mirror around the y axis.
			// 		hFactor < 0, vFactor < 0: mirror around the (0, 0) point.

			if (hFactor < 0.0)		scaled = scaled.MirrorHorizontal();		
			if (vFactor < 0.0)		scaled = scaled.MirrorVertical();

			return scaled;
		}

		// reference remains invariant 
		public Rect2 Scale(Vector2 reference, double hFactor, double vFactor)
		{
			// Each corner moves to (corner - reference) * factor + reference. Example: reference
			// (1,1) and factor 2 send x=3 to x=5.
			Vector2 w0 = new Vector2((m_v0[0] - reference[0]) * hFactor + reference[0], (m_v0[1] - reference[1]) * vFactor + reference[1]);
			Vector2 w1 = new Vector2( (m_v1[0] - reference[0]) * hFactor + reference[0], (m_v1[1] - reference[1]) * vFactor + reference[1]);

			Rect2 scaled = new Rect2(w0, w1);

			return scaled;
		}

		public Rect2 ScaleToFit(Rect2 container, bool bStayInsideContainer)
		{
			double scaleHorizontal = container.Width / this.Width;
			double scaleVertical = container.Height / this.Height;

			// The XOR picks the smaller factor when staying inside and the larger one otherwise.
			// Example: this 2x1 in a 4x4 container gives sH=2 and sV=4; staying inside picks 2,
			// giving 4x2. A zero-size side divides by zero.
			Rect2 candidate = (scaleHorizontal > scaleVertical) ^ bStayInsideContainer 
				? this.Scale(scaleHorizontal, scaleHorizontal)
				: this.Scale(scaleVertical, scaleVertical);

			// The container's centre; the scaled candidate is shifted so its centre lands on it.
			Vector2 dist = (container[0] + container[1]) * 0.5;
			Vector2 candidateCenter = (candidate[0] + candidate[1]) * 0.5;

			candidate = candidate.Shift(dist- candidateCenter);

			return candidate;		
		}

		public Rect2 ScaleToFitHorizontal(Rect2 container)
		{
			double ratioOfContainer = container.Width / container.Height;
			double ratioOfThis = this.Width / this.Height;

			// The flag is chosen so that the resulting width always equals the container's.
			// Example: in a 4x4 container, 2x1 uses sH=2, and 1x2 also uses sH=4 to get width 4.
			return this.ScaleToFit(container, ratioOfContainer < ratioOfThis);
		}

		public Rect2 ScaleToFitVertical(Rect2 container)
		{
			double ratioOfContainer = container.Width / container.Height;
			double ratioOfThis = this.Width / this.Height;

			// This mirrors the horizontal case, so the resulting height always equals the
			// container's height.
			return this.ScaleToFit(container, ratioOfContainer > ratioOfThis);
		}
		#endregion

		#region Center, Mirror

		public Vector2 Center
		{
			get
			{
				if ( !m_isValid ) return new Vector2(false);
				
				return (m_v0 + m_v1) * 0.5;
			}
		}
	
		public int HorizontalMirrorFactor
		{	// <0 iff p0.x > p1.x
			get { return (m_v1.X < m_v0.X) ? -1 : 1; }
		}
	
		public int VerticalMirrorFactor
		{	// <0 iff p0.y > p1.y
			get { return (m_v1.Y < m_v0.Y) ? -1 : 1; }
		}

		public Rect2 MirrorHorizontal()
		{	// Mirrors the ordinate (but not the direction)
			// Swaps the x coordinates between the corners; the area is the same, the orientation
			// is reversed, and applying it twice restores the original.
			return new Rect2(new Vector2(m_v1.X, m_v0.Y), new Vector2(m_v0.X, m_v1.Y));
		}

		public Rect2 MirrorVertical()
		{	// Mirrors the ordinate (but not the direction)
			return new Rect2(new Vector2(m_v0.X, m_v1.Y), new Vector2(m_v1.X, m_v0.Y));
		}

		public Rect2 UnMirror()
		{	// Rectify
			// The two-point constructor marks the result valid, even when this rectangle is
			// invalid.
			return new Rect2(new Vector2(System.Math.Min(m_v0.X, m_v1.X), System.Math.Min(m_v0.Y, m_v1.Y)),
							new Vector2(System.Math.Max(m_v0.X, m_v1.X), System.Math.Max(m_v0.Y, m_v1.Y)));
		}

		// Mirrors the ordinate and the direction, this could be sometimes called transpose.
		// In any case it is the same as transpose for diagonal matrices.
		public Rect2 Mirror(int hMirror, int vMirror)
		{
			// Only -1 flips an axis, which matches the values the mirror factors return; any other
			// value leaves the axis as it is.
			Rect2 result = this;

			if (hMirror == -1)	result = result.MirrorHorizontal();
			if (vMirror == -1)	result = result.MirrorVertical();
		
			return result;
		}
		#endregion

		#region Bounding box

		public void Expand(Vector2 v)
		{
			// An invalid rectangle becomes a valid zero-area box at v and keeps no earlier
			// corners.
			if (!m_isValid)			// becomes zero area pointed at v
			{
				m_v0 = v;
				m_v1 = v;
				m_isValid = true;
				return;
			}

			// The orientation is saved before normalising and restored afterwards. Example:
			// (3,0)-(1,2) expanded by (5,1) becomes (1,0)-(5,2), then (5,0)-(1,2).
			int hFactor = this.HorizontalMirrorFactor;
			int vFactor = this.VerticalMirrorFactor;

			this.Set(this.UnMirror());
		
			// Take v to to the bounding box of this
			m_v0[0] = System.Math.Min(m_v0[0], v[0]);
			m_v0[1] = System.Math.Min(m_v0[1], v[1]);

			m_v1[0] = System.Math.Max(m_v1[0], v[0]);
			m_v1[1] = System.Math.Max(m_v1[1], v[1]);

			this.Set(this.Mirror(hFactor, vFactor));
		}

		// Intended for use by Expand().
		private void Set(Rect2 r)
		{
			// Only the corners are copied; the validity flag is left untouched.
			m_v0 = r.m_v0;
			m_v1 = r.m_v1;
		}
		#endregion

		/// <summary>
		/// Squared distances to the four corners are compared. Because the test is strict, a tie
		/// keeps the earlier corner.
		/// </summary>
		public Vector2 GetMostDistantPointFrom(Vector2 p)
		{
			// Assumption: mirrored object, e.g. by MirrorVertical(), does not change GetMostDistantPoint,
			// because it doesn't change the direction, it just changes the object logical construction.

			double d = (this.P00 - p).LengthSquared();
			Vector2 ret = this.P00;

			double d1 = (this.P01 - p).LengthSquared();
			if (d1 > d)		// NOTE: for ties return the earlier corner in our listing order (p00,p01,p10,p11)
			{
				d = d1;
				ret = this.P01;
			}

			d1 = (this.P10 - p).LengthSquared();
			if (d1 > d)
			{
				d = d1;
				ret = this.P10;
			}

			d1 = (this.P11 - p).LengthSquared();
			if (d1 > d)
			{
				d = d1;
				ret = this.P11;
			}

			return ret;
		}

		/// <summary>
		/// Touching edges pass the test and give a valid zero-area result. The result takes s1's
		/// orientation.
		/// </summary>
		public static Rect2 Intersection(Rect2 s1, Rect2 s2)
		{
			Rect2 result = new Rect2(false);

			// Assumption: invalid status supercedes mirroring
			if (!s1.IsValid || !s2.IsValid)
				return result;

			Rect2 s1noM = s1.UnMirror();
			Rect2 s2noM = s2.UnMirror();
			
			// Assumption: zero area supercedes validity/mirroring in the following sence:
			// "zero_area u sth" === "zero_area"

			if (s1noM.m_v0.X > s2noM.m_v1.X
					||
				s1noM.m_v0.Y > s2noM.m_v1.Y
					||
				s1noM.m_v1.X < s2noM.m_v0.X
					||
				s1noM.m_v1.Y < s2noM.m_v0.Y
			   )
				return result;

			result.m_v0.Y = System.Math.Max(s1noM.m_v0.Y, s2noM.m_v0.Y);
			result.m_v1.Y = System.Math.Min(s1noM.m_v1.Y, s2noM.m_v1.Y);

			result.m_v0.X = System.Math.Max(s1noM.m_v0.X, s2noM.m_v0.X);
			result.m_v1.X = System.Math.Min(s1noM.m_v1.X, s2noM.m_v1.X);

			result = result.Mirror(s1.HorizontalMirrorFactor, s1.VerticalMirrorFactor);
			result.m_isValid = true;
			
			return result;
		}

		/// <summary>
		/// Handles one side of the box. A point at parameter t satisfies t*denom &gt;= num. With
		/// denom &gt; 0 the segment is entering, so tE is raised; with denom &lt; 0 it is leaving,
		/// so tL is lowered. The function returns false once tE would exceed tL. When denom is 0
		/// the segment is parallel to that side and lies outside it if num &gt; 0.
		/// </summary>
		private static bool clipT(double denom, double num, ref double tE, ref double tL)
		{
			if (denom > 0.0)
			{
				double t = num / denom;
				if (t > tL) return false;
				if (t > tE) tE = t;
			}
			else
			if (denom < 0.0)
			{
				double t = num / denom;
				if (t < tE) return false;
				if (t < tL) tL = t;
			}
			else
			// (denom == 0)
			{			
				if (num > 0.0) return false;
			}

			return true;
		}

		// Cyrus Beck, Liang-Barsky algorithm.
		public static Line2 Intersection(Rect2 r, Line2 line)
		{
			double x0 = line[0].X;
			double x1 = line[1].X;
			double y0 = line[0].Y;
			double y1 = line[1].Y;
			
			Rect2 rectNonM = r.UnMirror();
			double kl = rectNonM[0].X;
			double kr = rectNonM[1].X;
			
			double kb = rectNonM[0].Y;
			double kt = rectNonM[1].Y;

			double dx = x1 - x0;
			double dy = y1 - y0;

			Line2 ret = line;
			int vertexFlags = 0;
	
			// When the line is a single point, the inequalities below fail.
			// We treat this case separately.
			if (
					dx == 0.0
							&&
					dy == 0.0
							&&
					rectNonM.Contains(line[0])
			   )
			{		//return the point
				return ret;
			}
		
			// The result stays invalid unless all four side constraints hold.
			ret.IsValid = false;		// out-of-bounds segment

			// see clipT
			double tE = 0.0;
			double tL = 1.0;

			// Evaluation stops at the first rejecting side. Example: the segment (-1,0.5)-(1,0.5)
			// against (0,0)-(2,1) gives tE=0.5 and tL=1, so it is clipped to (0,0.5)-(1,0.5).
			if (clipT(dx, kl - x0, ref tE, ref tL) 
					&& 
				clipT(-dx, x0 - kr, ref tE, ref tL)
					&& 
				clipT(dy, kb - y0, ref tE, ref tL)
					&& 
				clipT(-dy, y0 - kt, ref tE, ref tL)
			   )
			{
				ret.IsValid = true;

				// An endpoint is recomputed only if it was clipped, so an unclipped endpoint keeps
				// its exact input value.
				if (tL < 1.0)
				{
					ret[1] = new Vector2(x0 + tL * dx, y0 + tL * dy);
					vertexFlags++;
				}
				
				if (tE > 0.0)
				{
					ret[0] = new Vector2(x0 + tE * dx, y0 + tE * dy);
					vertexFlags++;
				}
			}

			return ret;
		}

		public static Line2 Intersection(Rect2 r, Straight2 straight)
		{
			// The straight line is replaced by the segment between its points for -1e6 and 1e6, so
			// any part beyond those points is not considered.
			Line2 fromStraight = new Line2(straight.GetPoint(-1e6), straight.GetPoint(1e6));
			return Intersection(r, fromStraight);
		}

		/// <summary>
		/// The bounds may come in either order, which supports mirrored corners.
		/// </summary>
		private static double Clamp(double t, double t0, double t1)
		{
			double t_min = (t0 <= t1) ? t0 : t1;
			double t_max = (t0 > t1) ? t0 : t1;

			if (t < t_min) t = t_min;
			if (t > t_max) t = t_max;

			return t;
		}

		// Borders are elliptical!
		public static bool Intersects(Rect2 r, Vector2 center, double radiusX, double radiusY, bool checkOnlyBorder)
		{
			// Transform the radii into one; transform the rect:
			Vector2 p0 = r.P00 - center;
			Vector2 p1 = r.P11 - center;

			// Multiplying y offsets by radiusX/radiusY turns the ellipse into a circle of radiusX
			// centred at the origin. Example: radii 2 and 1 double every y offset. A radiusY of 0
			// makes the ratio infinite.
			double ratio = radiusX / radiusY;

			p0.Y *= ratio;
			p1.Y *= ratio;
			
			return Intersects(new Rect2(p0, p1), new Vector2(0, 0), radiusX, checkOnlyBorder);
		}


		public static bool Intersects(Rect2 r, Vector2 center, double radius, bool checkOnlyBorder)
		{
			Vector2 nearestPoint = new Vector2(0, 0);

			// This is the point of the box closest to center; it is center itself when center lies
			// inside, which gives distance 0.
			nearestPoint.X = Clamp(center.X, r.P00.X, r.P11.X);
			nearestPoint.Y = Clamp(center.Y, r.P00.Y, r.P11.Y);

			Vector2 delta = (center - nearestPoint);
			double distSquared = delta.LengthSquared();

			if (checkOnlyBorder)
			{
				// The border test passes when the circle reaches the rectangle but its farthest
				// corner is not strictly inside the circle, meaning the circle does not swallow
				// the whole rectangle.
				Vector2 delta1 = center - r.GetMostDistantPointFrom(center);
				double d1Squared = delta1.LengthSquared();

				if (
						distSquared <= radius * radius
							&&
						d1Squared >= radius * radius
				   )
				   return true;

				return false;
			}
			else 
				return distSquared <= radius * radius;
		}

		#region IO operations
		/// <summary>
		/// The field order must match Write.
		/// </summary>
		public void Read( IStreamReader reader )
		{
			m_v0.Read( reader );
			m_v1.Read( reader );
			m_isValid = reader.ReadBool( );
		}
	
		public void Write( IStreamWriter writer )
		{
			m_v0.Write( writer );
			m_v1.Write( writer );
			writer.WriteBool( m_isValid );
		}
		#endregion
		
        public override string ToString()
        {
            return $"({m_v0.X},{m_v0.Y})-({m_v1.X},{m_v1.Y}) ({Width}*{Height}) {(IsValid? "valid" : "invalid")}";
        }
    }
	#endregion
}
