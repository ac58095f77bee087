using System;

namespace Renmevik.Math
{
    /// <summary>
    /// Straight3 is represented by either p0 and v0 + v1, or p0 and p1
    /// </summary>
    public struct Straight3
    {
        // Attributes
        private Vector3 m_v0;			// 1st point of the straight
        private Vector3 m_v1;			// 2nd point of the straight
        private bool m_isValid;			// validity

		// Constructors
		public Straight3(Vector3 v0, Vector3 v1)
		{
            m_v0 = v0;
            m_v1 = v1;
            // Identical points make the straight invalid, as its direction would be undefined.
            m_isValid = (m_v0 != m_v1);
		}

		public Straight3(bool valid)
		{
            m_v0 = new Vector3(0.0, 0.0, 0.0);
            m_v1 = new Vector3(0.0, 0.0, 0.0);
            m_isValid = false;
		}

		// Properties
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

		// Methods
        public static Straight3 Invalid()
        {
            return new Straight3(false);
        }

		// Operators
        public Vector3 this[int i]
        {
            get
            {
                if (i == 0)
                    return m_v0;
                if (i == 1)
                    return m_v1;

                return Vector3.Invalid();
            }
            set
            {
                if (i == 0)
                    m_v0 = value;
                if (i == 1)
                    m_v1 = value;
            }
        }

        public static bool operator ==(Straight3 line1, Straight3 line2)
        {
            return (line1.m_v0 == line2.m_v0) && (line1.m_v1 == line2.m_v1) && (line1.m_isValid == line2.m_isValid);
        }

        public static bool operator !=(Straight3 line1, Straight3 line2)
        {
            return !(line1 == line2);
        }

		// Methods
        public Vector3 GetDir()
        {
            // For two equal points the difference has zero length, and Normalized returns it
            // unchanged as zero.
            return (m_v1 - m_v0).Normalized();
        }

	    // Get parameter t from p ( if t <0 or t>1 the point is outside the line)
        // Works fine if m.VlineX != m.VlineY in at least one coord
        public double GetT(Vector3 p)
        {
            double t = 0.0;

            // An invalid point or a degenerate straight gives 0 rather than a division by zero.
            if (!p.IsValid || m_v0 == m_v1)
            {
                return 0.0;
            }

            // Use the biggest dimension
            if (System.Math.Abs(m_v0[0] - m_v1[0]) > System.Math.Abs(m_v0[1] - m_v1[1]))
                t = (p[0] - m_v0[0]) / (m_v1[0] - m_v0[0]);
            else if (System.Math.Abs(m_v0[1]-m_v1[1]) > System.Math.Abs(m_v0[2]-m_v1[2]))
                t = (p[1] - m_v0[1]) / (m_v1[1] - m_v0[1]);
            else
                t = (p[2] - m_v0[2]) / (m_v1[2] - m_v0[2]);

            return t;
        }

        // returns the distance between two straights (works only for 3 dim)
        public static double Distance(Straight3 s1, Straight3 s2)
        {
            // The normalized cross product of the unit directions is perpendicular to both
            // straights; its dot with the gap between start points gives a signed distance.
            // Parallel straights use the length of the gap's part across their direction.
            Vector3 vPerp = new Vector3(s1.GetDir() * s2.GetDir()).Normalized();

            if ((vPerp ^ vPerp) == 0.0)
            {
                Vector3 vCross = new Vector3((s2[0] - s1[0]) * s1.GetDir());
                return System.Math.Sqrt(vCross ^ vCross);
            }

            return vPerp ^ (s2[0] - s1[0]);
        }

        /// <summary>
        /// Only the first point and unit direction of each straight are used, so t1 and t2 are
        /// distances along the unit directions from s[0].
        /// </summary>
        public static bool GetClosestPoints(Straight3 s1, Straight3 s2, out Vector3 p1, out Vector3 p2)
        {

            Vector3 dir1 = s1.GetDir();
            Vector3 dir2 = s2.GetDir();
            double t1 = 0.0,
                   t2 = 0.0;

            Vector3 w0 = s1[0] - s2[0];
            double dirDot = dir1 ^ dir2;
            double w0Dir1 = dir1 ^ w0;
            double w0Dir2 = dir2 ^ w0;
            double denominator = 1.0 - dirDot * dirDot;

            // A zero denominator marks the case with no unique solution, and both outputs are
            // invalid.
            if (denominator == 0.0)
            {
                p1 = Vector3.Invalid();
                p2 = Vector3.Invalid();
                return false;
            }
            t1 = (dirDot * w0Dir2 - w0Dir1) / denominator;
            t2 = (w0Dir2 - dirDot * w0Dir1) / denominator;

            // Each result lies on its own straight; the segment p1-p2 gives the shortest gap
            // between them.
            p1 = s1[0] + dir1 * t1;
            p2 = s2[0] + dir2 * t2;

            return true;
        }


    }// End of struct Straight3

