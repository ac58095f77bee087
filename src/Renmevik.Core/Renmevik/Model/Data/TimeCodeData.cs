/*
 * Produces a time code string. GetValue formats the difference between the sampled time and
 * RefTime through DataFormatter.FormatReferenceTime, and the XML methods persist RefTime as a
 * single reftime element.
 */
using System.Globalization;
using System.Xml;
using Renmevik.Common;
using Renmevik.Math;
using System.Diagnostics.CodeAnalysis;

namespace Renmevik.Model.Data
{
    public class TimeCodeData : BaseData<string>
    {
        /// <summary>
        /// Reference time subtracted from each sampled time; it defaults to 0.
        /// </summary>
        long m_refTime;

        protected const string REFTIME_XMLELEMENT_NAME = "reftime";

        public TimeCodeData()
        {
            m_refTime = 0;
        }

        public TimeCodeData(long refTime)
        {
            m_refTime = refTime;
        }

        public long RefTime
        {
            get
            {
                return m_refTime;
            }
            set
            {
                m_refTime = value;
            }
        }


        /// <summary>
        /// Example: RefTime 1000 and t.Time 1500 format the difference 500; a time before RefTime
        /// gives a negative difference.
        /// </summary>
        public override string GetValue(DataTime t)
        {
            return DataFormatter.FormatReferenceTime(t.Time - m_refTime, 2, false, false, "+", "+");
        }

        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            ((TimeCodeData)target).m_refTime = m_refTime;
        }

        public override object Clone()
        {
            TimeCodeData data = new TimeCodeData();
            DeepCopyTo(data);
            return data;
        }

        public static string XMLClassName
        {
            get
            {
                return "timecode";
            }
        }

        /// <summary>
        /// Reads child elements in any order and skips unknown ones; without a reftime element,
        /// RefTime keeps its current value.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            while (true)
            {
                if (reader.IsStartElement(REFTIME_XMLELEMENT_NAME))
                {
                    RefTime = reader.ReadElementContentAsLong();
                }
                else if (reader.IsStartElement())
                {
                    reader.Skip();
                }
                else
                {
                    break;
                }
            }
            reader.ReadEndElement();

        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XMLClassName);
            // The invariant culture writes plain digits that ReadElementContentAsLong can parse on
            // any machine.
            writer.WriteElementString(REFTIME_XMLELEMENT_NAME, RefTime.ToString(CultureInfo.InvariantCulture));
            writer.WriteFullEndElement();
        }

        public override string ToString()
        {
            return string.Format("TimeCodeData RefTime={0}", m_refTime);
        }

    }
}
