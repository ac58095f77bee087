using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// The decoration at one end of a line. Size is the head's length (X) and width (Y);
	/// RelativeHeadPosition is the part of the length that lies ahead of the end point.
	/// </summary>
	public class ArrowAttribute
	{
		public ArrowTypeEnum ArrowType
		{
			get { return m_arrowType; }
			set { m_arrowType = value; }
		}

		public Vector2 Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		public double RelativeHeadPosition
		{
			get { return m_relativeHeadPosition; }
			set { m_relativeHeadPosition = value; }
		}

		public ArrowAttribute Clone()
		{
			ArrowAttribute clone = new ArrowAttribute();
			clone.m_arrowType = m_arrowType;
			clone.m_size = m_size;
			clone.m_relativeHeadPosition = m_relativeHeadPosition;
			return clone;
		}

		private ArrowTypeEnum m_arrowType;
		private Vector2 m_size;
		private double m_relativeHeadPosition;
	}
}
