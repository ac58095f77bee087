namespace SL {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>, SL.WebPlayerDataServiceWCF {
        private System.IAsyncResult OnBeginSegmentKeywordManagerDeleteKeywordTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword keywordPrefixToDelete = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            return this.BeginSegmentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete, callback, asyncState);
        }
        
        private object[] OnEndSegmentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
            this.EndSegmentKeywordManagerDeleteKeywordTree(result);
            return null;
        }
        
        private void OnSegmentKeywordManagerDeleteKeywordTreeCompleted(object state) {
            if ((this.SegmentKeywordManagerDeleteKeywordTreeCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerDeleteKeywordTreeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SegmentKeywordManagerDeleteKeywordTreeAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete) {
            this.SegmentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete, null);
        }
        
        public void SegmentKeywordManagerDeleteKeywordTreeAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, object userState) {
            if ((this.onBeginSegmentKeywordManagerDeleteKeywordTreeDelegate == null)) {
                this.onBeginSegmentKeywordManagerDeleteKeywordTreeDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSegmentKeywordManagerDeleteKeywordTree);
            }
            if ((this.onEndSegmentKeywordManagerDeleteKeywordTreeDelegate == null)) {
                this.onEndSegmentKeywordManagerDeleteKeywordTreeDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSegmentKeywordManagerDeleteKeywordTree);
            }
            if ((this.onSegmentKeywordManagerDeleteKeywordTreeCompletedDelegate == null)) {
                this.onSegmentKeywordManagerDeleteKeywordTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerDeleteKeywordTreeCompleted);
            }
            this.InvokeAsync(this.onBeginSegmentKeywordManagerDeleteKeywordTreeDelegate, new object[] {
                        editionContext,
                        keywordPrefixToDelete}, this.onEndSegmentKeywordManagerDeleteKeywordTreeDelegate, this.onSegmentKeywordManagerDeleteKeywordTreeCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.KeywordManagerRawItem[] DocumentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix) {
            return base.Channel.DocumentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDocumentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordManagerRawItem[] EndDocumentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            return base.Channel.EndDocumentKeywordManagerModifyKeywordPrefix(result);
        }
        
        private System.IAsyncResult OnBeginDocumentKeywordManagerModifyKeywordPrefix(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword oldKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            Renmevik.Library.Base.Keyword newKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[2]));
            return this.BeginDocumentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix, callback, asyncState);
        }
        
        private object[] OnEndDocumentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = this.EndDocumentKeywordManagerModifyKeywordPrefix(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDocumentKeywordManagerModifyKeywordPrefixCompleted(object state) {
            if ((this.DocumentKeywordManagerModifyKeywordPrefixCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DocumentKeywordManagerModifyKeywordPrefixCompleted(this, new DocumentKeywordManagerModifyKeywordPrefixCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DocumentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix) {
            this.DocumentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix, null);
        }
        
        public void DocumentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, object userState) {
            if ((this.onBeginDocumentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onBeginDocumentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDocumentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onEndDocumentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onEndDocumentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDocumentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onDocumentKeywordManagerModifyKeywordPrefixCompletedDelegate == null)) {
                this.onDocumentKeywordManagerModifyKeywordPrefixCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerModifyKeywordPrefixCompleted);
            }
            this.InvokeAsync(this.onBeginDocumentKeywordManagerModifyKeywordPrefixDelegate, new object[] {
                        editionContext,
                        oldKeywordPrefix,
                        newKeywordPrefix}, this.onEndDocumentKeywordManagerModifyKeywordPrefixDelegate, this.onDocumentKeywordManagerModifyKeywordPrefixCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.KeywordManagerRawItem[] SegmentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix) {
            return base.Channel.SegmentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSegmentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordManagerRawItem[] EndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            return base.Channel.EndSegmentKeywordManagerModifyKeywordPrefix(result);
        }
        
        private System.IAsyncResult OnBeginSegmentKeywordManagerModifyKeywordPrefix(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword oldKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            Renmevik.Library.Base.Keyword newKeywordPrefix = ((Renmevik.Library.Base.Keyword)(inValues[2]));
            return this.BeginSegmentKeywordManagerModifyKeywordPrefix(editionContext, oldKeywordPrefix, newKeywordPrefix, callback, asyncState);
        }
        
        private object[] OnEndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result) {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = this.EndSegmentKeywordManagerModifyKeywordPrefix(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSegmentKeywordManagerModifyKeywordPrefixCompleted(object state) {
            if ((this.SegmentKeywordManagerModifyKeywordPrefixCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerModifyKeywordPrefixCompleted(this, new SegmentKeywordManagerModifyKeywordPrefixCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SegmentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix) {
            this.SegmentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix, null);
        }
        
        public void SegmentKeywordManagerModifyKeywordPrefixAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, object userState) {
            if ((this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSegmentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate == null)) {
                this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSegmentKeywordManagerModifyKeywordPrefix);
            }
            if ((this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate == null)) {
                this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerModifyKeywordPrefixCompleted);
            }
            this.InvokeAsync(this.onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate, new object[] {
                        editionContext,
                        oldKeywordPrefix,
                        newKeywordPrefix}, this.onEndSegmentKeywordManagerModifyKeywordPrefixDelegate, this.onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate, userState);
        }
        
        public void DocumentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            base.Channel.DocumentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDocumentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            base.Channel.EndDocumentKeywordManagerDeleteUnassignedKeywords(result);
        }
        
        private System.IAsyncResult OnBeginDocumentKeywordManagerDeleteUnassignedKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            bool alsoRequired = ((bool)(inValues[1]));
            return this.BeginDocumentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        private object[] OnEndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            this.EndDocumentKeywordManagerDeleteUnassignedKeywords(result);
            return null;
        }
        
        private void OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted(object state) {
            if ((this.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            this.DocumentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired, null);
        }
        
        public void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, object userState) {
            if ((this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDocumentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDocumentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate == null)) {
                this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted);
            }
            this.InvokeAsync(this.onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate, new object[] {
                        editionContext,
                        alsoRequired}, this.onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate, this.onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate, userState);
        }
        
        public void SegmentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            base.Channel.SegmentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSegmentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            base.Channel.EndSegmentKeywordManagerDeleteUnassignedKeywords(result);
        }
        
        private System.IAsyncResult OnBeginSegmentKeywordManagerDeleteUnassignedKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            bool alsoRequired = ((bool)(inValues[1]));
            return this.BeginSegmentKeywordManagerDeleteUnassignedKeywords(editionContext, alsoRequired, callback, asyncState);
        }
        
        private object[] OnEndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result) {
            this.EndSegmentKeywordManagerDeleteUnassignedKeywords(result);
            return null;
        }
        
        private void OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted(object state) {
            if ((this.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired) {
            this.SegmentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired, null);
        }
        
        public void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, object userState) {
            if ((this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSegmentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate == null)) {
                this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSegmentKeywordManagerDeleteUnassignedKeywords);
            }
            if ((this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate == null)) {
                this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted);
            }
            this.InvokeAsync(this.onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate, new object[] {
                        editionContext,
                        alsoRequired}, this.onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate, this.onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate, userState);
        }
        
        public void SendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor) {
            base.Channel.SendMail(from, to, subject, body, bcc, sendCopyToAuthor);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMail(from, to, subject, body, bcc, sendCopyToAuthor, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendMail(System.IAsyncResult result) {
            base.Channel.EndSendMail(result);
        }
        
        private System.IAsyncResult OnBeginSendMail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string from = ((string)(inValues[0]));
            string to = ((string)(inValues[1]));
            string subject = ((string)(inValues[2]));
            string body = ((string)(inValues[3]));
            bool bcc = ((bool)(inValues[4]));
            bool sendCopyToAuthor = ((bool)(inValues[5]));
            return this.BeginSendMail(from, to, subject, body, bcc, sendCopyToAuthor, callback, asyncState);
        }
        
        private object[] OnEndSendMail(System.IAsyncResult result) {
            this.EndSendMail(result);
            return null;
        }
        
        private void OnSendMailCompleted(object state) {
            if ((this.SendMailCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SendMailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor) {
            this.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
        }
        
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState) {
            if ((this.onBeginSendMailDelegate == null)) {
                this.onBeginSendMailDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSendMail);
            }
            if ((this.onEndSendMailDelegate == null)) {
                this.onEndSendMailDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSendMail);
            }
            if ((this.onSendMailCompletedDelegate == null)) {
                this.onSendMailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendMailCompleted);
            }
            this.InvokeAsync(this.onBeginSendMailDelegate, new object[] {
                        from,
                        to,
                        subject,
                        body,
                        bcc,
                        sendCopyToAuthor}, this.onEndSendMailDelegate, this.onSendMailCompletedDelegate, userState);
        }
        
        public bool ReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext) {
            return base.Channel.ReportErrorOnServer(exception, logContext);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportErrorOnServer(exception, logContext, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndReportErrorOnServer(System.IAsyncResult result) {
            return base.Channel.EndReportErrorOnServer(result);
        }
        
        private System.IAsyncResult OnBeginReportErrorOnServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.WPException exception = ((Renmevik.Library.Web.WPException)(inValues[0]));
            string logContext = ((string)(inValues[1]));
            return this.BeginReportErrorOnServer(exception, logContext, callback, asyncState);
        }
        
        private object[] OnEndReportErrorOnServer(System.IAsyncResult result) {
            bool retVal = this.EndReportErrorOnServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReportErrorOnServerCompleted(object state) {
            if ((this.ReportErrorOnServerCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ReportErrorOnServerCompleted(this, new ReportErrorOnServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext) {
            this.ReportErrorOnServerAsync(exception, logContext, null);
        }
        
        public void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext, object userState) {
            if ((this.onBeginReportErrorOnServerDelegate == null)) {
                this.onBeginReportErrorOnServerDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginReportErrorOnServer);
            }
            if ((this.onEndReportErrorOnServerDelegate == null)) {
                this.onEndReportErrorOnServerDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndReportErrorOnServer);
            }
            if ((this.onReportErrorOnServerCompletedDelegate == null)) {
                this.onReportErrorOnServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportErrorOnServerCompleted);
            }
            this.InvokeAsync(this.onBeginReportErrorOnServerDelegate, new object[] {
                        exception,
                        logContext}, this.onEndReportErrorOnServerDelegate, this.onReportErrorOnServerCompletedDelegate, userState);
        }
        
        public Renmevik.DCPSecurity.Base.UserInfo[] GetEmailListTest(long userId, long channelId, string securityToken) {
            return base.Channel.GetEmailListTest(userId, channelId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmailListTest(long userId, long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmailListTest(userId, channelId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserInfo[] EndGetEmailListTest(System.IAsyncResult result) {
            return base.Channel.EndGetEmailListTest(result);
        }
        
        private System.IAsyncResult OnBeginGetEmailListTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long userId = ((long)(inValues[0]));
            long channelId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetEmailListTest(userId, channelId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetEmailListTest(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserInfo[] retVal = this.EndGetEmailListTest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmailListTestCompleted(object state) {
            if ((this.GetEmailListTestCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmailListTestCompleted(this, new GetEmailListTestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmailListTestAsync(long userId, long channelId, string securityToken) {
            this.GetEmailListTestAsync(userId, channelId, securityToken, null);
        }
        
        public void GetEmailListTestAsync(long userId, long channelId, string securityToken, object userState) {
            if ((this.onBeginGetEmailListTestDelegate == null)) {
                this.onBeginGetEmailListTestDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetEmailListTest);
            }
            if ((this.onEndGetEmailListTestDelegate == null)) {
                this.onEndGetEmailListTestDelegate = new System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetEmailListTest);
            }
            if ((this.onGetEmailListTestCompletedDelegate == null)) {
                this.onGetEmailListTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmailListTestCompleted);
            }
            this.InvokeAsync(this.onBeginGetEmailListTestDelegate, new object[] {
                        userId,
                        channelId,
                        securityToken}, this.onEndGetEmailListTestDelegate, this.onGetEmailListTestCompletedDelegate, userState);
        }
        
        public string GetTestString() {
            return base.Channel.GetTestString();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestString(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestString(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetTestString(System.IAsyncResult result) {
            return base.Channel.EndGetTestString(result);
        }
        
        private System.IAsyncResult OnBeginGetTestString(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetTestString(callback, asyncState);
        }
        
        private object[] OnEndGetTestString(System.IAsyncResult result) {
            string retVal = this.EndGetTestString(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestStringCompleted(object state) {
            if ((this.GetTestStringCompleted != null)) {
                System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestStringCompleted(this, new GetTestStringCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTestStringAsync() {
            this.GetTestStringAsync(null);
        }
    }
}
