/*
 * Provides a variable-length vector of doubles with a validity flag, and a 3D line given by two
 * Vector3 endpoints. Vector keeps its components in a heap array, so assigning one Vector to
 * another shares that array; the copy constructor and Clone give independent storage. When sizes
 * differ, operations on two vectors return Invalid() (size 0, no array), and the scalar product
 * returns 0. Out-of-range indexing reads NaN and ignores writes. Line3.GetT maps a point to its
 * line parameter.
 */
using System;
using Renmevik.Common;

using mtx = Renmevik.Math;
namespace Renmevik.Math
{
	// ====================================================================================
	/// <summary>
	/// Vector.
	/// </summary>
	public struct Vector
	{
		// construct a zero vector of the given size
		public Vector(int size)
		{
			// A size of zero or less leaves the array null and marks the vector invalid.
			m_size = size;
			m_comp = (m_size>0) ? new double[m_size] : null;
			for(int i=0; i<m_size; i++)
			{
				m_comp[i] = 0;
			}
			m_isValid = (m_size>0);
		}
		// construct an invalid vector
		public Vector(Boolean valid)
		{
			m_size = 0;
			m_comp = null;
			// Passing true yields a size-0 vector with no array that still reports valid.
			m_isValid = valid;
		}

		// copy constructor
		public Vector(Vector v)
		{
			m_size = v.m_size;
			// Allocates a fresh array so later writes to either vector do not affect the other.
			m_comp = (m_size>0) ? new double[m_size] : null;
			for(int i=0; i<m_size; i++)
			{
				m_comp[i] = v.m_comp[i];
			}
			m_isValid = v.m_isValid;
		}

		public Vector(double[] comp)
		{
			// A null array gives an invalid vector, but an empty array gives a size-0 vector that
			// reports valid.
			if(comp == null)
			{
				m_size = 0;
				m_comp = null;
				m_isValid = false;
			}
			else
			{
				m_size = comp.Length;
				m_comp = (m_size>0) ? new double[m_size] : null;
				for(int i=0; i<m_size; i++)
				{
					m_comp[i] = comp[i];
				}
				m_isValid = true;
			}
		}

		public Vector Clone()
		{
			return new Vector(this);
		}

		// construct 2D vector
		public Vector(double x, double y)
		{
			m_size	  = 2;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_isValid = true;
		}

		// construct 3D vector
		public Vector(double x, double y, double z)
		{
			m_size	  = 3;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_isValid = true;
		}
		// construct 4D vector
		public Vector(double x, double y, double z, double w)
		{
			m_size	  = 4;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = w;
			m_isValid = true;
		}

		// construct 5D vector
		public Vector(double x, double y, double z, double u, double v)
		{
			m_size	  = 5;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_isValid = true;
		}

		// construct 6D vector
		public Vector(double x, double y, double z, double u, double v, double w)
		{
			m_size	  = 6;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_isValid = true;
		}
		// construct 7D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t)
		{
			m_size	  = 7;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_isValid = true;
		}

		// construct 8D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t, double s)
		{
			m_size	  = 8;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_comp[7] = s;
			m_isValid = true;
		}

		// construct 9D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t, double s, double r)
		{
			m_size	  = 9;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_comp[7] = s;
			m_comp[8] = r;
			m_isValid = true;
		}

		// construct 10D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t, double s, double r, double q)
		{
			m_size	  = 10;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_comp[7] = s;
			m_comp[8] = r;
			m_comp[9] = q;
			m_isValid = true;
		}

		// construct 11D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t, double s, double r, double q, double p)
		{
			m_size	  = 11;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_comp[7] = s;
			m_comp[8] = r;
			m_comp[9] = q;
			m_comp[10] = p;
			m_isValid = true;
		}

		// construct 12D vector
		public Vector(double x, double y, double z, double u, double v, double w, double t, double s, double r, double q, double p, double o)
		{
			m_size	  = 12;
			m_comp	  = new double[m_size];
			m_comp[0] = x;
			m_comp[1] = y;
			m_comp[2] = z;
			m_comp[3] = u;
			m_comp[4] = v;
			m_comp[5] = w;
			m_comp[6] = t;
			m_comp[7] = s;
			m_comp[8] = r;
			m_comp[9] = q;
			m_comp[10] = p;
			m_comp[11] = o;
			m_isValid = true;
		}
		// construct 3D vector for a Vector3
		public Vector(mtx.Vector3 v)
		{
			m_size	  = 3;
			m_comp	  = new double[m_size];
			m_comp[0] = v[0];
			m_comp[1] = v[1];
			m_comp[2] = v[2];
			m_isValid = true;
		}

		// construct 4D vector for a Vector3 with extra value
		public Vector(mtx.Vector3 v, double val)
		{
			m_size	  = 4;
			m_comp	  = new double[m_size];
			m_comp[0] = v[0];
			m_comp[1] = v[1];
			m_comp[2] = v[2];
			m_comp[3] = val;
			m_isValid = true;
		}

