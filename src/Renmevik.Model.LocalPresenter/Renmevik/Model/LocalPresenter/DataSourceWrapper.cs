/*
 * Attaches a data source to a device track and keeps its sample data in a .dsd file in the media
 * folder. The track XML stores only the source's info: ReadXml creates a source from it, and the
 * DataSource getter later loads samples from the file named on the track's first media entry.
 * Assigning a source names that file from the source's info tag and records it on that media
 * entry. When the source reports IsRecording as false, the samples are written back to the file.
 * SetParent and MediaRootDir must be set before a source is assigned or its data is read.
 */
using System;

using Renmevik.Common;
using Renmevik.Library.Base;
using System.Xml;
using Renmevik.Model.Session;
using Renmevik.Model.Data;
using System.ComponentModel;
using System.IO;


namespace Renmevik.Model.LocalPresenter
{
    public class DataSourceWrapper : IDeviceTrackExtension
    {
        #region Constants and fields


        /// <summary>
        /// Kind identifier the factory compares against to create this wrapper; Kind returns it.
        /// </summary>
        public static Guid sKind = new Guid("edbfa04c-2b9a-4814-8db6-c4995d2a8edd");

        /// <summary>
        /// Appended to the source's info tag to form the data file name, e.g. a tag of "abc" gives
        /// "abc.dsd".
        /// </summary>
        const string extension = ".dsd";

        IDataSource m_dataSource;
        DeviceTrack m_deviceTrack;
        IMediaManager m_mediaManager;


        #endregion Constants and fields

        #region Constructors

        public DataSourceWrapper(IMediaManager mediaManager)
        {
            // The manager turns the data file path into the relative form stored on the media
            // entry, and turns it back into a full path.
            m_mediaManager = Guard.ArgumentNull("mediaManager", mediaManager);
        }

        /// <summary>
        /// This constructor leaves the media manager unset, so SetUpDataFile and the data file
        /// writes need it assigned by DeepCopyTo first; until then no data file is read.
        /// </summary>
        public DataSourceWrapper(IDataSource dataSource)
        {
            // The field is set directly, bypassing the setter, so no PropertyChanged handler is
            // attached and no data file path is set up.
            m_dataSource = dataSource;
        }
        #endregion Constructors

        #region Public interface


        public IDataSource DataSource
        {
            get
            {
                // Sample data is loaded from the file lazily, on the first read after ReadXml has
                // created a source without data. A wrapper built on a data source has no media
                // manager and no file to load.
                if ((m_dataSource != null) && (m_mediaManager != null) && (!m_dataSource.HasData))
                {
                    ReadDataSourceData();
                }
                return m_dataSource;
            }

            // Moves the PropertyChanged subscription from the old source to the new one, so only
            // the current source can trigger a write; assigning null leaves no source and no
            // handler.
            set
            {
                if (m_dataSource != null)
                {
                    m_dataSource.PropertyChanged -= OnDataSourcePropertyChanged;
                }
                m_dataSource = value;
                if (m_dataSource != null)
                {
                    m_dataSource.PropertyChanged += OnDataSourcePropertyChanged;
                    // Requires MediaRootDir, the media manager and a parent track with at least
                    // one media entry, since SetUpDataFile reads all three.
                    SetUpDataFile();
                }
            }
        }

        string m_mediaRootDir;
        /// <summary>
        /// Root folder in which the data file is named; its getter is protected, so outside code
        /// can only set it.
        /// </summary>
        public string MediaRootDir { protected get => m_mediaRootDir; set => m_mediaRootDir = value; }

        public Guid Kind { get { return sKind; } }

        /// <summary>
        /// The parent track's first media entry holds the data file path used for reading and
        /// writing.
        /// </summary>
        public void SetParent(DeviceTrack deviceTrack)
        {
            m_deviceTrack = deviceTrack;
        }

        /// <summary>
        /// Shares the same data source and media manager with the target rather than cloning them;
        /// the target's parent is left to its own SetParent, and no handler is hooked on the target
        /// because the field is set directly.
        /// </summary>
        public void DeepCopyTo(IDeviceTrackExtension target)
        {
            if (target == null || !(target is DataSourceWrapper))
                throw new NotImplementedException();

            (target as DataSourceWrapper).MediaRootDir = this.MediaRootDir;
            (target as DataSourceWrapper).m_dataSource = this.m_dataSource;
            (target as DataSourceWrapper).m_mediaManager = this.m_mediaManager;
        }

        /// <summary>
        /// Writes only the source's info, since the samples live in the data file; with no source
        /// nothing is written.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (m_dataSource == null)
                return;

            m_dataSource.WriteInfo(writer);
        }


        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The new source is stored in the field, not through the setter, so the path already
            // on the track's media entry is the one read later.
            m_dataSource = Model.Data.DataSource.CreateDataSource();
            m_dataSource.ReadInfo(reader);
        }

        #endregion Public interface

        #region private members

        void SetUpDataFile()
        {

            // Builds the path as MediaRootDir plus tag plus ".dsd", then stores it relative to the
            // media manager on both URLs, which the read and write methods resolve back to a full
            // path.
            String dataFileName = m_dataSource.DataSourceInfo.Tag.ToString() + extension;
            String fullPath = Path.Combine(MediaRootDir, dataFileName);
            String relativePath = m_mediaManager.GetRelativePath(fullPath);

            m_deviceTrack.MediaList[0].Media.LocalURL = relativePath;
            m_deviceTrack.MediaList[0].Media.PreviewPDURL = relativePath;
        }

        void OnDataSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the IsRecording property are acted on; other property changes are
            // ignored.
            if (BindableObject.IsProperty(sender, e, "IsRecording"))
            {
                // Each time recording is reported as stopped, the whole sample set is written,
                // replacing the file's contents.
                if (m_dataSource.IsRecording == false)
                {
                    this.WriteDataSourceData();
                }
            }
        }

        void ReadDataSourceData()
        {
            String relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
            String fullPath = m_mediaManager.GetFullPath(relativePath);

            // A missing file leaves the source without data, so each later DataSource read tries
            // again.
            if (File.Exists(fullPath))
            {
                XmlReader reader = XmlReader.Create(fullPath);
                m_dataSource.ReadData(reader);
                reader.Close();
            }
        }

        void WriteDataSourceData()
        {
            String relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
            String fullPath = m_mediaManager.GetFullPath(relativePath);

            // XmlWriter.Create replaces any existing file at this path.
            XmlWriter writer = XmlWriter.Create(fullPath);
            m_dataSource.WriteData(writer);
            writer.Close();
        }
        #endregion private members
    }
}
