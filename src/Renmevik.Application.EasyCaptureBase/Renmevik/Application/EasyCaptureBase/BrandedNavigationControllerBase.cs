using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCaptureBase
{
    #region class BrandedNavigationControllerBase
    /// <summary>
    /// class BrandedNavigationControllerBase
    /// Base class for controller to be used by entry points to the branded pages only
    /// </summary>
    public class BrandedNavigationControllerBase : RemoteNavigationControllerBase
    {
        #region constructors
        public BrandedNavigationControllerBase(ProductInfo productInfo, IRemoteOrganizerViewModel organizerViewModel, IApplicationNavigation applicationController)
            : base(organizerViewModel, applicationController)
        {
            m_productInfo = productInfo;
            // Navigation starts in tree mode.
            m_navigationMode = NavigationMode.Tree;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Gets the list of channels associated with the prduct
        /// </summary>
        public List<MDContentPoolInfo> ChannelList
        {
            get { return m_channelList; }
            protected set
            {
                // Assigning the list also repairs ChannelId and triggers a tree rebuild for
                // non-local organizers.
                m_channelList = value;

                // If the Channel Id of the navigation controller is 0 (it should only happen at startup),
                // we set it to the first one.
                // Note:this is required because it can be 0, but otherwise it would crash in RetrieveNavigationTreeDefinition.
                long channelId = ChannelId;
                if (m_channelList != null && m_channelList.Count > 0)
                {
                    // As per MDC-1495, we should not navigate to a sub channel that is not available

                    // Check whether the current channel id is available
                    long cId = ChannelId;
                    // If the current ChannelId (including 0) is not in the list, the first channel
                    // is used instead. For example, with ChannelId 0 and a list of [12, 40],
                    // ChannelId becomes 12.
                    if (m_channelList.FindIndex(x => x.Id == cId) == -1)
                    {
                        channelId = m_channelList[0].Id;
                    }
                }

                // Note that the RootPresenterItems hasn't been built yet since the channel is retrieved asynchronously
                // but this is ok since the proper value will be set in the method above
                if (m_organizerViewModel.OrganizerMode != OrganizerModeEnum.Local)
                {
                    ChannelId = channelId;

                    RetrieveNavigationTreeDefinition();
                }

                RaisePropertyChanged("ChannelList");
                RaisePropertyChanged("CurrentChannelInfo");
            }
        }
        /// <summary>
        /// Gets the MDContentPoolInfo associated with the current channel id
        /// </summary>
        public MDContentPoolInfo CurrentChannelInfo
        {
            get
            {
                if (ChannelList == null)
                {
                    return null;
                }
                else
                {
                    long channelId = ChannelId;
                    // A ChannelId of 0 means no channel is selected, so null is returned without
                    // searching the list.
                    if (channelId == 0)
                    {
                        return null;
                    }

                    return ChannelList.Find(x => x.Id == channelId);
                }
            }
        }
        #endregion

        #region protected methods
        void RetrieveChannelList()
        {
            // Navigation stays not ready until the channel list comes back asynchronously.
            IsNavigationReady = false;
            ProductToChannelListDataRetriever productAndChannelInfoDataRetriever = new ProductToChannelListDataRetriever();
            productAndChannelInfoDataRetriever.ChannelListRetrieved += delegate(IEnumerable<MDContentPoolInfo> channelInfoList)
            {
                if (channelInfoList != null)
                {
                    // Create the channels in the pds for a proper list account, etc.
                    if (m_organizerViewModel != null && m_organizerViewModel.PresenterContext != null && m_organizerViewModel.PresenterContext.GlobalCacheManager != null &&m_organizerViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache != null)
                    {
                        foreach (MDContentPoolInfo mdcpi in channelInfoList)
                        {
                            // Only channels not already in the global cache are created, so
                            // existing items keep their names and thumbnails.
                            if (m_organizerViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(mdcpi.Id)) == null)
                            {
                                PIChannel newPIChannel = m_organizerViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(mdcpi.Id)) as PIChannel;
                                if (newPIChannel != null)
                                {
                                    newPIChannel.Name = mdcpi.Name;
                                    newPIChannel.Thumbnail = mdcpi.LogoUrl;
                                }
                            }
                        }
                    }

                    // The list is copied, so later changes to the retriever's enumerable do not
                    // affect ChannelList.
                    ChannelList = new List<MDContentPoolInfo>(channelInfoList);
                }
                else
                {
                    ChannelList = null;
                }
            };
            productAndChannelInfoDataRetriever.RetrieveChannelList(m_productInfo, this.PresenterContext.SessionManager);
        }
        /// <summary>
        /// Get a boolean indicating whether or not the navigation context can be configured
        /// </summary>
        protected override bool CanConfigureNavigationContext
        {
            get
            {
                // As per MDC-261, we will not configure the navigation context if the user is not logged in
                // This will avoid to overwrite the application even when no login was performed
                return (!String.IsNullOrEmpty(this.PresenterContext.SessionManager.SecurityToken));
            }
        }

        /// <summary>
        /// Configure the navigation context
        /// </summary>
        protected override void ConfigureNavigationContext()
        {
            base.ConfigureNavigationContext();

            // Retrieve the list of channels and set the current channel if required
            RetrieveChannelList();
        }
        #endregion

        #region private members variable

        ProductInfo m_productInfo;
        List<MDContentPoolInfo> m_channelList;

        #endregion
    }
    #endregion
}
