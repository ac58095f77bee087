/*
 * Holds a 3×3 matrix of doubles plus a validity flag, used as a 2D affine transform on row
 * vectors: a point (x, y) is treated as (x, y, 1) and multiplied on the left, so the third row
 * carries the translation. Factory methods build rotation, scale and translation matrices.
 * Operator * composes them so that v*(A*B) applies A first. Adjoint, Determinant and Inverse are
 * built from 2×2 minors.
 */
using System;
using Renmevik.Common;

namespace Renmevik.Math
{
	/// <summary>
	/// A value type: assignment copies all nine elements, and default(Matrix3) has zero elements
	/// and m_isValid false, the same state as Invalid().
	/// </summary>
	public struct Matrix3
	{
		// constructor
		// constructor for invalid Matrix3 - don't make it public, to avoid ambiguity with other constructors
		private Matrix3 (Boolean constructorForInvalidMatrix3)
		{
			m_00 = 0;	m_01 = 0;	m_02 = 0; 
			m_10 = 0;	m_11 = 0;	m_12 = 0;
			m_20 = 0;	m_21 = 0;	m_22 = 0;

			m_isValid = false;
		}	

		// copy constructor
		public Matrix3(Matrix3 M)
		{
			m_00 = M.m_00;	m_01 = M.m_01;	m_02 = M.m_02; 
			m_10 = M.m_10;	m_11 = M.m_11;	m_12 = M.m_12;
			m_20 = M.m_20;	m_21 = M.m_21;	m_22 = M.m_22;

			m_isValid = M.IsValid;
		}
		// constructor from Doubles
		public Matrix3(double a00, double a01, double a02,
			double a10, double a11, double a12,
			double a20, double a21, double a22)
		{
			m_00 = a00;		m_01 = a01;		m_02 = a02; 
			m_10 = a10;		m_11 = a11;		m_12 = a12;
			m_20 = a20;		m_21 = a21;		m_22 = a22;

			// Any matrix built from explicit elements counts as valid, so every arithmetic result
			// built through this constructor is flagged valid even when an operand was invalid.
			m_isValid = true;
		}

		// access
		public Boolean IsValid  { get{ return m_isValid; } }

		/// <summary>
		/// Mutates this instance and marks it valid; the returned value is a separate struct copy
		/// taken after the update.
		/// </summary>
		public Matrix3 Set(double a00, double a01, double a02,
				double a10, double a11, double a12,
				double a20, double a21, double a22)
		{
			m_00 = a00; 	m_01 = a01; 	m_02 = a02; 
			m_10 = a10; 	m_11 = a11; 	m_12 = a12; 
			m_20 = a20; 	m_21 = a21; 	m_22 = a22; 

			m_isValid = true;

			return this;
		}

		public double this [int row, int col] 
		{
			get 
			{
				// Indices outside 0..2 return double.MaxValue instead of throwing; writes there
				// are silently dropped.
				if (row < 0 || row >= 3 || col < 0 || col >= 3)
				{
					return double.MaxValue;
				}

				if (row == 0) 
				{
					if (col == 0) 
					{
						return m_00;
					} 
					else if (col == 1) 
					{
						return m_01;
					} 
					else if (col == 2) 
					{
						return m_02;
					}
				} 
				else if (row == 1) 
				{
					if (col == 0) 
					{
						return m_10;
					} 
					else if (col == 1) 
					{
						return m_11;
					} 
					else if (col == 2) 
					{
						return m_12;
					}
				}
				else if (row == 2) 
				{
					if (col == 0) 
					{
						return m_20;
					} 
					else if (col == 1) 
					{
						return m_21;
					} 
					else if (col == 2) 
					{
						return m_22;
					}
				}
				return double.MaxValue;
			}
			set 
			{
				if (row < 0 || row >= 3 || col < 0 || col >= 3)
				{
					return;
				}
				if (row == 0) 
				{
					if (col == 0) 
					{
						m_00 = value;
					} 
					else if (col == 1) 
					{
						m_01 = value;
					} 
					else if (col == 2) 
					{
						m_02 = value;
					}
				} 
				else if (row == 1) 
				{
					if (col == 0) 
					{
						m_10 = value;
					} 
					else if (col == 1) 
					{
						m_11 = value;
					} 
					else if (col == 2) 
					{
						m_12 = value;
					}
				}
				else if (row == 2) 
				{
					if (col == 0) 
					{
						m_20 = value;
					} 
					else if (col == 1) 
					{
						m_21 = value;
					} 
					else if (col == 2) 
					{
						m_22 = value;
					}
				}
			}
		}

