using System;

namespace Renmevik.Math
{
	// ====================================================================================
	/// <summary>
	/// Matrix of any size, read by [row, col].
	/// </summary>
	public class Matrix
	{
		// construct a zero matrix of the given size
		public Matrix(int nbrOfRows, int nbrOfCols)
		{
			m_comp = new double[nbrOfRows, nbrOfCols];
		}

		public int GetNbrOfRows()
		{
			return m_comp.GetLength(0);
		}

		public int GetNbrOfCols()
		{
			return m_comp.GetLength(1);
		}

		public double this[int row, int col]
		{
			get { return m_comp[row, col]; }
			set { m_comp[row, col] = value; }
		}

		private double[,] m_comp;
	}
}
