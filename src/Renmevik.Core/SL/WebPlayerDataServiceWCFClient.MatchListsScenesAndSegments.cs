namespace SL {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>, SL.WebPlayerDataServiceWCF {
        
        private System.IAsyncResult OnBeginGetMatchInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return this.BeginGetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndGetMatchInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoListCompleted(object state) {
            if ((this.GetMatchInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoListCompleted(this, new SL.GetMatchInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken) {
            this.GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        public void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListDelegate == null)) {
                this.onBeginGetMatchInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchInfoList);
            }
            if ((this.onEndGetMatchInfoListDelegate == null)) {
                this.onEndGetMatchInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchInfoList);
            }
            if ((this.onGetMatchInfoListCompletedDelegate == null)) {
                this.onGetMatchInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListCompleted);
            }
            this.InvokeAsync(this.onBeginGetMatchInfoListDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetMatchInfoListDelegate, this.onGetMatchInfoListCompletedDelegate, userState);
        }
        
        public long GetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken) {
            return base.Channel.GetMatchInfoCount(channelId, collectionId, searchcontext, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoCount(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndGetMatchInfoCount(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoCount(result);
        }
        
        private System.IAsyncResult OnBeginGetMatchInfoCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetMatchInfoCount(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoCount(System.IAsyncResult result) {
            long retVal = this.EndGetMatchInfoCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoCountCompleted(object state) {
            if ((this.GetMatchInfoCountCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoCountCompleted(this, new SL.GetMatchInfoCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken) {
            this.GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }
        
        public void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoCountDelegate == null)) {
                this.onBeginGetMatchInfoCountDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchInfoCount);
            }
            if ((this.onEndGetMatchInfoCountDelegate == null)) {
                this.onEndGetMatchInfoCountDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchInfoCount);
            }
            if ((this.onGetMatchInfoCountCompletedDelegate == null)) {
                this.onGetMatchInfoCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoCountCompleted);
            }
            this.InvokeAsync(this.onBeginGetMatchInfoCountDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        securityToken}, this.onEndGetMatchInfoCountDelegate, this.onGetMatchInfoCountCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Web.MatchBasicListPage GetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken) {
            return base.Channel.GetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.MatchBasicListPage EndGetMatchInfoListPage(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoListPage(result);
        }
        
        private System.IAsyncResult OnBeginGetMatchInfoListPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return this.BeginGetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoListPage(System.IAsyncResult result) {
            Renmevik.Library.Web.MatchBasicListPage retVal = this.EndGetMatchInfoListPage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoListPageCompleted(object state) {
            if ((this.GetMatchInfoListPageCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoListPageCompleted(this, new SL.GetMatchInfoListPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken) {
            this.GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        public void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListPageDelegate == null)) {
                this.onBeginGetMatchInfoListPageDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchInfoListPage);
            }
            if ((this.onEndGetMatchInfoListPageDelegate == null)) {
                this.onEndGetMatchInfoListPageDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchInfoListPage);
            }
            if ((this.onGetMatchInfoListPageCompletedDelegate == null)) {
                this.onGetMatchInfoListPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListPageCompleted);
            }
            this.InvokeAsync(this.onBeginGetMatchInfoListPageDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetMatchInfoListPageDelegate, this.onGetMatchInfoListPageCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.NavigationGroup[] GetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget) {
            return base.Channel.GetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.NavigationGroup[] EndGetNavigationGroupList(System.IAsyncResult result) {
            return base.Channel.EndGetNavigationGroupList(result);
        }
        
        private System.IAsyncResult OnBeginGetNavigationGroupList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            Renmevik.Library.Base.NavigationContext navigationContext = ((Renmevik.Library.Base.NavigationContext)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            bool documentIsTarget = ((bool)(inValues[3]));
            return this.BeginGetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget, callback, asyncState);
        }
        
        private object[] OnEndGetNavigationGroupList(System.IAsyncResult result) {
            Renmevik.Library.Base.NavigationGroup[] retVal = this.EndGetNavigationGroupList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNavigationGroupListCompleted(object state) {
            if ((this.GetNavigationGroupListCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNavigationGroupListCompleted(this, new SL.GetNavigationGroupListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget) {
            this.GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }
        
        public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, object userState) {
            if ((this.onBeginGetNavigationGroupListDelegate == null)) {
                this.onBeginGetNavigationGroupListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetNavigationGroupList);
            }
            if ((this.onEndGetNavigationGroupListDelegate == null)) {
                this.onEndGetNavigationGroupListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetNavigationGroupList);
            }
            if ((this.onGetNavigationGroupListCompletedDelegate == null)) {
                this.onGetNavigationGroupListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationGroupListCompleted);
            }
            this.InvokeAsync(this.onBeginGetNavigationGroupListDelegate, new object[] {
                        channelId,
                        navigationContext,
                        securityToken,
                        documentIsTarget}, this.onEndGetNavigationGroupListDelegate, this.onGetNavigationGroupListCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Web.FilteringKeywordLists GetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget) {
            return base.Channel.GetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.FilteringKeywordLists EndGetFilterList(System.IAsyncResult result) {
            return base.Channel.EndGetFilterList(result);
        }
        
        private System.IAsyncResult OnBeginGetFilterList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.NavigationPath navigationPath = ((Renmevik.Library.Base.NavigationPath)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            bool documentIsTarget = ((bool)(inValues[4]));
            return this.BeginGetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget, callback, asyncState);
        }
        
        private object[] OnEndGetFilterList(System.IAsyncResult result) {
            Renmevik.Library.Web.FilteringKeywordLists retVal = this.EndGetFilterList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFilterListCompleted(object state) {
            if ((this.GetFilterListCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFilterListCompleted(this, new SL.GetFilterListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFilterListAsync(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget) {
            this.GetFilterListAsync(channelId, collectionId, navigationPath, securityToken, documentIsTarget, null);
        }
        
        public void GetFilterListAsync(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, object userState) {
            if ((this.onBeginGetFilterListDelegate == null)) {
                this.onBeginGetFilterListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetFilterList);
            }
            if ((this.onEndGetFilterListDelegate == null)) {
                this.onEndGetFilterListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetFilterList);
            }
            if ((this.onGetFilterListCompletedDelegate == null)) {
                this.onGetFilterListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFilterListCompleted);
            }
            this.InvokeAsync(this.onBeginGetFilterListDelegate, new object[] {
                        channelId,
                        collectionId,
                        navigationPath,
                        securityToken,
                        documentIsTarget}, this.onEndGetFilterListDelegate, this.onGetFilterListCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.SceneBasic[] GetSceneInfoList(long collectionId, long matchId, string securityToken) {
            return base.Channel.GetSceneInfoList(collectionId, matchId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSceneInfoList(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSceneInfoList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SceneBasic[] EndGetSceneInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSceneInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetSceneInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetSceneInfoList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSceneInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneBasic[] retVal = this.EndGetSceneInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSceneInfoListCompleted(object state) {
            if ((this.GetSceneInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneInfoListCompleted(this, new SL.GetSceneInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken) {
            this.GetSceneInfoListAsync(collectionId, matchId, securityToken, null);
        }
        
        public void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetSceneInfoListDelegate == null)) {
                this.onBeginGetSceneInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSceneInfoList);
            }
            if ((this.onEndGetSceneInfoListDelegate == null)) {
                this.onEndGetSceneInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSceneInfoList);
            }
            if ((this.onGetSceneInfoListCompletedDelegate == null)) {
                this.onGetSceneInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneInfoListCompleted);
            }
            this.InvokeAsync(this.onBeginGetSceneInfoListDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetSceneInfoListDelegate, this.onGetSceneInfoListCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long sceneId, string securityToken) {
            return base.Channel.GetSceneExtendedInfo(sceneId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSceneExtendedInfo(long sceneId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSceneExtendedInfo(sceneId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetSceneExtendedInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetSceneExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long sceneId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetSceneExtendedInfo(sceneId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSceneExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneExtended retVal = this.EndGetSceneExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSceneExtendedInfoCompleted(object state) {
            if ((this.GetSceneExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneExtendedInfoCompleted(this, new SL.GetSceneExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken) {
            this.GetSceneExtendedInfoAsync(sceneId, securityToken, null);
        }
        
        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken, object userState) {
            if ((this.onBeginGetSceneExtendedInfoDelegate == null)) {
                this.onBeginGetSceneExtendedInfoDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSceneExtendedInfo);
            }
            if ((this.onEndGetSceneExtendedInfoDelegate == null)) {
                this.onEndGetSceneExtendedInfoDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSceneExtendedInfo);
            }
            if ((this.onGetSceneExtendedInfoCompletedDelegate == null)) {
                this.onGetSceneExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneExtendedInfoCompleted);
            }
            this.InvokeAsync(this.onBeginGetSceneExtendedInfoDelegate, new object[] {
                        sceneId,
                        securityToken}, this.onEndGetSceneExtendedInfoDelegate, this.onGetSceneExtendedInfoCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.SegmentBasic[] GetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken) {
            return base.Channel.GetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentBasic[] EndGetSegmentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetSegmentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            bool excludeCommentSegmentType = ((bool)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSegmentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentBasic[] retVal = this.EndGetSegmentInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSegmentInfoListCompleted(object state) {
            if ((this.GetSegmentInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentInfoListCompleted(this, new SL.GetSegmentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentInfoListAsync(collectionId, matchId, excludeCommentSegmentType, securityToken, null);
        }
        
        public void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentInfoListDelegate == null)) {
                this.onBeginGetSegmentInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSegmentInfoList);
            }
            if ((this.onEndGetSegmentInfoListDelegate == null)) {
                this.onEndGetSegmentInfoListDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSegmentInfoList);
            }
            if ((this.onGetSegmentInfoListCompletedDelegate == null)) {
                this.onGetSegmentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentInfoListCompleted);
            }
            this.InvokeAsync(this.onBeginGetSegmentInfoListDelegate, new object[] {
                        collectionId,
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentInfoListDelegate, this.onGetSegmentInfoListCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.SegmentExtended GetSegmentExtendedInfo(long segmentId, string securityToken) {
            return base.Channel.GetSegmentExtendedInfo(segmentId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentExtendedInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetSegmentExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long segmentId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSegmentExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentExtended retVal = this.EndGetSegmentExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSegmentExtendedInfoCompleted(object state) {
            if ((this.GetSegmentExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentExtendedInfoCompleted(this, new SL.GetSegmentExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken) {
            this.GetSegmentExtendedInfoAsync(segmentId, securityToken, null);
        }
        
        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken, object userState) {
            if ((this.onBeginGetSegmentExtendedInfoDelegate == null)) {
                this.onBeginGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfo);
            }
            if ((this.onEndGetSegmentExtendedInfoDelegate == null)) {
                this.onEndGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSegmentExtendedInfo);
            }
            if ((this.onGetSegmentExtendedInfoCompletedDelegate == null)) {
                this.onGetSegmentExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoCompleted);
            }
            this.InvokeAsync(this.onBeginGetSegmentExtendedInfoDelegate, new object[] {
                        segmentId,
                        securityToken}, this.onEndGetSegmentExtendedInfoDelegate, this.onGetSegmentExtendedInfoCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.SegmentExtended[] GetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken) {
            return base.Channel.GetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentExtended[] EndGetSegmentExtendedInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentExtendedInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetSegmentExtendedInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
    }
}
