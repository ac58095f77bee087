using System;
using System.Xml;
using System.Globalization;

using Renmevik.Common;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
	public class XMLSerializer
	{
		protected XmlWriter m_writer;
		/// <summary>
		/// Invariant culture keeps the decimal separator as a dot whatever the user's locale, so
		/// files load on any machine.
		/// </summary>
		protected static IFormatProvider g_formatProvider= CultureInfo.InvariantCulture;
		protected bool m_writeTemporaryProperties; // used for within a sports session, should be kept off for generic export
		protected bool m_throwExceptionForUnknownTypes;

		/// <summary>
		/// By default temporary properties are left out and unknown types are set to throw.
		/// </summary>
		public XMLSerializer(XmlWriter writer)
			: this(writer, false, true)
		{
		}

		public XMLSerializer(XmlWriter writer, bool writeTemporaryProperties, bool throwExceptionForUnknownTypes)
		{
			m_writer = writer;
			m_writeTemporaryProperties = writeTemporaryProperties;
			m_throwExceptionForUnknownTypes = throwExceptionForUnknownTypes;
		}

		public void Write(IData<double> data){ WriteIData(data); }
		public void Write(IData<Vector2> data){ WriteIData(data); }
		public void Write(IData<Rect2> data){ WriteIData(data); }
		public void Write(IData<string> data){ WriteIData(data); }

		public void WriteIData(IData data)
		{
			// A null value writes nothing, so readers must treat a missing element as no data.
			if(data != null)
				data.WriteXml(m_writer);
		}

		public void Write(Vector2 v, string elementName)
		{
			// The StringWriter is independant of the current culture setting and thus safer
			StringWriter w = new StringWriter(' '); // uses invariant culture for the number
			v.Write(w);
			Write(elementName, w.String);
		}

		public void Write(Rect2 r, string elementName)
		{
			// The StringWriter is independant of the current culture setting and thus safer
			StringWriter w = new StringWriter(' '); // uses invariant culture for the number
			r.Write(w);
			Write(elementName, w.String);
		}

		
		public void Write(string elementName, string s)
		{
			m_writer.WriteElementString(elementName, s);
		}
		
		public void Write(string elementName, int i)
		{
			m_writer.WriteElementString(elementName, i.ToString(g_formatProvider));
		}
		
		public void Write(string elementName, long l)
		{
			m_writer.WriteElementString(elementName, l.ToString(g_formatProvider));
		}
		
		public void Write(string elementName, double d)
		{
			m_writer.WriteElementString(elementName, d.ToString(g_formatProvider));
		}

		public void Write(string elementName, bool b)
		{
			// Booleans are written as 1 or 0, which ReadBoolean reads back.
			m_writer.WriteElementString(elementName, b ? "1" : "0");
		}
	}
}
