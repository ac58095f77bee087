namespace SL {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetWebServiceVersion(System.IAsyncResult result) {
            return base.Channel.EndGetWebServiceVersion(result);
        }

        private System.IAsyncResult OnBeginGetWebServiceVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetWebServiceVersion(callback, asyncState);
        }

        private object[] OnEndGetWebServiceVersion(System.IAsyncResult result) {
            string retVal = this.EndGetWebServiceVersion(result);
            return new object[] {
                    retVal};
        }

        private void OnGetWebServiceVersionCompleted(object state) {
            if ((this.GetWebServiceVersionCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWebServiceVersionCompleted(this, new GetWebServiceVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetWebServiceVersionAsync() {
            this.GetWebServiceVersionAsync(null);
        }

        /// <remarks/>
        public void GetWebServiceVersionAsync(object userState) {
            if ((this.onBeginGetWebServiceVersionDelegate == null)) {
                this.onBeginGetWebServiceVersionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetWebServiceVersion);
            }
            if ((this.onEndGetWebServiceVersionDelegate == null)) {
                this.onEndGetWebServiceVersionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetWebServiceVersion);
            }
            if ((this.onGetWebServiceVersionCompletedDelegate == null)) {
                this.onGetWebServiceVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWebServiceVersionCompleted);
            }
            base.InvokeAsync(this.onBeginGetWebServiceVersionDelegate, null, this.onEndGetWebServiceVersionDelegate, this.onGetWebServiceVersionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(string securityToken) {
            return base.Channel.GetUserInfo(securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserInfo(string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserInfo(securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserInfo EndGetUserInfo(System.IAsyncResult result) {
            return base.Channel.EndGetUserInfo(result);
        }

        private System.IAsyncResult OnBeginGetUserInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string securityToken = ((string)(inValues[0]));
            return this.BeginGetUserInfo(securityToken, callback, asyncState);
        }

        private object[] OnEndGetUserInfo(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserInfo retVal = this.EndGetUserInfo(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUserInfoCompleted(object state) {
            if ((this.GetUserInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUserInfoAsync(string securityToken) {
            this.GetUserInfoAsync(securityToken, null);
        }

        /// <remarks/>
        public void GetUserInfoAsync(string securityToken, object userState) {
            if ((this.onBeginGetUserInfoDelegate == null)) {
                this.onBeginGetUserInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserInfo);
            }
            if ((this.onEndGetUserInfoDelegate == null)) {
                this.onEndGetUserInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserInfo);
            }
            if ((this.onGetUserInfoCompletedDelegate == null)) {
                this.onGetUserInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserInfoDelegate, new object[] {
                        securityToken}, this.onEndGetUserInfoDelegate, this.onGetUserInfoCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.DCPSecurity.Base.UserChannelRights GetUserChannelRights(long channelId, string securityToken) {
            return base.Channel.GetUserChannelRights(channelId, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserChannelRights(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserChannelRights(channelId, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserChannelRights EndGetUserChannelRights(System.IAsyncResult result) {
            return base.Channel.EndGetUserChannelRights(result);
        }

        private System.IAsyncResult OnBeginGetUserChannelRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetUserChannelRights(channelId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetUserChannelRights(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserChannelRights retVal = this.EndGetUserChannelRights(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUserChannelRightsCompleted(object state) {
            if ((this.GetUserChannelRightsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserChannelRightsCompleted(this, new GetUserChannelRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUserChannelRightsAsync(long channelId, string securityToken) {
            this.GetUserChannelRightsAsync(channelId, securityToken, null);
        }

        /// <remarks/>
        public void GetUserChannelRightsAsync(long channelId, string securityToken, object userState) {
            if ((this.onBeginGetUserChannelRightsDelegate == null)) {
                this.onBeginGetUserChannelRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserChannelRights);
            }
            if ((this.onEndGetUserChannelRightsDelegate == null)) {
                this.onEndGetUserChannelRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserChannelRights);
            }
            if ((this.onGetUserChannelRightsCompletedDelegate == null)) {
                this.onGetUserChannelRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserChannelRightsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserChannelRightsDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetUserChannelRightsDelegate, this.onGetUserChannelRightsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.DCPSecurity.Base.UserCollectionRights GetUserCollectionRights(long channelId, long collectionId, string securityToken) {
            return base.Channel.GetUserCollectionRights(channelId, collectionId, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserCollectionRights(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserCollectionRights(channelId, collectionId, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result) {
            return base.Channel.EndGetUserCollectionRights(result);
        }

        private System.IAsyncResult OnBeginGetUserCollectionRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetUserCollectionRights(channelId, collectionId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetUserCollectionRights(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserCollectionRights retVal = this.EndGetUserCollectionRights(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUserCollectionRightsCompleted(object state) {
            if ((this.GetUserCollectionRightsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCollectionRightsCompleted(this, new GetUserCollectionRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUserCollectionRightsAsync(long channelId, long collectionId, string securityToken) {
            this.GetUserCollectionRightsAsync(channelId, collectionId, securityToken, null);
        }

        /// <remarks/>
        public void GetUserCollectionRightsAsync(long channelId, long collectionId, string securityToken, object userState) {
            if ((this.onBeginGetUserCollectionRightsDelegate == null)) {
                this.onBeginGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserCollectionRights);
            }
            if ((this.onEndGetUserCollectionRightsDelegate == null)) {
                this.onEndGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserCollectionRights);
            }
            if ((this.onGetUserCollectionRightsCompletedDelegate == null)) {
                this.onGetUserCollectionRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCollectionRightsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserCollectionRightsDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetUserCollectionRightsDelegate, this.onGetUserCollectionRightsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Web.VideoPlayerSettings GetVideoPlayerSettings(long channelId, string securityToken) {
            return base.Channel.GetVideoPlayerSettings(channelId, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoPlayerSettings(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoPlayerSettings(channelId, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.VideoPlayerSettings EndGetVideoPlayerSettings(System.IAsyncResult result) {
            return base.Channel.EndGetVideoPlayerSettings(result);
        }

        private System.IAsyncResult OnBeginGetVideoPlayerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetVideoPlayerSettings(channelId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetVideoPlayerSettings(System.IAsyncResult result) {
            Renmevik.Library.Web.VideoPlayerSettings retVal = this.EndGetVideoPlayerSettings(result);
            return new object[] {
                    retVal};
        }

        private void OnGetVideoPlayerSettingsCompleted(object state) {
            if ((this.GetVideoPlayerSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoPlayerSettingsCompleted(this, new GetVideoPlayerSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetVideoPlayerSettingsAsync(long channelId, string securityToken) {
            this.GetVideoPlayerSettingsAsync(channelId, securityToken, null);
        }

        /// <remarks/>
        public void GetVideoPlayerSettingsAsync(long channelId, string securityToken, object userState) {
            if ((this.onBeginGetVideoPlayerSettingsDelegate == null)) {
                this.onBeginGetVideoPlayerSettingsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetVideoPlayerSettings);
            }
            if ((this.onEndGetVideoPlayerSettingsDelegate == null)) {
                this.onEndGetVideoPlayerSettingsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetVideoPlayerSettings);
            }
            if ((this.onGetVideoPlayerSettingsCompletedDelegate == null)) {
                this.onGetVideoPlayerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoPlayerSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoPlayerSettingsDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetVideoPlayerSettingsDelegate, this.onGetVideoPlayerSettingsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool ContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference) {
            return base.Channel.ContentExistsInDatabase(contentReference);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginContentExistsInDatabase(contentReference, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndContentExistsInDatabase(System.IAsyncResult result) {
            return base.Channel.EndContentExistsInDatabase(result);
        }

        private System.IAsyncResult OnBeginContentExistsInDatabase(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            return this.BeginContentExistsInDatabase(contentReference, callback, asyncState);
        }

        private object[] OnEndContentExistsInDatabase(System.IAsyncResult result) {
            bool retVal = this.EndContentExistsInDatabase(result);
            return new object[] {
                    retVal};
        }

        private void OnContentExistsInDatabaseCompleted(object state) {
            if ((this.ContentExistsInDatabaseCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ContentExistsInDatabaseCompleted(this, new ContentExistsInDatabaseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference) {
            this.ContentExistsInDatabaseAsync(contentReference, null);
        }

        /// <remarks/>
        public void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference, object userState) {
            if ((this.onBeginContentExistsInDatabaseDelegate == null)) {
                this.onBeginContentExistsInDatabaseDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginContentExistsInDatabase);
            }
            if ((this.onEndContentExistsInDatabaseDelegate == null)) {
                this.onEndContentExistsInDatabaseDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndContentExistsInDatabase);
            }
            if ((this.onContentExistsInDatabaseCompletedDelegate == null)) {
                this.onContentExistsInDatabaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnContentExistsInDatabaseCompleted);
            }
            base.InvokeAsync(this.onBeginContentExistsInDatabaseDelegate, new object[] {
                        contentReference}, this.onEndContentExistsInDatabaseDelegate, this.onContentExistsInDatabaseCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool HasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            return base.Channel.HasReadAccessRights(contentReference, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHasReadAccessRights(contentReference, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndHasReadAccessRights(System.IAsyncResult result) {
            return base.Channel.EndHasReadAccessRights(result);
        }

        private System.IAsyncResult OnBeginHasReadAccessRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginHasReadAccessRights(contentReference, securityToken, callback, asyncState);
        }

        private object[] OnEndHasReadAccessRights(System.IAsyncResult result) {
            bool retVal = this.EndHasReadAccessRights(result);
            return new object[] {
                    retVal};
        }

        private void OnHasReadAccessRightsCompleted(object state) {
            if ((this.HasReadAccessRightsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.HasReadAccessRightsCompleted(this, new HasReadAccessRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            this.HasReadAccessRightsAsync(contentReference, securityToken, null);
        }

        /// <remarks/>
        public void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
            if ((this.onBeginHasReadAccessRightsDelegate == null)) {
                this.onBeginHasReadAccessRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginHasReadAccessRights);
            }
            if ((this.onEndHasReadAccessRightsDelegate == null)) {
                this.onEndHasReadAccessRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndHasReadAccessRights);
            }
            if ((this.onHasReadAccessRightsCompletedDelegate == null)) {
                this.onHasReadAccessRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasReadAccessRightsCompleted);
            }
            base.InvokeAsync(this.onBeginHasReadAccessRightsDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndHasReadAccessRightsDelegate, this.onHasReadAccessRightsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Web.ContentAccessFlags CheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            return base.Channel.CheckContentAccess(contentReference, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.ContentAccessFlags EndCheckContentAccess(System.IAsyncResult result) {
            return base.Channel.EndCheckContentAccess(result);
        }

        private System.IAsyncResult OnBeginCheckContentAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
        }

        private object[] OnEndCheckContentAccess(System.IAsyncResult result) {
            Renmevik.Library.Web.ContentAccessFlags retVal = this.EndCheckContentAccess(result);
            return new object[] {
                    retVal};
        }

        private void OnCheckContentAccessCompleted(object state) {
            if ((this.CheckContentAccessCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckContentAccessCompleted(this, new CheckContentAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            this.CheckContentAccessAsync(contentReference, securityToken, null);
        }

        /// <remarks/>
        public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
            if ((this.onBeginCheckContentAccessDelegate == null)) {
                this.onBeginCheckContentAccessDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginCheckContentAccess);
            }
            if ((this.onEndCheckContentAccessDelegate == null)) {
                this.onEndCheckContentAccessDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndCheckContentAccess);
            }
            if ((this.onCheckContentAccessCompletedDelegate == null)) {
                this.onCheckContentAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckContentAccessCompleted);
            }
            base.InvokeAsync(this.onBeginCheckContentAccessDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndCheckContentAccessDelegate, this.onCheckContentAccessCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool HasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            return base.Channel.HasPublicReadAccessRights(contentReference, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHasPublicReadAccessRights(contentReference, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndHasPublicReadAccessRights(System.IAsyncResult result) {
            return base.Channel.EndHasPublicReadAccessRights(result);
        }

        private System.IAsyncResult OnBeginHasPublicReadAccessRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginHasPublicReadAccessRights(contentReference, securityToken, callback, asyncState);
        }

        private object[] OnEndHasPublicReadAccessRights(System.IAsyncResult result) {
            bool retVal = this.EndHasPublicReadAccessRights(result);
            return new object[] {
                    retVal};
        }

        private void OnHasPublicReadAccessRightsCompleted(object state) {
            if ((this.HasPublicReadAccessRightsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.HasPublicReadAccessRightsCompleted(this, new HasPublicReadAccessRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            this.HasPublicReadAccessRightsAsync(contentReference, securityToken, null);
        }

        /// <remarks/>
        public void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
            if ((this.onBeginHasPublicReadAccessRightsDelegate == null)) {
                this.onBeginHasPublicReadAccessRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginHasPublicReadAccessRights);
            }
            if ((this.onEndHasPublicReadAccessRightsDelegate == null)) {
                this.onEndHasPublicReadAccessRightsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndHasPublicReadAccessRights);
            }
            if ((this.onHasPublicReadAccessRightsCompletedDelegate == null)) {
                this.onHasPublicReadAccessRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasPublicReadAccessRightsCompleted);
            }
            base.InvokeAsync(this.onBeginHasPublicReadAccessRightsDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndHasPublicReadAccessRightsDelegate, this.onHasPublicReadAccessRightsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public string GetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            return base.Channel.GetLimitedSharingUrl(contentReference, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLimitedSharingUrl(contentReference, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetLimitedSharingUrl(System.IAsyncResult result) {
            return base.Channel.EndGetLimitedSharingUrl(result);
        }

        private System.IAsyncResult OnBeginGetLimitedSharingUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetLimitedSharingUrl(contentReference, securityToken, callback, asyncState);
        }

        private object[] OnEndGetLimitedSharingUrl(System.IAsyncResult result) {
            string retVal = this.EndGetLimitedSharingUrl(result);
            return new object[] {
                    retVal};
        }

        private void OnGetLimitedSharingUrlCompleted(object state) {
            if ((this.GetLimitedSharingUrlCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLimitedSharingUrlCompleted(this, new GetLimitedSharingUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
            this.GetLimitedSharingUrlAsync(contentReference, securityToken, null);
        }

        /// <remarks/>
        public void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
            if ((this.onBeginGetLimitedSharingUrlDelegate == null)) {
                this.onBeginGetLimitedSharingUrlDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetLimitedSharingUrl);
            }
            if ((this.onEndGetLimitedSharingUrlDelegate == null)) {
                this.onEndGetLimitedSharingUrlDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetLimitedSharingUrl);
            }
            if ((this.onGetLimitedSharingUrlCompletedDelegate == null)) {
                this.onGetLimitedSharingUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLimitedSharingUrlCompleted);
            }
            base.InvokeAsync(this.onBeginGetLimitedSharingUrlDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndGetLimitedSharingUrlDelegate, this.onGetLimitedSharingUrlCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, string securityToken) {
            return base.Channel.GetChannelInfo(channelId, securityToken);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result) {
            return base.Channel.EndGetChannelInfo(result);
        }

        private System.IAsyncResult OnBeginGetChannelInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
        }

        private object[] OnEndGetChannelInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.ChannelBasic retVal = this.EndGetChannelInfo(result);
            return new object[] {
                    retVal};
        }
    }
}
