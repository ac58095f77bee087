/*
 * Three-component double vector with a validity flag, used as both point and direction by the
 * plane and straight types. Arithmetic operators build new vectors through the (x, y, z)
 * constructor, so their results are valid whatever the flags of the operands. ^ is the dot
 * product, and * between two vectors is the cross product. Equality compares the three components
 * exactly and the flag as well, so a zero vector marked invalid differs from new Vector3(0,0,0).
 * Read and Write use the same field order, x, y, z and then the flag, and must stay in step.
 */
using Renmevik.Common;
using System;

namespace Renmevik.Math
{
    /// <summary>
    /// Vector3 is represented by x,y,z
    /// </summary>
    public struct Vector3
    {
		// Attributes
        private double m_x;         // x component of the vector
        private double m_y;         // y component of the vector
        private double m_z;         // z component of the vector
        /// <summary>
        /// Set false by Invalid() and Vector3(false) to mark a failed result; the components stay
        /// readable.
        /// </summary>
        private bool m_isValid;     // validity

		// Constructors
        public Vector3(Vector3 v)
        {
            m_x = v.m_x;
            m_y = v.m_y;
            m_z = v.m_z;
            // Copies the flag too, unlike the component constructor, which always marks the result
            // valid.
            m_isValid = v.m_isValid;
        }

        public Vector3(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
            m_isValid = true;
        }

        public Vector3(bool valid)
        {
            m_x = 0.0;
            m_y = 0.0;
            m_z = 0.0;
            // Components are zero whatever the flag.
            m_isValid = valid;
        }

		// Properties
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

		// Methods
        public static Vector3 Invalid()
        {
            return new Vector3(false);
        }

		// Operators
        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public double Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        public double this[int i]
        {
            get
            {
                if (i == 0)
                    return m_x;
                if (i == 1)
                    return m_y;
                if (i == 2)
                    return m_z;

                // Any index outside 0..2 reads NaN and writes nothing.
                return Double.NaN;
            }
            set
            {
                if (i == 0)
                    m_x = value;
                if (i == 1)
                    m_y = value;
                if (i == 2)
                    m_z = value;
            }
        }

		// Methods
        public void Set(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
            // Set also marks the vector valid again.
            m_isValid = true;
        }

		// Operators
        public static Vector3 operator +(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.m_x + v2.m_x, v1.m_y + v2.m_y, v1.m_z + v2.m_z);
        }

