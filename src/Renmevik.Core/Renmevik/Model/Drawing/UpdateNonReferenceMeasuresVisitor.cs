using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// When the reference measure changes, we want to update
	/// the measured length of each non-reference measure in the
	/// document. This visitor is used for that purpose.
	/// </summary>
	public class UpdateNonReferenceMeasuresVisitor : GroupVisitor,
		IVisitor<IMeasure>
	{
		/// <summary>
		/// Supplies the real length and unit that every other measure is scaled to.
		/// </summary>
		private IMeasure m_referenceMeasure;

		private double m_modelReferenceLength;
		private DataTime m_time;

		/// <summary>
		/// The reference length is read at the given time; a zero length is replaced by 1.0 so the
		/// division in Visit never divides by zero.
		/// </summary>
		public UpdateNonReferenceMeasuresVisitor(IMeasure referenceMeasure, DataTime time)
		{
			m_time = time;
			m_referenceMeasure = referenceMeasure;
			Vector2 p0 = m_referenceMeasure.GetAnchorPos(0, m_time);
			Vector2 p1 = m_referenceMeasure.GetAnchorPos(1, m_time);
			m_modelReferenceLength = (p1 - p0).Length();
			if (m_modelReferenceLength == 0)
			{
				m_modelReferenceLength = 1.0;
			}
		}

		#region IVisitor<IMeasure> Members

		/// <summary>
		/// Length is the model distance scaled by reference length over reference model distance.
		/// Example: reference spans 200 model units and is 2 m, so a measure spanning 50 units gets
		/// 0.5 m.
		/// </summary>
		public void Visit(IMeasure measure)
		{
			if (!measure.IsReference)
			{
				Vector2 p0 = measure.GetAnchorPos(0, m_time);
				Vector2 p1 = measure.GetAnchorPos(1, m_time);
				double modelLength = (p1 - p0).Length();
				double measureLength = (modelLength / m_modelReferenceLength) * m_referenceMeasure.Length;
				measure.Length = measureLength;
				measure.Unit = m_referenceMeasure.Unit;
			}
		}

		#endregion
	}
}