		// access
		public Boolean IsValid
		{
			get
			{
				return m_isValid;
			}
			set
			{
				// The flag is set independently of the contents, so a vector holding components
				// can be marked invalid.
				m_isValid = value;
			}
		}

		public static Vector Invalid()
		{
			return new Vector(false);
		}
		public int GetSize()
		{
			return m_size;
		}

		public void Resize(int size)
		{
			// Discards existing components: the new array is all zeros, not a copy of the old
			// values.
			m_size = size;
			m_comp = (m_size>0) ? new double[m_size] : null;
			for(int i=0; i<m_size; i++)
			{
				m_comp[i] = 0;
			}
			m_isValid = (m_size>0);
		}

		public double this[int i] 
		{
			get 
			{
				// Reads outside 0..size-1, or on a vector without an array, give NaN; writes there
				// are ignored.
				if(m_comp == null || i<0 || i>=m_comp.Length)
				{
					return Double.NaN;
				}
				
				return m_comp[i];
			}
			set 
			{
				if(m_comp != null && i>=0 && i<m_comp.Length)
				{
					m_comp[i] = value;
				}
			}
		}

		public static Vector GetUnit(int size, int dir)
		{
			if(dir < 0 || dir >= size)
			{
				return Invalid();
			}

			Vector ret = new Vector(size);
			// GetUnit(3, 1) gives (0, 1, 0); a dir outside 0..size-1 gives Invalid().
			ret[dir] = 1;
			return ret;
		}

		public Vector Normalized()
		{
			double l = Length();
			// A zero-length vector is returned unchanged, and that copy shares its array with this
			// vector; otherwise (3, 4) becomes (0.6, 0.8).
			if(l == 0)
				return this;
			else
				return this * (1/l);
		}

		public static double Distance(Vector v1, Vector v2)
		{
			return (v2-v1).Length();
		}

		public static Vector Interpolate(Vector v1, Vector v2, double f)
		{
			// f = 0 gives v1, f = 1 gives v2, f = 0.5 the midpoint; values outside 0..1
			// extrapolate, and mismatched sizes propagate as Invalid().
			return v1 + (v2-v1)*f;
		}

		public double Length()
		{
			// Euclidean norm via the scalar product.
			return System.Math.Sqrt(this^this);
		}

		public Vector GetSubVector(int first, int last)
		{
			// Holds components first..last inclusive, e.g. GetSubVector(1, 2) of (a, b, c) is (b,
			// c); indices past this vector's end read as NaN, and last < first gives an invalid
			// vector.
			Vector ret = new Vector(last - first + 1);
			
			for(int i=first; i<=last; i++)
			{
				ret[i-first] = this[i];
			}
			return ret;
		}

		// operators
		public static Boolean operator == (Vector v1, Vector v2)
		{
			// Size and validity must match before components are compared; two size-0 vectors with
			// equal flags are equal.
			if(v1.m_size != v2.m_size)
			{
				return false;
			}
			if(v1.m_isValid != v2.m_isValid)
			{
				return false;
			}

			for(int i=0; i<v1.m_size; i++)
			{
				if(v1.m_comp[i] != v2.m_comp[i])
				{
					return false;
				}
			}
			return true;
		}
		public static Boolean operator != (Vector v1, Vector v2)
		{
			return !(v1==v2);
		}
		// scalar product ("^" for lack of more suitable operator)
		public static double operator ^ (Vector v1, Vector v2)
		{
			// A size mismatch yields 0, the same value as for orthogonal vectors.
			if(v1.m_size != v2.m_size)
			{
				return 0;
			}

			double d = 0;
			for(int i=0; i<v1.m_size; i++)
			{
				d += v1.m_comp[i] * v2.m_comp[i];
			}
			return d;
		}
		// vector add
		public static Vector operator + (Vector v1, Vector v2)
		{
			if(v1.m_size != v2.m_size)
			{
				return Invalid();
			}

			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = v1.m_comp[i] + v2.m_comp[i];
			}
			return v;
		}

