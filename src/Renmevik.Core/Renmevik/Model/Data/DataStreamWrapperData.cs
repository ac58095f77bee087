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

		/// <summary>
		/// The stream is shared with the copy, not cloned, as in DataStreamData.
		/// </summary>
		public override object Clone()
		{
			return new DataStreamWrapperData<T>(m_dataStream);
		}

		/// <summary>
		/// A wrapper holds a stream object, not a stream id, so it has no XML form.
		/// </summary>
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			throw new System.NotSupportedException("DataStreamWrapperData has no XML form");
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotSupportedException("DataStreamWrapperData has no XML form");
		}
	}	
}