		// operators
		public static Matrix3 operator *(Matrix3 Mthis, Matrix3 M )
		{
			// Row-by-column product built from RCD; with row vectors v*(A*B) equals (v*A)*B, so
			// A's transform is applied before B's.
			return new Matrix3(
				RCD(Mthis, M, 0, 0), RCD(Mthis, M, 0, 1), RCD(Mthis, M, 0, 2),
				RCD(Mthis, M, 1, 0), RCD(Mthis, M, 1, 1), RCD(Mthis, M, 1, 2),
				RCD(Mthis, M, 2, 0), RCD(Mthis, M, 2, 1), RCD(Mthis, M, 2, 2));
		}
		public static Matrix3 operator *(Matrix3 M, double d)
		{
			return new Matrix3(
				M[0, 0]*d, M[0, 1]*d, M[0, 2]*d, 
				M[1, 0]*d, M[1, 1]*d, M[1, 2]*d, 
				M[2, 0]*d, M[2, 1]*d, M[2, 2]*d);
		}


		public static Boolean operator ==(Matrix3 M2, Matrix3 M)
		{
			// Two invalid matrices with matching elements compare equal, e.g. Invalid() ==
			// Invalid(). A valid and an invalid matrix never compare equal. Elements use double
			// ==, so a NaN element makes a matrix unequal even to itself.
			if( M2.m_isValid != M.m_isValid)
				return false;
			return	M2.m_00==M.m_00 && M2.m_01==M.m_01 && M2.m_02==M.m_02 &&
				M2.m_10==M.m_10 && M2.m_11==M.m_11 && M2.m_12==M.m_12 &&
				M2.m_20==M.m_20 && M2.m_21==M.m_21 && M2.m_22==M.m_22;
		}
		public static Boolean operator !=(Matrix3 M2, Matrix3 M)
		{
			return !(M2==M);
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (!(obj is Matrix3))
				return false;
			return this == (Matrix3) obj;
		}
		// ugly hash function
		public override int GetHashCode()
		{
			// Uses only three elements, so matrices differing elsewhere collide, but equal
			// matrices still hash equally; Identity gives 1000000 + 0 + 100 = 1000100.
			return (int)(1000000*this[0,0] + 10000*this[0,1] + 100*this[1,1]);
		}

		//  multiplication by vectors
		public static Vector3 operator *(Vector3 v, Matrix3 M)
		{
			return new Vector3(
				v.X*M.m_00 + v.Y*M.m_10 + v.Z*M.m_20,
				v.X*M.m_01 + v.Y*M.m_11 + v.Z*M.m_21,
				v.X*M.m_02 + v.Y*M.m_12 + v.Z*M.m_22);
		}
		public static Vector2 operator *(Vector2 v, Matrix3 M)
		{
			// Treats v as (x, y, 1): the third row adds the translation and the third column is
			// dropped, so Translate(3, 4) maps (1, 1) to (4, 5).
			return new Vector2(
				v.X*M.m_00 + v.Y*M.m_10 + M.m_20,
				v.X*M.m_01 + v.Y*M.m_11 + M.m_21);
		}

		// operations on matrice
		public Matrix3 Transpose()
		{
			return new Matrix3(m_00,m_10,m_20,
						   m_01,m_11,m_21,
						   m_02,m_12,m_22);
		}
		public Matrix3 Inverse()
		{
			//	Adjoint is the transposed Matrix of Cofactors
			double det = Determinant();
			// For a singular matrix 1/det is infinity in double arithmetic, so the entries come
			// out infinite or NaN rather than raising an exception; check IsSingular first where
			// that matters.
			return Adjoint()*(1/det);
		}
		public Matrix3 Adjoint()
		{
			// Identity is only a starting value; all nine entries are overwritten. Entry [i,j] is
			// the signed cofactor of element [j,i], e.g. [0,1] deletes row 1 and column 0, leaving
			// rows 0,2 and columns 1,2.
			Matrix3 A = Identity();
			A[0,0] =  MINOR(this, 1, 2, 1, 2);
			A[0,1] = -MINOR(this, 0, 2, 1, 2);
			A[0,2] =  MINOR(this, 0, 1, 1, 2);
			A[1,0] = -MINOR(this, 1, 2, 0, 2);
			A[1,1] =  MINOR(this, 0, 2, 0, 2);
			A[1,2] = -MINOR(this, 0, 1, 0, 2);
			A[2,0] =  MINOR(this, 1, 2, 0, 1);
			A[2,1] = -MINOR(this, 0, 2, 0, 1);
			A[2,2] =  MINOR(this, 0, 1, 0, 1);
			return A;
		}
		public double Determinant()
		{
			// Cofactor expansion along row 0; Scale(2, 3) gives 2*(3*1 - 0*0) - 0 + 0 = 6.
			return m_00*MINOR(this,1,2,1,2) - m_01*MINOR(this,1,2,0,2) + m_02*MINOR(this,1,2,0,1);
		}
		public Boolean IsSingular()
		{
			// Exact comparison with zero, so a nearly singular matrix counts as non-singular.
			return(Determinant()==0);
		}

