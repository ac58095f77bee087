/*
 * Binds stream-backed values in the drawing tree to their streams: for each IDataStreamData
 * reached, it looks up the stream by DataStreamId through the data source manager and assigns it;
 * a null manager makes it do nothing.
 */
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class DataStreamDataVisitor : DataPropertyVisitorBase
	{
		private IDataSourceManager m_dsManager;

		public DataStreamDataVisitor(IDataSourceManager datasourceManager)
		{
			m_dsManager = datasourceManager;
		}
		
		protected override void VisitDataProtected(IData data)
		{
			if (m_dsManager == null)
			{
				return;
			}
			IDataStreamData dsData = data as IDataStreamData;
			if (dsData == null)
			{
				return;
			}
            // An id that resolves to no stream leaves the value's DataStream unchanged.
            IDataStream dataStream = m_dsManager.GetDataStreamFromTag(dsData.DataStreamId);
			if (dataStream == null)
			{
				return;
			}
			dsData.DataStream = dataStream;
		}
	}
}
