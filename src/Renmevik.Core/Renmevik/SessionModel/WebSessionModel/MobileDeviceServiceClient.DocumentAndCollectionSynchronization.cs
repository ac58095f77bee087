namespace Renmevik.SessionModel.WebSessionModel {
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>, Renmevik.SessionModel.WebSessionModel.IMobileDeviceService {
        /// <summary>
        /// Passes a null userState, so this call cannot be told apart from others in the completion
        /// by its state.
        /// </summary>
        public void RenameTaggingTemplateAsync(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.RenameTaggingTemplateAsync(tagginTemplateRef, newName, securityToken, null);
        }

        /// <summary>
        /// The three delegates are created on the first call and kept in fields for every later
        /// call of this operation. InvokeAsync posts the completion callback through the async
        /// operation it creates, so the Completed event runs on the synchronization context that
        /// was current at the call, such as a UI thread.
        /// </summary>
        public void RenameTaggingTemplateAsync(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginRenameTaggingTemplateDelegate == null)) {
                this.onBeginRenameTaggingTemplateDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginRenameTaggingTemplate);
            }
            if ((this.onEndRenameTaggingTemplateDelegate == null)) {
                this.onEndRenameTaggingTemplateDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndRenameTaggingTemplate);
            }
            if ((this.onRenameTaggingTemplateCompletedDelegate == null)) {
                this.onRenameTaggingTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenameTaggingTemplateCompleted);
            }
            // Arguments are packed by position. OnBeginRenameTaggingTemplate must read them back
            // at the same indexes and with the same types.
            base.InvokeAsync(this.onBeginRenameTaggingTemplateDelegate, new object[] {
                        tagginTemplateRef,
                        newName,
                        securityToken}, this.onEndRenameTaggingTemplateDelegate, this.onRenameTaggingTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. Failures are thrown here, whereas
        /// the Async form reports them in the event args.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetLibraryItemSynchInfo(poolId, target, securityToken);
        }
        
        /// <summary>
        /// Begin/End pair of the asynchronous pattern. Advanced hides it from default completion
        /// lists in favour of the Async method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLibraryItemSynchInfo(poolId, target, securityToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.SynchSnapshot EndGetLibraryItemSynchInfo(System.IAsyncResult result) {
            return base.Channel.EndGetLibraryItemSynchInfo(result);
        }

        /// <summary>
        /// Unpacks the array built in GetLibraryItemSynchInfoAsync: 0 poolId, 1 target, 2
        /// securityToken. The casts unbox, so slot 0 must hold a boxed long and slot 1 a boxed int;
        /// a boxed int in slot 0 would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetLibraryItemSynchInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            int target = ((int)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetLibraryItemSynchInfo(poolId, target, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The single return value goes into a one-element array, and the completed event args read
        /// it back as Results[0].
        /// </summary>
        private object[] OnEndGetLibraryItemSynchInfo(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.SynchSnapshot retVal = this.EndGetLibraryItemSynchInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber the result is dropped. Errors and cancellation are never thrown here;
        /// they travel in the event args as Error and Cancelled.
        /// </summary>
        private void OnGetLibraryItemSynchInfoCompleted(object state) {
            if ((this.GetLibraryItemSynchInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLibraryItemSynchInfoCompleted(this, new GetLibraryItemSynchInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLibraryItemSynchInfoAsync(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetLibraryItemSynchInfoAsync(poolId, target, securityToken, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate setup as RenameTaggingTemplateAsync. The call returns at
        /// once and the result arrives only through the Completed event.
        /// </summary>
        public void GetLibraryItemSynchInfoAsync(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetLibraryItemSynchInfoDelegate == null)) {
                this.onBeginGetLibraryItemSynchInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetLibraryItemSynchInfo);
            }
            if ((this.onEndGetLibraryItemSynchInfoDelegate == null)) {
                this.onEndGetLibraryItemSynchInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetLibraryItemSynchInfo);
            }
            if ((this.onGetLibraryItemSynchInfoCompletedDelegate == null)) {
                this.onGetLibraryItemSynchInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLibraryItemSynchInfoCompleted);
            }
            // The order poolId, target, securityToken must match the indexes used in
            // OnBeginGetLibraryItemSynchInfo.
            base.InvokeAsync(this.onBeginGetLibraryItemSynchInfoDelegate, new object[] {
                        poolId,
                        target,
                        securityToken}, this.onEndGetLibraryItemSynchInfoDelegate, this.onGetLibraryItemSynchInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous. The document comes back as a single string.
        /// </summary>
        public string GetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetDocumentForSynchronization(docId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDocumentForSynchronization(docId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetDocumentForSynchronization(System.IAsyncResult result) {
            return base.Channel.EndGetDocumentForSynchronization(result);
        }
        
        /// <summary>
        /// Slot 0 holds docId as a boxed long and slot 1 the token, as packed by
        /// GetDocumentForSynchronizationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetDocumentForSynchronization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long docId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetDocumentForSynchronization(docId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetDocumentForSynchronization(System.IAsyncResult result) {
            string retVal = this.EndGetDocumentForSynchronization(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDocumentForSynchronizationCompleted(object state) {
            if ((this.GetDocumentForSynchronizationCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentForSynchronizationCompleted(this, new GetDocumentForSynchronizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDocumentForSynchronizationAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetDocumentForSynchronizationAsync(docId, securityToken, null);
        }
        
        public void GetDocumentForSynchronizationAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetDocumentForSynchronizationDelegate == null)) {
                this.onBeginGetDocumentForSynchronizationDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetDocumentForSynchronization);
            }
            if ((this.onEndGetDocumentForSynchronizationDelegate == null)) {
                this.onEndGetDocumentForSynchronizationDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetDocumentForSynchronization);
            }
            if ((this.onGetDocumentForSynchronizationCompletedDelegate == null)) {
                this.onGetDocumentForSynchronizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentForSynchronizationCompleted);
            }
            // The order docId, securityToken must match OnBeginGetDocumentForSynchronization.
            base.InvokeAsync(this.onBeginGetDocumentForSynchronizationDelegate, new object[] {
                        docId,
                        securityToken}, this.onEndGetDocumentForSynchronizationDelegate, this.onGetDocumentForSynchronizationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The id array and directUpload are passed through unchanged.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            return base.Channel.AddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndAddDocumentToCollectionsWithSynch(System.IAsyncResult result) {
            return base.Channel.EndAddDocumentToCollectionsWithSynch(result);
        }
        
        /// <summary>
        /// The four slots are in the order packed by AddDocumentToCollectionsWithSynchAsync:
        /// coolIdList, document, securityToken, directUpload. directUpload unboxes from a boxed
        /// bool.
        /// </summary>
        private System.IAsyncResult OnBeginAddDocumentToCollectionsWithSynch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] coolIdList = ((long[])(inValues[0]));
            string document = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            bool directUpload = ((bool)(inValues[3]));
            return this.BeginAddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload, callback, asyncState);
        }
        
        private object[] OnEndAddDocumentToCollectionsWithSynch(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData retVal = this.EndAddDocumentToCollectionsWithSynch(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddDocumentToCollectionsWithSynchCompleted(object state) {
            if ((this.AddDocumentToCollectionsWithSynchCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDocumentToCollectionsWithSynchCompleted(this, new AddDocumentToCollectionsWithSynchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            this.AddDocumentToCollectionsWithSynchAsync(coolIdList, document, securityToken, directUpload, null);
        }
        
        public void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, object userState) {
            if ((this.onBeginAddDocumentToCollectionsWithSynchDelegate == null)) {
                this.onBeginAddDocumentToCollectionsWithSynchDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginAddDocumentToCollectionsWithSynch);
            }
            if ((this.onEndAddDocumentToCollectionsWithSynchDelegate == null)) {
                this.onEndAddDocumentToCollectionsWithSynchDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndAddDocumentToCollectionsWithSynch);
            }
            if ((this.onAddDocumentToCollectionsWithSynchCompletedDelegate == null)) {
                this.onAddDocumentToCollectionsWithSynchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToCollectionsWithSynchCompleted);
            }
            // This order must match the indexes read in OnBeginAddDocumentToCollectionsWithSynch.
            base.InvokeAsync(this.onBeginAddDocumentToCollectionsWithSynchDelegate, new object[] {
                        coolIdList,
                        document,
                        securityToken,
                        directUpload}, this.onEndAddDocumentToCollectionsWithSynchDelegate, this.onAddDocumentToCollectionsWithSynchCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A null optionalDeletionTS is passed on as null.
        /// </summary>
        public void DeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS) {
            base.Channel.DeleteDocumentInPool(docId, securityToken, optionalDeletionTS);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteDocumentInPool(docId, securityToken, optionalDeletionTS, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteDocumentInPool(System.IAsyncResult result) {
            base.Channel.EndDeleteDocumentInPool(result);
        }
        
        private System.IAsyncResult OnBeginDeleteDocumentInPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long docId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            // A boxed Nullable<DateTime> is either null or a boxed DateTime, and this cast turns
            // both back into Nullable<DateTime>. A missing timestamp therefore survives the trip
            // through object[].
            System.Nullable<System.DateTime> optionalDeletionTS = ((System.Nullable<System.DateTime>)(inValues[2]));
            return this.BeginDeleteDocumentInPool(docId, securityToken, optionalDeletionTS, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation has no results, so null is returned. The completion then uses plain
        /// AsyncCompletedEventArgs, which carry no Results.
        /// </summary>
        private object[] OnEndDeleteDocumentInPool(System.IAsyncResult result) {
            this.EndDeleteDocumentInPool(result);
            return null;
        }
        
        private void OnDeleteDocumentInPoolCompleted(object state) {
            if ((this.DeleteDocumentInPoolCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState reach the subscriber.
                this.DeleteDocumentInPoolCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteDocumentInPoolAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS) {
            this.DeleteDocumentInPoolAsync(docId, securityToken, optionalDeletionTS, null);
        }
        
        public void DeleteDocumentInPoolAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS, object userState) {
            if ((this.onBeginDeleteDocumentInPoolDelegate == null)) {
                this.onBeginDeleteDocumentInPoolDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginDeleteDocumentInPool);
            }
            if ((this.onEndDeleteDocumentInPoolDelegate == null)) {
                this.onEndDeleteDocumentInPoolDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndDeleteDocumentInPool);
            }
            if ((this.onDeleteDocumentInPoolCompletedDelegate == null)) {
                this.onDeleteDocumentInPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDocumentInPoolCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDocumentInPoolDelegate, new object[] {
                        docId,
                        securityToken,
                        optionalDeletionTS}, this.onEndDeleteDocumentInPoolDelegate, this.onDeleteDocumentInPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no id list but returns the same DocUploadUpdateSynchData type as
        /// AddDocumentToCollectionsWithSynch.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData SynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            return base.Channel.SynchronizeDocument(document, securityToken, directUpload);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSynchronizeDocument(document, securityToken, directUpload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndSynchronizeDocument(System.IAsyncResult result) {
            return base.Channel.EndSynchronizeDocument(result);
        }
        
        /// <summary>
        /// The slots are 0 document, 1 securityToken and 2 directUpload, as a boxed bool.
        /// </summary>
        private System.IAsyncResult OnBeginSynchronizeDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string document = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            bool directUpload = ((bool)(inValues[2]));
            return this.BeginSynchronizeDocument(document, securityToken, directUpload, callback, asyncState);
        }
        
        private object[] OnEndSynchronizeDocument(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData retVal = this.EndSynchronizeDocument(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSynchronizeDocumentCompleted(object state) {
            if ((this.SynchronizeDocumentCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.SynchronizeDocumentCompleted(this, new SynchronizeDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SynchronizeDocumentAsync(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            this.SynchronizeDocumentAsync(document, securityToken, directUpload, null);
        }
        
        public void SynchronizeDocumentAsync(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, object userState) {
            if ((this.onBeginSynchronizeDocumentDelegate == null)) {
                this.onBeginSynchronizeDocumentDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSynchronizeDocument);
            }
            if ((this.onEndSynchronizeDocumentDelegate == null)) {
                this.onEndSynchronizeDocumentDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSynchronizeDocument);
            }
            if ((this.onSynchronizeDocumentCompletedDelegate == null)) {
                this.onSynchronizeDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeDocumentCompleted);
            }
            base.InvokeAsync(this.onBeginSynchronizeDocumentDelegate, new object[] {
                        document,
                        securityToken,
                        directUpload}, this.onEndSynchronizeDocumentDelegate, this.onSynchronizeDocumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole array is the one result. The completed args hold it as Results[0], not as one
        /// entry per collection.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetCollectionForSynchronization(coolIdList, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionForSynchronization(coolIdList, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] EndGetCollectionForSynchronization(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionForSynchronization(result);
        }
        
        /// <summary>
        /// The array is a reference type, so this is the same long[] the caller passed, not a copy.
        /// Changes made to it before the request is serialized end up in the request.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionForSynchronization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] coolIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetCollectionForSynchronization(coolIdList, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetCollectionForSynchronization(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] retVal = this.EndGetCollectionForSynchronization(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCollectionForSynchronizationCompleted(object state) {
            if ((this.GetCollectionForSynchronizationCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionForSynchronizationCompleted(this, new GetCollectionForSynchronizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCollectionForSynchronizationAsync(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetCollectionForSynchronizationAsync(coolIdList, securityToken, null);
        }
        
        public void GetCollectionForSynchronizationAsync(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetCollectionForSynchronizationDelegate == null)) {
                this.onBeginGetCollectionForSynchronizationDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetCollectionForSynchronization);
            }
            if ((this.onEndGetCollectionForSynchronizationDelegate == null)) {
                this.onEndGetCollectionForSynchronizationDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetCollectionForSynchronization);
            }
            if ((this.onGetCollectionForSynchronizationCompletedDelegate == null)) {
                this.onGetCollectionForSynchronizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionForSynchronizationCompleted);
            }
            base.InvokeAsync(this.onBeginGetCollectionForSynchronizationDelegate, new object[] {
                        coolIdList,
                        securityToken}, this.onEndGetCollectionForSynchronizationDelegate, this.onGetCollectionForSynchronizationCompletedDelegate, userState);
        }
        
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.AddSynchronizedCollection(poolId, data, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSynchronizedCollection(poolId, data, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData EndAddSynchronizedCollection(System.IAsyncResult result) {
            return base.Channel.EndAddSynchronizedCollection(result);
        }
        
        /// <summary>
        /// The slots are 0 poolId (a boxed long), 1 data and 2 securityToken, in the order packed
        /// by AddSynchronizedCollectionAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAddSynchronizedCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.LibraryCore.WebServices.CollUploadSynchData data = ((Renmevik.LibraryCore.WebServices.CollUploadSynchData)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginAddSynchronizedCollection(poolId, data, securityToken, callback, asyncState);
        }
        
        private object[] OnEndAddSynchronizedCollection(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData retVal = this.EndAddSynchronizedCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddSynchronizedCollectionCompleted(object state) {
            if ((this.AddSynchronizedCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddSynchronizedCollectionCompleted(this, new AddSynchronizedCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSynchronizedCollectionAsync(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.AddSynchronizedCollectionAsync(poolId, data, securityToken, null);
        }
        
        public void AddSynchronizedCollectionAsync(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginAddSynchronizedCollectionDelegate == null)) {
                this.onBeginAddSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginAddSynchronizedCollection);
            }
            if ((this.onEndAddSynchronizedCollectionDelegate == null)) {
                this.onEndAddSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndAddSynchronizedCollection);
            }
            if ((this.onAddSynchronizedCollectionCompletedDelegate == null)) {
                this.onAddSynchronizedCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSynchronizedCollectionCompleted);
            }
            // This order must match the indexes read in OnBeginAddSynchronizedCollection.
            base.InvokeAsync(this.onBeginAddSynchronizedCollectionDelegate, new object[] {
                        poolId,
                        data,
                        securityToken}, this.onEndAddSynchronizedCollectionDelegate, this.onAddSynchronizedCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// optionalDeletionTS is handled the same way as in DeleteDocumentInPool; null stays null
        /// through the async path.
        /// </summary>
        public void DeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS) {
            base.Channel.DeleteSynchronizedCollection(collId, securityToken, optionalDeletionTS);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSynchronizedCollection(collId, securityToken, optionalDeletionTS, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSynchronizedCollection(System.IAsyncResult result) {
            base.Channel.EndDeleteSynchronizedCollection(result);
        }
        
        private System.IAsyncResult OnBeginDeleteSynchronizedCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            System.Nullable<System.DateTime> optionalDeletionTS = ((System.Nullable<System.DateTime>)(inValues[2]));
            return this.BeginDeleteSynchronizedCollection(collId, securityToken, optionalDeletionTS, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation, so it returns null, as OnEndDeleteDocumentInPool does.
        /// </summary>
        private object[] OnEndDeleteSynchronizedCollection(System.IAsyncResult result) {
            this.EndDeleteSynchronizedCollection(result);
            return null;
        }
        
        private void OnDeleteSynchronizedCollectionCompleted(object state) {
            if ((this.DeleteSynchronizedCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSynchronizedCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState on to the overload that takes one.
        /// </summary>
        public void DeleteSynchronizedCollectionAsync(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS) {
            this.DeleteSynchronizedCollectionAsync(collId, securityToken, optionalDeletionTS, null);
        }
    }
}
