namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A brush of one colour.
	/// </summary>
	public class SolidColorBrush : IBrush
	{
		public SolidColorBrush() : this(new Color()) { }

		public SolidColorBrush(Color color)
		{
			m_color = color;
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public IBrush Clone()
		{
			return new SolidColorBrush(m_color != null ? m_color.Clone() : null);
		}

		private Color m_color;
	}

	/// <summary>
	/// A dashed brush of two colours: the dashes are drawn in Color0 and the gaps between them in
	/// Color1.
	/// </summary>
	public class DashColorBrush : IBrush
	{
		public DashColorBrush(Color color0, Color color1)
		{
			m_color0 = color0;
			m_color1 = color1;
		}

		public Color Color0
		{
			get { return m_color0; }
			set { m_color0 = value; }
		}

		public Color Color1
		{
			get { return m_color1; }
			set { m_color1 = value; }
		}

		public IBrush Clone()
		{
			return new DashColorBrush(m_color0 != null ? m_color0.Clone() : null,
				m_color1 != null ? m_color1.Clone() : null);
		}

		private Color m_color0;
		private Color m_color1;
	}
}
