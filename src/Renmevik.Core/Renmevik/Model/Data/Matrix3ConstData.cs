namespace Renmevik.Model.Data
{
	#region using
	using Renmevik.Math;
	using Renmevik.Common;
	#endregion
	
	/// <summary>
	/// Unlike Rect2ConstData, this type defines no XML element name, so it has no XML form: ReadXml
	/// and WriteXml refuse.
	/// </summary>
	public class Matrix3ConstData : ConstData<Matrix3>
	{
		#region Constructors
		public Matrix3ConstData() : base(){}
		public Matrix3ConstData(Matrix3 value) : base(value){}
		#endregion

		#region ISerializable
		public override object Clone()
		{
			Matrix3ConstData clone = new Matrix3ConstData();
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
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			throw new System.NotSupportedException("Matrix3ConstData has no XML form");
		}

		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotSupportedException("Matrix3ConstData has no XML form");
		}
		#endregion
	}		
}
