/*
 * Client-side calls to a remote service for favorite documents, sharing links, token validity,
 * keyword data and crash-log access, each taking a session token whose Id travels with the
 * request. Operations come as blocking calls and Begin/End pairs that go straight to base.Channel,
 * and as event-based Async methods. An Async method lazily builds three delegates and hands them
 * with a packed argument array to ClientBase.InvokeAsync. InvokeAsync calls the OnBegin adapter,
 * which unpacks the array, then the OnEnd adapter, which packs the reply. It then posts the
 * OnCompleted handler to raise the operation's Completed event. The array order built in each
 * Async method must match the indices its OnBegin adapter reads.
 */
namespace Renmevik.DCPSecurity.Base
{
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService
    {
        /// <summary>
        /// Starts the add-to-favorite request on the channel without waiting. The callback and
        /// asyncState go to the channel untouched, and the returned IAsyncResult must later be
        /// passed to EndAddDocumentToFavorite on this same client to collect the reply. Advanced
        /// browsability only hides the member from default IntelliSense lists; it stays callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddDocumentToFavorite(contentReference, token, callback, asyncState);
        }
        /// <summary>
        /// Blocks until the reply for the given IAsyncResult has arrived if it has not yet. Any
        /// fault or communication error raised by the exchange surfaces here as an exception.
        /// Otherwise the service's boolean reply is returned as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddDocumentToFavorite(System.IAsyncResult result)
        {
            return base.Channel.EndAddDocumentToFavorite(result);
        }
        /// <summary>
        /// Adapter shaped to fit BeginOperationDelegate, so ClientBase.InvokeAsync can start the
        /// call from a plain object array. Index 0 holds the content reference and index 1 the
        /// token, in the order AddDocumentToFavoriteAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginAddDocumentToFavorite(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            // SessionSecurityToken is a struct, so this unboxing cast yields a copy of the token
            // stored in the array; a wrong element type throws InvalidCastException.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginAddDocumentToFavorite(contentReference, token, callback, asyncState);
        }
        /// <summary>
        /// Called by InvokeAsync once the channel signals completion; it finishes the call and
        /// wraps the single bool in a one-element array, which becomes e.Results in the completion
        /// handler.
        /// </summary>
        private object[] OnEndAddDocumentToFavorite(System.IAsyncResult result)
        {
            bool retVal = this.EndAddDocumentToFavorite(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts to the synchronization
        /// context captured when the Async call began, so on a UI thread the event fires back on
        /// that thread.
        /// </summary>
        private void OnAddDocumentToFavoriteCompleted(object state)
        {
            // With no subscriber the reply is dropped, and so is any error; nothing is thrown to
            // the caller of the Async method in that case.
            if ((this.AddDocumentToFavoriteCompleted != null))
            {
                // The posted state is the completion record ClientBase builds from the OnEnd
                // result or the caught exception. When the call failed, Error is set and Results
                // is null.
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed on unchanged, so a handler
                // sees the caller's userState object to tell overlapping calls apart.
                this.AddDocumentToFavoriteCompleted(this, new AddDocumentToFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        /// <summary>
        /// Convenience overload that passes a null user state, so completions from several such
        /// calls in flight cannot be told apart by UserState.
        /// </summary>
        public void AddDocumentToFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.AddDocumentToFavoriteAsync(contentReference, token, null);
        }
        /// <summary>
        /// Non-blocking form that reports through AddDocumentToFavoriteCompleted. Each of the three
        /// delegates is created on first use and kept in a field of this client, so later calls
        /// reuse the same instances instead of allocating new ones.
        /// </summary>
        public void AddDocumentToFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginAddDocumentToFavoriteDelegate == null))
            {
                this.onBeginAddDocumentToFavoriteDelegate = new BeginOperationDelegate(this.OnBeginAddDocumentToFavorite);
            }
            if ((this.onEndAddDocumentToFavoriteDelegate == null))
            {
                this.onEndAddDocumentToFavoriteDelegate = new EndOperationDelegate(this.OnEndAddDocumentToFavorite);
            }
            if ((this.onAddDocumentToFavoriteCompletedDelegate == null))
            {
                this.onAddDocumentToFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToFavoriteCompleted);
            }
            // Boxes the arguments into an array: contentReference at index 0 and token at index 1,
            // which is exactly what OnBeginAddDocumentToFavorite reads back.
            base.InvokeAsync(this.onBeginAddDocumentToFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndAddDocumentToFavoriteDelegate, this.onAddDocumentToFavoriteCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call: returns once the channel call returns. Errors come back as exceptions,
        /// and there is no reply value.
        /// </summary>
        public void RemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            base.Channel.RemoveDocumentFromFavorite(contentReference, token);
        }
        /// <summary>
        /// Begin half of the removal; pair the returned IAsyncResult with
        /// EndRemoveDocumentFromFavorite on this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveDocumentFromFavorite(contentReference, token, callback, asyncState);
        }
        /// <summary>
        /// Returns nothing, but must still be called to complete the exchange and to let any fault
        /// surface as an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveDocumentFromFavorite(System.IAsyncResult result)
        {
            base.Channel.EndRemoveDocumentFromFavorite(result);
        }
        /// <summary>
        /// Reads index 0 as the reference and index 1 as the token, matching the array built in
        /// RemoveDocumentFromFavoriteAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveDocumentFromFavorite(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginRemoveDocumentFromFavorite(contentReference, token, callback, asyncState);
        }
        /// <summary>
        /// Because the operation has no reply value, this completes the call and returns null, so
        /// e.Results stays null even on success.
        /// </summary>
        private object[] OnEndRemoveDocumentFromFavorite(System.IAsyncResult result)
        {
            this.EndRemoveDocumentFromFavorite(result);
            return null;
        }
        /// <summary>
        /// Posted back on the captured context like the other completion handlers; skipped entirely
        /// when nobody is subscribed.
        /// </summary>
        private void OnRemoveDocumentFromFavoriteCompleted(object state)
        {
            if ((this.RemoveDocumentFromFavoriteCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is enough here since there are no results to
                // expose, only Error, Cancelled and UserState.
                this.RemoveDocumentFromFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void RemoveDocumentFromFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.RemoveDocumentFromFavoriteAsync(contentReference, token, null);
        }
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, using this operation's own three
        /// fields, so its completion can never be routed to another operation's event.
        /// </summary>
        public void RemoveDocumentFromFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginRemoveDocumentFromFavoriteDelegate == null))
            {
                this.onBeginRemoveDocumentFromFavoriteDelegate = new BeginOperationDelegate(this.OnBeginRemoveDocumentFromFavorite);
            }
            if ((this.onEndRemoveDocumentFromFavoriteDelegate == null))
            {
                this.onEndRemoveDocumentFromFavoriteDelegate = new EndOperationDelegate(this.OnEndRemoveDocumentFromFavorite);
            }
            if ((this.onRemoveDocumentFromFavoriteCompletedDelegate == null))
            {
                this.onRemoveDocumentFromFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveDocumentFromFavoriteCompleted);
            }
            // Argument order here (reference, then token) must stay in step with the indices read
            // in OnBeginRemoveDocumentFromFavorite.
            base.InvokeAsync(this.onBeginRemoveDocumentFromFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndRemoveDocumentFromFavoriteDelegate, this.onRemoveDocumentFromFavoriteCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking query that returns the service's boolean answer for the given reference and
        /// token; faults surface as exceptions.
        /// </summary>
        public bool IsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.IsDocumentAlreadyFavorite(contentReference, token);
        }
        /// <summary>
        /// Begin half of the favorite check; the IAsyncResult goes to EndIsDocumentAlreadyFavorite.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginIsDocumentAlreadyFavorite(contentReference, token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsDocumentAlreadyFavorite(System.IAsyncResult result)
        {
            return base.Channel.EndIsDocumentAlreadyFavorite(result);
        }
        /// <summary>
        /// Unpacks index 0 as the content reference and index 1 as the token before starting the
        /// channel call.
        /// </summary>
        private System.IAsyncResult OnBeginIsDocumentAlreadyFavorite(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginIsDocumentAlreadyFavorite(contentReference, token, callback, asyncState);
        }
        /// <summary>
        /// Wraps the bool reply in a one-element array, so handlers receive it through e.Results
        /// rather than as a separate value.
        /// </summary>
        private object[] OnEndIsDocumentAlreadyFavorite(System.IAsyncResult result)
        {
            bool retVal = this.EndIsDocumentAlreadyFavorite(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Raises IsDocumentAlreadyFavoriteCompleted with the packed result; dropped silently when
        /// there is no subscriber.
        /// </summary>
        private void OnIsDocumentAlreadyFavoriteCompleted(object state)
        {
            if ((this.IsDocumentAlreadyFavoriteCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsDocumentAlreadyFavoriteCompleted(this, new IsDocumentAlreadyFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void IsDocumentAlreadyFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.IsDocumentAlreadyFavoriteAsync(contentReference, token, null);
        }
        /// <summary>
        /// Starts the check without blocking; the answer arrives through
        /// IsDocumentAlreadyFavoriteCompleted on the context captured at this call.
        /// </summary>
        public void IsDocumentAlreadyFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginIsDocumentAlreadyFavoriteDelegate == null))
            {
                this.onBeginIsDocumentAlreadyFavoriteDelegate = new BeginOperationDelegate(this.OnBeginIsDocumentAlreadyFavorite);
            }
            if ((this.onEndIsDocumentAlreadyFavoriteDelegate == null))
            {
                this.onEndIsDocumentAlreadyFavoriteDelegate = new EndOperationDelegate(this.OnEndIsDocumentAlreadyFavorite);
            }
            if ((this.onIsDocumentAlreadyFavoriteCompletedDelegate == null))
            {
                this.onIsDocumentAlreadyFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsDocumentAlreadyFavoriteCompleted);
            }
            // Packs reference at index 0 and token at index 1 for
            // OnBeginIsDocumentAlreadyFavorite.
            base.InvokeAsync(this.onBeginIsDocumentAlreadyFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndIsDocumentAlreadyFavoriteDelegate, this.onIsDocumentAlreadyFavoriteCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call returning the count the service reports for the session given by the
        /// token.
        /// </summary>
        public int CountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.CountFavoriteDocument(token);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCountFavoriteDocument(token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountFavoriteDocument(System.IAsyncResult result)
        {
            return base.Channel.EndCountFavoriteDocument(result);
        }
        /// <summary>
        /// Only one argument is sent, so the token sits alone at index 0 of the array built in
        /// CountFavoriteDocumentAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCountFavoriteDocument(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginCountFavoriteDocument(token, callback, asyncState);
        }
        private object[] OnEndCountFavoriteDocument(System.IAsyncResult result)
        {
            // The int reply is boxed into a one-element array; for a count of 7, e.Results is an
            // object array whose only element is the boxed 7.
            int retVal = this.EndCountFavoriteDocument(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Forwards the boxed count to CountFavoriteDocumentCompleted handlers when any are
        /// attached.
        /// </summary>
        private void OnCountFavoriteDocumentCompleted(object state)
        {
            if ((this.CountFavoriteDocumentCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountFavoriteDocumentCompleted(this, new CountFavoriteDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void CountFavoriteDocumentAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.CountFavoriteDocumentAsync(token, null);
        }
        /// <summary>
        /// Lazily creates this operation's delegates, then lets InvokeAsync run the begin, end and
        /// completion steps.
        /// </summary>
        public void CountFavoriteDocumentAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginCountFavoriteDocumentDelegate == null))
            {
                this.onBeginCountFavoriteDocumentDelegate = new BeginOperationDelegate(this.OnBeginCountFavoriteDocument);
            }
            if ((this.onEndCountFavoriteDocumentDelegate == null))
            {
                this.onEndCountFavoriteDocumentDelegate = new EndOperationDelegate(this.OnEndCountFavoriteDocument);
            }
            if ((this.onCountFavoriteDocumentCompletedDelegate == null))
            {
                this.onCountFavoriteDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountFavoriteDocumentCompleted);
            }
            // A one-element array holding just the token; its index 0 is what
            // OnBeginCountFavoriteDocument reads.
            base.InvokeAsync(this.onBeginCountFavoriteDocumentDelegate, new object[] {
                        token}, this.onEndCountFavoriteDocumentDelegate, this.onCountFavoriteDocumentCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call returning the array of content references the channel deserializes from
        /// the reply.
        /// </summary>
        public Renmevik.Library.Base.DCPReference[] GetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.GetFavoriteDocumentList(token);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the list request; pair the returned IAsyncResult with
            // EndGetFavoriteDocumentList.
            return base.Channel.BeginGetFavoriteDocumentList(token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DCPReference[] EndGetFavoriteDocumentList(System.IAsyncResult result)
        {
            return base.Channel.EndGetFavoriteDocumentList(result);
        }
        private System.IAsyncResult OnBeginGetFavoriteDocumentList(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Reads the token from index 0, the only element GetFavoriteDocumentListAsync packs.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetFavoriteDocumentList(token, callback, asyncState);
        }
        private object[] OnEndGetFavoriteDocumentList(System.IAsyncResult result)
        {
            // The whole array is stored as a single element rather than spread out: a reply of
            // three references gives e.Results of length 1 whose element 0 is the three-element
            // array.
            Renmevik.Library.Base.DCPReference[] retVal = this.EndGetFavoriteDocumentList(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Raises GetFavoriteDocumentListCompleted with that one-element Results array, or does
        /// nothing without subscribers.
        /// </summary>
        private void OnGetFavoriteDocumentListCompleted(object state)
        {
            if ((this.GetFavoriteDocumentListCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFavoriteDocumentListCompleted(this, new GetFavoriteDocumentListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetFavoriteDocumentListAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.GetFavoriteDocumentListAsync(token, null);
        }
        /// <summary>
        /// Event-based form of the list request; userState comes back unchanged in the completion
        /// arguments.
        /// </summary>
        public void GetFavoriteDocumentListAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginGetFavoriteDocumentListDelegate == null))
            {
                this.onBeginGetFavoriteDocumentListDelegate = new BeginOperationDelegate(this.OnBeginGetFavoriteDocumentList);
            }
            if ((this.onEndGetFavoriteDocumentListDelegate == null))
            {
                this.onEndGetFavoriteDocumentListDelegate = new EndOperationDelegate(this.OnEndGetFavoriteDocumentList);
            }
            if ((this.onGetFavoriteDocumentListCompletedDelegate == null))
            {
                this.onGetFavoriteDocumentListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFavoriteDocumentListCompleted);
            }
            // Token alone at index 0, matching OnBeginGetFavoriteDocumentList.
            base.InvokeAsync(this.onBeginGetFavoriteDocumentListDelegate, new object[] {
                        token}, this.onEndGetFavoriteDocumentListDelegate, this.onGetFavoriteDocumentListCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call that returns the CBSAWSCredentials object the service replies with for the
        /// given token.
        /// </summary>
        public Renmevik.Library.Web.CBSAWSCredentials GetCrashLogReporterAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.GetCrashLogReporterAccess(token);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCrashLogReporterAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCrashLogReporterAccess(token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.CBSAWSCredentials EndGetCrashLogReporterAccess(System.IAsyncResult result)
        {
            return base.Channel.EndGetCrashLogReporterAccess(result);
        }
        /// <summary>
        /// Takes the token from index 0 and starts the channel request through the public Begin
        /// method.
        /// </summary>
        private System.IAsyncResult OnBeginGetCrashLogReporterAccess(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetCrashLogReporterAccess(token, callback, asyncState);
        }
        private object[] OnEndGetCrashLogReporterAccess(System.IAsyncResult result)
        {
            // The CBSAWSCredentials reply is boxed as the only element of the results array handed
            // to the completion handler.
            Renmevik.Library.Web.CBSAWSCredentials retVal = this.EndGetCrashLogReporterAccess(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Passes the results to GetCrashLogReporterAccessCompleted; when the call failed, Error
        /// carries the exception and Results is null.
        /// </summary>
        private void OnGetCrashLogReporterAccessCompleted(object state)
        {
            if ((this.GetCrashLogReporterAccessCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCrashLogReporterAccessCompleted(this, new GetCrashLogReporterAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetCrashLogReporterAccessAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.GetCrashLogReporterAccessAsync(token, null);
        }
        /// <summary>
        /// Caches this operation's three delegates on first use, then starts the call without
        /// blocking.
        /// </summary>
        public void GetCrashLogReporterAccessAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginGetCrashLogReporterAccessDelegate == null))
            {
                this.onBeginGetCrashLogReporterAccessDelegate = new BeginOperationDelegate(this.OnBeginGetCrashLogReporterAccess);
            }
            if ((this.onEndGetCrashLogReporterAccessDelegate == null))
            {
                this.onEndGetCrashLogReporterAccessDelegate = new EndOperationDelegate(this.OnEndGetCrashLogReporterAccess);
            }
            if ((this.onGetCrashLogReporterAccessCompletedDelegate == null))
            {
                this.onGetCrashLogReporterAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCrashLogReporterAccessCompleted);
            }
            base.InvokeAsync(this.onBeginGetCrashLogReporterAccessDelegate, new object[] {
                        token}, this.onEndGetCrashLogReporterAccessDelegate, this.onGetCrashLogReporterAccessCompletedDelegate, userState);
        }
        /// <summary>
        /// Sends the reference together with the token, named securityToken here; the arguments are
        /// passed by position, so only the order matters to the channel.
        /// </summary>
        public GetSharedUrlResult GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            return base.Channel.GetSharedUrl(contentReference, securityToken);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSharedUrl(contentReference, securityToken, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSharedUrlResult EndGetSharedUrl(System.IAsyncResult result)
        {
            return base.Channel.EndGetSharedUrl(result);
        }
        /// <summary>
        /// Index 0 is the content reference and index 1 the token, as packed by GetSharedUrlAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSharedUrl(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetSharedUrl(contentReference, securityToken, callback, asyncState);
        }
        private object[] OnEndGetSharedUrl(System.IAsyncResult result)
        {
            // The GetSharedUrlResult reply becomes the single element of the results array.
            GetSharedUrlResult retVal = this.EndGetSharedUrl(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Raises GetSharedUrlCompleted with that array when a handler is attached; otherwise the
        /// reply is discarded.
        /// </summary>
        private void OnGetSharedUrlCompleted(object state)
        {
            if ((this.GetSharedUrlCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSharedUrlCompleted(this, new GetSharedUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
        {
            this.GetSharedUrlAsync(contentReference, securityToken, null);
        }
        /// <summary>
        /// Same pattern as the other Async methods, with this operation's own delegate fields
        /// created once and then reused.
        /// </summary>
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetSharedUrlDelegate == null))
            {
                this.onBeginGetSharedUrlDelegate = new BeginOperationDelegate(this.OnBeginGetSharedUrl);
            }
            if ((this.onEndGetSharedUrlDelegate == null))
            {
                this.onEndGetSharedUrlDelegate = new EndOperationDelegate(this.OnEndGetSharedUrl);
            }
            if ((this.onGetSharedUrlCompletedDelegate == null))
            {
                this.onGetSharedUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSharedUrlCompleted);
            }
            // Reference at index 0 and securityToken at index 1 must keep this order for
            // OnBeginGetSharedUrl.
            base.InvokeAsync(this.onBeginGetSharedUrlDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndGetSharedUrlDelegate, this.onGetSharedUrlCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking round trip that returns the service's verdict on the given token as a bool.
        /// </summary>
        public bool IsTokenStillValid(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.IsTokenStillValid(token);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsTokenStillValid(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginIsTokenStillValid(token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsTokenStillValid(System.IAsyncResult result)
        {
            return base.Channel.EndIsTokenStillValid(result);
        }
        /// <summary>
        /// Token read from index 0, the single element IsTokenStillValidAsync sends.
        /// </summary>
        private System.IAsyncResult OnBeginIsTokenStillValid(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginIsTokenStillValid(token, callback, asyncState);
        }
        private object[] OnEndIsTokenStillValid(System.IAsyncResult result)
        {
            // The bool verdict is boxed into a one-element array for the completion handler.
            bool retVal = this.EndIsTokenStillValid(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Forwards the verdict through IsTokenStillValidCompleted, or drops it when nobody
        /// listens.
        /// </summary>
        private void OnIsTokenStillValidCompleted(object state)
        {
            if ((this.IsTokenStillValidCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsTokenStillValidCompleted(this, new IsTokenStillValidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void IsTokenStillValidAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.IsTokenStillValidAsync(token, null);
        }
        /// <summary>
        /// Starts the validity check without blocking; a handler on IsTokenStillValidCompleted
        /// receives the verdict on the context captured here.
        /// </summary>
        public void IsTokenStillValidAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginIsTokenStillValidDelegate == null))
            {
                this.onBeginIsTokenStillValidDelegate = new BeginOperationDelegate(this.OnBeginIsTokenStillValid);
            }
            if ((this.onEndIsTokenStillValidDelegate == null))
            {
                this.onEndIsTokenStillValidDelegate = new EndOperationDelegate(this.OnEndIsTokenStillValid);
            }
            if ((this.onIsTokenStillValidCompletedDelegate == null))
            {
                this.onIsTokenStillValidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsTokenStillValidCompleted);
            }
            base.InvokeAsync(this.onBeginIsTokenStillValidDelegate, new object[] {
                        token}, this.onEndIsTokenStillValidDelegate, this.onIsTokenStillValidCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call with four arguments; docKind may be null, and the channel sends whatever
        /// value it holds along with poolId, forDocument and the token.
        /// </summary>
        public Renmevik.Library.Base.KeywordManagerRawItem[] GetKeywordManager(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            return base.Channel.GetKeywordManager(poolId, forDocument, docKind, token);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKeywordManager(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetKeywordManager(poolId, forDocument, docKind, token, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordManagerRawItem[] EndGetKeywordManager(System.IAsyncResult result)
        {
            return base.Channel.EndGetKeywordManager(result);
        }
        /// <summary>
        /// Unpacks four positions, in the order GetKeywordManagerAsync packs them: poolId,
        /// forDocument, docKind and token.
        /// </summary>
        private System.IAsyncResult OnBeginGetKeywordManager(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unboxing demands the exact boxed type: GetKeywordManagerAsync boxes poolId as a
            // long, so this succeeds, whereas a boxed int here would throw InvalidCastException.
            long poolId = ((long)(inValues[0]));
            bool forDocument = ((bool)(inValues[1]));
            // A null element unboxes to a docKind with no value; a docKind of 3 was boxed as a
            // plain byte and unboxes back to 3.
            System.Nullable<byte> docKind = ((System.Nullable<byte>)(inValues[2]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
            return this.BeginGetKeywordManager(poolId, forDocument, docKind, token, callback, asyncState);
        }
        /// <summary>
        /// The keyword item array goes into e.Results as one element, the same way as the favorite
        /// list.
        /// </summary>
        private object[] OnEndGetKeywordManager(System.IAsyncResult result)
        {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = this.EndGetKeywordManager(result);
            return new object[] {retVal};
        }
        /// <summary>
        /// Raises GetKeywordManagerCompleted with the packed array; when the call failed, Error is
        /// set and Results is null.
        /// </summary>
        private void OnGetKeywordManagerCompleted(object state)
        {
            if ((this.GetKeywordManagerCompleted != null))
            {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetKeywordManagerCompleted(this, new GetKeywordManagerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetKeywordManagerAsync(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
        {
            this.GetKeywordManagerAsync(poolId, forDocument, docKind, token, null);
        }
        /// <summary>
        /// Creates the three delegates on first use, then hands the four boxed arguments to
        /// InvokeAsync.
        /// </summary>
        public void GetKeywordManagerAsync(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
        {
            if ((this.onBeginGetKeywordManagerDelegate == null))
            {
                this.onBeginGetKeywordManagerDelegate = new BeginOperationDelegate(this.OnBeginGetKeywordManager);
            }
            if ((this.onEndGetKeywordManagerDelegate == null))
            {
                this.onEndGetKeywordManagerDelegate = new EndOperationDelegate(this.OnEndGetKeywordManager);
            }
            if ((this.onGetKeywordManagerCompletedDelegate == null))
            {
                this.onGetKeywordManagerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKeywordManagerCompleted);
            }
            // Element order poolId, forDocument, docKind, token must match indices 0 to 3 in
            // OnBeginGetKeywordManager, or the casts there fail.
            base.InvokeAsync(this.onBeginGetKeywordManagerDelegate, new object[] {
                        poolId,
                        forDocument,
                        docKind,
                        token}, this.onEndGetKeywordManagerDelegate, this.onGetKeywordManagerCompletedDelegate, userState);
        }
    }
}