	/// <summary>
	/// Straight2 is represented by two points on the straight
	/// </summary>
    public struct Straight2
    {
        // Attributes
        private Vector2 m_v0;			// 1st point of the straight
        private Vector2 m_v1;			// 2nd point of the straight
        private bool m_isValid;			// validity

		// Constructors
		public Straight2(double x0, double y0, double x1, double y1)
		{
            m_v0 = new Vector2(x0, y0);
            m_v1 = new Vector2(x1, y1);
            m_isValid = (m_v0 != m_v1);
		}

		public Straight2(Vector2 v0, Vector2 v1)
		{
            m_v0 = v0;
            m_v1 = v1;
            m_isValid = (m_v0 != m_v1);
		}

		/// <summary>
		/// Normal form: the foot of the perpendicular from the origin is rho*(cos phi, sin phi),
		/// and the second point is one unit along the line.
		/// </summary>
		public Straight2(double rho, double phi)
		{
            double c = System.Math.Cos(phi), s = System.Math.Sin(phi);

            m_v0 = new Vector2(c, s) * rho;
            m_v1 = m_v0 + new Vector2(-s, c);
            m_isValid = true;
		}

		/// <summary>
		/// Starting point -c*(a,b) lies on ax + by + c = 0 only when a*a + b*b = 1.
		/// </summary>
		public Straight2(double a, double b, double c)
		{
            m_v0 = new Vector2(a, b) * -c;
            m_v1 = m_v0 + new Vector2(-b, a);
            m_isValid = true;
		}

		public Straight2(bool valid)
		{
            m_v0 = new Vector2(0.0, 0.0);
            m_v1 = new Vector2(0.0, 0.0);
            m_isValid = false;
		}

		// Functions
        public void Set(Vector2 v0, Vector2 v1)
        {
            m_v0 = v0;
            m_v1 = v1;
            m_isValid = (m_v0 != m_v1);
        }

		// Properties
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

		// Methods
        public static Straight2 Invalid()
        {
            return new Straight2(false);
        }

		// Operators
        public Vector2 this[int i]
        {
            get
            {
                if (i == 0)
                    return m_v0;
                if (i == 1)
                    return m_v1;

                return Vector2.Invalid();
            }
            set
            {
                if (i == 0)
                    m_v0 = value;
                if (i == 1)
                    m_v1 = value;
            }
        }

        public static bool operator ==(Straight2 line1, Straight2 line2)
        {
            return (line1.m_v0 == line2.m_v0) && (line1.m_v1 == line2.m_v1) && (line1.m_isValid == line2.m_isValid);
        }

        public static bool operator !=(Straight2 line1, Straight2 line2)
        {
            return !(line1 == line2);
        }

		// Methods
		public Vector2 GetDir()
		{
            return (m_v1 - m_v0).Normalized();
		}

	    // Get parameter t from p ( if t <0 or t>1 the point is outside the line)
        // Works fine if m.VlineX != m.VlineY in at least one coord
        public double GetT(Vector2 p)
        {
            double t = 0.0;

            if (!p.IsValid || m_v0==m_v1)
            {
                return 0.0;
            }

            // Use the biggest dimension
            if (System.Math.Abs(m_v0[0] - m_v1[0]) > System.Math.Abs(m_v0[1] - m_v1[1]))
                t = (p[0] - m_v0[0]) / (m_v1[0] - m_v0[0]);
            else
                t = (p[1] - m_v0[1]) / (m_v1[1] - m_v0[1]);

            return t;
        }

		// returns true if the line is horizontal
		public bool IsHorizontal()
		{
			return (m_v0[1] == m_v1[1]);
		}

		// returns true if the line is vertical
		public bool IsVertical()
		{
			return m_v0[0] == m_v1[0];
		}

