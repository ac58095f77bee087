/*
 * Owns the list of data sources and finds sources, or their streams, by tag. Sources enter through
 * CreateDataSource, which builds one from a DataSourceInfo and rejects a tag already present, or
 * through AddDataSource, and each change to the list raises a change for DataSourceInfos. Offset
 * changes go to every source, while sample-time shifts go only to sources that are recording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;   // for INotifyPropertyChanged

using Renmevik.Common;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// List of IDataSources (table rows), each of which consists of a list of IDataStreams (columns) 
    /// </summary>
    public class DataSourceManager : BindableObject, IDataSourceManager, INotifyPropertyChanged
    {
        public DataSourceManager()
        { 
        }
        
        public IReadOnlyList<DataSourceInfo> DataSourceInfos
        {
            get
            {
                // With no sources this returns null, not an empty list; otherwise it builds a new
                // read-only snapshot on each call, and each source's info is rebuilt from its
                // current streams.
                if (m_dataSourceList.Count == 0) { return null; }

                List<DataSourceInfo> infos = new List<DataSourceInfo>();
                foreach (IDataSource dataSource in m_dataSourceList)
                {
                    infos.Add(dataSource.DataSourceInfo);
                }

                return infos.AsReadOnly();
            }
        }

        public bool ContainsDataSource(string datasourceTag)
        {
            return (m_dataSourceList.FindIndex((x) => { return x.DataSourceInfo.Tag == datasourceTag; }) != -1);
        }
        
        public IDataSource CreateDataSource(DataSourceInfo datasourceInfo)
        {
            // Tag uniqueness is enforced here; a null tag matches a source that was built without
            // one.
            if (ContainsDataSource(datasourceInfo.Tag))
            {
                throw new ArgumentOutOfRangeException();
            }
            IDataSource datasource = DataSource.CreateDataSource(datasourceInfo);
            m_dataSourceList.Add(datasource);

            RaisePropertyChanged("DataSourceInfos");
            return datasource;
        }
        
        public void RemoveDataSource(string datasourceTag)
        {
            IDataSource dataSource = m_dataSourceList.Find((x) => { return x.DataSourceInfo.Tag == datasourceTag; });
            if (dataSource == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            RemoveDataSource(dataSource);
        }

        public void AddDataSource(IDataSource dataSource)
        { 
            // Only the same instance is rejected; unlike CreateDataSource, the tag is not checked,
            // and tag lookups then return the source added first.
            if(m_dataSourceList.Contains(dataSource) )
            {
                throw new ArgumentOutOfRangeException();
            }
            m_dataSourceList.Add(dataSource);
            RaisePropertyChanged("DataSourceInfos");          
        }

        public void RemoveDataSource(IDataSource dataSource)
        {
            if(!m_dataSourceList.Contains(dataSource) )
            {
                throw new ArgumentOutOfRangeException();
            }
            m_dataSourceList.Remove(dataSource);           
            RaisePropertyChanged("DataSourceInfos");
        }

        public IDataSource GetDataSource(string datasourceTag)
        {
            return m_dataSourceList.Find((x) => { return x.DataSourceInfo.Tag == datasourceTag; });
        }

        public IDataStream GetDataStreamFromTag(string streamTag)
        {
            // The typed loop variable casts each entry to DataSource, so every source here must be
            // a DataSource; sources are searched in insertion order, and the first stream with the
            // tag is returned.
            foreach (DataSource datasource in m_dataSourceList)
            {
                IDataStream dataStream = datasource.GetDataStreamFromTag(streamTag);
                if (dataStream != null)
                {
                    return dataStream;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike ShiftSampleTimes, every source is moved, recording or not.
        /// </summary>
        public void ModifyOffset(long deltaOffset)
        {
            foreach (IDataSource dataSource in m_dataSourceList)
            {
                dataSource.ModifyOffset(deltaOffset);
            }
        }

        public void ShiftSampleTimes(long offset)
        {
            foreach (IDataSource dataSource in m_dataSourceList)
            {
                // Example: with one recording and one idle source, only the recording source's
                // samples move by offset, and no stream info's TimeOffset changes.
                if (dataSource.IsRecording)
                {
                    dataSource.ShiftSampleTimes(offset);
                }
            }
        }

        protected List<IDataSource> m_dataSourceList = new List<IDataSource>();
    }
}
