/*
 * Wraps two service operations, extended scene info and the segment list for a document, in the
 * three calling styles that ClientBase supports. Begin/End methods pass straight to the channel.
 * Each event-based Async method creates three adapter delegates on first use, packs its arguments
 * into an object array and gives them all to InvokeAsync. InvokeAsync calls the OnBegin adapter,
 * which unpacks the array; then the OnEnd adapter, which boxes the result; then the completion
 * callback, which raises the matching Completed event.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.DCP.DCPSpecific;

namespace Renmevik.SessionModel.WebSessionModel
{
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {

        #region SessionModelNet 
        /// <summary>
        /// Passes a null userState, so the Completed event's UserState is null and cannot tell
        /// overlapping calls apart.
        /// </summary>
        public void GetSceneExtendedInfoAsync(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) 
        {
            this.GetSceneExtendedInfoAsync(collectionId, sceneId, securityToken, null);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// The callback and asyncState reach the channel unchanged; the returned IAsyncResult
			// must later go to EndGetSceneExtendedInfo to get the SceneExtended or the fault.
			return base.Channel.BeginGetSceneExtendedInfo(collectionId, sceneId, securityToken, callback, asyncState);
		}

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result)
        {
            return base.Channel.EndGetSceneExtendedInfo(result);
        }

        /// <summary>
        /// Reads the array built in GetSceneExtendedInfoAsync by position: index 0 is the
        /// collection, 1 the scene and 2 the token. Unboxing needs an exact long, so a boxed int at
        /// index 0 would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetSceneExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            long collectionId = ((long)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetSceneExtendedInfo(collectionId, sceneId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetSceneExtendedInfo(System.IAsyncResult result)
        {
            // The result is wrapped in a one-element array, so the event args built later find the
            // SceneExtended at Results[0].
            Renmevik.Library.Base.SceneExtended retVal = this.EndGetSceneExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        private void OnGetSceneExtendedInfoCompleted(object state)
        {
            // With no subscriber the completed result, including any error, is dropped without
            // notice.
            if ((this.GetSceneExtendedInfoCompleted != null))
            {
                // InvokeAsync passes its own completed-event args as the state object; the cast
                // relies on that.
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneExtendedInfoCompleted(this, new GetSceneExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
		
		public void GetSceneExtendedInfoAsync(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			// Each delegate is made on the first call and kept in a field, so later calls reuse it
			// instead of allocating a new one.
			if ((this.onBeginGetSceneExtendedInfoDelegate == null))
			{
				this.onBeginGetSceneExtendedInfoDelegate = new ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSceneExtendedInfo);
			}
			if ((this.onEndGetSceneExtendedInfoDelegate == null))
			{
				this.onEndGetSceneExtendedInfoDelegate = new ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSceneExtendedInfo);
			}
			if ((this.onGetSceneExtendedInfoCompletedDelegate == null))
			{
				this.onGetSceneExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneExtendedInfoCompleted);
			}
			// The order of the packed arguments must match the indices read in
			// OnBeginGetSceneExtendedInfo.
			base.InvokeAsync(this.onBeginGetSceneExtendedInfoDelegate, new object[] {
						collectionId,
						sceneId,
						securityToken}, this.onEndGetSceneExtendedInfoDelegate, this.onGetSceneExtendedInfoCompletedDelegate, userState);
		}
        #endregion

        /// <summary>
        /// Blocks the calling thread until the channel returns the segment array or throws.
        /// </summary>
        public Renmevik.Library.Base.SegmentBasic[] GetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            return base.Channel.GetSegmentListForDocument(collectionId, matchId, securityToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSegmentListForDocument(collectionId, matchId, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentBasic[] EndGetSegmentListForDocument(System.IAsyncResult result)
        {
            return base.Channel.EndGetSegmentListForDocument(result);
        }

        /// <summary>
        /// Same positional contract as the scene adapter: index 1 holds matchId, not a scene id.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentListForDocument(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetSegmentListForDocument(collectionId, matchId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetSegmentListForDocument(System.IAsyncResult result)
        {
            // Results[0] will hold the whole SegmentBasic array; the array itself is not copied or
            // flattened.
            Renmevik.Library.Base.SegmentBasic[] retVal = this.EndGetSegmentListForDocument(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSegmentListForDocumentCompleted(object state)
        {
            // As with the scene event, the outcome is lost when nobody has subscribed.
            if ((this.GetSegmentListForDocumentCompleted != null))
            {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentListForDocumentCompleted(this, new GetSegmentListForDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSegmentListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // Same as the scene overload: passes a null userState.
            this.GetSegmentListForDocumentAsync(collectionId, matchId, securityToken, null);
        }

        public void GetSegmentListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // These three fields are separate from the scene delegates, so the two operations
            // never share adapters.
            if ((this.onBeginGetSegmentListForDocumentDelegate == null))
            {
                this.onBeginGetSegmentListForDocumentDelegate = new ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSegmentListForDocument);
            }
            if ((this.onEndGetSegmentListForDocumentDelegate == null))
            {
                this.onEndGetSegmentListForDocumentDelegate = new ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSegmentListForDocument);
            }
            if ((this.onGetSegmentListForDocumentCompletedDelegate == null))
            {
                this.onGetSegmentListForDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentListForDocumentCompleted);
            }
            // collectionId, matchId and securityToken go in at indices 0, 1 and 2, which
            // OnBeginGetSegmentListForDocument expects.
            base.InvokeAsync(this.onBeginGetSegmentListForDocumentDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetSegmentListForDocumentDelegate, this.onGetSegmentListForDocumentCompletedDelegate, userState);
        }
    }
}