	    /// <summary>
    	/// Compute a, b, c  such that ax + by + c = 0 and a*a+b*b=1
	    /// </summary>
    	/// <param name="a"></param>
	    /// <param name="b"></param>
    	/// <param name="c"></param>
        public void GetParameters(out double a, out double b, out double c)
        {
            // The normal (a,b) is the direction turned by +90 degrees; e.g. from (0,0) to (2,0)
            // gives a = 0, b = 1, c = 0, so the line y = 0.
            Vector2 dir = m_v1 - m_v0;
            a = -dir[1];
            b = dir[0];
            c = -(a * m_v0[0] + b * m_v0[1]);

            // Two equal points give d = 0 and all three parameters become NaN.
            double d = System.Math.Sqrt(a * a + b * b);
            a = a / d;
            b = b / d;
            c = c / d;
        }


        public Vector2 GetPoint(double t)
        {
            return m_v0 + (m_v1 - m_v0) * t;
        }

        public double GetYFromX(double x)
        {
            double a, b, c;
            GetParameters(out a, out b, out c);
            if (b != 0.0)
                return -(a * x + c) / b;
            else
                return double.MinValue;
        }

        public double GetXFromY(double y)
        {
            double a, b, c;
            GetParameters(out a, out b, out c);
            if (a != 0.0)
                return -(b * y + c) / a;
            else
                return double.MinValue;
        }

        public static Vector2 Intersection(Straight2 s1, Straight2 s2)
        {
            double a = 0, b = 0, c = 0;
            double d = 0, e = 0, f = 0;
            s1.GetParameters(out a, out b, out c);
            s2.GetParameters(out d, out e, out f);

            // The determinant is the sine of the angle between the unit normals; zero means
            // parallel lines, NaN a straight with coincident points, and either gives an invalid result.
            double det = a * e - b * d;
            if (det == 0 || double.IsNaN(det))
                return Vector2.Invalid();

            return  new Vector2((b * f - c * e) / det,
                          (c * d - a * f) / det);
        }

        public Straight2 GetParallel(double dist)
        {
            double a, b, c;
            GetParameters(out a, out b, out c);
            // The shift moves along the unit normal, so positive dist goes to the side where
            // Distance is positive.
            Vector2 v = new Vector2(a, b).Normalized() * dist;
            return new Straight2(m_v0 + v, m_v1 + v);
        }

        public bool IsParallel(Straight2 s1, Straight2 s2)
        {
            double a, b;
            double c;
            s1.GetParameters(out a, out b, out c);
            double d, e;
            double f;
            s2.GetParameters(out d, out e, out f);

            if ((a * e - b * d) == 0.0)
                return true;
            else
                return false;
        }

        public static double Sinus(Straight2 s1, Straight2 s2)
        {
            double a, b, c;
            s1.GetParameters(out a, out b, out c);
            double d, e, f;
            s2.GetParameters(out d, out e, out f);
            return a * e - b * d;
        }

        public static double Cosinus(Straight2 s1, Straight2 s2)
        {
            double a, b, c;
            s1.GetParameters(out a, out b, out c);
            double d, e, f;
            s2.GetParameters(out d, out e, out f);
            return a * d + b * e;
        }

        // return the distance from the Straight2 s to the Vector2 v
        public static double Distance(Straight2 s, Vector2 v)
        {
            double a, b, c;
            s.GetParameters(out a, out b, out c);
            // Signed distance; its sign shows which side of the line v lies on.
            return a * v[0] + b * v[1] + c;
        }
		

		// Projection perpendiculaire de v sur StraightAB
		// StraightAB : ax + by + c = 0 (a*a+b*b=1)
		public Vector2 Projection(Vector2 v)
		{
		    
		    double a, b, c;
		    GetParameters(out a, out b, out c);
			Vector2 ab = new Vector2(a, b);
			// Subtracts the signed distance times the unit normal, leaving the foot of the
			// perpendicular.
			return v - ab * (v[0] * a + v[1] * b + c);
        }


    } // End of struct Straight2

    /// <summary>
    /// Line2 is represented by two points. A segment.
    /// </summary>
    public struct Line2
    {
        // Attributes
        private Vector2 m_v0;			// 1st point of the straight
        private Vector2 m_v1;			// 2nd point of the straight
        private bool m_isValid;			// validity

