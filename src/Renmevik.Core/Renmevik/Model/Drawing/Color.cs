using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A colour whose channels are data in the range 0 to 1, so each can be animated. A new
	/// Color is opaque black.
	/// </summary>
	public class Color
	{
		public Color() : this(0, 0, 0, 1) { }

		public Color(double r, double g, double b, double a)
		{
			m_r = new DoubleConstData(r);
			m_g = new DoubleConstData(g);
			m_b = new DoubleConstData(b);
			m_a = new DoubleConstData(a);
		}

		public IData<double> R
		{
			get { return m_r; }
			set { m_r = value; }
		}

		public IData<double> G
		{
			get { return m_g; }
			set { m_g = value; }
		}

		public IData<double> B
		{
			get { return m_b; }
			set { m_b = value; }
		}

		public IData<double> A
		{
			get { return m_a; }
			set { m_a = value; }
		}

		/// <summary>
		/// The channel data are cloned, so the copy shares nothing with this colour.
		/// </summary>
		public Color Clone()
		{
			Color clone = new Color();
			clone.m_r = m_r != null ? (IData<double>)m_r.Clone() : null;
			clone.m_g = m_g != null ? (IData<double>)m_g.Clone() : null;
			clone.m_b = m_b != null ? (IData<double>)m_b.Clone() : null;
			clone.m_a = m_a != null ? (IData<double>)m_a.Clone() : null;
			return clone;
		}

		private IData<double> m_r;
		private IData<double> m_g;
		private IData<double> m_b;
		private IData<double> m_a;
	}

	/// <summary>
	/// A colour at one time, each channel from 0 to 1.
	/// </summary>
	public struct ColorDouble
	{
		public ColorDouble(double r, double g, double b, double a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public double R;
		public double G;
		public double B;
		public double A;
	}

	/// <summary>
	/// A colour at one time, each channel from 0 to 255.
	/// </summary>
	public struct ColorByte
	{
		public ColorByte(byte r, byte g, byte b, byte a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public byte R;
		public byte G;
		public byte B;
		public byte A;
	}
}