		// vector subtraction
		public static Vector operator - (Vector v1, Vector v2)
		{
			if(v1.m_size != v2.m_size)
			{
				return Invalid();
			}

			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = v1.m_comp[i] - v2.m_comp[i];
			}
			return v;
		}

		// multiplications
		// 	multiplication by scalar, right
		public static Vector operator * (Vector v1, double c)
		{
			// A size-0 operand produces new Vector(0), which is invalid, so Invalid() propagates
			// through scaling and negation.
			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = v1.m_comp[i] * c;
			}
			return v;
		}

		//  multiplication by scalar, left
		public static Vector operator * (double c, Vector v1)
		{
			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = v1.m_comp[i] * c;
			}
			return v;
		}
		// invert
		public static Vector operator - (Vector v1)
		{
			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = -v1.m_comp[i];
			}
			return v;
		}

		// multiplication by a matrix
		public static Vector operator * (Vector v, Matrix M)
		{
			// Treats v as a row vector: an n-component v times an n×m Matrix gives m components,
			// each the sum of v[row]*M[row,col]; (1, 2) times rows (3, 4) and (5, 6) gives (13,
			// 16).
			if(v.m_size != M.GetNbrOfRows())
			{
				return Invalid();
			}

			Vector vres = new Vector(M.GetNbrOfCols());
			for(int col = 0; col < M.GetNbrOfCols(); col++)
			{
				double accu = 0;
				for(int row = 0; row < v.m_size; row++)
				{
					accu += v.m_comp[row] * M[row,col];
				}
				vres.m_comp[col] = accu;
			}
			return vres;
		}

		// maximum/minimum
		public static Vector minimum(Vector v1, Vector v2)
		{
			if(v1.m_size != v2.m_size)
			{
				return Invalid();
			}

			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				// Component-wise, e.g. minimum((1, 5), (3, 2)) is (1, 2).
				v.m_comp[i] = System.Math.Min(v1.m_comp[i], v2.m_comp[i]);
			}
			return v;
		}
		public static Vector maximum(Vector v1, Vector v2)
		{
			if(v1.m_size != v2.m_size)
			{
				return Invalid();
			}

			Vector v = new Vector(v1.m_size);
			for(int i=0; i<v1.m_size; i++)
			{
				v.m_comp[i] = System.Math.Max(v1.m_comp[i], v2.m_comp[i]);
			}
			return v;
		}

		public void Read(IStreamReader reader)
		{
			// Layout is the int size, that many doubles, then the validity flag, matching Write; a
			// stored size of 0 yields an empty array rather than null.
			m_size = reader.ReadInt();
			m_comp = new double[m_size];
			for(int i=0; i<m_size; i++)
			{
				m_comp[i] = reader.ReadDouble();
			}
			m_isValid = reader.ReadBool();
		}

		public void Write(IStreamWriter writer)
		{
			writer.WriteInt(m_size);
			for(int i=0; i<m_size; i++)
			{
				writer.WriteDouble(m_comp[i]);
			}
			writer.WriteBool(m_isValid);
		}

		int m_size;
		double[] m_comp;

		bool m_isValid;
	}
	// ====================================================================================
	/// <summary>
	/// Line3.
	/// </summary>
	public struct Line3
	{
		public Line3(Vector3 v0, Vector3 v1)
		{
			m_v0		= v0;
			m_v1		= v1;
			m_isValid	= true;
		}

		public Line3(Boolean valid)
		{
			m_v0		= new Vector3(0, 0, 0);
			m_v1		= new Vector3(0, 0, 0);
			m_isValid	= valid;
		}

		public Boolean IsValid
		{
			get
			{
				return m_isValid;
			}
			set
			{
				m_isValid = value;
			}
		}

		public static Line3 Invalid()
		{
			return new Line3(false);
		}
			
		/// <summary>
		/// Indices 0 and 1 are the endpoints; other indices read as Vector3.Invalid() and writes to
		/// them are ignored.
		/// </summary>
		public Vector3 this[int i] 
		{
			get 
			{
				if(i == 0)
				{
					return m_v0;
				}
				else if(i == 1)
				{
					return m_v1;
				}
				return Vector3.Invalid();
			}
			set 
			{
				if(i == 0)
				{
					m_v0 = value;
				}
				if(i == 1)
				{
					m_v1 = value;
				}
			}
		}

		public static Boolean operator == (Line3 line1, Line3 line2)
		{
			// Endpoint order matters: a line and its reverse compare unequal.
			return line1.m_v0 == line2.m_v0 && line1.m_v1 == line2.m_v1 && line1.m_isValid == line2.m_isValid;
		}
		public static Boolean operator != (Line3 line1, Line3 line2)
		{
			return !(line1 == line2);
		}

		public double GetT(Vector3 p)
		{
			double ret = 0;
			// An invalid point or a line with equal endpoints gives 0, the same result as a point
			// at m_v0.
			if(!(p.IsValid && m_v0!=m_v1))
			{
				return 0;
			}
			// Solves p = v0 + t*(v1 - v0) along one coordinate only: x when its extent exceeds
			// y's, else y when it exceeds z's, else z. Other coordinates are not checked, so p
			// need not lie on the line; v0 = (0,0,0), v1 = (2,0,0), p = (1,5,5) gives t = 0.5.
			if(System.Math.Abs(m_v0[0]-m_v1[0])>System.Math.Abs(m_v0[1]-m_v1[1]))// if not to close to z-isoplane
			{
				ret = ( p[0] - m_v0[0] ) / ( m_v1[0] - m_v0[0] );
			}
			else if(System.Math.Abs(m_v0[1]-m_v1[1])>System.Math.Abs(m_v0[2]-m_v1[2])) // if not to close to x-isoplane
			{
				ret = ( p[1] - m_v0[1] ) / ( m_v1[1] - m_v0[1] );
			}
			else
			{
				ret = ( p[2] - m_v0[2] ) / ( m_v1[2] - m_v0[2] );
			}

			return ret;
		}

		// variables
		private Vector3 m_v0;
		private Vector3 m_v1;

		private Boolean m_isValid;
	}
}
