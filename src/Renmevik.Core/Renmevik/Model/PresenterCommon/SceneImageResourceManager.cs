/*
 * Tracks the image resources attached to a presenter scene. The constructor subscribes to the
 * scene's property changes and then reads its device track list, keeping each track of the image
 * kind. If the list is absent at first, a later DeviceTrackList change triggers the load, but only
 * while no images are held. Adding and removing images are left to derived classes through virtual
 * hooks. This class provides lookup by id and raises ImageResources change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.PresenterCommon
{
    public class SceneImageResourceManager : BindableObject, IImageResourceManager, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Builds a new read-only snapshot on every read.
        /// </summary>
        public IReadOnlyList<IImageResource> ImageResources
        {
            get
            {
                // Returns null rather than an empty list when nothing is held.
                // OnScenePropertyChanged uses that null to mean that nothing has been loaded yet.
                if (m_imageResourceWrappers.Count == 0)
                {
                    return null;
                }
                var imageResourceWrappers = new List<IImageResource>();
                foreach (var irw in m_imageResourceWrappers)
                {
                    imageResourceWrappers.Add(irw.ImageResource);
                }
                return imageResourceWrappers.AsReadOnly();
            }
        }

        #endregion

        #region Methods Public

        public SceneImageResourceManager(IPresenterItemScene scene)
        {
            m_presenterItemScene = scene;
            // Subscribing before loading means that a track list assigned after construction still
            // reaches LoadImageResources.
            RegisterScenePropertyChange();
            LoadImageResources();
        }

        public bool ContainsImageResource(IImageResource imageResource)
        {
            if (m_imageResourceWrappers == null)
            {
                return false;
            }
            // Matches by Id, not by reference, so a different instance with the same Id counts as
            // contained.
            var index = m_imageResourceWrappers.FindIndex(x => x.ImageResource.Id == imageResource.Id);
            return !(index == -1);
        }

        public virtual void AddImageResource(IImageResource imageResource)
        {
            // virtual, let derivated classes save the image
        }

        public void RemoveImageResource(string id)
        {
            // An unknown id is a silent no-op: nothing is removed and no notification is raised.
            var irw = m_imageResourceWrappers.Find(x => x.ImageResource.Id == id);
            if (irw == null)
            {
                return;
            }
            RemoveImageResource(irw);
            // Only the by-id removal raises this notification; RemoveAll raises none itself.
            RaisePropertyChanged("ImageResources");
        }

        public void RemoveAll()
        {
            // Removal is left to derived classes, which take the wrapper out of this list, so a
            // copy is walked.
            foreach (var irw in m_imageResourceWrappers.ToArray())
            {
                RemoveImageResource(irw);
            }
        }

        public IImageResource GetImageResource(string id)
        {
            // Returns the first wrapper whose Id matches, or null if none does.
            var irw = m_imageResourceWrappers.Find(x => x.ImageResource.Id == id);
            if (irw == null)
            {
                return null;
            }
            return irw.ImageResource;
        }

        #endregion

        #region Methods Protected

        protected void RegisterScenePropertyChange()
        {
            if (m_presenterItemScene == null)
            {
                return;
            }
            m_presenterItemScene.PropertyChanged += OnScenePropertyChanged;
        }

        protected virtual void OnScenePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // LoadImageResources appends rather than replaces. The ImageResources == null guard
            // therefore stops a second DeviceTrackList change from duplicating wrappers: two image
            // tracks would otherwise become four.
            if (IsProperty(sender, e, "DeviceTrackList") && m_presenterItemScene.DeviceTrackList != null && ImageResources == null)
            {
                LoadImageResources();
            }
        }

        protected virtual void RemoveImageResource(ImageResourceWrapper irw)
        {
            // virtual, let derivated classes remove the image
        }

        protected void LoadImageResources()
        {
            var devicetracklist = m_presenterItemScene.DeviceTrackList;
            if (devicetracklist == null)
            {
                return;
            }
            foreach (var devicetrack in devicetracklist)
            {
                // Only tracks whose Kind equals the wrapper's kind constant are taken; all other
                // tracks are ignored.
                if (devicetrack.Kind == ImageResourceWrapper.sKind)
                {
                    var irw = devicetrack.Extension as ImageResourceWrapper;
                    m_imageResourceWrappers.Add(irw);
                }
            }
            // Raised after every load that finds a track list, even one that yields no images.
            RaisePropertyChanged("ImageResources");
        }

        #endregion

        #region Data

        protected IPresenterItemScene m_presenterItemScene;

        /// <summary>
        /// Created empty at construction; filled by LoadImageResources and emptied through the
        /// derived classes' removal hook.
        /// </summary>
        protected List<ImageResourceWrapper> m_imageResourceWrappers = new List<ImageResourceWrapper>();

        #endregion
    }
}
