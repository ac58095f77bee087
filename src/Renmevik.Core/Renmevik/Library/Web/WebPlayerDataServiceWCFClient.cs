namespace Renmevik.Library.Web {
    using System.ServiceModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using Renmevik.Library.Base;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
        
        public void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListFromIdDelegate == null)) {
                this.onBeginGetMatchInfoListFromIdDelegate = new BeginOperationDelegate(this.OnBeginGetMatchInfoListFromId);
            }
            if ((this.onEndGetMatchInfoListFromIdDelegate == null)) {
                this.onEndGetMatchInfoListFromIdDelegate = new EndOperationDelegate(this.OnEndGetMatchInfoListFromId);
            }
            if ((this.onGetMatchInfoListFromIdCompletedDelegate == null)) {
                this.onGetMatchInfoListFromIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListFromIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetMatchInfoListFromIdDelegate, new object[] {
                        matchIdList,
                        securityToken}, this.onEndGetMatchInfoListFromIdDelegate, this.onGetMatchInfoListFromIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.MatchBasic[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetMatchInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetMatchInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetMatchInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoListCompleted(object state) {
            if ((this.GetMatchInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoListCompleted(this, new GetMatchInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken) {
            this.GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        public void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListDelegate == null)) {
                this.onBeginGetMatchInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetMatchInfoList);
            }
            if ((this.onEndGetMatchInfoListDelegate == null)) {
                this.onEndGetMatchInfoListDelegate = new EndOperationDelegate(this.OnEndGetMatchInfoList);
            }
            if ((this.onGetMatchInfoListCompletedDelegate == null)) {
                this.onGetMatchInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetMatchInfoListDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetMatchInfoListDelegate, this.onGetMatchInfoListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoCount(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        long Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetMatchInfoCount(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoCount(result);
        }
        
        private System.IAsyncResult OnBeginGetMatchInfoCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetMatchInfoCount(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoCount(System.IAsyncResult result) {
            long retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetMatchInfoCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoCountCompleted(object state) {
            if ((this.GetMatchInfoCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoCountCompleted(this, new GetMatchInfoCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken) {
            this.GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }
        
        public void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoCountDelegate == null)) {
                this.onBeginGetMatchInfoCountDelegate = new BeginOperationDelegate(this.OnBeginGetMatchInfoCount);
            }
            if ((this.onEndGetMatchInfoCountDelegate == null)) {
                this.onEndGetMatchInfoCountDelegate = new EndOperationDelegate(this.OnEndGetMatchInfoCount);
            }
            if ((this.onGetMatchInfoCountCompletedDelegate == null)) {
                this.onGetMatchInfoCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetMatchInfoCountDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        securityToken}, this.onEndGetMatchInfoCountDelegate, this.onGetMatchInfoCountCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Web.MatchBasicListPage Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetMatchInfoListPage(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoListPage(result);
        }
        
        private System.IAsyncResult OnBeginGetMatchInfoListPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetMatchInfoListPage(System.IAsyncResult result) {
            Renmevik.Library.Web.MatchBasicListPage retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetMatchInfoListPage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMatchInfoListPageCompleted(object state) {
            if ((this.GetMatchInfoListPageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoListPageCompleted(this, new GetMatchInfoListPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken) {
            this.GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        public void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListPageDelegate == null)) {
                this.onBeginGetMatchInfoListPageDelegate = new BeginOperationDelegate(this.OnBeginGetMatchInfoListPage);
            }
            if ((this.onEndGetMatchInfoListPageDelegate == null)) {
                this.onEndGetMatchInfoListPageDelegate = new EndOperationDelegate(this.OnEndGetMatchInfoListPage);
            }
            if ((this.onGetMatchInfoListPageCompletedDelegate == null)) {
                this.onGetMatchInfoListPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListPageCompleted);
            }
            base.InvokeAsync(this.onBeginGetMatchInfoListPageDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetMatchInfoListPageDelegate, this.onGetMatchInfoListPageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.NavigationGroup[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetNavigationGroupList(System.IAsyncResult result) {
            return base.Channel.EndGetNavigationGroupList(result);
        }
        
        private System.IAsyncResult OnBeginGetNavigationGroupList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            Renmevik.Library.Base.NavigationContext navigationContext = ((Renmevik.Library.Base.NavigationContext)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            bool documentIsTarget = ((bool)(inValues[3]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget, callback, asyncState);
        }
        
        private object[] OnEndGetNavigationGroupList(System.IAsyncResult result) {
            Renmevik.Library.Base.NavigationGroup[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetNavigationGroupList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNavigationGroupListCompleted(object state) {
            if ((this.GetNavigationGroupListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetNavigationGroupListCompleted(this, new GetNavigationGroupListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget) {
            this.GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }
        
        public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, object userState) {
            if ((this.onBeginGetNavigationGroupListDelegate == null)) {
                this.onBeginGetNavigationGroupListDelegate = new BeginOperationDelegate(this.OnBeginGetNavigationGroupList);
            }
            if ((this.onEndGetNavigationGroupListDelegate == null)) {
                this.onEndGetNavigationGroupListDelegate = new EndOperationDelegate(this.OnEndGetNavigationGroupList);
            }
            if ((this.onGetNavigationGroupListCompletedDelegate == null)) {
                this.onGetNavigationGroupListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationGroupListCompleted);
            }
            base.InvokeAsync(this.onBeginGetNavigationGroupListDelegate, new object[] {
                        channelId,
                        navigationContext,
                        securityToken,
                        documentIsTarget}, this.onEndGetNavigationGroupListDelegate, this.onGetNavigationGroupListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Web.FilteringKeywordLists Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetFilterList(System.IAsyncResult result) {
            return base.Channel.EndGetFilterList(result);
        }
        
        private System.IAsyncResult OnBeginGetFilterList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.NavigationPath navigationPath = ((Renmevik.Library.Base.NavigationPath)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            bool documentIsTarget = ((bool)(inValues[4]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget, callback, asyncState);
        }
        
        private object[] OnEndGetFilterList(System.IAsyncResult result) {
            Renmevik.Library.Web.FilteringKeywordLists retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetFilterList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFilterListCompleted(object state) {
            if ((this.GetFilterListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFilterListCompleted(this, new GetFilterListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFilterListAsync(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget) {
            this.GetFilterListAsync(channelId, collectionId, navigationPath, securityToken, documentIsTarget, null);
        }
        
        public void GetFilterListAsync(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, object userState) {
            if ((this.onBeginGetFilterListDelegate == null)) {
                this.onBeginGetFilterListDelegate = new BeginOperationDelegate(this.OnBeginGetFilterList);
            }
            if ((this.onEndGetFilterListDelegate == null)) {
                this.onEndGetFilterListDelegate = new EndOperationDelegate(this.OnEndGetFilterList);
            }
            if ((this.onGetFilterListCompletedDelegate == null)) {
                this.onGetFilterListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFilterListCompleted);
            }
            base.InvokeAsync(this.onBeginGetFilterListDelegate, new object[] {
                        channelId,
                        collectionId,
                        navigationPath,
                        securityToken,
                        documentIsTarget}, this.onEndGetFilterListDelegate, this.onGetFilterListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSceneInfoList(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSceneInfoList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SceneBasic[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSceneInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSceneInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetSceneInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSceneInfoList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSceneInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneBasic[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSceneInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSceneInfoListCompleted(object state) {
            if ((this.GetSceneInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneInfoListCompleted(this, new GetSceneInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken) {
            this.GetSceneInfoListAsync(collectionId, matchId, securityToken, null);
        }
        
        public void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetSceneInfoListDelegate == null)) {
                this.onBeginGetSceneInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetSceneInfoList);
            }
            if ((this.onEndGetSceneInfoListDelegate == null)) {
                this.onEndGetSceneInfoListDelegate = new EndOperationDelegate(this.OnEndGetSceneInfoList);
            }
            if ((this.onGetSceneInfoListCompletedDelegate == null)) {
                this.onGetSceneInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetSceneInfoListDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetSceneInfoListDelegate, this.onGetSceneInfoListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSceneExtendedInfo(long sceneId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSceneExtendedInfo(sceneId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SceneExtended Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSceneExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetSceneExtendedInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetSceneExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long sceneId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSceneExtendedInfo(sceneId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSceneExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneExtended retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSceneExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSceneExtendedInfoCompleted(object state) {
            if ((this.GetSceneExtendedInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneExtendedInfoCompleted(this, new GetSceneExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken) {
            this.GetSceneExtendedInfoAsync(sceneId, securityToken, null);
        }
        
        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken, object userState) {
            if ((this.onBeginGetSceneExtendedInfoDelegate == null)) {
                this.onBeginGetSceneExtendedInfoDelegate = new BeginOperationDelegate(this.OnBeginGetSceneExtendedInfo);
            }
            if ((this.onEndGetSceneExtendedInfoDelegate == null)) {
                this.onEndGetSceneExtendedInfoDelegate = new EndOperationDelegate(this.OnEndGetSceneExtendedInfo);
            }
            if ((this.onGetSceneExtendedInfoCompletedDelegate == null)) {
                this.onGetSceneExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneExtendedInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetSceneExtendedInfoDelegate, new object[] {
                        sceneId,
                        securityToken}, this.onEndGetSceneExtendedInfoDelegate, this.onGetSceneExtendedInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SegmentBasic[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSegmentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentInfoList(result);
        }
        
        private System.IAsyncResult OnBeginGetSegmentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            bool excludeCommentSegmentType = ((bool)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSegmentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentBasic[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSegmentInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSegmentInfoListCompleted(object state) {
            if ((this.GetSegmentInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentInfoListCompleted(this, new GetSegmentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentInfoListAsync(collectionId, matchId, excludeCommentSegmentType, securityToken, null);
        }
        
        public void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentInfoListDelegate == null)) {
                this.onBeginGetSegmentInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentInfoList);
            }
            if ((this.onEndGetSegmentInfoListDelegate == null)) {
                this.onEndGetSegmentInfoListDelegate = new EndOperationDelegate(this.OnEndGetSegmentInfoList);
            }
            if ((this.onGetSegmentInfoListCompletedDelegate == null)) {
                this.onGetSegmentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetSegmentInfoListDelegate, new object[] {
                        collectionId,
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentInfoListDelegate, this.onGetSegmentInfoListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSegmentExtendedInfo(long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SegmentExtended Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSegmentExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentExtendedInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetSegmentExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long segmentId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSegmentExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentExtended retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSegmentExtendedInfo(result);
            return new object[] {
                    retVal};
        }
    }
}
