#region Using Directives

using Renmevik.Common; 

#endregion

namespace Renmevik.Math
{
	#region Vector2 Class Declaration
	//////////////////////////////////////////////////////////////////////////////////
	//
	// 2D Vector - THIS IS A VALUED OBJECT, NOT A REFERENCED OBJECT!!! Copy this
	//             easy-to-copy structure instead of passing around a double pointers
	//             to it, and return new structures rather than making changes
	//             in-place...
	//
	//////////////////////////////////////////////////////////////////////////////////

	public struct Vector2
	{
		#region Class Variables

		// Private member variables
		private double m_x;
		private double m_y;

		/// <summary>
		/// A default-constructed struct is invalid, but every arithmetic operator returns a valid
		/// vector whatever the inputs' flags.
		/// </summary>
		private bool m_isValid;

		#endregion

		#region Constructors

		public static Vector2 Invalid()
		{
			return new Vector2(false);
		}

		// Copy constructor; makes a copy of the object 
		public Vector2(Vector2 v)
		{
			m_x = v.m_x;
			m_y = v.m_y;
			m_isValid = v.m_isValid;
		}

		// Constructor
		public Vector2(double x, double y) 
		{ 
			m_x = x; 
			m_y = y;
			m_isValid = true;
		}

		public Vector2(bool valid) 
		{ 
			m_x = 0.0;
			m_y = 0.0;
			m_isValid = valid;
		}
		#endregion

		#region IsValid

		public bool IsValid
		{
			get { return m_isValid; }
			set { m_isValid = value; }
		}

		#endregion

		#region Accessors
		// Accessors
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

		public double this[int i]
		{
			get
			{
				if (i == 0)
					return m_x;

				if (i == 1)
					return m_y;

				// Any index other than 0 or 1 reads NaN, and the setter ignores it.
				return double.NaN;
			}
		
			set
			{
				if (i == 0)
					m_x = value;

				if (i == 1)
					m_y = value;
			}
		}
		#endregion

		#region Re-initialization code
		// Sets the vector to different values 
		public void Set(double x, double y) 
		{ 
			m_x = x;
			m_y = y;

			m_isValid = true;
		}
		#endregion

		#region Operators
		// Operators

		// Adds two vectors
		public static Vector2 operator +(Vector2 v1, Vector2 v2)
		{ return new Vector2(v1.m_x + v2.m_x, v1.m_y + v2.m_y); }

		// Subtracts two vectors
		public static Vector2 operator -(Vector2 v1, Vector2 v2)
		{ return new Vector2(v1.m_x - v2.m_x, v1.m_y - v2.m_y); }

		// Unary negation :-(
		public static Vector2 operator -(Vector2 v1)
		{ return new Vector2(-v1.m_x, -v1.m_y); }

		// Multiplies by a scalar
		public static Vector2 operator *(Vector2 v1, double c)
		{ return new Vector2(v1.m_x * c, v1.m_y * c); }

		public static Vector2 operator *(double c, Vector2 v1)
		{ return v1*c; }

		// Divides by a scalar
		public static Vector2 operator /(Vector2 v1, double c)
		{ return new Vector2(v1.m_x / c, v1.m_y / c); }
	
		// Computes the dot product
		public static double operator ^(Vector2 v1, Vector2 v2)
		{ return v1.m_x * v2.m_x + v1.m_y * v2.m_y; }
		
		/// <summary>
		/// The comparison is exact on doubles and also compares validity, so a valid and an invalid
		/// (0,0) are not equal.
		/// </summary>
		public static bool operator == (Vector2 v1, Vector2 v2)
		{
			return (v1.m_x == v2.m_x) && (v1.m_y == v2.m_y) && (v1.m_isValid == v2.m_isValid);
		}

		public static bool operator != (Vector2 v1, Vector2 v2)
		{
			return !(v1 == v2);
		}
		
		#endregion

		#region Length & Normalization & Scaling
		// Computes the length of a vector
		public double Length()
		{ return System.Math.Sqrt(m_x*m_x + m_y*m_y); }

		public double LengthSquared()
		{ return (m_x*m_x + m_y*m_y); }
		
		// Normalizes a vector
		public Vector2 Normalized() 
		{
			double length = Length();
			// A zero vector is returned unchanged, so Sinus and Cosinus give 0 for it instead of
			// NaN.
			if (length == 0.0) return this;
			return this / length; 
		}
		
		// Scales the vector
		public Vector2 Scale(double fx, double fy)
		{
			return new Vector2(m_x * fx, m_y * fy);
		}

		public Vector2 Scale(Vector2 f)
		{
			return new Vector2(m_x * f.m_x, m_y * f.m_y);
		}
		#endregion
	
		#region Defined static Functions
		// Computes the distance between two vectors
		public static double Distance(Vector2 v1, Vector2 v2)
		{ return System.Math.Sqrt(DistanceSquared(v1, v2)); }

		public static double DistanceSquared(Vector2 v1, Vector2 v2)
		{ return (v1.m_x - v2.m_x)*(v1.m_x - v2.m_x) + (v1.m_y - v2.m_y)*(v1.m_y - v2.m_y); }

		public static Vector2 Interpolate(Vector2 v1, Vector2 v2, double f)
		{
			return v1 + (v2 - v1) * f;
		}

		public static double Sinus(Vector2 v1, Vector2 v2)
		{
			Vector2 n1 = v1.Normalized();
			Vector2 n2 = v2.Normalized();

			// Sinus is the cross product of v1' and v2', the two unit vectors
			return n1.m_x * n2.m_y - n2.m_x * n1.m_y;
		}

		public static double Cosinus(Vector2 v1, Vector2 v2)
		{
			Vector2 n1 = v1.Normalized();
			Vector2 n2 = v2.Normalized();

			// Cosinus is the dot product of v1' and v2', the two unit vectors
			return n1.m_x * n2.m_x + n1.m_y * n2.m_y;
		}

		public static Vector2 GetUnit(int dir)
		{
			if (dir < 0 || dir >= 2)
				return Vector2.Invalid();

			// Only dir 0 or 1 reach this line, where they set X or Y to 1.
			return new Vector2(0.0, 0.0){ [dir] = 1.0 };
		}
		#endregion

		#region IO operations
		/// <summary>
		/// The layout is X, then Y, then the validity flag. It must match Write.
		/// </summary>
		public void Read( IStreamReader reader )
		{
			m_x = reader.ReadDouble( );
			m_y = reader.ReadDouble( );

			m_isValid = reader.ReadBool( );
		}

		public void Write( IStreamWriter writer )
		{
			writer.WriteDouble( m_x );
			writer.WriteDouble( m_y );

			writer.WriteBool( m_isValid );

		}
	#endregion
        /// <inheritdoc />
        public override string ToString()
        {
            return $"({m_x},{m_y}) {(IsValid ? "valid" : "invalid")}";
        }
    }
	#endregion
}
