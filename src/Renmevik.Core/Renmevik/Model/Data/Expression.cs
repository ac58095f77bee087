/*
 * Computes a double by putting the current times, those times in seconds and an optional input
 * value into a text formula, then evaluating it with DoubleExpressionParser. The expression and
 * the input source are stored as XML children of the dexpr element. A formula that fails to parse
 * or evaluate yields NaN instead of throwing.
 */
namespace Renmevik.Model.Data
{
	#region using
	using System;
	using System.Xml;
	using Renmevik.Common;
	using Renmevik.Math;
	#endregion
	
	public class DataStreamReference
	{	
	    public Uri m_uri;
		public DataStreamReference()
		{
		}
		
	}
	
	public class DoubleExpressionData : BaseData<double>, IInputDataEnumerator
	{
	    #region Members
	    private string	m_expression;
	    private IData<double>	m_inputData;	    
	    
	    private IData[] m_inputDatas;
		protected const string Expression_XMLELEMENT_NAME = "exp";
		protected const string InputData_XMLELEMENT_NAME = "inpd";
		#endregion
	    
	    #region Constructors
	    public DoubleExpressionData() : base()
		{
			// The default formula "0" makes a fresh instance evaluate to 0.
			m_expression = "0";
		}
		
		public DoubleExpressionData(string expression) : base()
		{
			m_expression = expression;
		}
		#endregion
		
		public IData<double> InputData
		{
			get { return m_inputData; }
			set { m_inputData = value; }
		}
		
		public string Expression
		{
			get { return m_expression; }
			set { m_expression = value; }
		}
		
        public IData[] InputDatas
        {
            get
            {
                if (m_inputDatas == null)
                {
                    m_inputDatas = new IData[1];
                }

                m_inputDatas[0] = m_inputData;
                return m_inputDatas;
            }
        }
	    
		#region Methods
		//Override the method to get the data value for a certain time
		public override double GetValue(DataTime t)
		{
			// Without an input source, V evaluates as 0.
			double inputValue = 0;
			if (m_inputData != null)
			{
			    inputValue = m_inputData.GetValue(t);
			}
			
			return Evaluate(m_expression, t, inputValue);
		}

		public override void DeepCopyTo(IData target)
		{
			base.DeepCopyTo(target);
			(target as DoubleExpressionData).m_expression = m_expression;
		}
		#endregion
		
		#region XML Serialization
		public static string XMLClassName
		{
			get {return "dexpr";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			// ReadStartElement is called without a name, so the outer element is not checked here.
			// Children may come in any order, and unknown ones are skipped.
			reader.ReadStartElement();
			
			while (reader.IsStartElement())
			{
			    if (reader.IsStartElement(Expression_XMLELEMENT_NAME))
			    {
			        Expression = reader.ReadElementContentAsString();
			    }
			    else if(reader.IsStartElement(InputData_XMLELEMENT_NAME))
			    {
    			    reader.ReadStartElement();
                    XMLDeserializer deserializer = new XMLDeserializer(reader);
                    m_inputData = deserializer.ReadIDataDouble();
                    reader.ReadEndElement();
			    }
				else
					reader.Skip();
			}
			
			reader.ReadEndElement();
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			
			writer.WriteElementString(Expression_XMLELEMENT_NAME, Expression);
			if (m_inputData != null)
			{
				writer.WriteStartElement(InputData_XMLELEMENT_NAME);
				m_inputData.WriteXml(writer);
				writer.WriteFullEndElement();
			}
			
			writer.WriteFullEndElement();
		}
		#endregion
		
		#region ISerializable
		public override object Clone()
		{
			DoubleExpressionData clone = new DoubleExpressionData();
			this.DeepCopyTo(clone);
			return clone;
		}
		#endregion
		
		#region Evaluation
		internal static double Evaluate(string expression, DataTime t, double inputValue)
		{
			try
			{
				// The order matters: T2 and S2 are replaced before T and S, because replacing T
				// first would turn T2 into a number followed by a stray 2. For example, T2-T with
				// Time2 200 and Time 150 becomes (200)-(150). Each value is wrapped in parentheses
				// so negative values stay grouped.
				double x = DoubleExpressionParser.Evaluate(
					expression.Replace("T2", string.Format(g_formatProvider, "({0})", t.Time2))
					.Replace("T", string.Format(g_formatProvider, "({0})", t.Time))
					.Replace("S2", DoubleToString(TimeConversion.ReferenceTimeToSeconds(t.Time2)))
					.Replace("S", DoubleToString(TimeConversion.ReferenceTimeToSeconds(t.Time)))
					.Replace("V", DoubleToString(inputValue)));
				return x;
			}
			catch (Exception)
			{
			    return Double.NaN;
			}
		}
		
		internal static string DoubleToString(double d)
		{
		    // The custom format writes fixed-point text with up to 30 decimals and no exponent, so
		    // 2.5 becomes (2.5).
		    return string.Format(g_formatProvider, "({0:0.##############################})", d);
		}
		#endregion
	}
}
