/*
 * Connects a device track to a sample data source, saving the data source description in the
 * session XML and the sample data in a separate ".dsd" file under the media root. Setting
 * DataSource points the track's first media entry at that file through the media manager. When
 * recording stops, the data is written out and DataWritten is raised. MediaRootDir and SetParent
 * must be set before a data source is assigned, and the media manager must be present both for
 * that assignment and for the lazy read in the getter.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.Session;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Renmevik.Common;

namespace Renmevik.Model.LibraryExtension {
	public class DataSourceWrapper : IDeviceTrackExtension {
		public string MediaRootDir { protected get; set; }

		public DataSourceWrapper(IMediaManager mediaManager)
        {
			m_mediaManager = Guard.ArgumentNull("mediaManager", mediaManager);
        }

		public DataSourceWrapper(IDataSource dataSource) {
			m_dataSource = dataSource;
		}

		private IDataSource m_dataSource;
		public IDataSource DataSource {
			get {
				// Sample data is loaded lazily on first access, so reading the session XML stays
				// cheap. A wrapper built on a data source has no media manager and no file to load.
				if (m_dataSource != null && m_mediaManager != null && !m_dataSource.HasData)
					ReadDataSourceData();
				return m_dataSource;
			}
			set {
				// The handler is moved from the old data source to the new one, so only the
				// current source can trigger a file write.
				if (m_dataSource != null)
					m_dataSource.PropertyChanged -= OnDataSourcePropertyChanged;
				m_dataSource = value;
				if (m_dataSource != null) {
					m_dataSource.PropertyChanged += OnDataSourcePropertyChanged;
					// This needs MediaRootDir, the parent track and the media manager, so
					// SetParent and MediaRootDir must come first.
					SetUpDataFile();
				}
			}
		}

		public event DataWrittenHandler DataWritten;

		public static Guid sKind = new Guid("edbfa04c-2b9a-4814-8db6-c4995d2a8edd");
		public Guid Kind { get { return sKind; } }

		private DeviceTrack m_deviceTrack;
		public void SetParent(DeviceTrack deviceTrack) {
			m_deviceTrack = deviceTrack;
		}

		/// <summary>
		/// The target shares this wrapper's data source instance and media manager rather than
		/// getting copies of them.
		/// </summary>
		public void DeepCopyTo(IDeviceTrackExtension target) {
			if (target == null || !(target is DataSourceWrapper))
				throw new NotImplementedException();
			(target as DataSourceWrapper).MediaRootDir = this.MediaRootDir;
			(target as DataSourceWrapper).m_dataSource = this.m_dataSource;
			(target as DataSourceWrapper).m_mediaManager = this.m_mediaManager;
		}

		public void WriteXml(XmlWriter writer) {
			if (m_dataSource == null)
				return;
			m_dataSource.WriteInfo(writer);
		}
        
		/// <summary>
		/// This builds a fresh data source holding only its description; the sample data comes
		/// later, on first access to DataSource.
		/// </summary>
		public void ReadXml(XmlReader reader) {
			m_dataSource = Data.DataSource.CreateDataSource();
			m_dataSource.ReadInfo(reader);
		}

		private void SetUpDataFile() {
			// For example, a tag of 42 gives "42.dsd" in MediaRootDir, and the media manager's
			// relative form of that path goes into both URLs of the first media entry.
			string filename = m_dataSource.DataSourceInfo.Tag.ToString() + ".dsd";
			string filePath = Path.Combine(MediaRootDir, filename);
			string relativePath = m_mediaManager.GetRelativePath(filePath);
			m_deviceTrack.MediaList[0].Media.LocalURL = relativePath;
			m_deviceTrack.MediaList[0].Media.PreviewPDURL = relativePath;
		}

		void OnDataSourcePropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (BindableObject.IsProperty(sender, e, "IsRecording")) {
				// Only the change to not recording writes the file, so the data is saved once each
				// time a recording ends.
				if (!m_dataSource.IsRecording) {
					string filePath = WriteDataSourceData();
					if (DataWritten != null)
						DataWritten(this, filePath);
				}
			}
		}

		private void ReadDataSourceData() {
			string relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
			string filePath = m_mediaManager.GetFullPath(relativePath);

			// Any failure while reading is swallowed, so the data source simply stays without
			// data.
			try {
				if (new Uri(filePath).IsLoopback && !File.Exists(filePath))
					return;
				using (XmlReader reader = XmlReader.Create(filePath)) {
					m_dataSource.ReadData(reader);
					reader.Close();
				}
			}
			catch (Exception) { }
		}

		private IMediaManager m_mediaManager;

		
		private string WriteDataSourceData() {
			string relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
			string filePath = m_mediaManager.GetFullPath(relativePath);

			// XmlWriter.Create replaces any existing file at this path.
			XmlWriter writer = XmlWriter.Create(filePath);
			m_dataSource.WriteData(writer);
			writer.Close();
			return filePath;
		}
	}

	public delegate void DataWrittenHandler(DataSourceWrapper sender, string filePath);
}
