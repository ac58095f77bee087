/*
 * Represents a plane in 3D as a point plus a normal, and provides the geometry built on it:
 * intersection with straights and other planes, projection, signed distance, 2D coordinates within
 * the plane, and clipping of segments and polygons against its non-negative side. Every query
 * forms the equation n·v + D = 0 from the normal and GetD, so the point and normal must agree when
 * they are replaced through the indexer. GetPlaneType classifies the normal. GetAxes and GetUV
 * both rely on that class and pick the same in-plane axes, so GetPointFromUV and GetUV share one
 * coordinate frame. Intersections with a Straight3 use its unit direction from GetDir.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Math
{
    /// <summary>
    /// Plane3 is represented by a point (p0) on the plane and the normal (normal) of that plane.
    /// </summary>
    public struct Plane3
    {
        // Attributes
        private Vector3 m_p0;       // point on the plane
        private Vector3 m_normal;   // normal
        /// <summary>
        /// False when the normal is the zero vector; most queries check this through GetPlaneType
        /// and then return invalid results.
        /// </summary>
        private bool m_isValid;     // validity

        // Constructors
        public Plane3(Vector3 p0, Vector3 normal)
        {
            m_p0 = p0;
            m_normal = normal;
            // The normal is stored as given, not normalized, so Distance and GetD scale with its
            // length.
            m_isValid = (m_normal != new Vector3(0.0, 0.0, 0.0));
        }

        // d is such that v is on the plane iff (v ^ normal) + d = 0
        public Plane3(double a, double b, double c, double d)
        {
            m_p0 = new Vector3(0.0, 0.0, 0.0);
            m_normal = new Vector3(a, b, c);
            m_isValid = (m_normal != new Vector3(0.0, 0.0, 0.0));
            if (m_isValid)
            {
                Vector3 norm0 = m_normal;
                m_normal = m_normal.Normalized();

                // norm0 is nonzero here and the normalized length is 1, so d becomes d divided by
                // the original length; e.g. (0,0,2,4) gives normal (0,0,1) and d = 2.
                d = d * m_normal.Length() / norm0.Length();
                // The point -d·n lies on the plane because n·(-d·n) + d = 0; for the example above
                // p0 = (0,0,-2).
                m_p0 = m_normal * -d;
            }
        }

        public Plane3(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            m_p0 = p0;
            // Cross product of the two edges from p0. Collinear or repeated points give a zero
            // vector and an invalid plane, whose normal then stays zero.
            m_normal = (p1 - p0) * (p2 - p0);
            m_isValid = (m_normal != new Vector3(0.0, 0.0, 0.0));
            if (m_isValid)
            {
                m_normal = m_normal.Normalized();
            }
        }

        /// <summary>
        /// The argument is ignored; the result is always the invalid plane with zero point and
        /// normal.
        /// </summary>
        public Plane3(bool valid)
        {
            m_p0 = new Vector3(0.0, 0.0, 0.0);
            m_normal = new Vector3(0.0, 0.0, 0.0);
            m_isValid = false;
        }

		// Properties
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

		// Methods
        public static Plane3 Invalid()
        {
            return new Plane3(false);
        }

        // Operators
        public Vector3 this[int i]
        {
            get
            {
                // Index 0 is the point and 1 is the normal; any other index reads an invalid
                // vector.
                if (i == 0)
                    return m_p0;
                if (i == 1)
                    return m_normal;

                return Vector3.Invalid();
            }
            set
            {
                // Writes ignore other indices, store the value as given and leave IsValid
                // unchanged.
                if (i == 0)
                    m_p0 = value;
                if (i == 1)
                    m_normal = value;
            }
        }

        public static bool operator ==(Plane3 line1, Plane3 line2)
        {
            // Exact comparison of components and validity flags, so the same plane described by
            // another point or a scaled normal compares unequal.
            return line1.m_p0 == line2.m_p0 && line1.m_normal == line2.m_normal && line1.m_isValid == line2.m_isValid;
        }

        public static bool operator !=(Plane3 line1, Plane3 line2)
        {
            return !(line1 == line2);
        }

		// Methods
        public PlaneType GetPlaneType()
        {
            // Classifies by which normal components are exactly zero. Two zeros mean the plane is
            // parallel to a coordinate plane, e.g. (0,0,c) gives PAR_XY. One zero means the plane
            // contains that axis direction, e.g. (a,b,0) gives PERP_XY. No zeros gives ARBITRARY.
            double a = m_normal[0], b = m_normal[1], c = m_normal[2];

            if ((!IsValid) || (a == 0.0 && b == 0.0 && c == 0.0) || !m_normal.IsValid)
                return PlaneType.PLANE_INVALID;
            else if (a == 0.0)
            {
                if (b == 0.0)
                    return PlaneType.PLANE_PAR_XY;
                else if (c == 0.0)
                    return PlaneType.PLANE_PAR_XZ;
                else
                    return PlaneType.PLANE_PERP_YZ;
            }
            else if (b == 0.0)
            {
                if (c == 0.0)
                    return PlaneType.PLANE_PAR_YZ;
                else
                    return PlaneType.PLANE_PERP_XZ;
            }
            else if (c == 0.0)
                return PlaneType.PLANE_PERP_XY;
            else
                return PlaneType.PLANE_ARBITRARY;
        }

        public Vector3 GetProjection(Vector3 p)
        {
            if (GetPlaneType() == PlaneType.PLANE_INVALID)
                return Vector3.Invalid();

            // The straight through p along the normal meets the plane at the foot of the
            // perpendicular; Intersection uses its unit direction, so the normal's length does not
            // matter.
            Straight3 str = new Straight3(p, p + m_normal);
            return Intersection(this, str);
        }

        public Vector3 GetPointFromUV(Vector2 uv)
        {
            // pour chaque element ligne et colonne on prend les perpendiculaire a la normale

            Vector3 axe1, axe2;
            // Uses the same axes as GetUV, so a point built here gives back the same uv when
            // passed to GetUV.
            if (!GetAxes(out axe1, out axe2))
            {
                return Vector3.Invalid();
            }

            return m_p0 + axe1 * uv[0] + axe2 * uv[1];
        }

        public bool GetAxes(out Vector3 axisU, out Vector3 axisV)
        {
            // Returns false with two invalid vectors for an invalid plane; otherwise both axes are
            // perpendicular unit vectors lying in the plane.
            PlaneType pt = GetPlaneType();
            if (pt == PlaneType.PLANE_INVALID)
            {
                axisU = new Vector3(false);
                axisV = new Vector3(false);

                return false;
            }

            // cas d'un plan parallele a un plan de base
            if (pt == PlaneType.PLANE_PAR_XY)
            {
                axisU = new Vector3(1.0, 0.0, 0.0);
                axisV = new Vector3(0.0, 1.0, 0.0);
                return true;
            }

            if (pt == PlaneType.PLANE_PAR_XZ)
            {
                axisU = new Vector3(1.0, 0.0, 0.0);
                axisV = new Vector3(0.0, 0.0, 1.0);
                return true;
            }

            if (pt == PlaneType.PLANE_PAR_YZ)
            {
                axisU = new Vector3(0.0, 1.0, 0.0);
                axisV = new Vector3(0.0, 0.0, 1.0);
                return true;
            }

            // convert the plane to a norm
            Vector3 normXYZ = m_normal.Normalized();
            if (pt == PlaneType.PLANE_PERP_XY)
            {
                axisV = new Vector3(0.0, 0.0, 1.0);
                // z lies in the plane because c is 0, and z × n is a unit vector perpendicular to
                // both; e.g. n = (1,0,0) gives axisU = (0,1,0).
                axisU = axisV * normXYZ;
            }
            else if (pt == PlaneType.PLANE_PERP_XZ)
            {
                axisU = new Vector3(0.0, 1.0, 0.0);
                axisV = normXYZ * axisU;
            }
            else if (pt == PlaneType.PLANE_PERP_YZ)
            {
                axisU = new Vector3(1.0, 0.0, 0.0);
                axisV = normXYZ * axisU;
            }
            else
            {
                // The line where this plane meets z = 0 gives a horizontal direction within this
                // plane; an ARBITRARY normal has nonzero a and b, so the two planes are never
                // parallel.
                Straight3 str = Intersection(this, new Plane3(0.0, 0.0, 1.0, 0.0));
                axisU = str.GetDir();
                axisV = normXYZ * axisU;
            }

            return true;
        }

        public Vector2 GetUV(Vector3 p)
        {
            PlaneType pt = GetPlaneType();
            if (pt == PlaneType.PLANE_INVALID)
            {
                return Vector2.Invalid();
            }

            // cas d'un plan parallele a un plan de base
            if (pt == PlaneType.PLANE_PAR_XY)
            {
                // Planes parallel to a coordinate plane use the plain coordinate offsets from p0.
                // p is not projected first, and the dropped coordinate is ignored.
                return new Vector2(p[0] - m_p0[0], p[1] - m_p0[1]);
            }

            if (pt == PlaneType.PLANE_PAR_XZ)
            {
                return new Vector2(p[0] - m_p0[0], p[2] - m_p0[2]);
            }

            if (pt == PlaneType.PLANE_PAR_YZ)
            {
                return new Vector2(p[1] - m_p0[1], p[2] - m_p0[2]);
            }

            // convert the plane to a norm
            Vector3 normXYZ = m_normal.Normalized();
            Vector3 lineT, lineU;
            if (pt == PlaneType.PLANE_PERP_XY)
            {
                lineU = new Vector3(0.0, 0.0, 1.0);
                lineT = lineU * normXYZ;
            }
            else if (pt == PlaneType.PLANE_PERP_XZ)
            {
                lineT = new Vector3(0.0, 1.0, 0.0);
                lineU = normXYZ * lineT;
            }
            else if (pt == PlaneType.PLANE_PERP_YZ)
            {
                lineT = new Vector3(1.0, 0.0, 0.0);
                lineU = normXYZ * lineT;
            }
            else
            {
                Straight3 str = Intersection(this, new Plane3(0.0, 0.0, 1.0, 0.0));
                lineT = str.GetDir();
                lineU = normXYZ * lineT;
            }

            // Each helper plane passes through p0 with one unit axis as its normal, so the signed
            // Distance to it is the projected point's coordinate along that axis; planeU has
            // normal lineT and yields u.
            Plane3 planeT = new Plane3(m_p0, lineU);
            Plane3 planeU = new Plane3(m_p0, lineT);
            Vector3 pt_ = GetProjection(p);

            double u = Distance(planeU, pt_);
            double t = Distance(planeT, pt_);

            return new Vector2(u, t);
        }

        public Vector3 GetP0()
        {
            return m_p0;
        }

        public Vector3 GetNormal()
        {
            return m_normal;
        }

        public void GetParameters(out double a, out double b, out double c, out double d)
        {
            a = m_normal[0];
            b = m_normal[1];
            c = m_normal[2];
            d = GetD();
        }

        // v is on the plane iff (v ^ m_normal) + d = 0
        // return -(m_p0 ^ m_normal)
        public double GetD()
        {
            // D = -(p0·n); e.g. p0 = (0,0,2) with n = (0,0,1) gives D = -2.
            return -(m_p0 ^ m_normal);
        }

        // Returns the equation intersection of the plane with the straight: x = straight[0] + straight.GetDir()*k
        public static Vector3 Intersection(Plane3 plane, Straight3 straight)
        {
            // Zero when the straight's direction is perpendicular to the normal, i.e. parallel to
            // the plane, and an invalid vector is returned.
            double cosinus = plane.GetNormal() ^ straight.GetDir();
            if (cosinus == 0.0)
                return Vector3.Invalid();
            // Solves n·(s0 + dir·k) + D = 0 for k; e.g. the plane z = 2 (D = -2) and a straight
            // from the origin along z give k = 2 and the point (0,0,2).
            double coef = -(plane.GetD() + (plane.GetNormal() ^ straight[0])) / cosinus;
            return (straight[0] + straight.GetDir() * coef);
        }

        // Returns the straight intersection of s1 and s2
        public static Straight3 Intersection(Plane3 s1, Plane3 s2)
        {
            Vector3 n1 = s1.GetNormal();
            Vector3 n2 = s2.GetNormal();
            Vector3 vDir = n1 * n2; // If vDir is null, parallel planes
            if (vDir == new Vector3(0.0, 0.0, 0.0))
                return Straight3.Invalid();
            double d1 = s1.GetD();
            double d2 = s2.GetD();

            double cosinus = n1 ^ n2;
            double n1_carre = n1 ^ n1;
            double n2_carre = n2 ^ n2;

            double det = n1_carre * n2_carre - cosinus * cosinus;
            // alpha and beta make x = alpha·n1 + beta·n2 satisfy n1·x = -d1 and n2·x = -d2. det
            // equals |n1|²|n2|² - (n1·n2)², the squared length of vDir, so it is nonzero here.
            double alpha = (d2 * cosinus - d1 * n2_carre) / det;
            double beta = (d1 * cosinus - d2 * n1_carre) / det;

            Vector3 vNp0 = n1 * alpha + n2 * beta;

            // The second point is one direction vector further along, and it differs from the
            // first because vDir is nonzero.
            return new Straight3(vNp0, vNp0 + vDir);
        }

        // try to find the intersection of 3 planes, returns an invalid vector if no intersection
        public Vector3 Intersection(Plane3 p1, Plane3 p2, Plane3 p3)
        {
            // Solves the 3x3 linear system by Cramer's rule using only the three arguments, not
            // this plane; x, A and B are the x, y and z coordinates.
            double x, d;
            double A, B;
            double a1, b1, c1, d1;
            double a2, b2, c2, d2;
            double a3, b3, c3, d3;

            p1.GetParameters(out a1, out b1, out c1, out d1);
            p2.GetParameters(out a2, out b2, out c2, out d2);
            p3.GetParameters(out a3, out b3, out c3, out d3);

            // equations useful for x, y, z :
            // a1 * x + b1 * y + c1 * z = -d1
            // a2 * x + b2 * y + c2 * z = -d2
            // a3 * x + b3 * y + c3 * z = -d3


            if ((d = a1 * b2 * c3 - a1 * c2 * b3 - b1 * a2 * c3 + b1 * c2 * a3 + c1 * a2 * b3 - c1 * b2 * a3) == 0.0)
                return Vector3.Invalid();

            // d is the coefficient determinant, and zero means there is no single common point.
            // Each numerator replaces one column with -d1, -d2 and -d3.
            x = (-d1 * b2 * c3 + d1 * c2 * b3 + b1 * d2 * c3 - b1 * c2 * d3 - c1 * d2 * b3 + c1 * b2 * d3) / d;
            A = (-a1 * d2 * c3 + a1 * c2 * d3 + d1 * a2 * c3 - d1 * c2 * a3 - c1 * a2 * d3 + c1 * d2 * a3) / d;
            B = (-a1 * b2 * d3 + a1 * d2 * b3 + b1 * a2 * d3 - b1 * d2 * a3 - d1 * a2 * b3 + d1 * b2 * a3) / d;

            return new Vector3(x, A, B);
        }

        #region generic plane handling

        // Returns the plane parallel to this one, moved by dist along the normal.
        public Plane3 GetParallel(double dist)
        {
            // Moves p0 by dist times the stored normal, so the shift equals dist only for a unit
            // normal; the normal itself is kept.
            Vector3 v = m_normal * dist;
            return new Plane3(m_p0 + v, m_normal);
        }

        public bool IsParallel(Plane3 s1, Plane3 s2)
        {
            // Exact test that the cross product of the two normals is zero; uses only the
            // arguments.
            return s1.GetNormal() * s2.GetNormal() == new Vector3(0.0, 0.0, 0.0);
        }

        // distance from the Plane3 s to the Vector3 v
        public static double Distance(Plane3 s, Vector3 v)
        {
            // n·v + D is zero on the plane and positive on the side the normal points to. It
            // equals the true signed distance when the normal has unit length.
            return (s.GetNormal() ^ v) + s.GetD();
        }

        #endregion // generic plane handling

        // returns 0 : line outside the plane
        //         1 : line clipped
        //         2 : line inside the plane
        public static int ClipLine(ref Line3 line, Plane3 plane)
        {
            // Ends with Distance >= 0 count as inside, including points lying on the plane.
            double dist0 = Distance(plane, line[0]);
            double dist1 = Distance(plane, line[1]);

            // Trivial cases
            // Dans le plan
            if (dist0 >= 0.0 && dist1 >= 0.0)
                return 2;

            // Dehors du plan
            if (dist0 < 0.0 && dist1 < 0.0)
                return 0;

            // Pas trivial
            Straight3 str = new Straight3(line[0], line[1]);
            // Exactly one end is negative here, so the ends differ and the segment crosses the
            // plane.
            Vector3 vIntersection = Intersection(plane, str);

            // Modifie v0/v1 suivant le cas
            if (dist0 < 0.0)
                line[0] = vIntersection;
            else
                line[1] = vIntersection;

            // The negative end is replaced; e.g. plane z = 0 with normal (0,0,1) turns the segment
            // (0,0,-1) to (0,0,1) into (0,0,0) to (0,0,1).
            return 1;

        }

        // Arguments are contained surface, contour and plane in global system. Assume that the contour is closed
        public static void ClipPolygon(List<Vector3> polyIn, Plane3 plane, List<Vector3> polyOut)
        {
            // Appends to polyOut without clearing it, and an empty input adds nothing. The modulo
            // wraps the last vertex to the first, so the closing edge is clipped too.
            int nbPoint = polyIn.Count;
            for (int i = 0; i < nbPoint; ++i)
            {
                Vector3 v0 = polyIn[i];
                Vector3 v1 = polyIn[(i + 1) % nbPoint];

                double dist0 = Distance(plane, v0);
                double dist1 = Distance(plane, v1);

                // 1st point is inside the plane
                if (dist0 >= 0.0)
                    polyOut.Add(v0);

                // Create point on the plane
                if (dist0 > 0.0 && dist1 < 0.0)
                {
                    // A new point is made only on a strict sign change, so a vertex lying on the
                    // plane is added once, through the dist0 >= 0 rule, and not again as an
                    // intersection.
                    Straight3 str = new Straight3(v0, v1);
                    Vector3 vIntersection = Intersection(plane, str);
                    polyOut.Add(vIntersection);
                }
                else if (dist0 < 0.0 && dist1 > 0.0)
                {
                    Straight3 str = new Straight3(v0, v1);
                    Vector3 vIntersection = Intersection(plane, str);
                    polyOut.Add(vIntersection);
                }
            }
        }

    } // End of class Plane3
} // End of namespace Renmevik.Math
