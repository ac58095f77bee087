/*
 * Holds the font, style, size, letter brush and alignment of a text. Clone copies all fields at
 * once and then gives the copy its own brush.
 */
namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// How a text is drawn. Stroke is the brush of the letters.
	/// </summary>
	public class TextAttribute
	{
		public string FontFamily
		{
			get { return m_fontFamily; }
			set { m_fontFamily = value; }
		}

		public FontWeight FontWeight
		{
			get { return m_fontWeight; }
			set { m_fontWeight = value; }
		}

		public bool Italic
		{
			get { return m_italic; }
			set { m_italic = value; }
		}

		public bool Underline
		{
			get { return m_underline; }
			set { m_underline = value; }
		}

		public double Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		public IBrush Stroke
		{
			get { return m_stroke; }
			set { m_stroke = value; }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment; }
			set { m_horizontalAlignment = value; }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return m_verticalAlignment; }
			set { m_verticalAlignment = value; }
		}

		public TextAttribute Clone()
		{
			// MemberwiseClone copies every field, including any added later. Only reference fields
			// that can be changed in place need handling after it; the font name is a string,
			// which cannot be changed in place.
			TextAttribute clone = (TextAttribute)MemberwiseClone();
			// Without this the copy would share the brush with the original, so changing its
			// colour would change both. A null brush stays null.
			clone.m_stroke = m_stroke != null ? m_stroke.Clone() : null;
			return clone;
		}

		private string m_fontFamily;
		private FontWeight m_fontWeight;
		private bool m_italic;
		private bool m_underline;
		private double m_size;
		private IBrush m_stroke;
		private HorizontalAlignment m_horizontalAlignment;
		private VerticalAlignment m_verticalAlignment;
	}
}
