namespace SL {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <remarks/>
        public void RemoveMatchesFromCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, object userState) {
            if ((this.onBeginRemoveMatchesFromCollectionDelegate == null)) {
                this.onBeginRemoveMatchesFromCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginRemoveMatchesFromCollection);
            }
            if ((this.onEndRemoveMatchesFromCollectionDelegate == null)) {
                this.onEndRemoveMatchesFromCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndRemoveMatchesFromCollection);
            }
            if ((this.onRemoveMatchesFromCollectionCompletedDelegate == null)) {
                this.onRemoveMatchesFromCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMatchesFromCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveMatchesFromCollectionDelegate, new object[] {
                        editionContext,
                        matchIdList}, this.onEndRemoveMatchesFromCollectionDelegate, this.onRemoveMatchesFromCollectionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Base.ChannelBasic[] GetManageableChannelList(string securityToken) {
            return base.Channel.GetManageableChannelList(securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetManageableChannelList(string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetManageableChannelList(securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.ChannelBasic[] EndGetManageableChannelList(System.IAsyncResult result) {
            return base.Channel.EndGetManageableChannelList(result);
        }
        
        private System.IAsyncResult OnBeginGetManageableChannelList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string securityToken = ((string)(inValues[0]));
            return this.BeginGetManageableChannelList(securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetManageableChannelList(System.IAsyncResult result) {
            Renmevik.Library.Base.ChannelBasic[] retVal = this.EndGetManageableChannelList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetManageableChannelListCompleted(object state) {
            if ((this.GetManageableChannelListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetManageableChannelListCompleted(this, new GetManageableChannelListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetManageableChannelListAsync(string securityToken) {
            this.GetManageableChannelListAsync(securityToken, null);
        }
        
        /// <remarks/>
        public void GetManageableChannelListAsync(string securityToken, object userState) {
            if ((this.onBeginGetManageableChannelListDelegate == null)) {
                this.onBeginGetManageableChannelListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetManageableChannelList);
            }
            if ((this.onEndGetManageableChannelListDelegate == null)) {
                this.onEndGetManageableChannelListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetManageableChannelList);
            }
            if ((this.onGetManageableChannelListCompletedDelegate == null)) {
                this.onGetManageableChannelListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetManageableChannelListCompleted);
            }
            base.InvokeAsync(this.onBeginGetManageableChannelListDelegate, new object[] {
                        securityToken}, this.onEndGetManageableChannelListDelegate, this.onGetManageableChannelListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Base.CollectionBasic[] GetManageableCollectionList(long channelId, string securityToken) {
            return base.Channel.GetManageableCollectionList(channelId, securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetManageableCollectionList(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetManageableCollectionList(channelId, securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionBasic[] EndGetManageableCollectionList(System.IAsyncResult result) {
            return base.Channel.EndGetManageableCollectionList(result);
        }
        
        private System.IAsyncResult OnBeginGetManageableCollectionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetManageableCollectionList(channelId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetManageableCollectionList(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionBasic[] retVal = this.EndGetManageableCollectionList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetManageableCollectionListCompleted(object state) {
            if ((this.GetManageableCollectionListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetManageableCollectionListCompleted(this, new GetManageableCollectionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetManageableCollectionListAsync(long channelId, string securityToken) {
            this.GetManageableCollectionListAsync(channelId, securityToken, null);
        }
        
        /// <remarks/>
        public void GetManageableCollectionListAsync(long channelId, string securityToken, object userState) {
            if ((this.onBeginGetManageableCollectionListDelegate == null)) {
                this.onBeginGetManageableCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetManageableCollectionList);
            }
            if ((this.onEndGetManageableCollectionListDelegate == null)) {
                this.onEndGetManageableCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetManageableCollectionList);
            }
            if ((this.onGetManageableCollectionListCompletedDelegate == null)) {
                this.onGetManageableCollectionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetManageableCollectionListCompleted);
            }
            base.InvokeAsync(this.onBeginGetManageableCollectionListDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetManageableCollectionListDelegate, this.onGetManageableCollectionListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public long[] GetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken) {
            return base.Channel.GetPromoMatchesListInCollection(channelId, collectionId, securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPromoMatchesListInCollection(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long[] EndGetPromoMatchesListInCollection(System.IAsyncResult result) {
            return base.Channel.EndGetPromoMatchesListInCollection(result);
        }
        
        private System.IAsyncResult OnBeginGetPromoMatchesListInCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetPromoMatchesListInCollection(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetPromoMatchesListInCollection(System.IAsyncResult result) {
            long[] retVal = this.EndGetPromoMatchesListInCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPromoMatchesListInCollectionCompleted(object state) {
            if ((this.GetPromoMatchesListInCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPromoMatchesListInCollectionCompleted(this, new GetPromoMatchesListInCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken) {
            this.GetPromoMatchesListInCollectionAsync(channelId, collectionId, securityToken, null);
        }
        
        /// <remarks/>
        public void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken, object userState) {
            if ((this.onBeginGetPromoMatchesListInCollectionDelegate == null)) {
                this.onBeginGetPromoMatchesListInCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetPromoMatchesListInCollection);
            }
            if ((this.onEndGetPromoMatchesListInCollectionDelegate == null)) {
                this.onEndGetPromoMatchesListInCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetPromoMatchesListInCollection);
            }
            if ((this.onGetPromoMatchesListInCollectionCompletedDelegate == null)) {
                this.onGetPromoMatchesListInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPromoMatchesListInCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginGetPromoMatchesListInCollectionDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetPromoMatchesListInCollectionDelegate, this.onGetPromoMatchesListInCollectionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void PromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote) {
            base.Channel.PromoteMatch(editionContext, matchId, promote);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPromoteMatch(editionContext, matchId, promote, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPromoteMatch(System.IAsyncResult result) {
            base.Channel.EndPromoteMatch(result);
        }
        
        private System.IAsyncResult OnBeginPromoteMatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            bool promote = ((bool)(inValues[2]));
            return this.BeginPromoteMatch(editionContext, matchId, promote, callback, asyncState);
        }
        
        private object[] OnEndPromoteMatch(System.IAsyncResult result) {
            this.EndPromoteMatch(result);
            return null;
        }
        
        private void OnPromoteMatchCompleted(object state) {
            if ((this.PromoteMatchCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.PromoteMatchCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote) {
            this.PromoteMatchAsync(editionContext, matchId, promote, null);
        }
        
        /// <remarks/>
        public void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote, object userState) {
            if ((this.onBeginPromoteMatchDelegate == null)) {
                this.onBeginPromoteMatchDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginPromoteMatch);
            }
            if ((this.onEndPromoteMatchDelegate == null)) {
                this.onEndPromoteMatchDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndPromoteMatch);
            }
            if ((this.onPromoteMatchCompletedDelegate == null)) {
                this.onPromoteMatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPromoteMatchCompleted);
            }
            base.InvokeAsync(this.onBeginPromoteMatchDelegate, new object[] {
                        editionContext,
                        matchId,
                        promote}, this.onEndPromoteMatchDelegate, this.onPromoteMatchCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void PromoteMatchesInCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote) {
            base.Channel.PromoteMatchesInCollection(editionContext, matchIdList, promote);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPromoteMatchesInCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPromoteMatchesInCollection(editionContext, matchIdList, promote, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPromoteMatchesInCollection(System.IAsyncResult result) {
            base.Channel.EndPromoteMatchesInCollection(result);
        }
        
        private System.IAsyncResult OnBeginPromoteMatchesInCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long[] matchIdList = ((long[])(inValues[1]));
            bool promote = ((bool)(inValues[2]));
            return this.BeginPromoteMatchesInCollection(editionContext, matchIdList, promote, callback, asyncState);
        }
        
        private object[] OnEndPromoteMatchesInCollection(System.IAsyncResult result) {
            this.EndPromoteMatchesInCollection(result);
            return null;
        }
        
        private void OnPromoteMatchesInCollectionCompleted(object state) {
            if ((this.PromoteMatchesInCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.PromoteMatchesInCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void PromoteMatchesInCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote) {
            this.PromoteMatchesInCollectionAsync(editionContext, matchIdList, promote, null);
        }
        
        /// <remarks/>
        public void PromoteMatchesInCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote, object userState) {
            if ((this.onBeginPromoteMatchesInCollectionDelegate == null)) {
                this.onBeginPromoteMatchesInCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginPromoteMatchesInCollection);
            }
            if ((this.onEndPromoteMatchesInCollectionDelegate == null)) {
                this.onEndPromoteMatchesInCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndPromoteMatchesInCollection);
            }
            if ((this.onPromoteMatchesInCollectionCompletedDelegate == null)) {
                this.onPromoteMatchesInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPromoteMatchesInCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginPromoteMatchesInCollectionDelegate, new object[] {
                        editionContext,
                        matchIdList,
                        promote}, this.onEndPromoteMatchesInCollectionDelegate, this.onPromoteMatchesInCollectionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void MoveMatchesToCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy) {
            base.Channel.MoveMatchesToCollection(editionContext, matchIdList, targetCollectionId, moveDontCopy);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMoveMatchesToCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveMatchesToCollection(editionContext, matchIdList, targetCollectionId, moveDontCopy, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMoveMatchesToCollection(System.IAsyncResult result) {
            base.Channel.EndMoveMatchesToCollection(result);
        }
        
        private System.IAsyncResult OnBeginMoveMatchesToCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long[] matchIdList = ((long[])(inValues[1]));
            long targetCollectionId = ((long)(inValues[2]));
            bool moveDontCopy = ((bool)(inValues[3]));
            return this.BeginMoveMatchesToCollection(editionContext, matchIdList, targetCollectionId, moveDontCopy, callback, asyncState);
        }
        
        private object[] OnEndMoveMatchesToCollection(System.IAsyncResult result) {
            this.EndMoveMatchesToCollection(result);
            return null;
        }
        
        private void OnMoveMatchesToCollectionCompleted(object state) {
            if ((this.MoveMatchesToCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.MoveMatchesToCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void MoveMatchesToCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy) {
            this.MoveMatchesToCollectionAsync(editionContext, matchIdList, targetCollectionId, moveDontCopy, null);
        }
        
        /// <remarks/>
        public void MoveMatchesToCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, object userState) {
            if ((this.onBeginMoveMatchesToCollectionDelegate == null)) {
                this.onBeginMoveMatchesToCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginMoveMatchesToCollection);
            }
            if ((this.onEndMoveMatchesToCollectionDelegate == null)) {
                this.onEndMoveMatchesToCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndMoveMatchesToCollection);
            }
            if ((this.onMoveMatchesToCollectionCompletedDelegate == null)) {
                this.onMoveMatchesToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveMatchesToCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginMoveMatchesToCollectionDelegate, new object[] {
                        editionContext,
                        matchIdList,
                        targetCollectionId,
                        moveDontCopy}, this.onEndMoveMatchesToCollectionDelegate, this.onMoveMatchesToCollectionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public byte[] GetNavigationTreeDefinitionList(long channelId, string securityToken) {
            return base.Channel.GetNavigationTreeDefinitionList(channelId, securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNavigationTreeDefinitionList(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] EndGetNavigationTreeDefinitionList(System.IAsyncResult result) {
            return base.Channel.EndGetNavigationTreeDefinitionList(result);
        }
        
        private System.IAsyncResult OnBeginGetNavigationTreeDefinitionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetNavigationTreeDefinitionList(System.IAsyncResult result) {
            byte[] retVal = this.EndGetNavigationTreeDefinitionList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNavigationTreeDefinitionListCompleted(object state) {
            if ((this.GetNavigationTreeDefinitionListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNavigationTreeDefinitionListCompleted(this, new GetNavigationTreeDefinitionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken) {
            this.GetNavigationTreeDefinitionListAsync(channelId, securityToken, null);
        }
        
        /// <remarks/>
        public void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken, object userState) {
            if ((this.onBeginGetNavigationTreeDefinitionListDelegate == null)) {
                this.onBeginGetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetNavigationTreeDefinitionList);
            }
            if ((this.onEndGetNavigationTreeDefinitionListDelegate == null)) {
                this.onEndGetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetNavigationTreeDefinitionList);
            }
            if ((this.onGetNavigationTreeDefinitionListCompletedDelegate == null)) {
                this.onGetNavigationTreeDefinitionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationTreeDefinitionListCompleted);
            }
            base.InvokeAsync(this.onBeginGetNavigationTreeDefinitionListDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetNavigationTreeDefinitionListDelegate, this.onGetNavigationTreeDefinitionListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SetNavigationTreeDefinitionList(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree) {
            base.Channel.SetNavigationTreeDefinitionList(editionContext, newNavigationTree);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNavigationTreeDefinitionList(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNavigationTreeDefinitionList(editionContext, newNavigationTree, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNavigationTreeDefinitionList(System.IAsyncResult result) {
            base.Channel.EndSetNavigationTreeDefinitionList(result);
        }
        
        private System.IAsyncResult OnBeginSetNavigationTreeDefinitionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            byte[] newNavigationTree = ((byte[])(inValues[1]));
            return this.BeginSetNavigationTreeDefinitionList(editionContext, newNavigationTree, callback, asyncState);
        }
        
        private object[] OnEndSetNavigationTreeDefinitionList(System.IAsyncResult result) {
            this.EndSetNavigationTreeDefinitionList(result);
            return null;
        }
        
        private void OnSetNavigationTreeDefinitionListCompleted(object state) {
            if ((this.SetNavigationTreeDefinitionListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNavigationTreeDefinitionListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetNavigationTreeDefinitionListAsync(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree) {
            this.SetNavigationTreeDefinitionListAsync(editionContext, newNavigationTree, null);
        }
        
        /// <remarks/>
        public void SetNavigationTreeDefinitionListAsync(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree, object userState) {
            if ((this.onBeginSetNavigationTreeDefinitionListDelegate == null)) {
                this.onBeginSetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSetNavigationTreeDefinitionList);
            }
            if ((this.onEndSetNavigationTreeDefinitionListDelegate == null)) {
                this.onEndSetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSetNavigationTreeDefinitionList);
            }
            if ((this.onSetNavigationTreeDefinitionListCompletedDelegate == null)) {
                this.onSetNavigationTreeDefinitionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNavigationTreeDefinitionListCompleted);
            }
            base.InvokeAsync(this.onBeginSetNavigationTreeDefinitionListDelegate, new object[] {
                        editionContext,
                        newNavigationTree}, this.onEndSetNavigationTreeDefinitionListDelegate, this.onSetNavigationTreeDefinitionListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Base.KeywordManagerRawItem[] GetDocumentKeywordManager(Renmevik.Library.Web.EditionContext editionContext) {
            return base.Channel.GetDocumentKeywordManager(editionContext);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentKeywordManager(Renmevik.Library.Web.EditionContext editionContext, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDocumentKeywordManager(editionContext, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordManagerRawItem[] EndGetDocumentKeywordManager(System.IAsyncResult result) {
            return base.Channel.EndGetDocumentKeywordManager(result);
        }
        
        private System.IAsyncResult OnBeginGetDocumentKeywordManager(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            return this.BeginGetDocumentKeywordManager(editionContext, callback, asyncState);
        }
        
        private object[] OnEndGetDocumentKeywordManager(System.IAsyncResult result) {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = this.EndGetDocumentKeywordManager(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDocumentKeywordManagerCompleted(object state) {
            if ((this.GetDocumentKeywordManagerCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentKeywordManagerCompleted(this, new GetDocumentKeywordManagerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDocumentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext) {
            this.GetDocumentKeywordManagerAsync(editionContext, null);
        }
        
        /// <remarks/>
        public void GetDocumentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext, object userState) {
            if ((this.onBeginGetDocumentKeywordManagerDelegate == null)) {
                this.onBeginGetDocumentKeywordManagerDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetDocumentKeywordManager);
            }
            if ((this.onEndGetDocumentKeywordManagerDelegate == null)) {
                this.onEndGetDocumentKeywordManagerDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetDocumentKeywordManager);
            }
            if ((this.onGetDocumentKeywordManagerCompletedDelegate == null)) {
                this.onGetDocumentKeywordManagerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentKeywordManagerCompleted);
            }
            base.InvokeAsync(this.onBeginGetDocumentKeywordManagerDelegate, new object[] {
                        editionContext}, this.onEndGetDocumentKeywordManagerDelegate, this.onGetDocumentKeywordManagerCompletedDelegate, userState);
        }

        /// <remarks/>
        public Renmevik.Library.Base.KeywordManagerRawItem[] GetSegmentKeywordManager(Renmevik.Library.Web.EditionContext editionContext) {
            return base.Channel.GetSegmentKeywordManager(editionContext);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentKeywordManager(Renmevik.Library.Web.EditionContext editionContext, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordManager(editionContext, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordManagerRawItem[] EndGetSegmentKeywordManager(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordManager(result);
        }
    }
}
