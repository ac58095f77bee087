/*
 * Base for string data derived from a typed input. A value or a range is fetched from the input,
 * each value goes through the subclass's GetString, and the time keys are kept. The input and a
 * format string are the only state. XML stores the input inside an input element and the format
 * string URI-escaped in fmt.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Renmevik.Model.Data
{
	/// <summary>
	/// Base class for converters from typed input data to string data
	/// </summary>
	public abstract class DataToStringConverter<T> : BaseData<string>, IInputDataEnumerator
	{
		private IData<T> m_inputData;
		protected string m_formatString;
		private IData[] m_inputDatas;

		private const string InputData_ELEMENT_NAME = "input"; // using this name to be compatible with default data classes (input xml tag is used to bind input data independently of the specific property name).
		private const string FormatString_ELEMENT_NAME = "fmt";

		public DataToStringConverter()
		{
		}

		public DataToStringConverter(IData<T> inputData)
		{
			m_inputData = inputData;
		}

		/// <summary>
		/// Value generator of this data
		/// This function may also return null, if this data is a constant data
		/// </summary>
		public IData<T> InputData
		{
			get { return m_inputData; }
			set
			{
				m_inputData = value;
			}
		}

		public string FormatString
		{
			get { return m_formatString; }
			set 
			{
				m_formatString = value;
			}
		}

		#region IInputDataEnumerator

		/// <summary>
		/// One one-element array is reused and its slot is refreshed on each get. It therefore
		/// follows changes to InputData, but every caller receives the same array instance.
		/// </summary>
		public IData[] InputDatas
		{
			get
			{
				if(m_inputDatas == null)
				{
					m_inputDatas = new IData[1];
				}
				m_inputDatas[0] = m_inputData;
				return m_inputDatas;
			}
		}

		#endregion

		#region data value functions

		/// <summary>
		/// Without an input the result is an empty string, not null.
		/// </summary>
		public override string GetValue(DataTime t)
		{
			if(m_inputData == null)
			{
				return string.Empty;
			}
			T val = m_inputData.GetValue(t);
			return GetString(val);
		}

		/// <summary>
		/// Fetches the same range and extra-sample counts into a temporary typed buffer, then adds
		/// each converted value under its original time. Returns false and leaves valueBuffer
		/// untouched when there is no input or the input fetch fails.
		/// </summary>
		public override bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<string> valueBuffer)
		{
			if(m_inputData == null)
			{
				return false;
			}

			ValueBuffer<T> vbuffer = new ValueBuffer<T>();
			if(!m_inputData.GetValues(minTime, maxTime, sampleInterval, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, vbuffer))
			{
				return false;
			}

			foreach(KeyValuePair<long, T> kv in vbuffer.Values)
			{
				long time = kv.Key;
				T val = kv.Value;

				string sval = GetString(val);

				valueBuffer.Values.Add(time, sval);
			}

			return true;
		}

		#endregion

		#region conversion functions

		public abstract string GetString(T val);

		#endregion

		#region copy function and IClonable

		/// <summary>
		/// The input is cloned so the copy does not share the source's input chain. The target must
		/// be a DataToStringConverter&lt;T&gt;, or the cast throws.
		/// </summary>
		public override void DeepCopyTo(IData target)
		{
			DataToStringConverter<T> cTarget = (DataToStringConverter<T>)target;

			cTarget.m_inputData = m_inputData != null ? (IData<T>)m_inputData.Clone() : null;
			cTarget.m_formatString = m_formatString;
		}

		#endregion

		#region IXmlSerializable


		/// <summary>
		/// Consumes child elements in any order until the parent's end tag. Unknown elements are
		/// skipped, and a repeated element overwrites the earlier value. The deserialized input
		/// must implement IData&lt;T&gt;, or the cast throws.
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			while (reader.IsStartElement())
			{
				if (reader.IsStartElement(InputData_ELEMENT_NAME))
				{
					reader.ReadStartElement();
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					bool bDummy;
					m_inputData = (IData<T>)deserializer.ReadIData(out bDummy);
					reader.ReadEndElement();
				}
				else if (reader.IsStartElement(FormatString_ELEMENT_NAME))
				{
					// Escaping keeps braces, colons and spaces of the format intact in the element
					// text. For example, %7B0%3A0.00%7D%20m unescapes to {0:0.00} m.
					string escapedFormatString = reader.ReadElementContentAsString();
                    m_formatString = Uri.UnescapeDataString(escapedFormatString);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (m_inputData != null)
			{
				writer.WriteStartElement(InputData_ELEMENT_NAME);
				m_inputData.WriteXml(writer);
				writer.WriteFullEndElement();
			}
            // A null format string is written as an empty element, so it reads back as an empty
            // string rather than null.
            string escapedFormatString = Uri.EscapeDataString(FormatString ?? string.Empty);
            writer.WriteElementString(FormatString_ELEMENT_NAME, escapedFormatString);
		}

		#endregion
	}
}
