/*
 * Holds the metadata of one data stream: a tag, a basic type, a display name, an interpolation
 * mode, a default time offset and an optional legacy default value. Write emits one element with
 * the tag as an attribute and each other field as a child element. Read expects the reader on that
 * element, accepts the children in any order, skips unknown ones, and leaves a field unchanged
 * when its child is absent. Tag and Type can be set only from inside the assembly, while the other
 * properties are public.
 */
namespace Renmevik.Model.Data
{
    using System;
    using System.Xml;

    public class DataStreamInfo
    {
        /// <summary>
        /// Only the tag and type are set here. The name and default value stay null, and the offset
        /// stays zero.
        /// </summary>
        public DataStreamInfo(string tag, DataStreamBasicType basicType)
        {
            this.m_tag = tag;
            this.m_basicType = basicType;
        }

        /// <summary>
        /// The parameterless constructor lets an instance be created first and then filled by Read.
        /// </summary>
        public DataStreamInfo()
        {
        }

        public void Write(XmlWriter writer)
        {
            writer.WriteStartElement(DATASTREAM_INFO_ELEMENT_NAME);
            // The tag goes out as an attribute on the element, which Read takes before stepping
            // inside it.
            writer.WriteAttributeString(DATASTREAM_TAG_ATTRIBUTE_NAME, this.m_tag);

            // BASIC TYPE
            writer.WriteStartElement(DATASTREAM_BASICTYPE_ELEMENT_NAME);
            // Enums are stored by member name, and Read parses the names back. Enum.GetName
            // returns null for a value that is not a defined member.
            writer.WriteValue(Enum.GetName(typeof(DataStreamBasicType), this.m_basicType));
            writer.WriteFullEndElement();

            // NAME
            writer.WriteStartElement(DATASTREAM_NAME_ELEMENT_NAME);
            writer.WriteValue(this.m_name);
            writer.WriteFullEndElement();

            // INTERPOLATION MODE
            writer.WriteStartElement(DATASTREAM_INTERPOLATION_ELEMENT_NAME);
            writer.WriteValue(Enum.GetName(typeof(InterpolationMode), this.m_interpolationMode));
            writer.WriteFullEndElement();

            // DEFAULT TIME OFFSET
            writer.WriteStartElement(DATASTREAM_TOFFSET_ELEMENT_NAME);
            // The offset is written as an XML long, matching the ReadContentAsLong call in Read.
            writer.WriteValue(this.m_timeOffset);
            writer.WriteFullEndElement();

            // LEGACY ELEMENTS (only used to provide backward compatibility)

            // DEFAULT VALUE
            if (!String.IsNullOrEmpty(this.m_defaultValue))
            {
                // This element is emitted only for a non-empty default value, so reading such
                // output leaves m_defaultValue as it was, null on a fresh instance.
                writer.WriteStartElement(DATASTREAM_DEFAULTVALUE_ELEMENT_NAME);
                writer.WriteValue(this.m_defaultValue);
                writer.WriteFullEndElement();
            }

            writer.WriteFullEndElement();
        }

        public void Read(XmlReader reader)
        {
            // The attribute must be read before ReadStartElement moves the reader past the start
            // tag.
            this.m_tag = reader.GetAttribute(DATASTREAM_TAG_ATTRIBUTE_NAME);

            // ReadStartElement throws an XmlException if the current element is not the info
            // element.
            reader.ReadStartElement(DATASTREAM_INFO_ELEMENT_NAME);
            // IsStartElement skips whitespace and stops at the closing info tag, which ends the
            // loop.
            while (reader.IsStartElement())
            {
                if (reader.Name == DATASTREAM_BASICTYPE_ELEMENT_NAME)
                {
                    reader.ReadStartElement();
                    string basicTypeAsString = reader.ReadString();

                    // ignore unsupported name for basic type
                    this.m_basicType = DataStreamBasicType.Unsupported;
                    Enum.TryParse(basicTypeAsString, out this.m_basicType);

                    reader.ReadEndElement();
                }
                else if (reader.Name == DATASTREAM_NAME_ELEMENT_NAME)
                {
                    reader.ReadStartElement();
                    this.m_name = reader.ReadString();
                    reader.ReadEndElement();
                }
                else if (reader.Name == DATASTREAM_INTERPOLATION_ELEMENT_NAME)
                {
                    reader.ReadStartElement();
                    string modeAsString = reader.ReadString();
                    // Enum.Parse is case-sensitive and throws ArgumentException for an unknown
                    // name, so an unrecognized mode makes the whole read fail.
                    this.m_interpolationMode = (InterpolationMode)Enum.Parse(typeof(InterpolationMode), modeAsString);

                    reader.ReadEndElement();
                }
                else if (reader.Name == DATASTREAM_TOFFSET_ELEMENT_NAME)
                {
                    reader.ReadStartElement();
                    // Text that is not a valid long throws here.
                    this.m_timeOffset = reader.ReadContentAsLong();
                    reader.ReadEndElement();
                }
                else if (reader.Name == DATASTREAM_DEFAULTVALUE_ELEMENT_NAME)
                {
                    reader.ReadStartElement();
                    this.m_defaultValue = reader.ReadString();
                    reader.ReadEndElement();
                }
                else
                    reader.Skip();
            }
            // This consumes the closing info tag, leaving the reader on whatever follows the
            // element.
            reader.ReadEndElement();
        }

        public string Tag
        {
            get
            {
                return this.m_tag;
            }

            internal set
            {
                this.m_tag = value;
            }
        }

        public DataStreamBasicType Type
        {
            get
            {
                return this.m_basicType;
            }

            internal set
            {
                this.m_basicType = value;
            }
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        public InterpolationMode Interpolation
        {
            get
            {
                return this.m_interpolationMode;
            }

            set
            {
                this.m_interpolationMode = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return this.m_defaultValue;
            }

            set
            {
                this.m_defaultValue = value;
            }
        }

        public long TimeOffset
        {
            get
            {
                return this.m_timeOffset;
            }

            set
            {
                this.m_timeOffset = value;
            }
        }

        protected string m_tag;
        protected string m_name;
        protected DataStreamBasicType m_basicType;
        protected InterpolationMode m_interpolationMode;
        protected string m_defaultValue;
        protected long m_timeOffset;

        #region const XML strings

        /// <summary>
        /// It is public so callers can recognize the element before handing the reader to Read.
        /// </summary>
        public static string DATASTREAM_INFO_ELEMENT_NAME = "dstri";

        private const string DATASTREAM_TAG_ATTRIBUTE_NAME = "dstrtg";
        private const string DATASTREAM_BASICTYPE_ELEMENT_NAME = "btype";
        private const string DATASTREAM_INTERPOLATION_ELEMENT_NAME = "inter";
        private const string DATASTREAM_DEFAULTVALUE_ELEMENT_NAME = "dftval";
        private const string DATASTREAM_NAME_ELEMENT_NAME = "name";
        private const string DATASTREAM_TOFFSET_ELEMENT_NAME = "toff";


        #endregion
    }
}