		public Vector2 Transform(Vector2 v)
		{
			return (new Vector2(v.X*m_00 + v.Y*m_10 + m_20, v.X*m_01 + v.Y*m_11 + m_21));
		}

		// static helper methods
		// --> construct stangard matrices
		public static Matrix3 Invalid()
		{
			return new Matrix3(false);
		}
		public static Matrix3 Identity()
		{
			return new Matrix3( 1, 0, 0, 
						0, 1, 0,
						0, 0, 1);
		}
		public static Matrix3 Rotate(double angle)
		{
			double sina = System.Math.Sin(angle);
			double cosa = System.Math.Cos(angle);
			// With row vectors this turns points from the +x axis toward +y by angle radians:
			// Rotate(π/2) maps (1, 0) to (0, 1).
			return new Matrix3(cosa, sina, 0,
				-sina, cosa, 0,
				0, 0, 1);
		}
		public static Matrix3 Rotate(Vector2 c, double angle)
		{
			// Moves c to the origin, rotates, then moves back, so c itself stays fixed.
			return Translate(-c) * Rotate(angle) * Translate(c);
		}
		public static Matrix3 Scale(double x, double y)
		{
			return new Matrix3(x, 0, 0,
				0, y, 0,
				0, 0, 1);
		}
		public static Matrix3 Scale(Vector2 s)
		{
			return new Matrix3(s.X, 0, 0,
				0, s.Y, 0,
				0, 0, 1);
		}
		public static Matrix3 Scale(Vector2 c, Vector2 s)
		{
			// Scales about c: the third row c*(1-s) keeps c fixed, e.g. c = (2, 2), s = (3, 3)
			// maps (2, 2) to 6-4 = 2 and (3, 3) to 9-4 = 5.
			return new Matrix3(s.X, 0, 0,
				0, s.Y, 0,
				c.X*(1-s.X), c.Y*(1-s.Y), 1);
		}
		public static Matrix3 Translate(double x, double y)
		{
			return new Matrix3(1, 0, 0,
				0, 1, 0,
				x, y, 1);
		}
		public static Matrix3 Translate(Vector2 c)
		{
			return new Matrix3(1, 0, 0,
				0, 1, 0,
				c.X, c.Y, 1);
		}

		// private methods
		private static Double RCD(Matrix3 A, Matrix3 B, int i, int j)
		{
			// Dot product of row i of A with column j of B.
			return A[i,0]*B[0,j]+A[i,1]*B[1,j]+A[i,2]*B[2,j];
		}
		private static double MINOR(Matrix3 M, int r0, int r1, int c0, int c1)
		{
			// Determinant of the 2×2 submatrix at rows r0,r1 and columns c0,c1.
			return M[r0,c0]*M[r1,c1]-M[r1,c0]*M[r0,c1];
		}

		public override String ToString()
		{
			if (!m_isValid)
				return  "(invalid)";

			return String.Format("({0},{1},{2}) ({3},{4},{5}) ({6},{7},{8})", m_00, m_01, m_02, m_10, m_11, m_12, m_20, m_21, m_22);
		}

		/// <summary>
		/// The layout is the nine elements row by row, then the validity flag. It must match Write.
		/// </summary>
		public void Read( IStreamReader reader )
		{
			m_00 = reader.ReadDouble( );	m_01 = reader.ReadDouble( );	m_02 = reader.ReadDouble( );
			m_10 = reader.ReadDouble( );	m_11 = reader.ReadDouble( );	m_12 = reader.ReadDouble( );
			m_20 = reader.ReadDouble( );	m_21 = reader.ReadDouble( );	m_22 = reader.ReadDouble( );
			m_isValid = reader.ReadBool( );
		}

		public void Write( IStreamWriter writer )
		{
			writer.WriteDouble( m_00 );	writer.WriteDouble( m_01 );	writer.WriteDouble( m_02 );
			writer.WriteDouble( m_10 );	writer.WriteDouble( m_11 );	writer.WriteDouble( m_12 );
			writer.WriteDouble( m_20 );	writer.WriteDouble( m_21 );	writer.WriteDouble( m_22 );
			writer.WriteBool( m_isValid );
		}




		// variables
		private Double m_00, m_01, m_02;
		private Double m_10, m_11, m_12;
		private Double m_20, m_21, m_22;

		private Boolean m_isValid;
	}
}
