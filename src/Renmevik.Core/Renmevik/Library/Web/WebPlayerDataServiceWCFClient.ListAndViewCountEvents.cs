using System;
using System.Runtime.CompilerServices;
using System.Windows;

//service imports
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;

//namespaces
using Renmevik.SessionModel;

namespace Renmevik.Library.Web
{
	public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        /// <summary>
        /// Each event below keeps its own handlers, so subscribing again with the same handler makes
        /// it run twice per completion.
        /// </summary>
        public event EventHandler<GetMatchInfoListFromIdCompletedEventArgs> GetMatchInfoListFromIdCompleted;
        
        /// <summary>
        /// The list, count and page events are separate events, so a handler for one is never
        /// raised by a request of another kind.
        /// </summary>
        public event EventHandler<GetMatchInfoListCompletedEventArgs> GetMatchInfoListCompleted;
        
        public event EventHandler<GetMatchInfoCountCompletedEventArgs> GetMatchInfoCountCompleted;
        
        public event EventHandler<GetMatchInfoListPageCompletedEventArgs> GetMatchInfoListPageCompleted;
        
        public event EventHandler<GetNavigationGroupListCompletedEventArgs> GetNavigationGroupListCompleted;
        
        public event EventHandler<GetFilterListCompletedEventArgs> GetFilterListCompleted;
        
        public event EventHandler<GetSceneInfoListCompletedEventArgs> GetSceneInfoListCompleted;
        
        /// <summary>
        /// Extended info for a single scene and the scene list are separate events, and a handler
        /// must subscribe to each one it needs.
        /// </summary>
        public event EventHandler<GetSceneExtendedInfoCompletedEventArgs> GetSceneExtendedInfoCompleted;
        
        public event EventHandler<GetSegmentInfoListCompletedEventArgs> GetSegmentInfoListCompleted;
        
        public event EventHandler<GetSegmentExtendedInfoCompletedEventArgs> GetSegmentExtendedInfoCompleted;
        
        /// <summary>
        /// The single-segment and segment-list extended info requests use distinct events and must
        /// stay distinct.
        /// </summary>
        public event EventHandler<GetSegmentExtendedInfoListCompletedEventArgs> GetSegmentExtendedInfoListCompleted;
        
        public event EventHandler<GetSegmentKeywordListWithIdListCompletedEventArgs> GetSegmentKeywordListWithIdListCompleted;
        
        public event EventHandler<GetChannelSegmentInfoListCompletedEventArgs> GetChannelSegmentInfoListCompleted;
        
        public event EventHandler<GetChannelSegmentInfoCountCompletedEventArgs> GetChannelSegmentInfoCountCompleted;
        
        public event EventHandler<GetChannelSegmentInfoListPageCompletedEventArgs> GetChannelSegmentInfoListPageCompleted;
        
        public event EventHandler<GetHighQualityVideoFileCountCompletedEventArgs> GetHighQualityVideoFileCountCompleted;
        
        public event EventHandler<GetHighQualityVideoFileListCompletedEventArgs> GetHighQualityVideoFileListCompleted;
        
        public event EventHandler<GetAttachedFileListCompletedEventArgs> GetAttachedFileListCompleted;
        
        public event EventHandler<GetAnnotationListCompletedEventArgs> GetAnnotationListCompleted;
        
        public event EventHandler<GetCollectionSeatedMemberListCompletedEventArgs> GetCollectionSeatedMemberListCompleted;
        
        /// <summary>
        /// View count increments return no data, so this event carries only
        /// AsyncCompletedEventArgs, where Error and Cancelled are the only outcome to check.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;
        
        /// <summary>
        /// Works like IncrementMatchViewCountCompleted but is an event of its own.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;
    }
}
