/*
 * Keeps a list of DataSourceInfo entries looked up by tag. AddDataSourceInfo throws on null and on
 * a tag already listed, and GetDataSourceInfo returns the first entry with an equal tag, or null.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// List of DataSourceInfo objects (table rows), each of which consists of a list of DataStreamInfo objects (columns) and store metadata about types and names.
    /// </summary>
    public class DataSourceInfoManager
    {
        public DataSourceInfoManager()
        {
        }

        /// <summary>
        /// Returns the list itself, not a copy, so later additions show through.
        /// </summary>
        public IEnumerable<DataSourceInfo> DataSourceInfos
        {
            get { return m_dataSourceInfoList; }
        }

        public int DataSourceCount
        {
            get { return m_dataSourceInfoList.Count; }
        }

       
        public void AddDataSourceInfo(DataSourceInfo dataSourceInfo)
        {
            if(dataSourceInfo==null) { throw new ArgumentNullException(); }

            Predicate<DataSourceInfo> testInfo = x => { return x.Tag==dataSourceInfo.Tag; };
            if( m_dataSourceInfoList.Exists(testInfo) ) 
            {
                throw new ArgumentException("DataSourceInfo: Conflicting stream info tags");
            }
            m_dataSourceInfoList.Add(dataSourceInfo);
        }

        public DataSourceInfo GetDataSourceInfo(string tag)
        {
            Predicate<DataSourceInfo> testInfo = x => { return x.Tag == tag; };
            return m_dataSourceInfoList.Find(testInfo);
        }
        
        /// <summary>
        /// Entries added to this public list directly skip the null and duplicate-tag checks of
        /// AddDataSourceInfo.
        /// </summary>
        public List<DataSourceInfo> m_dataSourceInfoList = new List<DataSourceInfo>();
    }
}
