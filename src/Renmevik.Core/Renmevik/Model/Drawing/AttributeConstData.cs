/*
 * Holds a line, fill or text attribute as data that does not change over time. GetValue ignores
 * the time and returns the stored attribute, and SetValue replaces it for every time. Clone makes
 * an empty holder and fills it through DeepCopyTo, which copies the base data first and then a
 * clone of the attribute, or null. In XML the class's element wraps whatever XMLSerializer writes
 * for the attribute, and ReadXml makes a fresh attribute for XMLDeserializer to fill.
 */
using System.Xml;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A line attribute that does not depend on time. Its XML form is one latcd element holding
	/// what XMLSerializer.Write(LineAttribute) writes.
	/// </summary>
	public class LineAttributeConstData : BaseData<LineAttribute>, IDataSetValue<LineAttribute>
	{
		public static string XMLClassName { get { return "latcd"; } }

		public LineAttributeConstData() { }
		public LineAttributeConstData(LineAttribute value) { m_value = value; }

		/// <summary>
		/// The time is not used, and the stored instance itself is returned, so a change made to it
		/// shows at every time.
		/// </summary>
		public override LineAttribute GetValue(DataTime t) { return m_value; }
		/// <summary>
		/// The time is not used either: one call replaces the value for all times.
		/// </summary>
		public void SetValue(DataTime t, LineAttribute value) { m_value = value; }

		public override object Clone()
		{
			LineAttributeConstData clone = new LineAttributeConstData();
			// The copying is left to DeepCopyTo, so cloning and copying into an existing holder
			// give the same result.
			this.DeepCopyTo(clone);
			return clone;
		}

		public override void DeepCopyTo(IData target)
		{
			// The target must be a LineAttributeConstData. The base data is copied first, then the
			// attribute is cloned, so the two holders share no brush.
			base.DeepCopyTo(target);
			(target as LineAttributeConstData).m_value = m_value != null ? m_value.Clone() : null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			// A new attribute is filled, so an instance handed out by an earlier GetValue is not
			// changed by reading.
			m_value = new LineAttribute();
			new XMLDeserializer(reader).Read(m_value);
			reader.ReadEndElement();
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			new XMLSerializer(writer).Write(m_value);
			// A separate end tag is written even when nothing was written inside, never the
			// self-closing form, because ReadXml expects a distinct end element for
			// ReadEndElement.
			writer.WriteFullEndElement();
		}

		private LineAttribute m_value;
	}

	/// <summary>
	/// A fill attribute that does not depend on time, stored in a fatcd element.
	/// </summary>
	public class FillAttributeConstData : BaseData<FillAttribute>, IDataSetValue<FillAttribute>
	{
		public static string XMLClassName { get { return "fatcd"; } }

		public FillAttributeConstData() { }
		public FillAttributeConstData(FillAttribute value) { m_value = value; }

		public override FillAttribute GetValue(DataTime t) { return m_value; }
		public void SetValue(DataTime t, FillAttribute value) { m_value = value; }

		public override object Clone()
		{
			FillAttributeConstData clone = new FillAttributeConstData();
			this.DeepCopyTo(clone);
			return clone;
		}

		public override void DeepCopyTo(IData target)
		{
			// As in LineAttributeConstData, the target must be a FillAttributeConstData, and the
			// fill brush is cloned.
			base.DeepCopyTo(target);
			(target as FillAttributeConstData).m_value = m_value != null ? m_value.Clone() : null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			// A fresh fill is filled, as for lines.
			m_value = new FillAttribute();
			new XMLDeserializer(reader).Read(m_value);
			reader.ReadEndElement();
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			new XMLSerializer(writer).Write(m_value);
			writer.WriteFullEndElement();
		}

		private FillAttribute m_value;
	}

	/// <summary>
	/// A text attribute that does not depend on time, stored in a tatcd element.
	/// </summary>
	public class TextAttributeConstData : BaseData<TextAttribute>, IDataSetValue<TextAttribute>
	{
		public static string XMLClassName { get { return "tatcd"; } }

		public TextAttributeConstData() { }
		public TextAttributeConstData(TextAttribute value) { m_value = value; }

		public override TextAttribute GetValue(DataTime t) { return m_value; }
		public void SetValue(DataTime t, TextAttribute value) { m_value = value; }

		public override object Clone()
		{
			TextAttributeConstData clone = new TextAttributeConstData();
			this.DeepCopyTo(clone);
			return clone;
		}

		public override void DeepCopyTo(IData target)
		{
			// As in LineAttributeConstData, the target must be a TextAttributeConstData, and the
			// letter brush is cloned.
			base.DeepCopyTo(target);
			(target as TextAttributeConstData).m_value = m_value != null ? m_value.Clone() : null;
		}

		public override void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(XMLClassName);
			// A fresh text attribute is filled, as for lines.
			m_value = new TextAttribute();
			new XMLDeserializer(reader).Read(m_value);
			reader.ReadEndElement();
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassName);
			new XMLSerializer(writer).Write(m_value);
			writer.WriteFullEndElement();
		}

		private TextAttribute m_value;
	}
}
