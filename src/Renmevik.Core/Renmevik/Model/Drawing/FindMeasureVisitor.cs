using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// This visitor is used to find a measure in a document.
	/// If findReference is true then we try to find the reference measure.
	/// Otherwise we try to find a non-reference measure.
	/// </summary>
	public class FindMeasureVisitor : GroupVisitor,
		IVisitor<IMeasure>
	{
		/// <summary>
		/// Selects whether the search wants the reference measure or a non-reference one.
		/// </summary>
		private bool m_findReference;
		private IMeasure m_foundMeasure;

		public FindMeasureVisitor(bool findReference)
		{
			m_findReference = findReference;
		}

		/// <summary>
		/// Null until a measure with the requested reference flag has been visited.
		/// </summary>
		public IMeasure FoundMeasure
		{
			get { return m_foundMeasure; }
		}

		#region IVisitor<IMeasure> Members

		/// <summary>
		/// The first matching measure in visit order wins; later matches are ignored.
		/// </summary>
		public void Visit(IMeasure measure)
		{
			if(m_foundMeasure != null)
			{
				return;
			}
			if(measure.IsReference == m_findReference)
			{
				m_foundMeasure = measure;
			}

		}

		#endregion
	}
}
