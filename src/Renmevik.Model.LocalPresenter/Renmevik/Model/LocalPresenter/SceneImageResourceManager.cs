using System;
using System.Collections.Generic;
using Renmevik.Model.Drawing;
using Renmevik.Library.Base;
using Renmevik.Library;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Session;

namespace Renmevik.Model.LocalPresenter
{
    using PresenterCommon;

    /// <summary>
    /// Attaches image resources to a scene as device tracks.
    /// </summary>
    public class SceneImageResourceManager : PresenterCommon.SceneImageResourceManager
    {
        #region Constructor
        public SceneImageResourceManager(Renmevik.Model.Presenter.IPresenterItemScene scene)
            : base(scene)
        {
        }

        #endregion


        #region Interface
        #region ISceneImageResourceManager2 Members

        /// <summary>
        /// Ids must be unique among this scene's image resources; a duplicate throws
        /// ArgumentException before anything is created.
        /// </summary>
        public override void AddImageResource(IImageResource imageResource)
        {
            if (m_imageResourceWrappers.FindIndex(x => x.ImageResource.Id == imageResource.Id) != -1)
                throw new ArgumentException(string.Format("id {0} already exists in ImageResourceManager", imageResource.Id));

            IDeviceTrack deviceTrack = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrack(ImageResourceWrapper.sKind);

            LayoutDeviceTrack(deviceTrack);

            LibraryExtension.ImageResourceWrapper irw = deviceTrack.Extension as LibraryExtension.ImageResourceWrapper;
            irw.MediaRootDir = m_presenterItemScene.MediaRootDir;
            irw.ImageResource = imageResource;
            m_presenterItemScene.DeviceTrackList.Add(deviceTrack as DeviceTrack);

            m_imageResourceWrappers.Add(irw);

            // Notify any listener (views) that added image resources.
            this.RaisePropertyChanged("ImageResources");
        }

        /// <summary>
        /// When a matching device track is found, the loop stops straight after removing it; the
        /// wrapper is then taken from the list and its ImageResource cleared in every case.
        /// </summary>
        protected override void RemoveImageResource(LibraryExtension.ImageResourceWrapper irw)
        {
            DeviceTrackList devices = m_presenterItemScene.DeviceTrackList;
            foreach (DeviceTrack dt in devices)
            {
                if (dt.Extension == irw)
                {
                    devices.Remove(dt);
                    break;
                }
            }
            if (m_imageResourceWrappers.Contains(irw))
            {
                m_imageResourceWrappers.Remove(irw);
            }
            irw.ImageResource = null;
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
