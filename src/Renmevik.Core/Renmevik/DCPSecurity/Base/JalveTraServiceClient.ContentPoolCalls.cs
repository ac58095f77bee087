namespace Renmevik.DCPSecurity.Base
{
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService
    {
        /// <summary>
        /// Returns at once. The three delegates are created on first use and reused, and the reply
        /// is handled by OnGetChannelUploadStatusCompleted.
        /// </summary>
        public void GetChannelUploadStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetChannelUploadStatusDelegate == null))
            {
                this.onBeginGetChannelUploadStatusDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginGetChannelUploadStatus);
            }
            if ((this.onEndGetChannelUploadStatusDelegate == null))
            {
                this.onEndGetChannelUploadStatusDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndGetChannelUploadStatus);
            }
            if ((this.onGetChannelUploadStatusCompletedDelegate == null))
            {
                this.onGetChannelUploadStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelUploadStatusCompleted);
            }
            // The array order must match the indices OnBeginGetChannelUploadStatus casts back:
            // channelId first, then the token.
            base.InvokeAsync(this.onBeginGetChannelUploadStatusDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelUploadStatusDelegate, this.onGetChannelUploadStatusCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the service replies. A fault or transport error is thrown to the caller.
        /// The indexes and selector are passed on unchanged.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            return base.Channel.GetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken);
        }

        /// <summary>
        /// Hidden from the editor's member list by default; the Async methods are the usual entry
        /// point.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContentPoolInfoListWithPaging(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndGetContentPoolInfoListWithPaging.
            return base.Channel.BeginGetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] EndGetContentPoolInfoListWithPaging(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndGetContentPoolInfoListWithPaging(result);
        }

        private System.IAsyncResult OnBeginGetContentPoolInfoListWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Arguments are unpacked by position: serviceKind, startIndex, endIndex, selector,
            // token. A different order in the packed array fails here with an invalid cast.
            Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind = ((Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum)(inValues[0]));
            int startIndex = ((int)(inValues[1]));
            int endIndex = ((int)(inValues[2]));
            int selector = ((int)(inValues[3]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[4]));
            return this.BeginGetContentPoolInfoListWithPaging(serviceKind, startIndex, endIndex, selector, securityToken, callback, asyncState);
        }

        private object[] OnEndGetContentPoolInfoListWithPaging(System.IAsyncResult result)
        {
            // The reply is wrapped in a one-element array, which becomes the Results of the
            // completed-event args.
            Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] retVal = this.EndGetContentPoolInfoListWithPaging(result);
            return new object[] {
                    retVal};
        }

        private void OnGetContentPoolInfoListWithPagingCompleted(object state)
        {
            // Without subscribers, the reply and any error are dropped. Errors arrive in e.Error
            // rather than being thrown.
            if ((this.GetContentPoolInfoListWithPagingCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContentPoolInfoListWithPagingCompleted(this, new GetContentPoolInfoListWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The same call with a null user state.
        /// </summary>
        public void GetContentPoolInfoListWithPagingAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            this.GetContentPoolInfoListWithPagingAsync(serviceKind, startIndex, endIndex, selector, securityToken, null);
        }

        public void GetContentPoolInfoListWithPagingAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // The delegates are built once per client. InvokeAsync posts the completion through
            // the caller's synchronization context, so handlers run on that context.
            if ((this.onBeginGetContentPoolInfoListWithPagingDelegate == null))
            {
                this.onBeginGetContentPoolInfoListWithPagingDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginGetContentPoolInfoListWithPaging);
            }
            if ((this.onEndGetContentPoolInfoListWithPagingDelegate == null))
            {
                this.onEndGetContentPoolInfoListWithPagingDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndGetContentPoolInfoListWithPaging);
            }
            if ((this.onGetContentPoolInfoListWithPagingCompletedDelegate == null))
            {
                this.onGetContentPoolInfoListWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContentPoolInfoListWithPagingCompleted);
            }
            // This order must match the indices read in OnBeginGetContentPoolInfoListWithPaging.
            base.InvokeAsync(this.onBeginGetContentPoolInfoListWithPagingDelegate, new object[] {
                        serviceKind,
                        startIndex,
                        endIndex,
                        selector,
                        securityToken}, this.onEndGetContentPoolInfoListWithPagingDelegate, this.onGetContentPoolInfoListWithPagingCompletedDelegate, userState);
        }

        public int CountGetContentPoolInfoList(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // Blocks until the service returns the count for this serviceKind and selector.
            return base.Channel.CountGetContentPoolInfoList(serviceKind, selector, securityToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountGetContentPoolInfoList(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndCountGetContentPoolInfoList.
            return base.Channel.BeginCountGetContentPoolInfoList(serviceKind, selector, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountGetContentPoolInfoList(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndCountGetContentPoolInfoList(result);
        }

        private System.IAsyncResult OnBeginCountGetContentPoolInfoList(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Positions 0 to 2 are serviceKind, selector and token, as packed by
            // CountGetContentPoolInfoListAsync.
            Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind = ((Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum)(inValues[0]));
            int selector = ((int)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountGetContentPoolInfoList(serviceKind, selector, securityToken, callback, asyncState);
        }

        private object[] OnEndCountGetContentPoolInfoList(System.IAsyncResult result)
        {
            // The count is boxed into a one-element result array.
            int retVal = this.EndCountGetContentPoolInfoList(result);
            return new object[] {
                    retVal};
        }

        private void OnCountGetContentPoolInfoListCompleted(object state)
        {
            // With no subscriber, the count and any error are discarded.
            if ((this.CountGetContentPoolInfoListCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountGetContentPoolInfoListCompleted(this, new CountGetContentPoolInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CountGetContentPoolInfoListAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // The same call with a null user state.
            this.CountGetContentPoolInfoListAsync(serviceKind, selector, securityToken, null);
        }

        public void CountGetContentPoolInfoListAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // The delegates are created once and reused by every later call on this client.
            if ((this.onBeginCountGetContentPoolInfoListDelegate == null))
            {
                this.onBeginCountGetContentPoolInfoListDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginCountGetContentPoolInfoList);
            }
            if ((this.onEndCountGetContentPoolInfoListDelegate == null))
            {
                this.onEndCountGetContentPoolInfoListDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndCountGetContentPoolInfoList);
            }
            if ((this.onCountGetContentPoolInfoListCompletedDelegate == null))
            {
                this.onCountGetContentPoolInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountGetContentPoolInfoListCompleted);
            }
            // This order must match the indices read in OnBeginCountGetContentPoolInfoList.
            base.InvokeAsync(this.onBeginCountGetContentPoolInfoListDelegate, new object[] {
                        serviceKind,
                        selector,
                        securityToken}, this.onEndCountGetContentPoolInfoListDelegate, this.onCountGetContentPoolInfoListCompletedDelegate, userState);
        }

        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] GetPoolCollectionInfo(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // Blocks until the reply. poolIdList is sent as given, and startIndex and endIndex
            // pass through unchanged.
            return base.Channel.GetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPoolCollectionInfo(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndGetPoolCollectionInfo.
            return base.Channel.BeginGetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] EndGetPoolCollectionInfo(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndGetPoolCollectionInfo(result);
        }

        private System.IAsyncResult OnBeginGetPoolCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 1 holds the long[] of pool ids. The order is serviceKind, pool ids,
            // startIndex, endIndex, token.
            Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind = ((Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum)(inValues[0]));
            long[] poolIdList = ((long[])(inValues[1]));
            int startIndex = ((int)(inValues[2]));
            int endIndex = ((int)(inValues[3]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[4]));
            return this.BeginGetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken, callback, asyncState);
        }

        private object[] OnEndGetPoolCollectionInfo(System.IAsyncResult result)
        {
            // The reply is wrapped in a one-element array for the completed-event args.
            Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] retVal = this.EndGetPoolCollectionInfo(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPoolCollectionInfoCompleted(object state)
        {
            // Without subscribers, the reply and any error are dropped.
            if ((this.GetPoolCollectionInfoCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPoolCollectionInfoCompleted(this, new GetPoolCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetPoolCollectionInfoAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // The same call with a null user state.
            this.GetPoolCollectionInfoAsync(serviceKind, poolIdList, startIndex, endIndex, securityToken, null);
        }

        public void GetPoolCollectionInfoAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // The delegates are created lazily and reused for the life of the client.
            if ((this.onBeginGetPoolCollectionInfoDelegate == null))
            {
                this.onBeginGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginGetPoolCollectionInfo);
            }
            if ((this.onEndGetPoolCollectionInfoDelegate == null))
            {
                this.onEndGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndGetPoolCollectionInfo);
            }
            if ((this.onGetPoolCollectionInfoCompletedDelegate == null))
            {
                this.onGetPoolCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPoolCollectionInfoCompleted);
            }
            // This order must match the indices read in OnBeginGetPoolCollectionInfo.
            base.InvokeAsync(this.onBeginGetPoolCollectionInfoDelegate, new object[] {
                        serviceKind,
                        poolIdList,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetPoolCollectionInfoDelegate, this.onGetPoolCollectionInfoCompletedDelegate, userState);
        }

        public int CountGetPoolCollectionInfo(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // Blocks until the service returns the count for these pool ids.
            return base.Channel.CountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountGetPoolCollectionInfo(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndCountGetPoolCollectionInfo.
            return base.Channel.BeginCountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountGetPoolCollectionInfo(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndCountGetPoolCollectionInfo(result);
        }

        private System.IAsyncResult OnBeginCountGetPoolCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Positions are serviceKind, the pool id array and the token, as packed by
            // CountGetPoolCollectionInfoAsync.
            Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind = ((Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum)(inValues[0]));
            long[] poolIdList = ((long[])(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountGetPoolCollectionInfo(serviceKind, poolIdList, securityToken, callback, asyncState);
        }

        private object[] OnEndCountGetPoolCollectionInfo(System.IAsyncResult result)
        {
            // The count is boxed into a one-element result array.
            int retVal = this.EndCountGetPoolCollectionInfo(result);
            return new object[] {
                    retVal};
        }

        private void OnCountGetPoolCollectionInfoCompleted(object state)
        {
            // With no subscriber, the count and any error are discarded.
            if ((this.CountGetPoolCollectionInfoCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountGetPoolCollectionInfoCompleted(this, new CountGetPoolCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CountGetPoolCollectionInfoAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // The same call with a null user state.
            this.CountGetPoolCollectionInfoAsync(serviceKind, poolIdList, securityToken, null);
        }

        public void CountGetPoolCollectionInfoAsync(Renmevik.DCPSecurity.Base.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // The delegates are created once per client.
            if ((this.onBeginCountGetPoolCollectionInfoDelegate == null))
            {
                this.onBeginCountGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginCountGetPoolCollectionInfo);
            }
            if ((this.onEndCountGetPoolCollectionInfoDelegate == null))
            {
                this.onEndCountGetPoolCollectionInfoDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndCountGetPoolCollectionInfo);
            }
            if ((this.onCountGetPoolCollectionInfoCompletedDelegate == null))
            {
                this.onCountGetPoolCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountGetPoolCollectionInfoCompleted);
            }
            // This order must match the indices read in OnBeginCountGetPoolCollectionInfo.
            base.InvokeAsync(this.onBeginCountGetPoolCollectionInfoDelegate, new object[] {
                        serviceKind,
                        poolIdList,
                        securityToken}, this.onEndCountGetPoolCollectionInfoDelegate, this.onCountGetPoolCollectionInfoCompletedDelegate, userState);
        }

        public bool IsMediaSizeQuotaExceeded(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // Blocks until the service answers for this pool.
            return base.Channel.IsMediaSizeQuotaExceeded(poolId, token);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsMediaSizeQuotaExceeded(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndIsMediaSizeQuotaExceeded.
            return base.Channel.BeginIsMediaSizeQuotaExceeded(poolId, token, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsMediaSizeQuotaExceeded(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndIsMediaSizeQuotaExceeded(result);
        }

        private System.IAsyncResult OnBeginIsMediaSizeQuotaExceeded(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The pool id is unboxed as long, so the packed value must be a boxed long; a boxed
            // int would throw here.
            long poolId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginIsMediaSizeQuotaExceeded(poolId, token, callback, asyncState);
        }

        private object[] OnEndIsMediaSizeQuotaExceeded(System.IAsyncResult result)
        {
            // The flag is boxed into a one-element result array.
            bool retVal = this.EndIsMediaSizeQuotaExceeded(result);
            return new object[] {
                    retVal};
        }

        private void OnIsMediaSizeQuotaExceededCompleted(object state)
        {
            // With no subscriber, the answer and any error are discarded.
            if ((this.IsMediaSizeQuotaExceededCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsMediaSizeQuotaExceededCompleted(this, new IsMediaSizeQuotaExceededCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void IsMediaSizeQuotaExceededAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // The same call with a null user state.
            this.IsMediaSizeQuotaExceededAsync(poolId, token, null);
        }

        public void IsMediaSizeQuotaExceededAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            // The delegates are created once and reused.
            if ((this.onBeginIsMediaSizeQuotaExceededDelegate == null))
            {
                this.onBeginIsMediaSizeQuotaExceededDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginIsMediaSizeQuotaExceeded);
            }
            if ((this.onEndIsMediaSizeQuotaExceededDelegate == null))
            {
                this.onEndIsMediaSizeQuotaExceededDelegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndIsMediaSizeQuotaExceeded);
            }
            if ((this.onIsMediaSizeQuotaExceededCompletedDelegate == null))
            {
                this.onIsMediaSizeQuotaExceededCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsMediaSizeQuotaExceededCompleted);
            }
            // The pool id comes first and the token second, matching
            // OnBeginIsMediaSizeQuotaExceeded.
            base.InvokeAsync(this.onBeginIsMediaSizeQuotaExceededDelegate, new object[] {
                        poolId,
                        token}, this.onEndIsMediaSizeQuotaExceededDelegate, this.onIsMediaSizeQuotaExceededCompletedDelegate, userState);
        }

        public int CountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // Blocks until the service returns the count for this selector.
            return base.Channel.CountUploadableContentPoolInfo2(selector, token);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndCountUploadableContentPoolInfo2.
            return base.Channel.BeginCountUploadableContentPoolInfo2(selector, token, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountUploadableContentPoolInfo2(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndCountUploadableContentPoolInfo2(result);
        }

        private System.IAsyncResult OnBeginCountUploadableContentPoolInfo2(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The selector comes first and the token second, as packed by
            // CountUploadableContentPoolInfo2Async.
            int selector = ((int)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCountUploadableContentPoolInfo2(selector, token, callback, asyncState);
        }

        private object[] OnEndCountUploadableContentPoolInfo2(System.IAsyncResult result)
        {
            // The count is boxed into a one-element result array.
            int retVal = this.EndCountUploadableContentPoolInfo2(result);
            return new object[] {
                    retVal};
        }

        private void OnCountUploadableContentPoolInfo2Completed(object state)
        {
            // With no subscriber, the count and any error are discarded.
            if ((this.CountUploadableContentPoolInfo2Completed != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountUploadableContentPoolInfo2Completed(this, new CountUploadableContentPoolInfo2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CountUploadableContentPoolInfo2Async(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // The same call with a null user state.
            this.CountUploadableContentPoolInfo2Async(selector, token, null);
        }

        public void CountUploadableContentPoolInfo2Async(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            // The delegates are created once and reused.
            if ((this.onBeginCountUploadableContentPoolInfo2Delegate == null))
            {
                this.onBeginCountUploadableContentPoolInfo2Delegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginCountUploadableContentPoolInfo2);
            }
            if ((this.onEndCountUploadableContentPoolInfo2Delegate == null))
            {
                this.onEndCountUploadableContentPoolInfo2Delegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndCountUploadableContentPoolInfo2);
            }
            if ((this.onCountUploadableContentPoolInfo2CompletedDelegate == null))
            {
                this.onCountUploadableContentPoolInfo2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountUploadableContentPoolInfo2Completed);
            }
            // This order must match the indices read in OnBeginCountUploadableContentPoolInfo2.
            base.InvokeAsync(this.onBeginCountUploadableContentPoolInfo2Delegate, new object[] {
                        selector,
                        token}, this.onEndCountUploadableContentPoolInfo2Delegate, this.onCountUploadableContentPoolInfo2CompletedDelegate, userState);
        }

        public Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // Blocks until the reply. The indexes and selector are passed on unchanged.
            return base.Channel.GetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to
            // EndGetUploadableContentPoolInfoListWithPaging2.
            return base.Channel.BeginGetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndGetUploadableContentPoolInfoListWithPaging2(result);
        }

        private System.IAsyncResult OnBeginGetUploadableContentPoolInfoListWithPaging2(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unlike the pool-info paging call, there is no serviceKind here: the order is
            // startIndex, endIndex, selector, token.
            int startIndex = ((int)(inValues[0]));
            int endIndex = ((int)(inValues[1]));
            int selector = ((int)(inValues[2]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
            return this.BeginGetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken, callback, asyncState);
        }

        private object[] OnEndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result)
        {
            // The reply is wrapped in a one-element array for the completed-event args.
            Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] retVal = this.EndGetUploadableContentPoolInfoListWithPaging2(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUploadableContentPoolInfoListWithPaging2Completed(object state)
        {
            // Without subscribers, the reply and any error are dropped.
            if ((this.GetUploadableContentPoolInfoListWithPaging2Completed != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUploadableContentPoolInfoListWithPaging2Completed(this, new GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetUploadableContentPoolInfoListWithPaging2Async(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            // The same call with a null user state.
            this.GetUploadableContentPoolInfoListWithPaging2Async(startIndex, endIndex, selector, securityToken, null);
        }

        public void GetUploadableContentPoolInfoListWithPaging2Async(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            // The delegates are created once and reused.
            if ((this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate == null))
            {
                this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate = new System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate(this.OnBeginGetUploadableContentPoolInfoListWithPaging2);
            }
            if ((this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate == null))
            {
                this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate = new System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate(this.OnEndGetUploadableContentPoolInfoListWithPaging2);
            }
            if ((this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate == null))
            {
                this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploadableContentPoolInfoListWithPaging2Completed);
            }
            // This order must match the indices read in
            // OnBeginGetUploadableContentPoolInfoListWithPaging2.
            base.InvokeAsync(this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate, new object[] {
                        startIndex,
                        endIndex,
                        selector,
                        securityToken}, this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate, this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate, userState);
        }

        public int CountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // Blocks until the service returns the count for these pool ids.
            return base.Channel.CountPoolCollectionUploadInfo(poolIdList, token);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // The returned result must be passed to EndCountPoolCollectionUploadInfo.
            return base.Channel.BeginCountPoolCollectionUploadInfo(poolIdList, token, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountPoolCollectionUploadInfo(System.IAsyncResult result)
        {
            // Rethrows any failure of the call begun with the matching Begin.
            return base.Channel.EndCountPoolCollectionUploadInfo(result);
        }

        private System.IAsyncResult OnBeginCountPoolCollectionUploadInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The pool id array comes first and the token second.
            long[] poolIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCountPoolCollectionUploadInfo(poolIdList, token, callback, asyncState);
        }

        private object[] OnEndCountPoolCollectionUploadInfo(System.IAsyncResult result)
        {
            // The count is boxed into a one-element result array.
            int retVal = this.EndCountPoolCollectionUploadInfo(result);
            return new object[] {
                    retVal};
        }

        private void OnCountPoolCollectionUploadInfoCompleted(object state)
        {
            // With no subscriber, the count and any error are discarded.
            if ((this.CountPoolCollectionUploadInfoCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountPoolCollectionUploadInfoCompleted(this, new CountPoolCollectionUploadInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CountPoolCollectionUploadInfoAsync(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            // The same call with a null user state.
            this.CountPoolCollectionUploadInfoAsync(poolIdList, token, null);
        }
    }
}
