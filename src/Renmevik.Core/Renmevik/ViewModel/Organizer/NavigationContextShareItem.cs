/*
 * Presents the channel or collection the user is currently navigating as a bindable share item,
 * with a title, subtitles, a thumbnail and a share URL. Init stores the presenter context and the
 * item counter, and every other getter reads them. Most getters ask the context's LocationManager
 * for the current channel and collection on every read. The last channel and collection seen are
 * cached, and this item's PropertyChanged handlers move to the new object whenever the reported Id
 * changes. Selected property changes on those objects are re-raised as this item's own Name,
 * Thumbnail, HasSocialNetworkView and Code notifications.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Organizer.Resources;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;
using Renmevik.Library.Common;

#endregion

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Use to share the current navigation channel or collection
    /// </summary>
	public class NavigationContextShareItem : BindableObject, IShareItem
    {
        /// <summary>
        /// Set only by Init; null until then, in which case Type and the current channel and
        /// collection lookups fall back to their defaults.
        /// </summary>
        private IPresenterContext m_presenterContext;
        private IPresenterItemCounterViewModel m_presenterItemCounterViewModel;
        /// <summary>
        /// Last channel seen by CurrentPresenterItemChannel; it holds
        /// CurrentChannel_PropertyChanged subscribed while it is cached.
        /// </summary>
        private IPresenterItemChannel m_currentPresenterItemChannel;
        /// <summary>
        /// Last collection seen by CurrentPresenterItemCollection; it holds
        /// CurrentCollection_PropertyChanged subscribed while it is cached.
        /// </summary>
        private IPresenterItemCollection m_currentPresenterItemCollection;

        /// <summary>
        /// Constructor
        /// </summary>
        public NavigationContextShareItem() { }

        /// <summary>
        /// Init 
        /// </summary>
        /// <param name="organizerInitParams"></param>
        /// <param name="presenterItemCounterViewModel"></param>
        public void Init(OrganizerInitParams organizerInitParams, IPresenterItemCounterViewModel presenterItemCounterViewModel)
        {
            // Both checks run before any field is assigned, so a throw leaves the item
            // uninitialized.
            if (organizerInitParams.PresenterContext == null)
            {
                throw new ArgumentNullException("Cannot Init with null PresenterContext in NavigationContextShareItem");
            }

            if (organizerInitParams.PresenterContext.LibraryDataRetrieverFactory == null)
            {
                throw new ArgumentNullException("Cannot Init with null LibraryDataRetrieverFactory in NavigationContextShareItem");
            }

            this.m_presenterContext = organizerInitParams.PresenterContext;
            // Not null-checked here, but SubTitle1 reads it whenever the item is not a keyword
            // share.
            this.m_presenterItemCounterViewModel = presenterItemCounterViewModel;
        }

        #region IShareItem

        /// <summary>
        /// Type of the share item: keyword navigation or plain navigation context.
        /// </summary>
        public ShareItemTypeEnum Type
        {
            get
            {
                // A non-empty keyword header makes this a keyword share, which changes what
                // SubTitle1 and SubTitle2 return; with no context yet, it falls back to the plain
                // navigation type.
                if (m_presenterContext != null && !m_presenterContext.SearchContext.NavigationContext.NavigationHeader.KeywordHeader.IsEmpty)
                {
                    return ShareItemTypeEnum.NavigationContextKeyword;
                }
                else
                {
                    return ShareItemTypeEnum.NavigationContextShareItem;
                }
            }
        }

        public IPresenterItemChannel Channel
        {
            get
            {
                return CurrentPresenterItemChannel;
            }
        }

        private IPresenterItemChannel CurrentPresenterItemChannel
        {
            get
            {
                IPresenterItemChannel presenterItemChannel = null;
                if (m_presenterContext != null)
                {
                    presenterItemChannel = m_presenterContext.LocationManager.GetCurrentChannel();
                }

                // The cache is replaced only when the reported channel is null, nothing is cached,
                // or the Ids differ. For example, if id 5 is cached and 5 is reported again, the
                // cached object and its handler stay; if 7 is reported, 5 is unhooked and 7
                // hooked; if null is reported, 5 is unhooked and the cache becomes null.
                if (presenterItemChannel == null || m_currentPresenterItemChannel == null || m_currentPresenterItemChannel.Id != presenterItemChannel.Id)
                {
                    // Unhooking before overwriting keeps a channel that is no longer current from
                    // raising this item's notifications.
                    UnregisterPropertyChangeOnCurrentChannel();
                    m_currentPresenterItemChannel = presenterItemChannel;
                    RegisterPropertyChangeOnCurrentChannel();
                }

                return m_currentPresenterItemChannel;
            }
        }

        private void UnregisterPropertyChangeOnCurrentChannel()
        {
            if (m_currentPresenterItemChannel != null)
            {
                m_currentPresenterItemChannel.PropertyChanged -= CurrentChannel_PropertyChanged;
            }
        }

        private void RegisterPropertyChangeOnCurrentChannel()
        {
            if (m_currentPresenterItemChannel != null)
            {
                m_currentPresenterItemChannel.PropertyChanged += CurrentChannel_PropertyChanged;
            }
        }

        private IPresenterItemCollection CurrentPresenterItemCollection
        {
            get
            {
                IPresenterItemCollection presenterItemCollection = null;
                if (m_presenterContext != null)
                {
                    presenterItemCollection = m_presenterContext.LocationManager.GetCurrentCollection();
                }

                // Same replacement rule as the channel cache, keyed on the collection Id.
                if (presenterItemCollection == null || m_currentPresenterItemCollection == null || m_currentPresenterItemCollection.Id != presenterItemCollection.Id)
                {
                    UnregisterPropertyChangeOnCurrentCollection();
                    m_currentPresenterItemCollection = presenterItemCollection;
                    RegisterPropertyChangeOnCurrentCollection();
                }

                return m_currentPresenterItemCollection;
            }
        }

        private void UnregisterPropertyChangeOnCurrentCollection()
        {
            if (m_currentPresenterItemCollection != null)
            {
                m_currentPresenterItemCollection.PropertyChanged -= CurrentCollection_PropertyChanged;
            }
        }

        private void RegisterPropertyChangeOnCurrentCollection()
        {
            if (m_currentPresenterItemCollection != null)
            {
                m_currentPresenterItemCollection.PropertyChanged += CurrentCollection_PropertyChanged;
            }
        }

        void CurrentCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both properties feed HasSocialNetworkView and Code, so a change to either raises
            // both.
            if (BindableObject.IsProperty(sender, e, "LimitedSharingUrl") || BindableObject.IsProperty(sender, e, "HasPublicReadAccess"))
            {
                RaisePropertyChanged("HasSocialNetworkView");
                RaisePropertyChanged("Code");
            }
        }

        /// <summary>
        /// Handlers are attached only once a getter has read the current channel, so notifications
        /// start after a binding first reads Name, Thumbnail, Channel, HasSocialNetworkView or
        /// Code.
        /// </summary>
        void CurrentChannel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "HasPublicReadAccess"))
            {
                RaisePropertyChanged("HasSocialNetworkView");
            }
            else if (BindableObject.IsProperty(sender, e, "Name"))
            {
                RaisePropertyChanged("Name");
            }
            else if (BindableObject.IsProperty(sender, e, "Thumbnail"))
            {
                RaisePropertyChanged("Thumbnail");
            }
        }


        /// <summary>
        /// Ascendants of collections.
        /// </summary>
        public IList<IPresenterItemCollection> CollectionList
        {
            // Always null for this item.
            get { return null; }
        }

        /// <summary>
        /// Name/content of the navigation context share item.
        /// </summary>
        public string Name
        {
            get
            {
                IPresenterItemChannel presenterItemChannel = CurrentPresenterItemChannel;
                if (presenterItemChannel != null)
                {
                    // With no current channel the name is an empty string rather than the
                    // formatted title.
                    return string.Format(OrganizerViewModelStrings.IDS_TITLE_LIBRARY, presenterItemChannel.Name);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Description of the share item : not implemented for this class.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// Thumbnail of the share item: poster of the current channel.
        /// </summary>
        public string Thumbnail
        {
            get
            {
                IPresenterItemChannel presenterItemChannel = CurrentPresenterItemChannel;
                if (presenterItemChannel != null)
                {
                    return presenterItemChannel.Thumbnail;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// If the share item has been publicly shared on social network.
        /// </summary>
        public bool HasSocialNetworkView
        {
            get
            {
                IPresenterItemCollection presenterItemCollection = CurrentPresenterItemCollection;
                if (presenterItemCollection != null)
                {
                    // A current collection decides the answer on its own: it counts as shared when
                    // it is public or has a non-empty limited sharing URL. The channel is
                    // consulted only when there is no current collection.
                    return presenterItemCollection.HasPublicReadAccess || !string.IsNullOrEmpty(presenterItemCollection.LimitedSharingUrl);
                }

                IPresenterItemChannel channel = CurrentPresenterItemChannel;
                if (channel != null)
                {
                    return channel.HasPublicReadAccess;
                }

                return false;
            }
        }

        /// <summary>
        /// The url to share the current navigation context. 
        /// </summary>
        public string Code
        {
            get
            {
                IPresenterItemCollection presenterItemCollection = CurrentPresenterItemCollection;
                if (presenterItemCollection != null)
                {
                    // With a collection that is not public: a null limited URL gives an empty
                    // code, and a non-empty one gives that URL with the content-context bookmark
                    // appended. An empty-string limited URL matches neither branch and falls
                    // through to the general URL below, as does a public collection.
                    if (!presenterItemCollection.HasPublicReadAccess && presenterItemCollection.LimitedSharingUrl == null)
                    {
                        return string.Empty;
                    }
                    else if (!presenterItemCollection.HasPublicReadAccess && !string.IsNullOrEmpty(presenterItemCollection.LimitedSharingUrl))
                    {
                        var result = presenterItemCollection.LimitedSharingUrl;
                        result = m_presenterContext.WebUrlBuilder.AppendContentContextUrlBookmark(result, null);
                        return result;
                    }
                }
                // Reached with no current collection or a public one; m_presenterContext is
                // dereferenced without a check, so Init must have run.
                var url = m_presenterContext.WebUrlBuilder.BuildContentContextWebUrl(null);

                return url;
            }
        }

        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public bool Flag0 { get { return true; } set { } }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public bool Flag1 { get { return false; } set { } }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public bool Flag2 { get { return false; } set { } }

        /// <summary>
        /// Always true, so both subtitle getters are read for this item.
        /// </summary>
        public bool HasSubTitles
        {
            get { return true; }
        }

        /// <summary>
        /// Not implemented for this class
        /// </summary>
        public bool HasFlags { get { return false; } }
        /// <summary>
        /// Not implemented for this class
        /// </summary>
        public bool HasFlag0 { get { return false; } }
        /// <summary>
        /// Not implemented for this class
        /// </summary>
        public bool HasFlag1 { get { return false; } }
        /// <summary>
        /// Not implemented for this class
        /// </summary>
        public bool HasFlag2 { get { return false; } }

        public string Title
        {
            get { return OrganizerViewModelStrings.IDS_TXT_SHARE_SELECTION; }
        }

        public string SubTitle1
        {
            get
            {
                // A keyword share shows the navigation context's text here, and SubTitle2 then
                // returns null.
                if (Type == ShareItemTypeEnum.NavigationContextKeyword)
                {
                    return m_presenterContext.SearchContext.NavigationContext.ToString();
                }

                long presenterItemCount = 0;
                // The count shown is the filtered count when a filter is active, otherwise the
                // count for the navigation path.
                if (m_presenterContext.SearchContext.FilterContext.HasFilter)
                {
                    presenterItemCount = m_presenterItemCounterViewModel.FilterContextPresenterItemCount;
                }
                else
                {
                    presenterItemCount = m_presenterItemCounterViewModel.NavigationPathPresenterItemCount;
                }
                string subTitle = string.Format(OrganizerViewModelStrings.IDS_VIDEOS_COUNT, presenterItemCount);
                // The trailing " : " is added only when SubTitle2 will have content, so the two
                // subtitles read as one line. For example, 12 items with a filter gives the
                // formatted count for 12 followed by " : ".
                if (m_presenterContext.SearchContext.NavigationContext.HasNavigation || m_presenterContext.SearchContext.FilterContext.HasFilter)
                {
                    subTitle += " : ";
                }
                return subTitle;
            }
        }

        public string SubTitle2
        {
            get
            {
                if (Type == ShareItemTypeEnum.NavigationContextKeyword)
                {
                    return null;
                }

                string navigationPath = m_presenterContext.SearchContext.NavigationContext.ToString();
                string filterContext = m_presenterContext.SearchContext.FilterContext.FormattedFilter;
                // The filter prefix is added only when there is formatted filter text, so an
                // unfiltered context contributes an empty string.
                if (!string.IsNullOrEmpty(filterContext))
                {
                    filterContext = OrganizerViewModelStrings.IDS_FILTERED_BY + " " + filterContext;
                }

                // The ", " separator is added only when both parts are present. For example, path
                // "A" with filter "B" gives "A, " plus the filtered-by text, a space and "B"; a
                // path alone gives "A".
                if (!string.IsNullOrEmpty(navigationPath) && !string.IsNullOrEmpty(filterContext))
                {
                    navigationPath += ", ";
                }
                return navigationPath + filterContext;
            }
        }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public string FlagsTitle { get { return null; } }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public string Flag0Text { get { return null; } }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public string Flag1Text { get { return null; } }
        /// <summary>
        /// Not implemented for this class.
        /// </summary>
        public string Flag2Text { get { return null; } }

        /// <summary>
        /// Nothing is cached apart from the channel and collection objects, since every value is
        /// recomputed on read, so this has nothing to refresh.
        /// </summary>
        public void Update()
        {
        }
        #endregion
    }
}
