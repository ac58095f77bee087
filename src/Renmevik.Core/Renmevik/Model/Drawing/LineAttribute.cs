namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// How the outline of a shape is drawn. A null Stroke draws no outline.
	/// </summary>
	public class LineAttribute
	{
		public IBrush Stroke
		{
			get { return m_stroke; }
			set { m_stroke = value; }
		}

		public double StrokeThickness
		{
			get { return m_strokeThickness; }
			set { m_strokeThickness = value; }
		}

		/// <summary>
		/// The brush is cloned too, so the copy can be changed on its own.
		/// </summary>
		public LineAttribute Clone()
		{
			LineAttribute clone = new LineAttribute();
			clone.m_stroke = m_stroke != null ? m_stroke.Clone() : null;
			clone.m_strokeThickness = m_strokeThickness;
			return clone;
		}

		private IBrush m_stroke;
		private double m_strokeThickness;
	}
}
