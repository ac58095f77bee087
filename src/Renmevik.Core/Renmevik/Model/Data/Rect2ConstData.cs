/*
 * Holds a constant Rect2 and stores it through Rect2's own Read and Write. In XML the same data
 * becomes space-separated text inside an r2cd element.
 */
namespace Renmevik.Model.Data
{
	#region using
	using System;
	using System.Xml;
	using Renmevik.Math;
	using Renmevik.Common;
	#endregion
	
	public class Rect2ConstData : ConstData<Rect2>
	{
		#region Constructors
		public Rect2ConstData() : base(){}
		public Rect2ConstData(Rect2 value) : base(value){}
		#endregion

		#region ISerializable
		public override object Clone()
		{
			Rect2ConstData clone = new Rect2ConstData();
			this.DeepCopyTo(clone);
			return clone;
		}

		public override void Read(IStreamReader reader)
		{
			m_value.Read(reader);
		}

		public override void Write(IStreamWriter writer)
		{
			m_value.Write(writer);
		}
		#endregion
		
		#region XML Serialization
		public static string XMLClassName
		{
			get {return "r2cd";}
		}
		
		public override void ReadXml(XmlReader reader)
		{
			// The element's text is parsed in the same space-separated layout that WriteXml
			// produces, and the element name is not checked.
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
