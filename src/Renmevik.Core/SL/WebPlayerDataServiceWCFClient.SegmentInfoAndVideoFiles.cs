namespace SL {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        private object[] OnEndGetSegmentExtendedInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentExtended[] retVal = this.EndGetSegmentExtendedInfoList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetSegmentExtendedInfoListCompleted(object state) {
            if ((this.GetSegmentExtendedInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentExtendedInfoListCompleted(this, new GetSegmentExtendedInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentExtendedInfoListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
        public void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentExtendedInfoListDelegate == null)) {
                this.onBeginGetSegmentExtendedInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfoList);
            }
            if ((this.onEndGetSegmentExtendedInfoListDelegate == null)) {
                this.onEndGetSegmentExtendedInfoListDelegate = new EndOperationDelegate(this.OnEndGetSegmentExtendedInfoList);
            }
            if ((this.onGetSegmentExtendedInfoListCompletedDelegate == null)) {
                this.onGetSegmentExtendedInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetSegmentExtendedInfoListDelegate, new object[] {
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentExtendedInfoListDelegate, this.onGetSegmentExtendedInfoListCompletedDelegate, userState);
        }
        public Renmevik.Library.Web.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken) {
            return base.Channel.GetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordListWithIdList(result);
        }
        private System.IAsyncResult OnBeginGetSegmentKeywordListWithIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        private object[] OnEndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            Renmevik.Library.Web.KeywordListWithId[] retVal = this.EndGetSegmentKeywordListWithIdList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetSegmentKeywordListWithIdListCompleted(object state) {
            if ((this.GetSegmentKeywordListWithIdListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordListWithIdListCompleted(this, new GetSegmentKeywordListWithIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onBeginGetSegmentKeywordListWithIdListDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentKeywordListWithIdList);
            }
            if ((this.onEndGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onEndGetSegmentKeywordListWithIdListDelegate = new EndOperationDelegate(this.OnEndGetSegmentKeywordListWithIdList);
            }
            if ((this.onGetSegmentKeywordListWithIdListCompletedDelegate == null)) {
                this.onGetSegmentKeywordListWithIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordListWithIdListCompleted);
            }
            base.InvokeAsync(this.onBeginGetSegmentKeywordListWithIdListDelegate, new object[] {
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentKeywordListWithIdListDelegate, this.onGetSegmentKeywordListWithIdListCompletedDelegate, userState);
        }
        public Renmevik.Library.Base.SegmentSearchInfo[] GetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            return base.Channel.GetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentSearchInfo[] EndGetChannelSegmentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoList(result);
        }
        private System.IAsyncResult OnBeginGetChannelSegmentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return this.BeginGetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        private object[] OnEndGetChannelSegmentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentSearchInfo[] retVal = this.EndGetChannelSegmentInfoList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetChannelSegmentInfoListCompleted(object state) {
            if ((this.GetChannelSegmentInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoListCompleted(this, new GetChannelSegmentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            this.GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoListDelegate == null)) {
                this.onBeginGetChannelSegmentInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoList);
            }
            if ((this.onEndGetChannelSegmentInfoListDelegate == null)) {
                this.onEndGetChannelSegmentInfoListDelegate = new EndOperationDelegate(this.OnEndGetChannelSegmentInfoList);
            }
            if ((this.onGetChannelSegmentInfoListCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoListDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetChannelSegmentInfoListDelegate, this.onGetChannelSegmentInfoListCompletedDelegate, userState);
        }
        public long GetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken) {
            return base.Channel.GetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndGetChannelSegmentInfoCount(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoCount(result);
        }
        private System.IAsyncResult OnBeginGetChannelSegmentInfoCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken, callback, asyncState);
        }
        private object[] OnEndGetChannelSegmentInfoCount(System.IAsyncResult result) {
            long retVal = this.EndGetChannelSegmentInfoCount(result);
            return new object[] {
                    retVal};
        }
        private void OnGetChannelSegmentInfoCountCompleted(object state) {
            if ((this.GetChannelSegmentInfoCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoCountCompleted(this, new GetChannelSegmentInfoCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken) {
            this.GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoCountDelegate == null)) {
                this.onBeginGetChannelSegmentInfoCountDelegate = new BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoCount);
            }
            if ((this.onEndGetChannelSegmentInfoCountDelegate == null)) {
                this.onEndGetChannelSegmentInfoCountDelegate = new EndOperationDelegate(this.OnEndGetChannelSegmentInfoCount);
            }
            if ((this.onGetChannelSegmentInfoCountCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoCountDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        securityToken}, this.onEndGetChannelSegmentInfoCountDelegate, this.onGetChannelSegmentInfoCountCompletedDelegate, userState);
        }
        public Renmevik.Library.Web.SegmentSearchInfoListPage GetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            return base.Channel.GetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.SegmentSearchInfoListPage EndGetChannelSegmentInfoListPage(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoListPage(result);
        }
        private System.IAsyncResult OnBeginGetChannelSegmentInfoListPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return this.BeginGetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        private object[] OnEndGetChannelSegmentInfoListPage(System.IAsyncResult result) {
            Renmevik.Library.Web.SegmentSearchInfoListPage retVal = this.EndGetChannelSegmentInfoListPage(result);
            return new object[] {
                    retVal};
        }
        private void OnGetChannelSegmentInfoListPageCompleted(object state) {
            if ((this.GetChannelSegmentInfoListPageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoListPageCompleted(this, new GetChannelSegmentInfoListPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            this.GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoListPageDelegate == null)) {
                this.onBeginGetChannelSegmentInfoListPageDelegate = new BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoListPage);
            }
            if ((this.onEndGetChannelSegmentInfoListPageDelegate == null)) {
                this.onEndGetChannelSegmentInfoListPageDelegate = new EndOperationDelegate(this.OnEndGetChannelSegmentInfoListPage);
            }
            if ((this.onGetChannelSegmentInfoListPageCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoListPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoListPageCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoListPageDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetChannelSegmentInfoListPageDelegate, this.onGetChannelSegmentInfoListPageCompletedDelegate, userState);
        }
        public int GetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken) {
            return base.Channel.GetHighQualityVideoFileCount(collectionId, matchId, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHighQualityVideoFileCount(collectionId, matchId, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetHighQualityVideoFileCount(System.IAsyncResult result) {
            return base.Channel.EndGetHighQualityVideoFileCount(result);
        }
        private System.IAsyncResult OnBeginGetHighQualityVideoFileCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetHighQualityVideoFileCount(collectionId, matchId, securityToken, callback, asyncState);
        }
        private object[] OnEndGetHighQualityVideoFileCount(System.IAsyncResult result) {
            int retVal = this.EndGetHighQualityVideoFileCount(result);
            return new object[] {
                    retVal};
        }
        private void OnGetHighQualityVideoFileCountCompleted(object state) {
            if ((this.GetHighQualityVideoFileCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetHighQualityVideoFileCountCompleted(this, new GetHighQualityVideoFileCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken) {
            this.GetHighQualityVideoFileCountAsync(collectionId, matchId, securityToken, null);
        }
        public void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetHighQualityVideoFileCountDelegate == null)) {
                this.onBeginGetHighQualityVideoFileCountDelegate = new BeginOperationDelegate(this.OnBeginGetHighQualityVideoFileCount);
            }
            if ((this.onEndGetHighQualityVideoFileCountDelegate == null)) {
                this.onEndGetHighQualityVideoFileCountDelegate = new EndOperationDelegate(this.OnEndGetHighQualityVideoFileCount);
            }
            if ((this.onGetHighQualityVideoFileCountCompletedDelegate == null)) {
                this.onGetHighQualityVideoFileCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHighQualityVideoFileCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetHighQualityVideoFileCountDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetHighQualityVideoFileCountDelegate, this.onGetHighQualityVideoFileCountCompletedDelegate, userState);
        }
        public Renmevik.Library.Base.DownloadFileInfo[] GetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken) {
            return base.Channel.GetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DownloadFileInfo[] EndGetHighQualityVideoFileList(System.IAsyncResult result) {
            return base.Channel.EndGetHighQualityVideoFileList(result);
        }
        private System.IAsyncResult OnBeginGetHighQualityVideoFileList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        private object[] OnEndGetHighQualityVideoFileList(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo[] retVal = this.EndGetHighQualityVideoFileList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetHighQualityVideoFileListCompleted(object state) {
            if ((this.GetHighQualityVideoFileListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetHighQualityVideoFileListCompleted(this, new GetHighQualityVideoFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.GetHighQualityVideoFileListAsync(channelId, collectionId, matchId, securityToken, null);
        }
        public void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetHighQualityVideoFileListDelegate == null)) {
                this.onBeginGetHighQualityVideoFileListDelegate = new BeginOperationDelegate(this.OnBeginGetHighQualityVideoFileList);
            }
            if ((this.onEndGetHighQualityVideoFileListDelegate == null)) {
                this.onEndGetHighQualityVideoFileListDelegate = new EndOperationDelegate(this.OnEndGetHighQualityVideoFileList);
            }
            if ((this.onGetHighQualityVideoFileListCompletedDelegate == null)) {
                this.onGetHighQualityVideoFileListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHighQualityVideoFileListCompleted);
            }
            base.InvokeAsync(this.onBeginGetHighQualityVideoFileListDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetHighQualityVideoFileListDelegate, this.onGetHighQualityVideoFileListCompletedDelegate, userState);
        }
        public Renmevik.Library.Base.DownloadFileInfo[] GetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo) {
            return base.Channel.GetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DownloadFileInfo[] EndGetAttachedFileList(System.IAsyncResult result) {
            return base.Channel.EndGetAttachedFileList(result);
        }
        private System.IAsyncResult OnBeginGetAttachedFileList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            bool canDownloadHQVideo = ((bool)(inValues[4]));
            return this.BeginGetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, callback, asyncState);
        }
        private object[] OnEndGetAttachedFileList(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo[] retVal = this.EndGetAttachedFileList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetAttachedFileListCompleted(object state) {
            if ((this.GetAttachedFileListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAttachedFileListCompleted(this, new GetAttachedFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo) {
            this.GetAttachedFileListAsync(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, null);
        }
        public void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, object userState) {
            if ((this.onBeginGetAttachedFileListDelegate == null)) {
                this.onBeginGetAttachedFileListDelegate = new BeginOperationDelegate(this.OnBeginGetAttachedFileList);
            }
            if ((this.onEndGetAttachedFileListDelegate == null)) {
                this.onEndGetAttachedFileListDelegate = new EndOperationDelegate(this.OnEndGetAttachedFileList);
            }
            if ((this.onGetAttachedFileListCompletedDelegate == null)) {
                this.onGetAttachedFileListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttachedFileListCompleted);
            }
            base.InvokeAsync(this.onBeginGetAttachedFileListDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken,
                        canDownloadHQVideo}, this.onEndGetAttachedFileListDelegate, this.onGetAttachedFileListCompletedDelegate, userState);
        }
        public Renmevik.Library.Base.TextualAnnotation[] GetAnnotationList(long matchId, long segmentId, string securityToken) {
            return base.Channel.GetAnnotationList(matchId, segmentId, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAnnotationList(long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnnotationList(matchId, segmentId, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.TextualAnnotation[] EndGetAnnotationList(System.IAsyncResult result) {
            return base.Channel.EndGetAnnotationList(result);
        }
        private System.IAsyncResult OnBeginGetAnnotationList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            long segmentId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetAnnotationList(matchId, segmentId, securityToken, callback, asyncState);
        }
        private object[] OnEndGetAnnotationList(System.IAsyncResult result) {
            Renmevik.Library.Base.TextualAnnotation[] retVal = this.EndGetAnnotationList(result);
            return new object[] {
                    retVal};
        }
        private void OnGetAnnotationListCompleted(object state) {
            if ((this.GetAnnotationListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAnnotationListCompleted(this, new GetAnnotationListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetAnnotationListAsync(long matchId, long segmentId, string securityToken) {
            this.GetAnnotationListAsync(matchId, segmentId, securityToken, null);
        }
        public void GetAnnotationListAsync(long matchId, long segmentId, string securityToken, object userState) {
            if ((this.onBeginGetAnnotationListDelegate == null)) {
                this.onBeginGetAnnotationListDelegate = new BeginOperationDelegate(this.OnBeginGetAnnotationList);
            }
            if ((this.onEndGetAnnotationListDelegate == null)) {
                this.onEndGetAnnotationListDelegate = new EndOperationDelegate(this.OnEndGetAnnotationList);
            }
            if ((this.onGetAnnotationListCompletedDelegate == null)) {
                this.onGetAnnotationListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnnotationListCompleted);
            }
            base.InvokeAsync(this.onBeginGetAnnotationListDelegate, new object[] {
                        matchId,
                        segmentId,
                        securityToken}, this.onEndGetAnnotationListDelegate, this.onGetAnnotationListCompletedDelegate, userState);
        }
        public Renmevik.DCPSecurity.Base.UserInfo[] GetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken) {
            return base.Channel.GetCollectionSeatedMemberList(channelId, collectionId, securityToken);
        }
    }
}
