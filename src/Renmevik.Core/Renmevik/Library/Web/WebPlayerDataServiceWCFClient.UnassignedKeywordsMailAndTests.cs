/*
 * Exposes remote operations of the service contract in two styles: explicit-interface Begin/End
 * pairs that forward straight to the ClientBase channel, and public XxxAsync methods in the
 * event-based pattern. An XxxAsync call packs its arguments into an object array and hands three
 * cached delegates to InvokeAsync. The OnBegin delegate unpacks that array by position and calls
 * Begin, the OnEnd delegate calls End and boxes any return value, and the OnCompleted delegate
 * turns the outcome into event arguments and raises the matching Completed event. Calls share
 * state through the cached delegate fields and the events' subscriber lists.
 */
#pragma warning disable 1591

namespace Renmevik.Library.Web {
    
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Hidden from IntelliSense by default. Returns the KeywordManagerRawItem array for a
        /// modify-prefix call and must receive the IAsyncResult that the matching Begin produced on
        /// this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.KeywordManagerRawItem[] WebPlayerDataServiceWCF.EndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            // In the asynchronous pattern a remote failure is rethrown when End is called, so
            // callers of this method must be ready to catch it here rather than at Begin.
            return base.Channel.EndSegmentKeywordManagerModifyKeywordPrefix(result);
        }
        
        /// <summary>
        /// Adapts the BeginOperationDelegate shape that InvokeAsync expects to the typed Begin
        /// call. inValues is the array built in SegmentKeywordManagerModifyKeywordPrefixAsync: slot
        /// 0 is the edition context, 1 the old prefix and 2 the new prefix.
        /// </summary>
        private System.IAsyncResult OnBeginSegmentKeywordManagerModifyKeywordPrefix(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            // Both prefixes have the same type, so if the packing order and these reads ever
            // disagree the casts still succeed and the service receives the two prefixes swapped.
            Renmevik.Library.Base.Keyword oldKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            Renmevik.Library.Base.Keyword newKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[2]));
            // The interface cast is needed because Begin is implemented explicitly and cannot be
            // reached through this directly. callback and asyncState come from InvokeAsync, which
            // uses them to drive the end and completion steps.
            return ((WebPlayerDataServiceWCF)(this)).BeginSegmentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the remote call finishes. The one-element array it returns becomes e.Results
        /// in the completion step, so the raw item array sits at index 0; if End throws,
        /// InvokeAsync records the exception as the error instead.
        /// </summary>
        private object[] OnEndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = ((WebPlayerDataServiceWCF)(this)).EndSegmentKeywordManagerModifyKeywordPrefix(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSegmentKeywordManagerModifyKeywordPrefixCompleted(object state) {
            // With no subscriber the outcome is dropped silently, including any error.
            if ((this.SegmentKeywordManagerModifyKeywordPrefixCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that InvokeAsync posts back. It
                // carries the Results from OnEnd together with Error, Cancelled and the caller's
                // userState.
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // The typed event args receive the whole Results array, and handlers read the
                // returned items from it.
                this.SegmentKeywordManagerModifyKeywordPrefixCompleted(this, new SegmentKeywordManagerModifyKeywordPrefixCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the four-argument overload with a null user state, so overlapping calls cannot
        /// be told apart by UserState in the event.
        /// </summary>
        public void SegmentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix) {
            this.SegmentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix, null);
        }
        
        /// <summary>
        /// Starts the call without blocking. The outcome arrives later through
        /// SegmentKeywordManagerModifyKeywordPrefixCompleted, not as a return value.
        /// </summary>
        public void SegmentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, object userState) {
            // Each of the three adapter delegates is built on the first call and kept in a field,
            // so later calls reuse the same instances.
            if ((this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSegmentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSegmentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate == null)) {
                this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerModifyKeywordPrefixCompleted);
            }
            // The element order in this array defines the indices that
            // OnBeginSegmentKeywordManagerModifyKeywordPrefix reads. userState is passed through
            // untouched and comes back as e.UserState.
            base.InvokeAsync(this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate, new object[] {
                        editionContext,
                        oldKeywordPrefix,
                        newKeywordPrefix}, this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate, this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins deleting unassigned document keywords. alsoRequired is forwarded unchanged, and
        /// the call returns at once with an IAsyncResult for
        /// EndDocumentKeywordManagerDeleteUnassignedKeywords.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginDocumentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            // Nothing is returned, but this must still be called to finish the operation and to
            // observe any failure.
            base.Channel.EndDocumentKeywordManagerDeleteUnassignedKeywords(result);
        }
        
        /// <summary>
        /// Slot 0 holds the edition context and slot 1 the boxed alsoRequired flag.
        /// </summary>
        private System.IAsyncResult OnBeginDocumentKeywordManagerDeleteUnassignedKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            // Unboxing requires an exact bool in slot 1; any other value, or null, makes this cast
            // throw.
            bool alsoRequired = ((bool)(inValues[1]));
            return ((WebPlayerDataServiceWCF)(this)).BeginDocumentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        private object[] OnEndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndDocumentKeywordManagerDeleteUnassignedKeywords(result);
            // The operation is void, so there is no Results array. For this reason the completion
            // step builds plain AsyncCompletedEventArgs.
            return null;
        }
        
        private void OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted(object state) {
            if ((this.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are passed on, because a void operation has
                // no result to carry. Handlers can detect success only by Error being null.
                this.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Equivalent to the three-argument overload with a null user state.
        /// </summary>
        public void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            this.DocumentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired, null);
        }
        
        /// <summary>
        /// Event-based entry point. Completion is reported through
        /// DocumentKeywordManagerDeleteUnassignedKeywordsCompleted, whose args carry only error,
        /// cancellation and user state.
        /// </summary>
        public void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, object userState) {
            if ((this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDocumentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDocumentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate == null)) {
                this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted);
            }
            // Two-slot array of edition context, then alsoRequired, matching the reads in
            // OnBeginDocumentKeywordManagerDeleteUnassignedKeywords.
            base.InvokeAsync(this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate, new object[] {
                        editionContext,
                        alsoRequired}, this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate, this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Segment counterpart of the document delete. It has the same parameters and forwarding,
        /// but it is a separate contract operation with its own delegates and event.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginSegmentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            base.Channel.EndSegmentKeywordManagerDeleteUnassignedKeywords(result);
        }
        
        /// <summary>
        /// Unpacks the same way as the document variant: slot 0 is the context and slot 1 the boxed
        /// flag.
        /// </summary>
        private System.IAsyncResult OnBeginSegmentKeywordManagerDeleteUnassignedKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            bool alsoRequired = ((bool)(inValues[1]));
            return ((WebPlayerDataServiceWCF)(this)).BeginSegmentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        private object[] OnEndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndSegmentKeywordManagerDeleteUnassignedKeywords(result);
            // Returns null results because the operation is void.
            return null;
        }
        
        private void OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted(object state) {
            // Handlers attached only to the document delete event are not raised here, because
            // each operation raises its own event.
            if ((this.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            this.SegmentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired, null);
        }
        
        /// <summary>
        /// Keeps its own cached delegate trio, separate from the fields used by the document
        /// delete.
        /// </summary>
        public void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, object userState) {
            if ((this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSegmentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSegmentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate == null)) {
                this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted);
            }
            base.InvokeAsync(this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate, new object[] {
                        editionContext,
                        alsoRequired}, this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate, this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins a mail send on the service. The addresses, subject, body and the two flags are
        /// forwarded unchanged, and this client does not read or check any of them.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginSendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMail(from, to, subject, body, bcc, sendCopyToAuthor, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndSendMail(System.IAsyncResult result) {
            // This is a void End, but it still completes the call and rethrows any remote failure.
            base.Channel.EndSendMail(result);
        }
        
        /// <summary>
        /// Reads six slots in fixed order: from, to, subject and body, then the two boolean flags
        /// at 4 and 5. Swapping two strings in SendMailAsync would still compile and run, sending
        /// with those fields exchanged, because all four share the string type.
        /// </summary>
        private System.IAsyncResult OnBeginSendMail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string from = ((string)(inValues[0]));
            string to = ((string)(inValues[1]));
            string subject = ((string)(inValues[2]));
            string body = ((string)(inValues[3]));
            // Slots 4 and 5 must hold boxed bools; a null there would make the unboxing cast
            // throw.
            bool bcc = ((bool)(inValues[4]));
            bool sendCopyToAuthor = ((bool)(inValues[5]));
            return ((WebPlayerDataServiceWCF)(this)).BeginSendMail(from, to, subject, body, bcc, sendCopyToAuthor, callback, asyncState);
        }
        
        private object[] OnEndSendMail(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndSendMail(result);
            // No return value, so there are no results to hand to the completion step.
            return null;
        }
        
        private void OnSendMailCompleted(object state) {
            if ((this.SendMailCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // A SendMailCompleted handler can tell success only from e.Error being null.
                this.SendMailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor) {
            this.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
        }
        
        /// <summary>
        /// from and to are passed as plain strings. No address parsing or null checks happen here
        /// before the call is queued.
        /// </summary>
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState) {
            if ((this.onBeginSendMailDelegate == null)) {
                this.onBeginSendMailDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSendMail);
            }
            if ((this.onEndSendMailDelegate == null)) {
                this.onEndSendMailDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSendMail);
            }
            if ((this.onSendMailCompletedDelegate == null)) {
                this.onSendMailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendMailCompleted);
            }
            // Builds the six-element array in the same order that OnBeginSendMail reads it.
            base.InvokeAsync(this.onBeginSendMailDelegate, new object[] {
                        from,
                        to,
                        subject,
                        body,
                        bcc,
                        sendCopyToAuthor}, this.onEndSendMailDelegate, this.onSendMailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a WPException and a log context string to the server. The bool answer comes back
        /// through EndReportErrorOnServer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportErrorOnServer(exception, logContext, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool WebPlayerDataServiceWCF.EndReportErrorOnServer(System.IAsyncResult result) {
            return base.Channel.EndReportErrorOnServer(result);
        }
        
        private System.IAsyncResult OnBeginReportErrorOnServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This is a reference cast, so a null in slot 0 passes through and reaches the service
            // as a null exception.
            Renmevik.Library.Web.WPException exception = ((Renmevik.Library.Web.WPException)(inValues[0]));
            string logContext = ((string)(inValues[1]));
            return ((WebPlayerDataServiceWCF)(this)).BeginReportErrorOnServer(exception, logContext, callback, asyncState);
        }
        
        private object[] OnEndReportErrorOnServer(System.IAsyncResult result) {
            // Boxes the bool into a one-element array, which ReportErrorOnServerCompletedEventArgs
            // receives through e.Results.
            bool retVal = ((WebPlayerDataServiceWCF)(this)).EndReportErrorOnServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReportErrorOnServerCompleted(object state) {
            if ((this.ReportErrorOnServerCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ReportErrorOnServerCompleted(this, new ReportErrorOnServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext) {
            this.ReportErrorOnServerAsync(exception, logContext, null);
        }
        
        /// <summary>
        /// Reporting an error goes through the same asynchronous path. A failure to report
        /// therefore arrives in ReportErrorOnServerCompleted's e.Error and is lost if nobody
        /// handles that event.
        /// </summary>
        public void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext, object userState) {
            if ((this.onBeginReportErrorOnServerDelegate == null)) {
                this.onBeginReportErrorOnServerDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginReportErrorOnServer);
            }
            if ((this.onEndReportErrorOnServerDelegate == null)) {
                this.onEndReportErrorOnServerDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndReportErrorOnServer);
            }
            if ((this.onReportErrorOnServerCompletedDelegate == null)) {
                this.onReportErrorOnServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportErrorOnServerCompleted);
            }
            base.InvokeAsync(this.onBeginReportErrorOnServerDelegate, new object[] {
                        exception,
                        logContext}, this.onEndReportErrorOnServerDelegate, this.onReportErrorOnServerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Asks the service for a UserInfo array for a user and channel. securityToken is forwarded
        /// as a plain string and is not inspected here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetEmailListTest(long userId, long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmailListTest(userId, channelId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.DCPSecurity.Base.UserInfo[] WebPlayerDataServiceWCF.EndGetEmailListTest(System.IAsyncResult result) {
            return base.Channel.EndGetEmailListTest(result);
        }
        
        private System.IAsyncResult OnBeginGetEmailListTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The ids arrive boxed, and unboxing needs exactly long, so an int placed in the array
            // would throw. The long parameters of GetEmailListTestAsync guarantee the right type.
            long userId = ((long)(inValues[0]));
            long channelId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return ((WebPlayerDataServiceWCF)(this)).BeginGetEmailListTest(userId, channelId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetEmailListTest(System.IAsyncResult result) {
            // The UserInfo array travels as the single element of Results.
            Renmevik.DCPSecurity.Base.UserInfo[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetEmailListTest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmailListTestCompleted(object state) {
            if ((this.GetEmailListTestCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmailListTestCompleted(this, new GetEmailListTestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmailListTestAsync(long userId, long channelId, string securityToken) {
            this.GetEmailListTestAsync(userId, channelId, securityToken, null);
        }
        
        public void GetEmailListTestAsync(long userId, long channelId, string securityToken, object userState) {
            if ((this.onBeginGetEmailListTestDelegate == null)) {
                this.onBeginGetEmailListTestDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetEmailListTest);
            }
            if ((this.onEndGetEmailListTestDelegate == null)) {
                this.onEndGetEmailListTestDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetEmailListTest);
            }
            if ((this.onGetEmailListTestCompletedDelegate == null)) {
                this.onGetEmailListTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmailListTestCompleted);
            }
            // Three-slot array of userId, channelId and securityToken, in the order
            // OnBeginGetEmailListTest reads them.
            base.InvokeAsync(this.onBeginGetEmailListTestDelegate, new object[] {
                        userId,
                        channelId,
                        securityToken}, this.onEndGetEmailListTestDelegate, this.onGetEmailListTestCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A parameterless operation that returns a string, so only callback and asyncState reach
        /// the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestString(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestString(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string WebPlayerDataServiceWCF.EndGetTestString(System.IAsyncResult result) {
            return base.Channel.EndGetTestString(result);
        }
        
        /// <summary>
        /// inValues is null here because GetTestStringAsync passes null to InvokeAsync, so the
        /// array is never touched.
        /// </summary>
        private System.IAsyncResult OnBeginGetTestString(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestString(callback, asyncState);
        }
        
        private object[] OnEndGetTestString(System.IAsyncResult result) {
            // The string is wrapped at index 0 of Results for GetTestStringCompletedEventArgs.
            string retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestString(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestStringCompleted(object state) {
            if ((this.GetTestStringCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestStringCompleted(this, new GetTestStringCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTestStringAsync() {
            this.GetTestStringAsync(null);
        }
        
        public void GetTestStringAsync(object userState) {
            if ((this.onBeginGetTestStringDelegate == null)) {
                this.onBeginGetTestStringDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestString);
            }
            if ((this.onEndGetTestStringDelegate == null)) {
                this.onEndGetTestStringDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestString);
            }
            if ((this.onGetTestStringCompletedDelegate == null)) {
                this.onGetTestStringCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestStringCompleted);
            }
            // The input array is null because there are no arguments to pack; this is why
            // OnBeginGetTestString ignores inValues.
            base.InvokeAsync(this.onBeginGetTestStringDelegate, null, this.onEndGetTestStringDelegate, this.onGetTestStringCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a single SceneBasic from a parameterless call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestSceneBasic(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestSceneBasic(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SceneBasic WebPlayerDataServiceWCF.EndGetTestSceneBasic(System.IAsyncResult result) {
            return base.Channel.EndGetTestSceneBasic(result);
        }
        
        /// <summary>
        /// Ignores inValues, which is null for this operation.
        /// </summary>
        private System.IAsyncResult OnBeginGetTestSceneBasic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSceneBasic(callback, asyncState);
        }
        
        private object[] OnEndGetTestSceneBasic(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSceneBasic(result);
            // Wrapped in a one-element array for GetTestSceneBasicCompletedEventArgs.
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestSceneBasicCompleted(object state) {
            if ((this.GetTestSceneBasicCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSceneBasicCompleted(this, new GetTestSceneBasicCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTestSceneBasicAsync() {
            this.GetTestSceneBasicAsync(null);
        }
        
        public void GetTestSceneBasicAsync(object userState) {
            if ((this.onBeginGetTestSceneBasicDelegate == null)) {
                this.onBeginGetTestSceneBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSceneBasic);
            }
            if ((this.onEndGetTestSceneBasicDelegate == null)) {
                this.onEndGetTestSceneBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSceneBasic);
            }
            if ((this.onGetTestSceneBasicCompletedDelegate == null)) {
                this.onGetTestSceneBasicCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSceneBasicCompleted);
            }
            base.InvokeAsync(this.onBeginGetTestSceneBasicDelegate, null, this.onEndGetTestSceneBasicDelegate, this.onGetTestSceneBasicCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Array-returning sibling of GetTestSceneBasic, following the same parameterless Begin/End
        /// pattern.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestSceneBasicArray(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestSceneBasicArray(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SceneBasic[] WebPlayerDataServiceWCF.EndGetTestSceneBasicArray(System.IAsyncResult result) {
            return base.Channel.EndGetTestSceneBasicArray(result);
        }
        
        private System.IAsyncResult OnBeginGetTestSceneBasicArray(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSceneBasicArray(callback, asyncState);
        }
        
        /// <summary>
        /// The whole SceneBasic array becomes one element of Results rather than being spread
        /// across it, so a handler finds the array itself at index 0.
        /// </summary>
        private object[] OnEndGetTestSceneBasicArray(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSceneBasicArray(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestSceneBasicArrayCompleted(object state) {
            if ((this.GetTestSceneBasicArrayCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSceneBasicArrayCompleted(this, new GetTestSceneBasicArrayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTestSceneBasicArrayAsync() {
            this.GetTestSceneBasicArrayAsync(null);
        }
        
        /// <summary>
        /// Its delegates are cached separately from those of the single-scene operation, even
        /// though both take no arguments.
        /// </summary>
        public void GetTestSceneBasicArrayAsync(object userState) {
            if ((this.onBeginGetTestSceneBasicArrayDelegate == null)) {
                this.onBeginGetTestSceneBasicArrayDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSceneBasicArray);
            }
            if ((this.onEndGetTestSceneBasicArrayDelegate == null)) {
                this.onEndGetTestSceneBasicArrayDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSceneBasicArray);
            }
            if ((this.onGetTestSceneBasicArrayCompletedDelegate == null)) {
                this.onGetTestSceneBasicArrayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSceneBasicArrayCompleted);
            }
            // Passes null as the input array, matching OnBeginGetTestSceneBasicArray, which never
            // reads it.
            base.InvokeAsync(this.onBeginGetTestSceneBasicArrayDelegate, null, this.onEndGetTestSceneBasicArrayDelegate, this.onGetTestSceneBasicArrayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless call that returns one SegmentBasic.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestSegmentBasic(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestSegmentBasic(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SegmentBasic WebPlayerDataServiceWCF.EndGetTestSegmentBasic(System.IAsyncResult result) {
            return base.Channel.EndGetTestSegmentBasic(result);
        }
        
        /// <summary>
        /// inValues is not read because the operation has no inputs.
        /// </summary>
        private System.IAsyncResult OnBeginGetTestSegmentBasic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSegmentBasic(callback, asyncState);
        }
        
        /// <summary>
        /// Uses the same one-slot Results shape as the other value-returning operations, so
        /// completion code can read the segment at index 0.
        /// </summary>
        private object[] OnEndGetTestSegmentBasic(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSegmentBasic(result);
            return new object[] {
                    retVal};
        }
    }
}

#pragma warning restore 1591
