/*
 * Combines two double data sources into a Vector2, reading x and y at the same time value. When
 * copied, it clones both sources. In XML it writes each source as a nested element inside its own
 * element, and ReadXml reads them back through the XML deserializer.
 */
namespace Renmevik.Model.Data
{
	#region using
	using Renmevik.Common;
	using Renmevik.Math;
	#endregion
	
	public class DoubleDoubleToVector2Converter : BaseData<Vector2>, IInputDataEnumerator
	{
		#region Members
		private IData<double>	m_xData;
		private IData<double>	m_yData;
		
		/// <summary>
		/// The array is reused for every InputDatas read and refilled from the current x and y
		/// sources.
		/// </summary>
		private IData[] m_inputDatas;
		private const string XData_ELEMENT_NAME  = "xdata";
		private const string YData_ELEMENT_NAME  = "ydata";
		private const string FormatString_ELEMENT_NAME  = "fmt";
		#endregion
        
        #region Constructors
		public DoubleDoubleToVector2Converter() : base(){}
        public DoubleDoubleToVector2Converter(IData<double> xData, IData<double> yData) : base()
        {
        	m_xData = xData;
        	m_yData = yData;
        }
		#endregion

		#region Properties
		public IData<double> XData
		{
			get {return m_xData;}
			set {m_xData = value;}
		}
		
		public IData<double> YData
		{
			get {return m_yData;}
			set {m_yData = value;}
		}
		
		public IData[] InputDatas
		{
			get
			{
				if (m_inputDatas == null)
				{
					m_inputDatas = new IData[2];
				}
				
				m_inputDatas[0] = m_xData;
				m_inputDatas[1] = m_yData;
				return m_inputDatas;
			}
		}
		#endregion
		
		#region Methods
		public override Vector2 GetValue(DataTime t)
		{
			// If either source is missing, the result is Vector2.Invalid() rather than a partial
			// vector.
			if (m_xData == null || m_yData == null)
			{
				return Vector2.Invalid();
			}
			
			double x = m_xData.GetValue(t);
			double y = m_yData.GetValue(t);
			
			return new Vector2(x, y);
		}
		
        public override void DeepCopyTo(IData target)
        {
            // Each source is cloned, so the copy can be changed without touching this object, and
            // a null source stays null.
            DoubleDoubleToVector2Converter conv = (DoubleDoubleToVector2Converter)target;
            conv.m_xData = (IData<double>)m_xData?.Clone();
            conv.m_yData = (IData<double>)m_yData?.Clone();
        }
		#endregion
		
		#region ISerializable
		public override object Clone()
		{
			DoubleDoubleToVector2Converter clone = new DoubleDoubleToVector2Converter();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion
		
		#region XML Serialization
		public static string XMLClassName
		{
			get {return "ddtov2conv";}
		}

		public override void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);

			// The loop accepts xdata and ydata in either order or not at all. Unknown children are
			// skipped, and a missing child leaves that source as it was.
			while (reader.IsStartElement())
			{
				if (reader.IsStartElement(XData_ELEMENT_NAME))
				{
					reader.ReadStartElement();
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					bool isConstant;
					// The deserializer picks the concrete data type from the nested element; the
					// constant flag it returns is not used here.
					m_xData = (IData<double>)deserializer.ReadIData(out isConstant);
					reader.ReadEndElement();
				}
				else if (reader.IsStartElement(YData_ELEMENT_NAME))
				{
					reader.ReadStartElement();
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					bool isConstant;
					m_yData = (IData<double>)deserializer.ReadIData(out isConstant);
					reader.ReadEndElement();
				}
				else
				{
					reader.Skip();
				}
			}
			reader.ReadEndElement();
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			// A null source writes no element at all.
			if (m_xData != null)
			{
				writer.WriteStartElement(XData_ELEMENT_NAME);
				m_xData.WriteXml(writer);
				writer.WriteFullEndElement();
			}
			if (m_yData != null)
			{
				writer.WriteStartElement(YData_ELEMENT_NAME);
				m_yData.WriteXml(writer);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		#endregion
	}
}
