/*
 * Groups the data streams that share one source tag and keeps a DataSourceInfo describing them. A
 * source is built either from a stored DataSourceInfo, with one stream per supported stream info,
 * or empty for annotation markers, and streams can be added later. The DataSourceInfo property
 * rebuilds its stream list from the live streams on every read, so WriteInfo reflects the current
 * streams. Loading needs ReadInfo first, which recreates the streams, and then ReadData, which
 * fills them by tag. Offset and sample-time changes are passed on to every stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;   // for INotifyPropertyChanged

using Renmevik.Common;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// Data source implementation based on a list of associated data streams.
    /// </summary>
    public class DataSource : BindableObject, IDataSource, INotifyPropertyChanged
    {

        protected DataSource(string tag) //If storing timing data, uses Constructor with parameter string tag
        {
            m_dataSourceInfo = new DataSourceInfo(tag);
        }



        protected DataSource() //Constructor used for Annotation markers which are not timing data
        {
            // Tag stays null here, so a tag lookup for null in DataSourceManager finds this
            // source.
            m_dataSourceInfo = new DataSourceInfo();
        }

        /// <summary>
        /// Factory method returning a DataSource from a DataSourceInfo structure. Used when loading .dving file.
        /// </summary>
        public static IDataSource CreateDataSource(DataSourceInfo datasourceInfo)
        {
            // A new DataSourceInfo is made with the same tag, while each stream keeps the stream
            // info object it was built from in datasourceInfo, so offset changes on the streams
            // show in those objects too.
            DataSource datasource = new DataSource(datasourceInfo.Tag);
            
            foreach(DataStreamInfo streamInfo in datasourceInfo.DataStreamInfos)
            {
                IDataStream datastream = DataStream.CreateDataStream(streamInfo);
                // Infos of unsupported or unknown type give null and are dropped, so the source
                // may hold fewer streams than the info lists.
                if (datastream != null)
                {
                    datasource.AddDataStream( datastream );
                }
            }
            return datasource;
        }

        /// <summary>
        /// Factory method returning a DataSource without a DataSourceInfo structure. Used when loading annotation markers which are not timing data.
        /// </summary>
        public static IDataSource CreateDataSource()
        {
            return new DataSource();
        }
      

        public DataSourceInfo DataSourceInfo
        {
            get
            {
                // The same object is cleared and refilled, so any caller holding an earlier
                // reference sees it change; stream tags must be unique, since AddStreamInfo throws
                // ArgumentException on a repeated tag.
                m_dataSourceInfo.RemoveAllStreamInfo();

                foreach (IDataStream datastream in m_dataStreamList)
                {
                    m_dataSourceInfo.AddStreamInfo(datastream.DataStreamInfo);
                }

                return m_dataSourceInfo;
            }
        }

        public IEnumerable<IDataStream> DataStreams
        {
            get { return m_dataStreamList; }
        }

        public bool IsRecording
        {
            get { return m_isRecording; }
            set
            { 
                // An unchanged value returns early, so bindings get no change event for a no-op
                // set.
                if (m_isRecording == value) { return; }
                m_isRecording = value; 

                RaisePropertyChanged("IsRecording");
            }
        }
        public bool HasData
        {
            get
            {
                // False for a source with no streams; otherwise true as soon as any stream reports
                // data.
                foreach (IDataStream stream in m_dataStreamList)
                {
                    if (stream.HasData)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void AddDataStream(IDataStream datastream)
        {
            if (datastream == null)
            {
                throw new ArgumentNullException();
            }
            if (m_dataStreamList.Contains(datastream))
            {
                throw new ArgumentOutOfRangeException();
            }
            m_dataStreamList.Add(datastream);

            // DataSourceInfo is signalled too, because its getter derives the stream list from
            // m_dataStreamList.
            RaisePropertyChanged("DataStreams");
            RaisePropertyChanged("DataSourceInfo");
        }

        public IDataStream GetDataStreamFromTag(string tag)
        {
            // Returns the first stream whose tag equals tag, or null when none does.
            return m_dataStreamList.Find((x) => { return x.Tag == tag; });
        }

        /// <summary>
        /// Each stream adds deltaOffset to its info's TimeOffset as well as to its buffer, so the
        /// change is saved by WriteInfo.
        /// </summary>
        public void ModifyOffset(long deltaOffset)
        {
            foreach (IDataStream dataStream in m_dataStreamList)
            {
                dataStream.ModifyOffset(deltaOffset);
            }
        }

        /// <summary>
        /// Only the buffered samples move; the stream infos keep their TimeOffset, so the saved
        /// info does not record this shift.
        /// </summary>
        public void ShiftSampleTimes(long offset) 
        {
            foreach (IDataStream dataStream in m_dataStreamList)
            {
                dataStream.ShiftSampleTimes(offset);
            }
        }

        public void WriteInfo(XmlWriter writer)
        {
            DataSourceInfo.Write(writer);
        }

        /// <summary>
        /// Reads information in dving file. OVERWRITES existing datasource info with new information
        /// Used when loading a dving file
        /// </summary>
        public void ReadInfo(XmlReader reader)
        {
            // After the info is replaced, the current streams and their samples are discarded and
            // one new empty stream is built per supported info; ReadData must follow to refill
            // them.
            m_dataSourceInfo.Read(reader);
            m_dataStreamList.Clear();

            foreach (DataStreamInfo dataStreamInfo in m_dataSourceInfo.DataStreamInfos)
            {
                IDataStream dataStream = DataStream.CreateDataStream(dataStreamInfo);
                if (dataStream != null)
                {
                    m_dataStreamList.Add( dataStream);
                }
            }
        }

        public void WriteData(XmlWriter writer)
        {
            // Writes one wrapper element holding, for each stream in list order, a child element
            // that carries the stream tag as an attribute around that stream's own data; ReadData
            // reads this layout back.
            writer.WriteStartElement(DATASOURCE_DATA_ELEMENT_NAME);

            foreach (IDataStream dataStream in m_dataStreamList)
            {            
                writer.WriteStartElement(DATASTREAMDATA_ELEMENT_NAME);
                writer.WriteAttributeString(DATASTREAM_TAG_ATTRIBUTE_NAME, dataStream.Tag);
                dataStream.WriteData(writer);
                writer.WriteFullEndElement();
            }

            writer.WriteFullEndElement();
        }

        public void WriteData(ICsvWriter writer)
        {
            // CSV layout: one record with the source tag, then for each stream a record with its
            // tag followed by whatever rows the stream writes.
            writer.WriteField(m_dataSourceInfo.Tag, false);
            writer.NextRecord();

            foreach (IDataStream dataStream in m_dataStreamList)
            {
                writer.WriteField(dataStream.Tag, false);
                writer.NextRecord();
                dataStream.WriteData(writer);
            }
        }

        /// <summary>
        /// Reads data information in dving file into the matching data streams.
        /// </summary>
        public void ReadData(XmlReader reader)
        {
            // Data saved with no streams may be an empty element, which has no end tag to read.
            bool isEmpty = reader.MoveToContent() == XmlNodeType.Element && reader.IsEmptyElement;
            reader.ReadStartElement(DATASOURCE_DATA_ELEMENT_NAME);
            if (isEmpty)
            {
                return;
            }

            // Children are matched to existing streams by tag, so the streams must already exist
            // from ReadInfo or CreateDataSource; data for an unknown tag and any other element are
            // skipped whole.
            while (reader.IsStartElement())
            {
                if (reader.Name == DATASTREAMDATA_ELEMENT_NAME)
                {
                    string streamTag = reader.GetAttribute(DATASTREAM_TAG_ATTRIBUTE_NAME);
                    IDataStream dataStream = m_dataStreamList.Find((x) => { return x.Tag == streamTag; });
                    if (dataStream == null)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        reader.ReadStartElement(DATASTREAMDATA_ELEMENT_NAME);
                        dataStream.ReadData(reader);
                        reader.ReadEndElement();
                    }
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// ReadData looks for these same names, so changing them makes files written earlier
        /// unreadable.
        /// </summary>
        private const string DATASOURCE_DATA_ELEMENT_NAME = "dsrcd";
        private const string DATASOURCE_TAG_ATTRIBUTE_NAME = "dsrctg";
        private const string DATASTREAM_TAG_ATTRIBUTE_NAME = "dstrtg";
        private const string DATASTREAMDATA_ELEMENT_NAME = "dstrd";

        /// <summary>
        /// Its stream list is only a cache refilled from m_dataStreamList by the DataSourceInfo
        /// getter; the tag comes from the constructor or from ReadInfo.
        /// </summary>
        protected DataSourceInfo m_dataSourceInfo;
        protected bool m_isRecording;
        protected List<IDataStream> m_dataStreamList = new List<IDataStream>();
     }
}
