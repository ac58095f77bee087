namespace Renmevik.Model.Data
{
    #region using
    using System;
    using System.Xml;
    using Renmevik.Common;
    using Renmevik.Math;
    #endregion

	/// <summary>
	/// The value is read from an attached stream, found by m_streamId. If no stream is attached, or
	/// it has the wrong type, the result is default(T).
	/// </summary>
	public abstract class DataStreamData<T> : BaseData, IDataStreamData<T>
	{
		#region Members
		/// <summary>
		/// This is assigned through DataStream and may be null. It is never written to XML, so
		/// after ReadXml it stays null until a stream is attached again.
		/// </summary>
		protected IDataStream m_dataStream;
		/// <summary>
		/// This id is the only state the base class writes to XML.
		/// </summary>
		protected string m_streamId;
		private const string DATASTREAMDATA_XMLELEMENT_NAME = "dstrd";
		private const string STREAMID_XMLELEMENT_NAME = "strid";
		#endregion
		
		#region Constructors
		public DataStreamData(string streamId)
		{
			m_streamId = streamId;
		}

		public DataStreamData()
		{
		}
		#endregion

		public string DataStreamId
		{
			get { return m_streamId;}
			set { m_streamId = value; }
		}
		
		public virtual IDataStream DataStream
		{
			get { return m_dataStream; }
			set { m_dataStream = value; }
		}
        		
		public virtual T GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return default(T);
			}

			IDataStream<T> dataStreamT = m_dataStream as IDataStream<T>;
			
			if (dataStreamT == null)
			{
				return default(T);
			}
			
			return dataStreamT.GetValue(t.Time);	
		}
		
		/// <summary>
		/// When there is no stream, or its type does not match, this returns false and leaves
		/// values untouched. Otherwise both the result and the filling of values come from the
		/// stream.
		/// </summary>
		public virtual bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> values)
		{
			if (m_dataStream == null)
			{
				return false;
			}
			
			IDataStream<T> dataStreamT = m_dataStream as IDataStream<T>;
			
			if (dataStreamT == null)
			{
				return false;
			}
						
			return dataStreamT.GetValues(minTime, maxTime, sampleInterval, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, values);
		}
        
        /// <summary>
        /// The stream reference is shared with the copy, not cloned.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            // The base state is copied first. The type test means a target of another type
            // receives only that base state.
            base.DeepCopyTo(target);
            
            if (target is DataStreamData<T>)
            {
                (target as DataStreamData<T>).m_dataStream = m_dataStream;
                (target as DataStreamData<T>).m_streamId = m_streamId;
            }
        }
		
		#region XML Serialization
		public override void ReadXml(XmlReader reader)
		{
			// The id is the only child read; any other child elements are skipped so they do not
			// break reading.
			reader.ReadStartElement(DATASTREAMDATA_XMLELEMENT_NAME);

			while (reader.IsStartElement())
			{
				if (reader.Name == STREAMID_XMLELEMENT_NAME)
				{
					m_streamId = reader.ReadElementContentAsString();
				}	
				else
					reader.Skip();
			}
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(DATASTREAMDATA_XMLELEMENT_NAME);
			writer.WriteElementString(STREAMID_XMLELEMENT_NAME, m_streamId);
			// WriteFullEndElement writes an explicit end tag even when the element is empty, which
			// gives ReadEndElement a matching end tag to consume.
			writer.WriteFullEndElement();
		}
		
		#endregion
	}
	
	public abstract class DataStreamData<T,I> : DataStreamData<T>, IDataStreamData<T,I>
	{
		#region Constructors
		public DataStreamData(string streamId) : base(streamId){}

		public DataStreamData() : base(){}
		#endregion

		public override IDataStream DataStream
		{
			get { return m_dataStream; }
			set 
			{ 
				if (value != null)
				{
					if (typeof(I) != value.DataType)
					{
						throw new System.InvalidCastException();
					}
					
					m_dataStream = value as IDataStream<I>;
				}
				else
				{
					m_dataStream = null;
				}
			}
		}
		
		/// <summary>
		/// This returns null when no stream is attached or the stream is not an
		/// IDataStream&lt;I&gt;.
		/// </summary>
		public IDataStream<I> DataStreamI
		{
			get
			{
				if (m_dataStream == null)
				{
					return null;
				}

				return m_dataStream as IDataStream<I>;
			}
			
			set
			{
				// Unlike the DataStream setter, this assignment does no type check.
				m_dataStream = value;
			}
		}
	}
	
	/// <summary>
	/// The output is 1.0 or 0 and depends only on when the stream's samples occur, not on their
	/// values. For this reason GetValue checks for a null stream but not for its element type.
	/// </summary>
	public class FadeOutDataStreamData : DataStreamData<double>
	{
		public FadeOutDataStreamData() : base()
		{
			// The fade-out defaults to 2 seconds, stored in reference time units.
			m_fadeOutLapse = TimeConversion.SecondsToReferenceTime(2);
		}
		
		private long m_fadeOutLapse;
		/// <summary>
		/// The property works in seconds while the field holds reference time. DeepCopyTo and the
		/// XML code carry the raw field, so they do no conversion.
		/// </summary>
		public double FadeOutLapse
		{
			get { return TimeConversion.ReferenceTimeToSeconds(m_fadeOutLapse);}
			set { m_fadeOutLapse = TimeConversion.SecondsToReferenceTime(value);}
		}

		public override double GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return 0;
			}

			long timeStampOrPrevious = m_dataStream.GetTimeStampOrPrevious(t.Time);
			
			// This gives 1 while the most recent stream sample is newer than the fade-out lapse,
			// and 0 after that.
			if (t.Time - timeStampOrPrevious < m_fadeOutLapse)
			{
				return 1.0;
			}
			else
			{
				return 0;
			}
		}
		
		#region ISerializable
		public override object Clone()
		{
			FadeOutDataStreamData clone = new FadeOutDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		
        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            (target as FadeOutDataStreamData).m_fadeOutLapse = m_fadeOutLapse;
        }
		#endregion
		
		#region XML Serialization
		private const string FADEOUTLAPSE_XMLELEMENT_NAME = "lps";
		
		
		public static string XMLClassName
		{
			get {return "fodstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			// This subclass wraps the base element in its own element. Reading must follow the
			// write order: the base first, then the lapse.
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);

			// base.ReadXml has already consumed the whole "dstrd" element. This loop therefore
			// sees only the siblings that follow it inside "fodstrd".
			while (reader.IsStartElement())
			{
				if (reader.Name == FADEOUTLAPSE_XMLELEMENT_NAME)
				{
					// The lapse is stored in reference time units, not seconds, which matches what
					// WriteXml writes.
					m_fadeOutLapse = reader.ReadElementContentAsLong();
				}	
				else
					reader.Skip();
			}
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			// The lapse is written in invariant culture, so the long reads back the same under any
			// culture.
			writer.WriteElementString(FADEOUTLAPSE_XMLELEMENT_NAME, 
				m_fadeOutLapse.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteFullEndElement();
		}
		#endregion
	}		
	
	/// <summary>
	/// The text shows the long the stream holds at t.Time, formatted as reference time by
	/// DataFormatter.
	/// </summary>
	public class TimeDataStreamData : DataStreamData<string, long>
	{
		public override string GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return string.Empty;
			}

			// The stream must implement IDataStream<long>. The DataStream setter checks its
			// declared type before it is stored.
			return DataFormatter.FormatReferenceTime(DataStreamI.GetValue(t.Time), 2, false, false, string.Empty, string.Empty);
		}
		
        #region ISerializable
		public override object Clone()
		{
			TimeDataStreamData clone = new TimeDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion

		#region XML Serialization
		public static string XMLClassName
		{
			get {return "tddstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);

			// This class has no fields of its own, so any child after the base element is skipped.
			while (reader.IsStartElement())
				reader.Skip();
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			writer.WriteFullEndElement();
		}
		#endregion
	}
	
	/// <summary>
	/// The text shows the most recent laps up to t.Time, one per line. Each line is numbered and
	/// prefixed with Caption.
	/// </summary>
	public class LapTimeDataStreamData : DataStreamData<string, long>
	{
		#region Constructors
		public LapTimeDataStreamData() : base()
		{
			MaxLaps = 3;
			Caption = "Lap";
		}
		#endregion

		public override string GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return string.Empty;
			}

			// With MaxLaps 3 and index 5, laps 3 to 5 are shown, numbered 4 to 6 because the
			// display is one-based.
			int lastLapIndex = m_dataStream.GetIndexOrPreviousFor(t.Time);
			// The first index is clamped at 0, so fewer than MaxLaps laps shows them all. For
			// example, index 1 with MaxLaps 3 starts at 0. If lastLapIndex is below 0, the loop
			// never runs and the result is empty.
			int firstLapIndex = lastLapIndex - MaxLaps + 1 >= 0 ? lastLapIndex - MaxLaps + 1 : 0;
			string timelapText = string.Empty;
			
			for (int i = firstLapIndex; i <= lastLapIndex; i++)
			{
				// Each lap is read by index through DataStreamI, not by time. Only its Value is
				// formatted.
				string lapTime = DataFormatter.FormatReferenceTime(DataStreamI[i].Value, 2, false, false, string.Empty, string.Empty);

				string lapText = string.Format("{0} {1}: {2}", Caption, i+1, lapTime);
				
				// A newline goes between entries, but not after the last one.
				if (i < lastLapIndex)
				{
					lapText += "\n";
				}

				timelapText += lapText;
			}
			
			return timelapText;
		}
		
		public int MaxLaps { get; set; }
		/// <summary>
		/// The getter is protected, so outside code can set the caption but not read it back.
		/// </summary>
		public string Caption{protected get; set;}

		#region ISerializable
		public override object Clone()
		{
			LapTimeDataStreamData clone = new LapTimeDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		
        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            (target as LapTimeDataStreamData).MaxLaps = MaxLaps;
            (target as LapTimeDataStreamData).Caption = Caption;
        }
		#endregion
		
		#region XML Serialization
		
		private const string MXITEMS_XMLELEMENT_NAME = "mxi";
		private const string CAPTION_XMLELEMENT_NAME = "cpt";
		
		public static string XMLClassName
		{
			get {return "ltdstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);

			while (reader.IsStartElement())
			{
				if (reader.Name == MXITEMS_XMLELEMENT_NAME)
				{
					// ReadElementContentAsInt throws if the content is not an integer.
					MaxLaps = reader.ReadElementContentAsInt();
				}
				else if (reader.Name == CAPTION_XMLELEMENT_NAME)
				{
					Caption = reader.ReadElementContentAsString();
				}
				else
					reader.Skip();
			}
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			// The invariant culture keeps the number readable by ReadElementContentAsInt
			// regardless of the current culture.
			writer.WriteElementString(MXITEMS_XMLELEMENT_NAME, MaxLaps.ToString (System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString(CAPTION_XMLELEMENT_NAME, Caption);
			writer.WriteFullEndElement();
		}
		#endregion
	}
	
	/// <summary>
	/// The text reads "# of {Caption}: {count}", taking the count at t.Time. With Caption "strokes"
	/// and 12, this gives "# of strokes: 12".
	/// </summary>
	public class StrokeDataStreamData : DataStreamData<string, long>
	{
		#region Constructors
		public StrokeDataStreamData() : base()
		{
			Caption = "strokes";
		}
		#endregion

		public string Caption
		{
			get; set;
		}
		public override string GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return string.Empty;
			}

			// A non-null stream that is not an IDataStream<long> makes DataStreamI null. The
			// DataStream setter is what keeps the stream to that type.
			long strokes = DataStreamI.GetValue(t.Time);
			
			return string.Format("# of {0}: {1}", Caption, strokes);
		}
		
		#region ISerializable
		public override object Clone()
		{
			StrokeDataStreamData clone = new StrokeDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		
        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            (target as StrokeDataStreamData).Caption = Caption;
        }
		#endregion

		#region XML Serialization
		/// <summary>
		/// This has the same element name as in LapTimeDataStreamData, but each class reads it only
		/// inside its own wrapper element.
		/// </summary>
		private const string CAPTION_XMLELEMENT_NAME = "cpt";
		public static string XMLClassName
		{
			get {return "strkdstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);

			while (reader.IsStartElement())
			{
				if (reader.Name == CAPTION_XMLELEMENT_NAME)
				{
					Caption = reader.ReadElementContentAsString();
				}
				else
					reader.Skip();
			}
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			writer.WriteElementString(CAPTION_XMLELEMENT_NAME, Caption);
			writer.WriteFullEndElement();
		}
		#endregion
	}
	
	/// <summary>
	/// The stream carries Vector3 samples, and the output is their three components as text.
	/// </summary>
	public class XYZDataStreamData : DataStreamData<string, Vector3>
	{
		#region Constructors
		public XYZDataStreamData() : base(){}
		#endregion

		public override string GetValue(DataTime t)
		{
			if (m_dataStream == null)
			{
				return string.Empty;
			}

			// The vector sampled at t.Time is formatted component by component below.
			Vector3 xyz = DataStreamI.GetValue(t.Time);
			
			// Each field is left-aligned in a 10-character column with two decimals, and a line
			// break before each of y and z.
			return string.Format("x: {0,-10:0.00}\n y: {1,-10:0.00}\n z: {2,-10:0.00}", xyz.X, xyz.Y, xyz.Z);
		}
		
        #region ISerializable
		public override object Clone()
		{
			XYZDataStreamData clone = new XYZDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion

		#region XML Serialization
		public static string XMLClassName
		{
			get {return "xyzdstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);

			while (reader.IsStartElement())
				reader.Skip();
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			writer.WriteFullEndElement();
		}
		#endregion
	}

	/// <summary>
	/// T matches the stream's element type here, so the base GetValue reads samples directly with
	/// no override.
	/// </summary>
	public class Vector3DataStreamData : DataStreamData<Vector3>
	{
		#region Constructors
		public Vector3DataStreamData() : base(){}
		public Vector3DataStreamData(string streamId) : base(streamId){}
		#endregion

		#region ISerializable
		public override object Clone()
		{
			Vector3DataStreamData clone = new Vector3DataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion

		#region XML Serialization
		public static string XMLClassName
		{
			get {return "v3dstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			// The base element is nested inside "v3dstrd", so the base reads only its own part.
			base.ReadXml(reader);

			while (reader.IsStartElement())
				reader.Skip();
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			writer.WriteFullEndElement();
		}
		#endregion
	}
	
	/// <summary>
	/// This class, like Vector3DataStreamData, uses the base GetValue unchanged, with Vector as
	/// both output and stream element type.
	/// </summary>
	public class VectorDataStreamData : DataStreamData<Vector>
	{
		#region Constructors
		public VectorDataStreamData() : base(){}
		public VectorDataStreamData(string streamId) : base(streamId){}
		#endregion

		#region ISerializable
		public override object Clone()
		{
			VectorDataStreamData clone = new VectorDataStreamData();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion

		#region XML Serialization
		public static string XMLClassName
		{
			get {return "vectordstrd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			// Reading mirrors WriteXml: the wrapper start, the base element, any unknown children
			// skipped, then the wrapper end.
			base.ReadXml(reader);

			while (reader.IsStartElement())
				reader.Skip();
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			base.WriteXml(writer);
			writer.WriteFullEndElement();
		}
		#endregion
	}
}
