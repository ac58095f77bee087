namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// How the inside of a shape is drawn. A null FillBrush leaves it empty.
	/// </summary>
	public class FillAttribute
	{
		public IBrush FillBrush
		{
			get { return m_fillBrush; }
			set { m_fillBrush = value; }
		}

		public FillAttribute Clone()
		{
			FillAttribute clone = new FillAttribute();
			clone.m_fillBrush = m_fillBrush != null ? m_fillBrush.Clone() : null;
			return clone;
		}

		/// <summary>
		/// A fill in the line's stroke brush, for parts drawn solid in the line's colour such as
		/// arrow heads.
		/// </summary>
		public static FillAttribute CreateFromLineAttribute(LineAttribute lineAttribute)
		{
			FillAttribute fillAttribute = new FillAttribute();
			fillAttribute.m_fillBrush = lineAttribute.Stroke;
			return fillAttribute;
		}

		private IBrush m_fillBrush;
	}
}
