using System;
using System.Xml;

using Renmevik.Common;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
	public class XMLDeserializer
	{
		protected XmlReader m_reader;

		#region static members

		/// <summary>
		/// Not safe for shared factory per document but it has been kept to avoid rewriting all 
		/// constructors of different ModelData classes. (was a copy of Drawing.Net\Renmevik .. \XmlGenericSerialize 
		/// (and could thus also be obsolete in the meantime)
		/// </summary>
		public static IXMLDataFactory StaticXMLDataFactory { get; set; }

		/// <summary>
		/// The static constructor sets the default IXMLDataFactory of this library for read operations.
		/// </summary>
		static XMLDeserializer()
		{
			StaticXMLDataFactory = new XMLDataFactory();
		}

		#endregion

		public XMLDeserializer(XmlReader reader)
		{
			m_reader = reader;
		}

		public IData<double> ReadIDataDouble() { bool md; return ReadIData(out md) as IData<double>; }
		/// <summary>
		/// moreData is overwritten by ReadIData, so the preset true has no effect.
		/// </summary>
		public IData<double> ReadIDataDouble(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<double>; }
		public IData<int> ReadIDataInt() { bool md; return ReadIData(out md) as IData<int>; }
		public IData<int> ReadIDataInt(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<int>; }
		public IData<long> ReadIDataLong() { bool md; return ReadIData(out md) as IData<long>; }
		public IData<long> ReadIDataLong(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<long>; }
		public IData<Vector2> ReadIDataVector2() { bool md;  return ReadIData(out md) as IData<Vector2>; }
		public IData<Vector2> ReadIDataVector2(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<Vector2>; }
		public IData<Vector3> ReadIDataVector3() { bool md; return ReadIData(out md) as IData<Vector3>; }
		public IData<Vector3> ReadIDataVector3(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<Vector3>; }
		public IData<Vector> ReadIDataVector() { bool md; return ReadIData(out md) as IData<Vector>; }
		public IData<Vector> ReadIDataVector(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<Vector>; }
		public IData<Rect2> ReadIDataRect2() { bool md; return ReadIData(out md) as IData<Rect2>; }
		public IData<Rect2> ReadIDataRect2(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<Rect2>; }
		public IData<string> ReadIDataString() { bool md; return ReadIData(out md) as IData<string>; }
		public IData<string> ReadIDataString(out bool moreData) { moreData = true; return ReadIData(out moreData) as IData<string>; }

		//will create an instance of an AbstractModelData<T> where T is the appropriate type given the XML class name
		//the reader should be immediately before the ata to deserialize
		public IData ReadIData(out bool moreData)
		{
			moreData = true;
			IData data = null;

			if(m_reader.IsStartElement())
			{
				// The current element name picks the class, and the created object then reads that
				// same element itself.
				data = StaticXMLDataFactory.CreateIData(m_reader.Name);
				data.ReadXml(m_reader);
			}
			else
			{
				moreData = false;
			}

			return data;
		}


		public Vector2 ReadVector2()
		{
			// added the precise culture in the writter fct so we're safe with the decimal number here
			StringReader r = new StringReader(m_reader.ReadElementContentAsString(), ' ');

			Vector2 v = new Vector2(0,0);
			v.Read(r);

			return v;
		}

		public Rect2 ReadRect2()
		{
			// added the precise culture in the writter fct so we're safe with the decimal number here
			StringReader r = new StringReader(m_reader.ReadElementContentAsString(), ' ');

			Rect2 rect = new Rect2(false);
			rect.Read(r);

			return rect;
		}
		
		public string ReadString()
		{
			return m_reader.ReadElementContentAsString();
		}

		public int ReadInt()
		{
            return m_reader.ReadElementContentAsInt();
		}

		public long ReadLong()
		{
            return m_reader.ReadElementContentAsLong();
		}

		public double ReadDouble()
		{
            return m_reader.ReadElementContentAsDouble();
		}

		public bool ReadBoolean()
		{
            string v = m_reader.ReadElementContentAsString();
            // Accepts "1" or "true" in any case; any other text, including "0", reads as false.
            return (v == "1") || v.ToLower() == "true";
		}
	}
}