		// Constructors
		public Line2(double x0, double y0, double x1, double y1)
		{
            m_v0 = new Vector2(x0, y0);
            m_v1 = new Vector2(x1, y1);
            // Segments stay valid even when both points coincide, unlike Straight2.
            m_isValid = true;
		}

		public Line2(Vector2 v0, Vector2 v1)
		{
            m_v0 = v0;
            m_v1 = v1;
            m_isValid = true;
		}

		public Line2(bool valid)
		{
            m_v0 = new Vector2(0.0, 0.0);
            m_v1 = new Vector2(0.0, 0.0);
            m_isValid = valid;
		}

		// Properties
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

		// Methods
        public static Line2 Invalid()
        {
            return new Line2(false);
        }

		// Operators
        public Vector2 this[int i]
        {
            get
            {
                if (i == 0)
                    return m_v0;
                if (i == 1)
                    return m_v1;

                return Vector2.Invalid();
            }
            set
            {
                if (i == 0)
                    m_v0 = value;
                if (i == 1)
                    m_v1 = value;
            }
        }

        public static bool operator ==(Line2 line1, Line2 line2)
        {
            return (line1.m_v0 == line2.m_v0) && (line1.m_v1 == line2.m_v1) && (line1.m_isValid == line2.m_isValid);
        }

        public static bool operator !=(Line2 line1, Line2 line2)
        {
            return !(line1 == line2);
        }

		// Methods
        // Get parameter t from p ( if t <0 or t>1 the point is outside the line)
        // Works fine if m.VlineX != m.VlineY in at least one coord
        public double GetT(Vector2 p)
        {
            double t = 0.0;

            if (!p.IsValid || m_v0 == m_v1)
            {
                return 0.0;
            }

            // Use the biggest dimension
            if (System.Math.Abs(m_v0[0] - m_v1[0]) > System.Math.Abs(m_v0[1] - m_v1[1]))
                t = (p[0] - m_v0[0]) / (m_v1[0] - m_v0[0]);
            else
                t = (p[1] - m_v0[1]) / (m_v1[1] - m_v0[1]);

            return t;
        }

	    // Get the distance from the point to the segment
        public static double Distance(Line2 s, Vector2 v)
        {
            Vector2 w = s.m_v1 - s.m_v0;
            // The dot product with the segment direction tells whether the foot of the
            // perpendicular falls before the start, past the end or between them.
            double c1 = (v - s.m_v0) ^ w;

            if (c1 <= 0.0)
                return Vector2.Distance(v, s.m_v0);

            double c2 = w ^ w;
            if (c2 <= c1)
                return Vector2.Distance(v, s.m_v1);

            // b lies strictly between 0 and 1 here, giving the nearest interior point.
            double b = c1 / c2;
            return Vector2.Distance(v, s.m_v0 + w * b);
        }

        // Intersection of line1 and line2,
        // and set t1 on line1 and t2 on line2 (valid between 0 and 1)
        //     returns an invalid vector if they do not intersect inside the segments
        public static Vector2 Intersection(Line2 line1, Line2 line2, out double t1, out double t2)
        {
            Straight2 s1 = new Straight2(line1[0], line1[1]), s2 = new Straight2(line2[0], line2[1]);
            Vector2 intersection = Straight2.Intersection(s1, s2);

            if (!intersection.IsValid)
            {
                t1 = 0.0;
                t2 = 0.0;
                return intersection;
            }

            t1 = line1.GetT(intersection);
            t2 = line2.GetT(intersection);

            // Bounds are inclusive, so a crossing at an endpoint counts; out-of-range t values are
            // still returned to the caller.
            if (t1 < 0.0 || t1 > 1.0 || t2 < 0.0 || t2 > 1.0)
                intersection.IsValid = false;

            return intersection;
        }

        public static Vector2 Intersection(Line2 line1, Line2 line2)
        {
            Straight2 s1 = new Straight2(line1[0], line1[1]), s2 = new Straight2(line2[0], line2[1]);
            Vector2 intersection = Straight2.Intersection(s1, s2);
            if (!intersection.IsValid)
            {
                return intersection;
            }

            double t1 = line1.GetT(intersection);
            double t2 = line2.GetT(intersection);

            if (t1 < 0.0 || t1 > 1.0 || t2 < 0.0 || t2 > 1.0)
                intersection.IsValid = false;
            return intersection;
        }
    }// End of class Line2
} // End of namespace Renmevik.Math
