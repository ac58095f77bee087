/*
 * Gives concrete constant-value data for double, int, long, Vector2 and Vector3. Each class stores
 * its single value in m_value, inherited from ConstData<T>. WriteXml renders the value as text
 * through a space-separated StringWriter and wraps it in an element named by XMLClassName. ReadXml
 * does the reverse through a StringReader. Both route through Read and Write, so the XML form and
 * the stream form share one encoding.
 */
namespace Renmevik.Model.Data
{
  using Renmevik.Common;
  using Renmevik.Math;
  using System.Xml;

  public class DoubleConstData : ConstData<double>
  {
    /// <summary>
    /// This is the element name WriteXml emits. ReadXml does not check it and parses whatever
    /// element the reader is positioned on.
    /// </summary>
    public static string XMLClassName { get { return "dblcd"; } }

    public DoubleConstData()
    {
    }

    public DoubleConstData( double value ) : base( value )
    {
    }

    public override object Clone()
    {
      var result = new DoubleConstData();
      // Clone builds an empty instance and fills it through DeepCopyTo, rather than through the
      // value constructor.
      this.DeepCopyTo(result);
      return result;
    }

    #region IDataValue Members
    public override void ReadXml(XmlReader reader)
    {
      // The reader must be on the value element. ReadElementContentAsString takes its whole text
      // and moves past the end tag, and the text is then split on spaces.
      var valueReader = new StringReader(reader.ReadElementContentAsString(), ' ');
      Read(valueReader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      // The separator must match the space that ReadXml splits on, or multi-part values would not
      // parse back.
      var valueWriter = new StringWriter(' ');
      Write(valueWriter);
      // The result is one element holding the text, for example a value of 2.5 becomes element
      // dblcd with content 2.5.
      writer.WriteElementString(XMLClassName, valueWriter.String);
    }

    public override void Read( IStreamReader reader )
    {
      m_value = reader.ReadDouble();
    }

    public override void Write( IStreamWriter writer )
    {
      writer.WriteDouble( m_value );
    }
    #endregion
  }

  public class IntConstData : ConstData<int>
  {
    public static string XMLClassName { get { return "intcd"; } }

    public IntConstData()
    {
    }

    public IntConstData( int value ) : base( value )
    {
    }

    public override object Clone()
    {
      var result = new IntConstData();
      this.DeepCopyTo(result);
      return result;
    }

    #region IDataValue Members

    public override void ReadXml(XmlReader reader)
    {
      var valueReader = new StringReader(reader.ReadElementContentAsString(), ' ');
      Read(valueReader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      var valueWriter = new StringWriter(' ');
      Write(valueWriter);
      writer.WriteElementString(XMLClassName, valueWriter.String);
    }

    public override void Read( IStreamReader reader )
    {
      // The value is parsed as int, so text written by LongConstData with a value outside the int
      // range will not read back here.
      m_value = reader.ReadInt();
    }

    public override void Write( IStreamWriter writer )
    {
      writer.WriteInt( m_value );
    }
    #endregion
  }

  public class LongConstData : ConstData<long>
  {
    public static string XMLClassName { get { return "longcd"; } }

    public LongConstData()
    {
    }

    public LongConstData(long value) : base(value)
    {
    }

    public override object Clone()
    {
      var result = new LongConstData();
      this.DeepCopyTo(result);
      return result;
    }

    #region IDataValue Members
    public override void ReadXml(XmlReader reader)
    {
      var valueReader = new StringReader(reader.ReadElementContentAsString(), ' ');
      Read(valueReader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      var valueWriter = new StringWriter(' ');
      Write(valueWriter);
      writer.WriteElementString(XMLClassName, valueWriter.String);
    }

    public override void Read(IStreamReader reader)
    {
      m_value = reader.ReadLong();
    }

    public override void Write(IStreamWriter writer)
    {
      writer.WriteLong(m_value);
    }
    #endregion
  }

  public class Vector2ConstData : ConstData<Vector2>
  {
    public static string XMLClassName { get { return "v2cd"; } }

    public Vector2ConstData()
    {
    }

    public Vector2ConstData( Vector2 value )
      : base( value )
    {
    }

    public override object Clone()
    {
      var result = new Vector2ConstData();
      this.DeepCopyTo(result);
      return result;
    }

    #region IDataValue Members
    public override void ReadXml(XmlReader reader)
    {
      var valueReader = new StringReader( reader.ReadElementContentAsString(), ' ' );
      Read(valueReader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      var valueWriter = new StringWriter(' ');
      Write(valueWriter);
      writer.WriteElementString(XMLClassName, valueWriter.String);
    }

    public override void Read( IStreamReader reader )
    {
      // The components are read in the order Vector2.Write emits them, each taken from the
      // space-separated text.
      m_value.Read( reader );
    }

    public override void Write( IStreamWriter writer )
    {
      m_value.Write( writer );
    }
    #endregion
  }

  public class Vector3ConstData : ConstData<Vector3>
  {
    public static string XMLClassName { get { return "v3cd"; } }

    public Vector3ConstData()
    {
    }

    public Vector3ConstData( Vector3 value )
      : base( value )
    {
    }

    public override object Clone()
    {
      var result = new Vector3ConstData();
      this.DeepCopyTo(result);
      return result;
    }

    #region IDataValue Members
    public override void ReadXml(XmlReader reader)
    {
      var valueReader = new StringReader(reader.ReadElementContentAsString(), ' ');
      Read(valueReader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      var valueWriter = new StringWriter(' ');
      Write(valueWriter);
      writer.WriteElementString(XMLClassName, valueWriter.String);
    }

    public override void Read( IStreamReader reader )
    {
      // As with Vector2, the components come back in the same order Write produced them.
      m_value.Read( reader );
    }

    public override void Write( IStreamWriter writer )
    {
      m_value.Write( writer );
    }
    #endregion
  }
}
