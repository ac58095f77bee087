using System;
using System.Runtime.CompilerServices;
using System.Windows;

//service imports
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;
using System.Windows.Browser;

//namespaces
using Renmevik.SessionModel;

namespace Renmevik.SessionModel.Service
{
	public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        /// <summary>
        /// Each event below forwards subscriptions to the field named in its accessors, so
        /// subscribing with += adds the handler to that field's delegate and subscribing again with
        /// the same handler makes it run twice per completion.
        /// </summary>
        public event EventHandler<GetMatchInfoListFromIdCompletedEventArgs> GetMatchInfoListFromIdCompleted
        {
            add { pm += value; }
            // Removing a handler that was never added leaves the field unchanged and throws
            // nothing, as delegate removal in C# allows.
            remove { pm -= value; }
        }
        
        /// <summary>
        /// The list, count and page events each have their own field, so a handler for one is never
        /// raised by a request of another kind.
        /// </summary>
        public event EventHandler<GetMatchInfoListCompletedEventArgs> GetMatchInfoListCompleted
        {
            add { pn += value; }
            remove { pn -= value; }
        }
        
        public event EventHandler<GetMatchInfoCountCompletedEventArgs> GetMatchInfoCountCompleted
        {
            add { po += value; }
            remove { po -= value; }
        }
        
        public event EventHandler<GetMatchInfoListPageCompletedEventArgs> GetMatchInfoListPageCompleted
        {
            add { pp += value; }
            remove { pp -= value; }
        }
        
        public event EventHandler<GetNavigationGroupListCompletedEventArgs> GetNavigationGroupListCompleted
        {
            add { pq += value; }
            remove { pq -= value; }
        }
        
        public event EventHandler<GetFilterListCompletedEventArgs> GetFilterListCompleted
        {
            add { pr += value; }
            remove { pr -= value; }
        }
        
        public event EventHandler<GetSceneInfoListCompletedEventArgs> GetSceneInfoListCompleted
        {
            add { ps += value; }
            remove { ps -= value; }
        }
        
        /// <summary>
        /// Extended info for a single scene and the scene list are separate events, and a handler
        /// must subscribe to each one it needs.
        /// </summary>
        public event EventHandler<GetSceneExtendedInfoCompletedEventArgs> GetSceneExtendedInfoCompleted
        {
            add { pt += value; }
            remove { pt -= value; }
        }
        
        public event EventHandler<GetSegmentInfoListCompletedEventArgs> GetSegmentInfoListCompleted
        {
            add { pu += value; }
            remove { pu -= value; }
        }
        
        public event EventHandler<GetSegmentExtendedInfoCompletedEventArgs> GetSegmentExtendedInfoCompleted
        {
            add { pv += value; }
            remove { pv -= value; }
        }
        
        /// <summary>
        /// The single-segment and segment-list extended info requests use distinct fields pv and pw
        /// and must stay distinct.
        /// </summary>
        public event EventHandler<GetSegmentExtendedInfoListCompletedEventArgs> GetSegmentExtendedInfoListCompleted
        {
            add { pw += value; }
            remove { pw -= value; }
        }
        
        public event EventHandler<GetSegmentKeywordListWithIdListCompletedEventArgs> GetSegmentKeywordListWithIdListCompleted
        {
            add { px += value; }
            remove { px -= value; }
        }
        
        public event EventHandler<GetChannelSegmentInfoListCompletedEventArgs> GetChannelSegmentInfoListCompleted
        {
            add { py += value; }
            remove { py -= value; }
        }
        
        public event EventHandler<GetChannelSegmentInfoCountCompletedEventArgs> GetChannelSegmentInfoCountCompleted
        {
            add { pz += value; }
            remove { pz -= value; }
        }
        
        public event EventHandler<GetChannelSegmentInfoListPageCompletedEventArgs> GetChannelSegmentInfoListPageCompleted
        {
            add { qa += value; }
            remove { qa -= value; }
        }
        
        public event EventHandler<GetHighQualityVideoFileCountCompletedEventArgs> GetHighQualityVideoFileCountCompleted
        {
            add { qb += value; }
            remove { qb -= value; }
        }
        
        public event EventHandler<GetHighQualityVideoFileListCompletedEventArgs> GetHighQualityVideoFileListCompleted
        {
            add { qc += value; }
            remove { qc -= value; }
        }
        
        public event EventHandler<GetAttachedFileListCompletedEventArgs> GetAttachedFileListCompleted
        {
            add { qd += value; }
            remove { qd -= value; }
        }
        
        public event EventHandler<GetAnnotationListCompletedEventArgs> GetAnnotationListCompleted
        {
            add { qe += value; }
            remove { qe -= value; }
        }
        
        public event EventHandler<GetCollectionSeatedMemberListCompletedEventArgs> GetCollectionSeatedMemberListCompleted
        {
            add { qf += value; }
            remove { qf -= value; }
        }
        
        /// <summary>
        /// View count increments return no data, so this event carries only
        /// AsyncCompletedEventArgs, where Error and Cancelled are the only outcome to check.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementMatchViewCountCompleted
        {
            add { qg += value; }
            remove { qg -= value; }
        }
        
        /// <summary>
        /// Works like IncrementMatchViewCountCompleted but is stored in its own field qh.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted
        {
            add { qh += value; }
            remove { qh -= value; }
        }
    }
}
