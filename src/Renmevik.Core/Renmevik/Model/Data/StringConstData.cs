/*
 * Holds a constant string and serializes it through the stream reader and writer; in XML it is an
 * strcd element whose text holds the written string.
 */
namespace Renmevik.Model.Data
{
	#region using
	using System;
	using System.Xml;
	using Renmevik.Common;
	#endregion
	
	public class StringConstData : ConstData<string>
	{
		#region Constructors
		public StringConstData() : base(){}
		public StringConstData(string value) : base(value){}
		#endregion

		#region ISerializable
		public override object Clone()
		{
			StringConstData clone = new StringConstData();
			this.DeepCopyTo(clone);
			return clone;
		}

		public override void Read(IStreamReader reader)
		{
			m_value = reader.ReadString();
		}

		public override void Write(IStreamWriter writer)
		{
			writer.WriteString(m_value);
		}
		#endregion
		#region XML Serialization
		public static string XMLClassName
		{
			get {return "strcd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			// The element text goes through a space-separated string reader and then Read,
			// matching WriteXml, so the value round-trips in the layout WriteString gives it.
			StringReader stringReader = new StringReader(reader.ReadElementContentAsString(), ' ');

			this.Read(stringReader);
		}
		
		public override void WriteXml(XmlWriter writer)
		{
			StringWriter stringWriter = new StringWriter(' ');

			this.Write(stringWriter);

			writer.WriteElementString(XMLClassName,stringWriter.String);
		}
		#endregion
	}	
}
