/*
 * Describes one data source as its tag plus an ordered list of stream infos, and writes or reads
 * that description as one XML element holding the stream info elements. AddStreamInfo keeps tags
 * unique, while Read replaces the whole contents from the reader and adds entries without that
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Renmevik.Model.Data
{
    public class DataSourceInfo
    {
        public DataSourceInfo(string tag)
        {
            m_tag = tag;
        }

        public DataSourceInfo()
        {       
        }
        
        public string Tag
        {
            get { return m_tag; }
        }

        public IEnumerable<DataStreamInfo> DataStreamInfos
        {
            get { return m_dataStreamInfoList; }
        }

        public int StreamCount
        {
            get { return m_dataStreamInfoList.Count; }
        }

        public void AddStreamInfo(DataStreamInfo dataStreamInfo)
        {
            // Null throws ArgumentNullException and a tag already present throws
            // ArgumentException; tags compare with ==, so matching is exact and case-sensitive.
            if(dataStreamInfo==null) { throw new ArgumentNullException(); }

            Predicate<DataStreamInfo> testInfo = x => { return x.Tag==dataStreamInfo.Tag; };
            if( m_dataStreamInfoList.Exists(testInfo) ) 
            {
                throw new ArgumentException("DataSourceInfo: Conflicting stream info tags");
            }
            m_dataStreamInfoList.Add(dataStreamInfo);
        }

        public DataStreamInfo GetStreamInfo(string tag)
        {
            Predicate<DataStreamInfo> testInfo = x => { return x.Tag == tag; };
            return m_dataStreamInfoList.Find(testInfo);
        }

        public void RemoveStreamInfo(string tag)
        {
            Predicate<DataStreamInfo> testInfo = x => { return x.Tag == tag; };
            // An absent tag is ignored, and only the first info carrying the tag is removed.
            DataStreamInfo info = m_dataStreamInfoList.Find(testInfo);

            if (info != null)
            {
                m_dataStreamInfoList.Remove(info);
            }
        }

        public void RemoveAllStreamInfo()
        {
            m_dataStreamInfoList.Clear();
        }
        
        public void Write(XmlWriter writer)
        {
            // The tag goes in an attribute and each stream info writes its own element; the full
            // end tag is always written, matching Read, which expects a separate end tag after the
            // children.
            writer.WriteStartElement(DATASOURCE_INFO_ELEMENT_NAME);
            writer.WriteAttributeString(DATASOURCE_TAG_ATTRIBUTE_NAME, m_tag);

            foreach (DataStreamInfo info in m_dataStreamInfoList)
            {
                info.Write(writer);
            }

            writer.WriteFullEndElement();
        }

        public void Read(XmlReader reader)  
        {
            RemoveAllStreamInfo();
            // The attribute is read while the reader is still on the start element, before
            // ReadStartElement moves past it; children other than stream info elements are
            // skipped.
            m_tag = reader.GetAttribute(DATASOURCE_TAG_ATTRIBUTE_NAME);
            reader.ReadStartElement(DATASOURCE_INFO_ELEMENT_NAME);

            while (reader.IsStartElement())
            {
                if (reader.Name == DataStreamInfo.DATASTREAM_INFO_ELEMENT_NAME)
                {
                    DataStreamInfo info = new DataStreamInfo();
                    info.Read(reader);
                    m_dataStreamInfoList.Add(info);
                }
                else
                {
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
        }

        private const string DATASOURCE_INFO_ELEMENT_NAME = "dsrci";
        private const string DATASOURCE_TAG_ATTRIBUTE_NAME = "dsrctg";
        
        protected string m_tag;
        protected List<DataStreamInfo> m_dataStreamInfoList = new List<DataStreamInfo>();
    }
}
