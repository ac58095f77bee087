using System;
using System.Collections.Generic;
using Renmevik.Model.Data;
using Renmevik.Library.Base;
using Renmevik.Library;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using System.IO;

namespace Renmevik.Model.LocalPresenter
{
    using PresenterCommon;

    /// <summary>
    /// Attaches data sources to a scene as device tracks and writes their data out as CSV files in
    /// the scene's media folder.
    /// </summary>
    public class SceneDataSourceManager : PresenterCommon.SceneDataSourceManager
    {
        const string extension = ".csv";
        #region Constructor
        public SceneDataSourceManager(IPresenterItemScene scene)
            : base(scene)
        {
        }
        #endregion

        #region Interface
        #region ISceneDataSourceManager2 Members
        /// <summary>
        /// The track is laid out before the wrapper is configured, so the wrapper always has a
        /// media entry. The new wrapper is added to the scene and to the local list, then
        /// registered, and the scene is marked dirty.
        /// </summary>
        public override void AddDataSource(IDataSource dataSource)
        {
            IDeviceTrack dv = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrack(DataSourceWrapper.sKind);

            LayoutDeviceTrack(dv);

            LibraryExtension.DataSourceWrapper dsw = dv.Extension as LibraryExtension.DataSourceWrapper;
            dsw.MediaRootDir = m_presenterItemScene.MediaRootDir;
            dsw.DataSource = dataSource;
            m_presenterItemScene.DeviceTrackList.Add(dv as DeviceTrack);

            m_dataSourceWrappers.Add(dsw);

            // Register the datasource wrapper
            RegisterDataSourceWrapper(dsw);

            this.MarkDirty();

            // Notify any listener (views) that added data sources.
            RaisePropertyChanged("DataSourceInfos");
        }

        /// <summary>
        /// Writes the data to "&lt;tag&gt;_scene&lt;referenceId&gt;.csv" in the scene media folder,
        /// for example tag "hr" in scene 12 gives "hr_scene12.csv", overwriting any earlier file.
        /// Any exception is swallowed, so a failed write leaves no attached file.
        /// </summary>
        protected override void OnDataSourceWrapperDataWritten(LibraryExtension.DataSourceWrapper dsw, string filePath)
        {
            if (dsw == null || m_presenterItemScene == null)
                return;

            if (dsw.DataSource == null)
                return;

            try
            {
                // Move the file to the local cache and let the presenter manager that the file should besaved as well
                string newFileName = dsw.DataSource.DataSourceInfo.Tag + "_scene" + m_presenterItemScene.ReferenceId + extension;

                string path = Path.Combine(m_presenterItemScene.MediaRootDir, newFileName);
                using (StreamWriter sw = new StreamWriter(path))
                {
                    ICsvWriter csvWriter = new CsvWriter(sw);
                    dsw.DataSource.WriteData(csvWriter);
                    sw.Close();
                }

                // add the file to the attached files of the local match
                m_presenterItemScene.ParentMatch.AddAttachedFile(new FileInfo(path));
            }
            catch { }
        }

        /// <summary>
        /// Removes at most one device track whose extension is this wrapper. The scene is marked
        /// dirty even when the wrapper was not registered.
        /// </summary>
        protected override void RemoveDataSource(LibraryExtension.DataSourceWrapper dsw)
        {
            DeviceTrackList devices = m_presenterItemScene.DeviceTrackList;
            foreach (DeviceTrack dt in devices)
            {
                if (dt.Extension == dsw)
                {
                    devices.Remove(dt);
                    break;
                }
            }

            // Unregister the datasource wrapper
            if (m_dataSourceWrappers.Contains(dsw))
            {
                m_dataSourceWrappers.Remove(dsw);
                UnregisterDataSourceWrapper(dsw);

                // Notify any listener (views) that removed data sources.
                RaisePropertyChanged("DataSourceInfos");

            }
            // Update the presenter scene state
            this.MarkDirty();
        }

        #endregion
        #endregion

        /// <summary>
        /// Ensures the first media entry exists and points at a media object added to the parent
        /// match; the scene's parent must be a PIMatch.
        /// </summary>
        private void LayoutDeviceTrack(IDeviceTrack deviceTrack)
        {
            // add a minimal media object as required by the file format
            if (deviceTrack.MediaList.Count == 0)
            {
                deviceTrack.MediaList.Add(TxManager.Instance.LibrarySession.Factory.CreateTrimmedMedia());
            }

            // add the media to the match if it is not already there
            if (deviceTrack.MediaList[0].Media == null)
            {
                IMedia media = TxManager.Instance.LibrarySession.Factory.CreateMedia();
                (m_presenterItemScene.Parent as PIMatch).Match.Medias.Add(media);
                deviceTrack.MediaList[0].Media = media;
            }
        }
    }
}