        public static Vector3 operator -(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.m_x - v2.m_x, v1.m_y - v2.m_y, v1.m_z - v2.m_z);
        }

        public static Vector3 operator -(Vector3 v1)
        {
            return new Vector3(-v1.m_x, -v1.m_y, -v1.m_z);
        }

        public static Vector3 operator *(Vector3 v1, double c)
        {
            return new Vector3(v1.m_x * c, v1.m_y * c, v1.m_z * c);
        }

        public static Vector3 operator *(double c, Vector3 v1)
        {
            return new Vector3(v1.m_x * c, v1.m_y * c, v1.m_z * c);
        }

        public static Vector3 operator /(Vector3 v1, double c)
        {
            return new Vector3(v1.m_x / c, v1.m_y / c, v1.m_z / c);
        }

        public static double operator ^(Vector3 v1, Vector3 v2)
        {
            return v1.m_x * v2.m_x + v1.m_y * v2.m_y + v1.m_z * v2.m_z;
        }

        public static Vector3 operator *(Vector3 v1, Vector3 v2)
        {
            // Right-handed cross product, e.g. (1,0,0) * (0,1,0) = (0,0,1); swapping the operands
            // flips the sign.
            return new Vector3(v1.m_y * v2.m_z - v1.m_z * v2.m_y, v1.m_z * v2.m_x - v1.m_x * v2.m_z, v1.m_x * v2.m_y - v1.m_y * v2.m_x);
        }

        public static bool operator ==(Vector3 v1, Vector3 v2)
        {
            return (v1.m_x == v2.m_x) && (v1.m_y == v2.m_y) && (v1.m_z == v2.m_z) && (v1.m_isValid == v2.m_isValid);
        }

        public static bool operator !=(Vector3 v1, Vector3 v2)
        {
            return !(v1 == v2);
        }

		// Methods
        // Returns the length of the vector
        public double Length()
        {
            return System.Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z);
        }

        // Returns the lenth of the vector, squared
        public double LengthSquared()
        {
            return m_x * m_x + m_y * m_y + m_z * m_z;
        }

        // Returns the normalized vector3
        public Vector3 Normalized()
        {
            double lenght = this.Length();
            // A zero-length vector is returned unchanged instead of dividing by zero, so callers
            // that need a direction must test for zero themselves.
            if (lenght == 0.0)
                return this;
            return this / lenght;
        }

        // Returns a new vector considering the given coefficients for every axis
        public Vector3 Scale(double fx, double fy, double fz)
        {
            return new Vector3(this.m_x * fx, this.m_y * fy, this.m_z * fz);
        }

        // Returns a new vector considering the given coefficients for every axis
        public Vector3 Scale(Vector3 f)
        {
            return new Vector3(this.m_x * f.m_x, this.m_y * f.m_y, this.m_z * f.m_z);
        }
        // Projects the vector m_z=0 and returns it as Vector2
        private Vector2 Projection()
        {
            // Drops z.
            return new Vector2(this.m_x, this.m_y);
        }

        private DirectionXYZ Direction()
        {
            // Bit 0 marks a nonzero x, bit 1 a nonzero y and bit 2 a nonzero z, and only a single
            // set bit names an axis. E.g. (0,5,0) gives 2 and DIR_Y, while (1,1,0) gives 3 and the
            // zero vector gives 0, both DIR_ARBITRARY.
            int a = (m_x == 0.0 ? 0 : 1) + ((m_y == 0.0 ? 0 : 1) << 1) + ((m_z == 0.0 ? 0 : 1) << 2);

            if (a == 1)
                return DirectionXYZ.DIR_X;
            else if (a == 2)
                return DirectionXYZ.DIR_Y;
            else if (a == 4)
                return DirectionXYZ.DIR_Z;
            else
                return DirectionXYZ.DIR_ARBITRARY;
        }

        // Returns the Euclidean distance between the two vectors
        public static double Distance(Vector3 v1, Vector3 v2)
        {
            return System.Math.Sqrt(DistanceSquared(v1, v2));
        }

        // Returns the squared Euclidean distance between the two vectors
        public static double DistanceSquared(Vector3 v1, Vector3 v2)
        {
            return (v1.m_x - v2.m_x) * (v1.m_x - v2.m_x) + (v1.m_y - v2.m_y) * (v1.m_y - v2.m_y) + (v1.m_z - v2.m_z) * (v1.m_z - v2.m_z);
        }

        // Performs linear interpolation between two vectors
        public static Vector3 Interpolate(Vector3 v1, Vector3 v2, double f)
        {
            return v1 + (v2 - v1) * f;
        }

        public static double Sinus(Vector3 v1, Vector3 v2)
        {
            Vector3 v1n = v1.Normalized();
            Vector3 v2n = v2.Normalized();

            // Length of the cross product of the unit vectors, so the result is never negative and
            // lies in [0,1] for nonzero inputs; a zero input yields 0.
            Vector3 c = v1n * v2n;

            return c.Length();
        }

        public static double Cosinus(Vector3 v1, Vector3 v2)
        {
            Vector3 v1n = v1.Normalized();
            Vector3 v2n = v2.Normalized();

            return v1n ^ v2n;
        }

        public static double Tangens(Vector3 v1, Vector3 v2)
        {
            Vector3 v1n = v1.Normalized();
            Vector3 v2n = v2.Normalized();

            Vector3 c = v1n * v2n;

            double sinus = c.Length();
            double cosinus = v1n ^ v2n;
            // When the cosine is exactly zero, double.MaxValue stands for an infinite tangent.
            // Otherwise the sign follows the cosine, since the sine here is never negative.
            if (cosinus != 0)
                return sinus / cosinus;

            return double.MaxValue;
        }

        public static Vector3 GetUnit(int dir)
        {
            if (dir < 0 || dir >= 3)
                return Invalid();
            // Indices outside 0..2 return an invalid vector; otherwise the result is the axis unit
            // vector, e.g. 2 gives (0,0,1).
            Vector3 v = new Vector3(0.0, 0.0, 0.0);
            v[dir] = 1.0;
            return v;
        }

        public void Read(IStreamReader reader)
        {
            // The order must match Write: three doubles, then the flag.
            m_x = reader.ReadDouble();
            m_y = reader.ReadDouble();
            m_z = reader.ReadDouble();
            m_isValid = reader.ReadBool();
        }

        public void Write(IStreamWriter writer)
        {
            writer.WriteDouble(m_x);
            writer.WriteDouble(m_y);
            writer.WriteDouble(m_z);
            writer.WriteBool(m_isValid);
        }

        public override string ToString()
        {
            // Two decimals per component; the validity flag is not shown.
            return String.Format("{0:0.00} {1:0.00} {2:0.00}", X, Y, Z);
        }

    } // End of class Vector3
} // End of namespace Renmevik.Math
