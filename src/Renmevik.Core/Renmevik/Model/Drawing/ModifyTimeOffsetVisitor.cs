using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Visitor allowing the modification of time offsets for the
	/// document buffered data.
	/// </summary>
	public class ModifyTimeOffsetVisitor : DataPropertyVisitorBase
	{
		/// <summary>
		/// Added to the offset of every buffered data; negative values shift earlier.
		/// </summary>
		private long m_deltaOffset;
        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
		public ModifyTimeOffsetVisitor(long deltaOffset)
		{
			m_deltaOffset = deltaOffset;
		}
		
		/// <summary>
		/// Only buffered data has an offset; all other data is skipped.
		/// </summary>
		protected override void VisitDataProtected(IData data)
		{
			IBufferedData bufData = data as IBufferedData;
			if (bufData == null)
			{
				return;
			}
			bufData.ModifyOffset(m_deltaOffset);
		}
	}
}
