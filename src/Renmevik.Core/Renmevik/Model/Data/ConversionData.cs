/*
 * Two converters turn Vector3 and Vector samples into display strings. The DataToStringConverter
 * base fetches the input values and passes each one to GetString here. Each class wraps the base
 * XML (input and format string) in its own element, and XMLDataFactory maps that element name back
 * to a new instance when reading. Clone builds an empty instance and lets DeepCopyTo fill it.
 */
using System.Xml;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
	public class Vector3ToStringConverter : DataToStringConverter<Vector3>
	{
		public Vector3ToStringConverter()
			: base()
		{

		}

		public Vector3ToStringConverter(IData<Vector3> inputData)
			: base(inputData)
		{
		}

		#region string conversion helper

		public override string GetString(Vector3 v)
		{
			Vector3 v1 = new Vector3(v.X, v.Y, 0); // on the the xy plane
			Vector3 v2 = new Vector3(v.X, 0, v.Z); // on the the xz plane
			Vector3 v3 = new Vector3(0, v.Y, v.Z); // on the the yz plane
			// Format arguments are 0–2 for X, Y and Z; 3–5 for the lengths of the projections onto
			// the xy, xz and yz planes; 6 for the full length; 7 and 8 for the xy length, signed
			// by X and by Y. For (3, 4, 0) this gives 5, 3, 4, 5, 5 and 5 at indices 3 to 8.
			// m_formatString must be set, because string.Format rejects a null format.
			return string.Format(m_formatString, v.X, v.Y, v.Z, v1.Length(), v2.Length(), v3.Length(), v.Length(), (v.X >= 0) ? v1.Length() : -v1.Length(), (v.Y >= 0) ? v1.Length() : -v1.Length());
		}

		#endregion

		#region copy function and IClonable

		public override object Clone()
		{
			Vector3ToStringConverter cClone = new Vector3ToStringConverter();
			DeepCopyTo(cClone);
			return cClone;
		}

		#endregion

		#region IXmlSerializable

		/// <summary>
		/// A string representation of the class. Can be used as an XML element name
		/// </summary>
		public static string XMLClassName
		{
			get { return "v3tostrconv"; }
		}

		public override void ReadXml(XmlReader reader)
		{
			// The reader must sit on this class's element. The base reads the children, and
			// ReadEndElement consumes the closing tag.
			reader.ReadStartElement(XMLClassName);
			base.ReadXml(reader);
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

	public class VectorToStringConverter : DataToStringConverter<Vector>
	{
		public VectorToStringConverter()
			: base()
		{

		}

		public VectorToStringConverter(IData<Vector> inputData) : base(inputData)
		{
		
		}

		public override string GetString(Vector v)
		{
			// Each component is written with three decimals on its own line, and a blank line
			// follows every third component except the last. Four components give a, b and c, then
			// a blank line, then d. An empty vector gives an empty string, and the number format
			// follows the current culture.
			int vSize = v.GetSize();
			string res = string.Empty;
			for (int i = 0; i < vSize; i++)
			{
				res += string.Format("{0:0.000}\n", v[i]);
				if(i % 3 == 2 && i != vSize - 1)
				{
					res += "\n";
				}
			}
			return res;
		}


		#region copy function and IClonable

		public override object Clone()
		{
			VectorToStringConverter cClone = new VectorToStringConverter();
			DeepCopyTo(cClone);
			return cClone;
		}

		#endregion

		#region IXmlSerializable

		/// <summary>
		/// A string representation of the class. Can be used as an XML element name
		/// </summary>
		public static string XMLClassName
		{
			get { return "vectortostrconv"; }
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);

			base.ReadXml(reader);

			while (reader.IsStartElement())
			{
				reader.Skip();
			}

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
