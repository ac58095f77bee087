namespace Renmevik.Model.Data
{
	using Renmevik.Common;

	public class DataStreamWrapperData<T> : BaseData<T>
	{
		private IDataStream<T> m_dataStream;
		
		public DataStreamWrapperData(IDataStream<T> dataStream)
		{
			m_dataStream = dataStream;
		}

		/// <summary>
		/// This does no null check; a null stream given to the constructor fails here, on
		/// evaluation.
		/// </summary>
		public override T GetValue(DataTime t)
		{
			return m_dataStream.GetValue(t.Time);
		}
	}	
}
