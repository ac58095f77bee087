/*
 * Wraps remote operations for segment keywords, uploader settings, keyword templates, channel
 * upload status and content pool listings behind a ClientBase proxy. Each operation is offered in
 * up to three calling styles. The synchronous methods forward to base.Channel and block until the
 * reply arrives, and the Begin/End pairs forward the asynchronous-pattern calls to the same
 * channel. The event-based Async methods cache three delegates per operation and give them to
 * InvokeAsync. InvokeAsync calls an OnBegin handler that unpacks a boxed argument array, then an
 * OnEnd handler that wraps the typed result in a one-element array, and finally posts an
 * OnCompleted handler that raises the matching Completed event. The argument order packed in each
 * Async method must match the indices its OnBegin handler reads back.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    using System;
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {
        
        /// <summary>
        /// Starts the operation without blocking, and the result arrives through the completion
        /// handler instead of a return value. The three delegates are built on the first call and
        /// kept in fields, so later calls reuse them. matchId, excludeCommentSegmentType and
        /// securityToken are boxed in that order, and the begin handler must read them at indices
        /// 0, 1 and 2. A boxed bool read back as a long would throw on unboxing.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onBeginGetSegmentKeywordListWithIdListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSegmentKeywordListWithIdList);
            }
            if ((this.onEndGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onEndGetSegmentKeywordListWithIdListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSegmentKeywordListWithIdList);
            }
            if ((this.onGetSegmentKeywordListWithIdListCompletedDelegate == null)) {
                this.onGetSegmentKeywordListWithIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordListWithIdListCompleted);
            }
            // InvokeAsync returns at once. It calls the begin delegate with the argument array and
            // runs the end delegate when the channel reports completion. It then posts the
            // completion delegate, carrying result, error and userState, through the
            // synchronization context captured at this call.
            this.InvokeAsync(this.onBeginGetSegmentKeywordListWithIdListDelegate, new object[] {
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentKeywordListWithIdListDelegate, this.onGetSegmentKeywordListWithIdListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the id array and token over the channel and returns the array
        /// it receives. There is no try block, so any communication or fault exception from the
        /// channel reaches the caller. A null or empty segmentIdList is forwarded without any
        /// check.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSegmentKeywordListWithIdListFromIdList(segmentIdList, securityToken);
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this from the default IntelliSense list. It starts
        /// the call on the channel and returns the IAsyncResult that must later be passed to
        /// EndGetSegmentKeywordListWithIdListFromIdList. callback runs when the reply is ready, and
        /// asyncState travels on that result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordListWithIdListFromIdList(segmentIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetSegmentKeywordListWithIdListFromIdList and yields
        /// its array. It must receive the IAsyncResult that the matching Begin call returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdListFromIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordListWithIdListFromIdList(result);
        }
        
        /// <summary>
        /// Begin step for InvokeAsync. It unpacks segmentIdList from index 0 and securityToken from
        /// index 1, the order GetSegmentKeywordListWithIdListFromIdListAsync packs them. The
        /// callback and asyncState from InvokeAsync are passed through unchanged, because that
        /// callback is how InvokeAsync learns when to run the end step.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentKeywordListWithIdListFromIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This is a reference-type cast, so a null entry stays null and is sent as is. An
            // entry of another type throws InvalidCastException before any channel call starts.
            long[] segmentIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetSegmentKeywordListWithIdListFromIdList(segmentIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// End step for InvokeAsync. It finishes the channel call and places the single typed
        /// result at index 0 of a new array. The completion handler later receives this whole array
        /// as e.Results.
        /// </summary>
        private object[] OnEndGetSegmentKeywordListWithIdListFromIdList(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordListWithId[] retVal = this.EndGetSegmentKeywordListWithIdListFromIdList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the synchronization context captured by InvokeAsync, for example a UI thread if
        /// one was current. If nothing is subscribed to
        /// GetSegmentKeywordListWithIdListFromIdListCompleted, the result and any error are dropped
        /// without notice.
        /// </summary>
        private void OnGetSegmentKeywordListWithIdListFromIdListCompleted(object state) {
            if ((this.GetSegmentKeywordListWithIdListFromIdListCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase posts for this
                // operation. Its Results, Error, Cancelled and UserState are passed to the
                // operation-specific args constructor in that order.
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordListWithIdListFromIdListCompleted(this, new GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. A subscriber therefore cannot use UserState to tell this call's
        /// completion apart from other pending calls of the same operation.
        /// </summary>
        public void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSegmentKeywordListWithIdListFromIdListAsync(segmentIdList, securityToken, null);
        }
        
        /// <summary>
        /// The null checks create each delegate only on the first Async call, and later calls reuse
        /// the cached instances.
        /// </summary>
        public void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetSegmentKeywordListWithIdListFromIdListDelegate == null)) {
                this.onBeginGetSegmentKeywordListWithIdListFromIdListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSegmentKeywordListWithIdListFromIdList);
            }
            if ((this.onEndGetSegmentKeywordListWithIdListFromIdListDelegate == null)) {
                this.onEndGetSegmentKeywordListWithIdListFromIdListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSegmentKeywordListWithIdListFromIdList);
            }
            if ((this.onGetSegmentKeywordListWithIdListFromIdListCompletedDelegate == null)) {
                this.onGetSegmentKeywordListWithIdListFromIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordListWithIdListFromIdListCompleted);
            }
            // The array order, segmentIdList then securityToken, is what
            // OnBeginGetSegmentKeywordListWithIdListFromIdList casts back. Changing one side
            // without the other makes those casts fail or mix up the values.
            this.InvokeAsync(this.onBeginGetSegmentKeywordListWithIdListFromIdListDelegate, new object[] {
                        segmentIdList,
                        securityToken}, this.onEndGetSegmentKeywordListWithIdListFromIdListDelegate, this.onGetSegmentKeywordListWithIdListFromIdListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends contentPoolId and the session token over the channel and
        /// returns the UploaderSettings reply. Exceptions from the channel propagate to the caller.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUploaderSettings(contentPoolId, securityToken);
        }
        
        /// <summary>
        /// Starts GetUploaderSettings without blocking. The returned IAsyncResult must be passed to
        /// EndGetUploaderSettings to obtain the settings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUploaderSettings(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUploaderSettings(contentPoolId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.UploaderSettings EndGetUploaderSettings(System.IAsyncResult result) {
            // Returns the settings for the call identified by result, which must come from
            // BeginGetUploaderSettings.
            return base.Channel.EndGetUploaderSettings(result);
        }
        
        /// <summary>
        /// GetUploaderSettingsAsync boxes contentPoolId as a long, so this unboxing succeeds. For
        /// example, {42L, token} yields contentPoolId 42. If a boxed int were stored instead, the
        /// exact-type unbox to long would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetUploaderSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long contentPoolId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetUploaderSettings(contentPoolId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The settings object, even a null one, goes into element 0 of the array that InvokeAsync
        /// later exposes as e.Results.
        /// </summary>
        private object[] OnEndGetUploaderSettings(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.UploaderSettings retVal = this.EndGetUploaderSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUploaderSettingsCompleted only when a handler is attached. Error, Cancelled
        /// and UserState from ClientBase are forwarded alongside Results, so a failed call reaches
        /// subscribers through Error instead of being thrown here.
        /// </summary>
        private void OnGetUploaderSettingsCompleted(object state) {
            if ((this.GetUploaderSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUploaderSettingsCompleted(this, new GetUploaderSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetUploaderSettingsAsync(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUploaderSettingsAsync(contentPoolId, securityToken, null);
        }
        
        /// <summary>
        /// contentPoolId goes to index 0 and the token to index 1, the indices that
        /// OnBeginGetUploaderSettings reads back. The three delegates are cached on the first call.
        /// </summary>
        public void GetUploaderSettingsAsync(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUploaderSettingsDelegate == null)) {
                this.onBeginGetUploaderSettingsDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetUploaderSettings);
            }
            if ((this.onEndGetUploaderSettingsDelegate == null)) {
                this.onEndGetUploaderSettingsDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetUploaderSettings);
            }
            if ((this.onGetUploaderSettingsCompletedDelegate == null)) {
                this.onGetUploaderSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploaderSettingsCompleted);
            }
            this.InvokeAsync(this.onBeginGetUploaderSettingsDelegate, new object[] {
                        contentPoolId,
                        securityToken}, this.onEndGetUploaderSettingsDelegate, this.onGetUploaderSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the KeywordTemplatesUploaderInfo the channel replies with for
        /// poolId and token. Exceptions from the channel reach the caller directly.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.GetKeywordTemplateForPool(poolId, token);
        }
        
        /// <summary>
        /// Starts the template request on the channel. The returned IAsyncResult must later be
        /// given to EndGetKeywordTemplateForPool.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKeywordTemplateForPool(poolId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a call started by BeginGetKeywordTemplateForPool and returns the template info.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForPool(System.IAsyncResult result) {
            return base.Channel.EndGetKeywordTemplateForPool(result);
        }
        
        /// <summary>
        /// Reads poolId as a boxed long at index 0 and token at index 1, exactly as
        /// GetKeywordTemplateForPoolAsync packed them. It then starts the channel call with
        /// InvokeAsync's callback, so the end step runs when the reply arrives.
        /// </summary>
        private System.IAsyncResult OnBeginGetKeywordTemplateForPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetKeywordTemplateForPool(poolId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the template info as the single element that reaches subscribers as e.Results.
        /// </summary>
        private object[] OnEndGetKeywordTemplateForPool(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo retVal = this.EndGetKeywordTemplateForPool(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs only if a handler is attached to GetKeywordTemplateForPoolCompleted; otherwise the
        /// result is discarded.
        /// </summary>
        private void OnGetKeywordTemplateForPoolCompleted(object state) {
            if ((this.GetKeywordTemplateForPoolCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetKeywordTemplateForPoolCompleted(this, new GetKeywordTemplateForPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetKeywordTemplateForPoolAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetKeywordTemplateForPoolAsync(poolId, token, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates on the first call. It then packs poolId
        /// at index 0 and token at index 1 for OnBeginGetKeywordTemplateForPool.
        /// </summary>
        public void GetKeywordTemplateForPoolAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginGetKeywordTemplateForPoolDelegate == null)) {
                this.onBeginGetKeywordTemplateForPoolDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetKeywordTemplateForPool);
            }
            if ((this.onEndGetKeywordTemplateForPoolDelegate == null)) {
                this.onEndGetKeywordTemplateForPoolDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetKeywordTemplateForPool);
            }
            if ((this.onGetKeywordTemplateForPoolCompletedDelegate == null)) {
                this.onGetKeywordTemplateForPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKeywordTemplateForPoolCompleted);
            }
            this.InvokeAsync(this.onBeginGetKeywordTemplateForPoolDelegate, new object[] {
                        poolId,
                        token}, this.onEndGetKeywordTemplateForPoolDelegate, this.onGetKeywordTemplateForPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the ChannelUploadStatus the service reports for channelId. No
        /// local validation of channelId or the token happens before the request is sent.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ChannelUploadStatus GetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetChannelUploadStatus(channelId, securityToken);
        }
        
        /// <summary>
        /// Starts the status request. The IAsyncResult must be handed to EndGetChannelUploadStatus.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelUploadStatus(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call begun with BeginGetChannelUploadStatus and returns the status.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.ChannelUploadStatus EndGetChannelUploadStatus(System.IAsyncResult result) {
            return base.Channel.EndGetChannelUploadStatus(result);
        }
        
        /// <summary>
        /// channelId is unboxed from index 0 as a long, matching the long that
        /// GetChannelUploadStatusAsync boxes. The token is read from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelUploadStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetChannelUploadStatus(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the status into element 0, which the completion args receive through e.Results.
        /// </summary>
        private object[] OnEndGetChannelUploadStatus(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.ChannelUploadStatus retVal = this.EndGetChannelUploadStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards ClientBase's completion data to GetChannelUploadStatusCompleted subscribers. If
        /// there are none, nothing happens.
        /// </summary>
        private void OnGetChannelUploadStatusCompleted(object state) {
            if ((this.GetChannelUploadStatusCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelUploadStatusCompleted(this, new GetChannelUploadStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetChannelUploadStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetChannelUploadStatusAsync(channelId, securityToken, null);
        }
        
        /// <summary>
        /// Packs channelId and securityToken in the order that OnBeginGetChannelUploadStatus reads
        /// them. The delegates are created on the first call only.
        /// </summary>
        public void GetChannelUploadStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetChannelUploadStatusDelegate == null)) {
                this.onBeginGetChannelUploadStatusDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetChannelUploadStatus);
            }
            if ((this.onEndGetChannelUploadStatusDelegate == null)) {
                this.onEndGetChannelUploadStatusDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetChannelUploadStatus);
            }
            if ((this.onGetChannelUploadStatusCompletedDelegate == null)) {
                this.onGetChannelUploadStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelUploadStatusCompleted);
            }
            this.InvokeAsync(this.onBeginGetChannelUploadStatusDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelUploadStatusDelegate, this.onGetChannelUploadStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns an int count for serviceKind and selector. It takes the same
        /// serviceKind and selector as GetContentPoolInfoListWithPaging, without the start and end
        /// indices.
        /// </summary>
        public int CountGetContentPoolInfoList(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountGetContentPoolInfoList(serviceKind, selector, securityToken);
        }
        
        /// <summary>
        /// Starts the count request. The IAsyncResult must later go to
        /// EndCountGetContentPoolInfoList.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountGetContentPoolInfoList(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountGetContentPoolInfoList(serviceKind, selector, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the count for the call identified by result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountGetContentPoolInfoList(System.IAsyncResult result) {
            return base.Channel.EndCountGetContentPoolInfoList(result);
        }
        
        /// <summary>
        /// Three packed values: the enum at index 0, selector as an int at index 1 and the token at
        /// index 2. The enum unbox works because CountGetContentPoolInfoListAsync boxes the enum
        /// value itself.
        /// </summary>
        private System.IAsyncResult OnBeginCountGetContentPoolInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind = ((www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum)(inValues[0]));
            int selector = ((int)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountGetContentPoolInfoList(serviceKind, selector, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The int count is boxed into element 0, so subscribers receive it as an object inside
        /// e.Results.
        /// </summary>
        private object[] OnEndCountGetContentPoolInfoList(System.IAsyncResult result) {
            int retVal = this.EndCountGetContentPoolInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CountGetContentPoolInfoListCompleted only when a handler is attached. It copies
        /// Results, Error, Cancelled and UserState into the typed args.
        /// </summary>
        private void OnCountGetContentPoolInfoListCompleted(object state) {
            if ((this.CountGetContentPoolInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountGetContentPoolInfoListCompleted(this, new CountGetContentPoolInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void CountGetContentPoolInfoListAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountGetContentPoolInfoListAsync(serviceKind, selector, securityToken, null);
        }
        
        /// <summary>
        /// The packing order serviceKind, selector, securityToken must stay in step with the reads
        /// in OnBeginCountGetContentPoolInfoList.
        /// </summary>
        public void CountGetContentPoolInfoListAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountGetContentPoolInfoListDelegate == null)) {
                this.onBeginCountGetContentPoolInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountGetContentPoolInfoList);
            }
            if ((this.onEndCountGetContentPoolInfoListDelegate == null)) {
                this.onEndCountGetContentPoolInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCountGetContentPoolInfoList);
            }
            if ((this.onCountGetContentPoolInfoListCompletedDelegate == null)) {
                this.onCountGetContentPoolInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountGetContentPoolInfoListCompleted);
            }
            this.InvokeAsync(this.onBeginCountGetContentPoolInfoListDelegate, new object[] {
                        serviceKind,
                        selector,
                        securityToken}, this.onEndCountGetContentPoolInfoListDelegate, this.onCountGetContentPoolInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that passes startIndex and endIndex through unchanged. The proxy checks no
        /// bounds, so an empty range or an endIndex below startIndex reaches the service exactly as
        /// given.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken);
        }
        
        /// <summary>
        /// Starts the paged request. The IAsyncResult must be passed to
        /// EndGetContentPoolInfoListWithPaging.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContentPoolInfoListWithPaging(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the page array for a call started by BeginGetContentPoolInfoListWithPaging.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] EndGetContentPoolInfoListWithPaging(System.IAsyncResult result) {
            return base.Channel.EndGetContentPoolInfoListWithPaging(result);
        }
        
        /// <summary>
        /// Reads five values in the packed order: serviceKind, startIndex, endIndex, selector,
        /// securityToken. startIndex, endIndex and selector are all ints, so a swapped index here
        /// or in the Async packer would not throw. It would silently send wrong values. For
        /// example, if {kind, 0, 20, 5, token} were packed but selector were read from index 1,
        /// selector 0 would be sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetContentPoolInfoListWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind = ((www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum)(inValues[0]));
            int startIndex = ((int)(inValues[1]));
            int endIndex = ((int)(inValues[2]));
            int selector = ((int)(inValues[3]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[4]));
            return this.BeginGetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the page array, null or empty included, as element 0 of the results array.
        /// </summary>
        private object[] OnEndGetContentPoolInfoListWithPaging(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] retVal = this.EndGetContentPoolInfoListWithPaging(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context and raises GetContentPoolInfoListWithPagingCompleted if it
        /// has subscribers.
        /// </summary>
        private void OnGetContentPoolInfoListWithPagingCompleted(object state) {
            if ((this.GetContentPoolInfoListWithPagingCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContentPoolInfoListWithPagingCompleted(this, new GetContentPoolInfoListWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetContentPoolInfoListWithPagingAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetContentPoolInfoListWithPagingAsync(serviceKind, startIndex, endIndex, selector, securityToken, null);
        }
        
        /// <summary>
        /// Caches the delegates on the first call. The five boxed values are then packed below in
        /// the order that OnBeginGetContentPoolInfoListWithPaging indexes.
        /// </summary>
        public void GetContentPoolInfoListWithPagingAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetContentPoolInfoListWithPagingDelegate == null)) {
                this.onBeginGetContentPoolInfoListWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetContentPoolInfoListWithPaging);
            }
            if ((this.onEndGetContentPoolInfoListWithPagingDelegate == null)) {
                this.onEndGetContentPoolInfoListWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetContentPoolInfoListWithPaging);
            }
            if ((this.onGetContentPoolInfoListWithPagingCompletedDelegate == null)) {
                this.onGetContentPoolInfoListWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContentPoolInfoListWithPagingCompleted);
            }
            this.InvokeAsync(this.onBeginGetContentPoolInfoListWithPagingDelegate, new object[] {
                        serviceKind,
                        startIndex,
                        endIndex,
                        selector,
                        securityToken}, this.onEndGetContentPoolInfoListWithPagingDelegate, this.onGetContentPoolInfoListWithPagingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns an int count for serviceKind and poolIdList. It takes the
        /// same pair as GetPoolCollectionInfo, minus startIndex and endIndex.
        /// </summary>
        public int CountGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken);
        }
        
        /// <summary>
        /// Starts the count request. The IAsyncResult must go to EndCountGetPoolCollectionInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the count for a call started by BeginCountGetPoolCollectionInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountGetPoolCollectionInfo(System.IAsyncResult result) {
            return base.Channel.EndCountGetPoolCollectionInfo(result);
        }
        
        /// <summary>
        /// Reads the enum from index 0, poolIdList as a long array from index 1 and the token from
        /// index 2. A null poolIdList survives the cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginCountGetPoolCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind = ((www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum)(inValues[0]));
            long[] poolIdList = ((long[])(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int count into element 0 for e.Results.
        /// </summary>
        private object[] OnEndCountGetPoolCollectionInfo(System.IAsyncResult result) {
            int retVal = this.EndCountGetPoolCollectionInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CountGetPoolCollectionInfoCompleted only when a handler is attached. Errors
        /// arrive in the args instead of being thrown.
        /// </summary>
        private void OnCountGetPoolCollectionInfoCompleted(object state) {
            if ((this.CountGetPoolCollectionInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountGetPoolCollectionInfoCompleted(this, new CountGetPoolCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void CountGetPoolCollectionInfoAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountGetPoolCollectionInfoAsync(serviceKind, poolIdList, securityToken, null);
        }
        
        /// <summary>
        /// Packs serviceKind, poolIdList and securityToken in the order that
        /// OnBeginCountGetPoolCollectionInfo reads them. The delegates are cached after the first
        /// call.
        /// </summary>
        public void CountGetPoolCollectionInfoAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountGetPoolCollectionInfoDelegate == null)) {
                this.onBeginCountGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountGetPoolCollectionInfo);
            }
            if ((this.onEndCountGetPoolCollectionInfoDelegate == null)) {
                this.onEndCountGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCountGetPoolCollectionInfo);
            }
            if ((this.onCountGetPoolCollectionInfoCompletedDelegate == null)) {
                this.onCountGetPoolCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountGetPoolCollectionInfoCompleted);
            }
            this.InvokeAsync(this.onBeginCountGetPoolCollectionInfoDelegate, new object[] {
                        serviceKind,
                        poolIdList,
                        securityToken}, this.onEndCountGetPoolCollectionInfoDelegate, this.onCountGetPoolCollectionInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that forwards serviceKind, poolIdList and the index range to the channel
        /// unchanged, with no local checks on the list or the bounds.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] GetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken);
        }
        
        /// <summary>
        /// Starts the request on the channel. The IAsyncResult must be passed to
        /// EndGetPoolCollectionInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the PoolCollectionInfo array for a call started by BeginGetPoolCollectionInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] EndGetPoolCollectionInfo(System.IAsyncResult result) {
            return base.Channel.EndGetPoolCollectionInfo(result);
        }
    }
}
