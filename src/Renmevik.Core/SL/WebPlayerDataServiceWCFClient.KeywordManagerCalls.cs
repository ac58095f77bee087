/*
 * Offers three ways to call the keyword operations of the remote data service through the WCF
 * client channel: blocking calls, Begin/End pairs that return an IAsyncResult, and event-based
 * Async methods. The blocking methods and the Begin/End pairs hand their arguments straight to
 * base.Channel. Each Async method builds and caches three delegates, packs its arguments into an
 * object array and passes them to ClientBase.InvokeAsync. InvokeAsync then calls the OnBegin
 * adapter, which unpacks the array into the Begin call, and the OnEnd adapter, which wraps the End
 * result in an array. Last, it posts the OnCompleted handler, which raises the matching Completed
 * event. The order of arguments in each packed array must match the indexes its OnBegin adapter
 * reads.
 */
namespace SL {
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Begin adapter that InvokeAsync calls with the array built in
        /// GetSegmentKeywordManagerAsync. Index 0 must hold the edition context; if the array were
        /// shorter or held another type there, the index or the cast would throw before any request
        /// is started.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentKeywordManager(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            return this.BeginGetSegmentKeywordManager(editionContext, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter that runs once the call has finished. EndGetSegmentKeywordManager either
        /// returns the raw item array or throws the failure, which InvokeAsync records as Error.
        /// The result is wrapped as the only element of a new array because InvokeAsync carries
        /// results as object[].
        /// </summary>
        private object[] OnEndGetSegmentKeywordManager(System.IAsyncResult result) {
            Renmevik.Library.Base.KeywordManagerRawItem[] retVal = this.EndGetSegmentKeywordManager(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion handler that InvokeAsync posts through the AsyncOperation it created at the
        /// start, so it runs on the SynchronizationContext captured then; in a UI app that is the
        /// calling UI thread. state is ClientBase's InvokeAsyncCompletedEventArgs, and its Results,
        /// Error, Cancelled and UserState are copied into the typed args. If no handler is
        /// attached, the result and any error are dropped without notice.
        /// </summary>
        private void OnGetSegmentKeywordManagerCompleted(object state) {
            if ((this.GetSegmentKeywordManagerCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordManagerCompleted(this, new GetSegmentKeywordManagerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state. It passes null, so handlers of overlapping calls cannot
        /// tell them apart by UserState.
        /// </summary>
        public void GetSegmentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext) {
            this.GetSegmentKeywordManagerAsync(editionContext, null);
        }
        
        /// <summary>
        /// Returns at once, and the result arrives only through GetSegmentKeywordManagerCompleted,
        /// so attach the handler before calling. Each of the three delegates is created on first
        /// use and kept in its field, so later calls reuse the same instances.
        /// </summary>
        public void GetSegmentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext, object userState) {
            if ((this.onBeginGetSegmentKeywordManagerDelegate == null)) {
                this.onBeginGetSegmentKeywordManagerDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentKeywordManager);
            }
            if ((this.onEndGetSegmentKeywordManagerDelegate == null)) {
                this.onEndGetSegmentKeywordManagerDelegate = new EndOperationDelegate(this.OnEndGetSegmentKeywordManager);
            }
            if ((this.onGetSegmentKeywordManagerCompletedDelegate == null)) {
                this.onGetSegmentKeywordManagerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordManagerCompleted);
            }
            // The one-element array is what OnBeginGetSegmentKeywordManager reads back at index 0.
            // userState travels unchanged to the UserState of the Completed event.
            this.InvokeAsync(this.onBeginGetSegmentKeywordManagerDelegate, new object[] {
                        editionContext}, this.onEndGetSegmentKeywordManagerDelegate, this.onGetSegmentKeywordManagerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: waits on the current thread for the service's reply and returns its int
        /// as received. Channel and service failures come back as exceptions thrown from here.
        /// </summary>
        public int AddKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword) {
            return base.Channel.AddKeywordForMatches(editionContext, matchIdList, newKeyword);
        }
        
        /// <summary>
        /// Starts the call without blocking. callback runs when the call finishes, and the
        /// IAsyncResult returned here must later be passed to EndAddKeywordForMatches to get the
        /// int or the failure. The Advanced attribute only hides the method from default code
        /// completion, which points callers toward the blocking or Async forms.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddKeywordForMatches(editionContext, matchIdList, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call started by BeginAddKeywordForMatches has finished, then returns
        /// its int or rethrows its failure. result must be the IAsyncResult that call returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndAddKeywordForMatches(System.IAsyncResult result) {
            return base.Channel.EndAddKeywordForMatches(result);
        }
        
        /// <summary>
        /// Unpacks the three-element array built in AddKeywordForMatchesAsync: index 0 is the
        /// edition context, 1 the match id array and 2 the keyword wrapper. Changing the order on
        /// one side only breaks these casts.
        /// </summary>
        private System.IAsyncResult OnBeginAddKeywordForMatches(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            // A null element casts to a null long[] without error, so a null list is not rejected
            // here and reaches the Begin call as null.
            long[] matchIdList = ((long[])(inValues[1]));
            Renmevik.Library.Base.KeywordWrapper newKeyword = ((Renmevik.Library.Base.KeywordWrapper)(inValues[2]));
            return this.BeginAddKeywordForMatches(editionContext, matchIdList, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int in a one-element array, which reaches the typed event args as e.Results.
        /// </summary>
        private object[] OnEndAddKeywordForMatches(System.IAsyncResult result) {
            int retVal = this.EndAddKeywordForMatches(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AddKeywordForMatchesCompleted on the captured context. The args receive the
        /// results array from OnEndAddKeywordForMatches, or Error when the call failed, and then
        /// Results cannot hold a value from the service.
        /// </summary>
        private void OnAddKeywordForMatchesCompleted(object state) {
            if ((this.AddKeywordForMatchesCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.AddKeywordForMatchesCompleted(this, new AddKeywordForMatchesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword) {
            this.AddKeywordForMatchesAsync(editionContext, matchIdList, newKeyword, null);
        }
        
        /// <summary>
        /// Same flow as GetSegmentKeywordManagerAsync. The three delegates are cached on first use,
        /// and the result comes only through AddKeywordForMatchesCompleted.
        /// </summary>
        public void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword, object userState) {
            if ((this.onBeginAddKeywordForMatchesDelegate == null)) {
                this.onBeginAddKeywordForMatchesDelegate = new BeginOperationDelegate(this.OnBeginAddKeywordForMatches);
            }
            if ((this.onEndAddKeywordForMatchesDelegate == null)) {
                this.onEndAddKeywordForMatchesDelegate = new EndOperationDelegate(this.OnEndAddKeywordForMatches);
            }
            if ((this.onAddKeywordForMatchesCompletedDelegate == null)) {
                this.onAddKeywordForMatchesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddKeywordForMatchesCompleted);
            }
            // Packs editionContext, matchIdList and newKeyword in the order
            // OnBeginAddKeywordForMatches expects, at indexes 0, 1 and 2.
            base.InvokeAsync(this.onBeginAddKeywordForMatchesDelegate, new object[] {
                        editionContext,
                        matchIdList,
                        newKeyword}, this.onEndAddKeywordForMatchesDelegate, this.onAddKeywordForMatchesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking counterpart of AddKeywordForMatches that takes the keyword to remove instead of
        /// a new one. It waits for the reply and returns the service's int as received.
        /// </summary>
        public int UnassignKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete) {
            return base.Channel.UnassignKeywordForMatches(editionContext, matchIdList, keywordToDelete);
        }
        
        /// <summary>
        /// Non-blocking start. The returned IAsyncResult must be passed to
        /// EndUnassignKeywordForMatches, which gives the int or throws the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnassignKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnassignKeywordForMatches(editionContext, matchIdList, keywordToDelete, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the call begun by BeginUnassignKeywordForMatches to finish and returns its
        /// int, or rethrows the error it ended with.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndUnassignKeywordForMatches(System.IAsyncResult result) {
            return base.Channel.EndUnassignKeywordForMatches(result);
        }
        
        /// <summary>
        /// Unpacks the array from UnassignKeywordForMatchesAsync: index 0 is the edition context, 1
        /// the match ids and 2 the keyword to remove. The order must match the packing code.
        /// </summary>
        private System.IAsyncResult OnBeginUnassignKeywordForMatches(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long[] matchIdList = ((long[])(inValues[1]));
            Renmevik.Library.Base.KeywordWrapper keywordToDelete = ((Renmevik.Library.Base.KeywordWrapper)(inValues[2]));
            return this.BeginUnassignKeywordForMatches(editionContext, matchIdList, keywordToDelete, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int as the only element of the results array handed to the completion handler.
        /// </summary>
        private object[] OnEndUnassignKeywordForMatches(System.IAsyncResult result) {
            int retVal = this.EndUnassignKeywordForMatches(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Copies ClientBase's completion data into UnassignKeywordForMatchesCompletedEventArgs and
        /// raises the event on the captured context. Without a handler the outcome is lost.
        /// </summary>
        private void OnUnassignKeywordForMatchesCompleted(object state) {
            if ((this.UnassignKeywordForMatchesCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.UnassignKeywordForMatchesCompleted(this, new UnassignKeywordForMatchesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void UnassignKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete) {
            this.UnassignKeywordForMatchesAsync(editionContext, matchIdList, keywordToDelete, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then starts the call and returns at once. The
        /// result comes only through UnassignKeywordForMatchesCompleted.
        /// </summary>
        public void UnassignKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete, object userState) {
            if ((this.onBeginUnassignKeywordForMatchesDelegate == null)) {
                this.onBeginUnassignKeywordForMatchesDelegate = new BeginOperationDelegate(this.OnBeginUnassignKeywordForMatches);
            }
            if ((this.onEndUnassignKeywordForMatchesDelegate == null)) {
                this.onEndUnassignKeywordForMatchesDelegate = new EndOperationDelegate(this.OnEndUnassignKeywordForMatches);
            }
            if ((this.onUnassignKeywordForMatchesCompletedDelegate == null)) {
                this.onUnassignKeywordForMatchesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnassignKeywordForMatchesCompleted);
            }
            // The order editionContext, matchIdList, keywordToDelete must match the indexes in
            // OnBeginUnassignKeywordForMatches.
            base.InvokeAsync(this.onBeginUnassignKeywordForMatchesDelegate, new object[] {
                        editionContext,
                        matchIdList,
                        keywordToDelete}, this.onEndUnassignKeywordForMatchesDelegate, this.onUnassignKeywordForMatchesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with no return value. It succeeds if it returns without throwing; channel
        /// or service failures come back as exceptions.
        /// </summary>
        public void DocumentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption) {
            base.Channel.DocumentKeywordManagerSetOptions(editionContext, keyword, requiredOption);
        }
        
        /// <summary>
        /// Non-blocking start; finish it by passing the returned IAsyncResult to
        /// EndDocumentKeywordManagerSetOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDocumentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerSetOptions(editionContext, keyword, requiredOption, callback, asyncState);
        }
        
        /// <summary>
        /// Returns nothing, but must still be called: it waits for the call to finish and rethrows
        /// any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDocumentKeywordManagerSetOptions(System.IAsyncResult result) {
            base.Channel.EndDocumentKeywordManagerSetOptions(result);
        }
        
        /// <summary>
        /// Unpacks the array from DocumentKeywordManagerSetOptionsAsync: index 0 is the edition
        /// context, 1 the keyword and 2 the boxed RequiredEnum option, which is unboxed here.
        /// </summary>
        private System.IAsyncResult OnBeginDocumentKeywordManagerSetOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword keyword = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption = ((Renmevik.Library.Base.KMKeyword.RequiredEnum)(inValues[2]));
            return this.BeginDocumentKeywordManagerSetOptions(editionContext, keyword, requiredOption, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result. End is still called so that the call is
        /// completed and any failure is caught by InvokeAsync as Error.
        /// </summary>
        private object[] OnEndDocumentKeywordManagerSetOptions(System.IAsyncResult result) {
            this.EndDocumentKeywordManagerSetOptions(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs, which has no Results. Handlers learn of failure only
        /// by checking Error.
        /// </summary>
        private void OnDocumentKeywordManagerSetOptionsCompleted(object state) {
            if ((this.DocumentKeywordManagerSetOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DocumentKeywordManagerSetOptionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void DocumentKeywordManagerSetOptionsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption) {
            this.DocumentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching and InvokeAsync flow as the other Async methods. The only
        /// signal of completion is DocumentKeywordManagerSetOptionsCompleted.
        /// </summary>
        public void DocumentKeywordManagerSetOptionsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, object userState) {
            if ((this.onBeginDocumentKeywordManagerSetOptionsDelegate == null)) {
                this.onBeginDocumentKeywordManagerSetOptionsDelegate = new BeginOperationDelegate(this.OnBeginDocumentKeywordManagerSetOptions);
            }
            if ((this.onEndDocumentKeywordManagerSetOptionsDelegate == null)) {
                this.onEndDocumentKeywordManagerSetOptionsDelegate = new EndOperationDelegate(this.OnEndDocumentKeywordManagerSetOptions);
            }
            if ((this.onDocumentKeywordManagerSetOptionsCompletedDelegate == null)) {
                this.onDocumentKeywordManagerSetOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerSetOptionsCompleted);
            }
            // Order editionContext, keyword, requiredOption; requiredOption is boxed into the
            // array and unboxed again in OnBeginDocumentKeywordManagerSetOptions.
            base.InvokeAsync(this.onBeginDocumentKeywordManagerSetOptionsDelegate, new object[] {
                        editionContext,
                        keyword,
                        requiredOption}, this.onEndDocumentKeywordManagerSetOptionsDelegate, this.onDocumentKeywordManagerSetOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as DocumentKeywordManagerSetOptions, but calls the channel's
        /// SegmentKeywordManagerSetOptions. It blocks and reports failure only by throwing.
        /// </summary>
        public void SegmentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption) {
            base.Channel.SegmentKeywordManagerSetOptions(editionContext, keyword, requiredOption);
        }
        
        /// <summary>
        /// Non-blocking start; pair it with EndSegmentKeywordManagerSetOptions using the
        /// IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSegmentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerSetOptions(editionContext, keyword, requiredOption, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion and rethrows any failure; there is no value to return.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSegmentKeywordManagerSetOptions(System.IAsyncResult result) {
            base.Channel.EndSegmentKeywordManagerSetOptions(result);
        }
        
        /// <summary>
        /// Reads index 0 as the edition context, 1 as the keyword and 2 as the boxed RequiredEnum,
        /// matching the array built in SegmentKeywordManagerSetOptionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSegmentKeywordManagerSetOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword keyword = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption = ((Renmevik.Library.Base.KMKeyword.RequiredEnum)(inValues[2]));
            return this.BeginSegmentKeywordManagerSetOptions(editionContext, keyword, requiredOption, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End only to complete the call and surface errors, and returns null because there
        /// are no results.
        /// </summary>
        private object[] OnEndSegmentKeywordManagerSetOptions(System.IAsyncResult result) {
            this.EndSegmentKeywordManagerSetOptions(result);
            return null;
        }
        
        /// <summary>
        /// Raises SegmentKeywordManagerSetOptionsCompleted with plain AsyncCompletedEventArgs.
        /// Error is the only way to tell success from failure.
        /// </summary>
        private void OnSegmentKeywordManagerSetOptionsCompleted(object state) {
            if ((this.SegmentKeywordManagerSetOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerSetOptionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void SegmentKeywordManagerSetOptionsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption) {
            this.SegmentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then starts the call through InvokeAsync and
        /// returns without waiting.
        /// </summary>
        public void SegmentKeywordManagerSetOptionsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, object userState) {
            if ((this.onBeginSegmentKeywordManagerSetOptionsDelegate == null)) {
                this.onBeginSegmentKeywordManagerSetOptionsDelegate = new BeginOperationDelegate(this.OnBeginSegmentKeywordManagerSetOptions);
            }
            if ((this.onEndSegmentKeywordManagerSetOptionsDelegate == null)) {
                this.onEndSegmentKeywordManagerSetOptionsDelegate = new EndOperationDelegate(this.OnEndSegmentKeywordManagerSetOptions);
            }
            if ((this.onSegmentKeywordManagerSetOptionsCompletedDelegate == null)) {
                this.onSegmentKeywordManagerSetOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerSetOptionsCompleted);
            }
            // The order must match OnBeginSegmentKeywordManagerSetOptions: context, keyword, then
            // the option.
            base.InvokeAsync(this.onBeginSegmentKeywordManagerSetOptionsDelegate, new object[] {
                        editionContext,
                        keyword,
                        requiredOption}, this.onEndSegmentKeywordManagerSetOptionsDelegate, this.onSegmentKeywordManagerSetOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call that passes the new keyword to the channel's
        /// DocumentKeywordManagerAddKeyword. Failure shows up only as an exception.
        /// </summary>
        public void DocumentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword) {
            base.Channel.DocumentKeywordManagerAddKeyword(editionContext, newKeyword);
        }
        
        /// <summary>
        /// Non-blocking start; complete it with EndDocumentKeywordManagerAddKeyword and the
        /// returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDocumentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerAddKeyword(editionContext, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the add to finish and rethrows its failure, if any.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDocumentKeywordManagerAddKeyword(System.IAsyncResult result) {
            base.Channel.EndDocumentKeywordManagerAddKeyword(result);
        }
        
        /// <summary>
        /// Two-element array from DocumentKeywordManagerAddKeywordAsync: index 0 is the edition
        /// context and 1 the new keyword.
        /// </summary>
        private System.IAsyncResult OnBeginDocumentKeywordManagerAddKeyword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword newKeyword = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            return this.BeginDocumentKeywordManagerAddKeyword(editionContext, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call so that errors reach InvokeAsync, and returns null since there are no
        /// results.
        /// </summary>
        private object[] OnEndDocumentKeywordManagerAddKeyword(System.IAsyncResult result) {
            this.EndDocumentKeywordManagerAddKeyword(result);
            return null;
        }
        
        /// <summary>
        /// Handlers receive only Error, Cancelled and UserState; check Error before assuming the
        /// keyword was added.
        /// </summary>
        private void OnDocumentKeywordManagerAddKeywordCompleted(object state) {
            if ((this.DocumentKeywordManagerAddKeywordCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DocumentKeywordManagerAddKeywordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void DocumentKeywordManagerAddKeywordAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword) {
            this.DocumentKeywordManagerAddKeywordAsync(editionContext, newKeyword, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the delegates, then starts the call. The outcome arrives only
        /// through DocumentKeywordManagerAddKeywordCompleted.
        /// </summary>
        public void DocumentKeywordManagerAddKeywordAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, object userState) {
            if ((this.onBeginDocumentKeywordManagerAddKeywordDelegate == null)) {
                this.onBeginDocumentKeywordManagerAddKeywordDelegate = new BeginOperationDelegate(this.OnBeginDocumentKeywordManagerAddKeyword);
            }
            if ((this.onEndDocumentKeywordManagerAddKeywordDelegate == null)) {
                this.onEndDocumentKeywordManagerAddKeywordDelegate = new EndOperationDelegate(this.OnEndDocumentKeywordManagerAddKeyword);
            }
            if ((this.onDocumentKeywordManagerAddKeywordCompletedDelegate == null)) {
                this.onDocumentKeywordManagerAddKeywordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerAddKeywordCompleted);
            }
            // editionContext then newKeyword, as OnBeginDocumentKeywordManagerAddKeyword reads
            // them.
            base.InvokeAsync(this.onBeginDocumentKeywordManagerAddKeywordDelegate, new object[] {
                        editionContext,
                        newKeyword}, this.onEndDocumentKeywordManagerAddKeywordDelegate, this.onDocumentKeywordManagerAddKeywordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as DocumentKeywordManagerAddKeyword, but calls the channel's
        /// SegmentKeywordManagerAddKeyword. It blocks and reports failure only by throwing.
        /// </summary>
        public void SegmentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword) {
            base.Channel.SegmentKeywordManagerAddKeyword(editionContext, newKeyword);
        }
        
        /// <summary>
        /// Non-blocking start; the IAsyncResult returned here must go to
        /// EndSegmentKeywordManagerAddKeyword.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSegmentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerAddKeyword(editionContext, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion and rethrows any failure; there is no return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSegmentKeywordManagerAddKeyword(System.IAsyncResult result) {
            base.Channel.EndSegmentKeywordManagerAddKeyword(result);
        }
        
        /// <summary>
        /// Reads index 0 as the edition context and 1 as the new keyword, the order used by
        /// SegmentKeywordManagerAddKeywordAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSegmentKeywordManagerAddKeyword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword newKeyword = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            return this.BeginSegmentKeywordManagerAddKeyword(editionContext, newKeyword, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call for its side effect of raising errors, and returns null because there are
        /// no results.
        /// </summary>
        private object[] OnEndSegmentKeywordManagerAddKeyword(System.IAsyncResult result) {
            this.EndSegmentKeywordManagerAddKeyword(result);
            return null;
        }
        
        /// <summary>
        /// Raises SegmentKeywordManagerAddKeywordCompleted with plain AsyncCompletedEventArgs on
        /// the captured context. With no handler attached, even a failure goes unreported.
        /// </summary>
        private void OnSegmentKeywordManagerAddKeywordCompleted(object state) {
            if ((this.SegmentKeywordManagerAddKeywordCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.SegmentKeywordManagerAddKeywordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void SegmentKeywordManagerAddKeywordAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword) {
            this.SegmentKeywordManagerAddKeywordAsync(editionContext, newKeyword, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use and starts the call without blocking.
        /// </summary>
        public void SegmentKeywordManagerAddKeywordAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, object userState) {
            if ((this.onBeginSegmentKeywordManagerAddKeywordDelegate == null)) {
                this.onBeginSegmentKeywordManagerAddKeywordDelegate = new BeginOperationDelegate(this.OnBeginSegmentKeywordManagerAddKeyword);
            }
            if ((this.onEndSegmentKeywordManagerAddKeywordDelegate == null)) {
                this.onEndSegmentKeywordManagerAddKeywordDelegate = new EndOperationDelegate(this.OnEndSegmentKeywordManagerAddKeyword);
            }
            if ((this.onSegmentKeywordManagerAddKeywordCompletedDelegate == null)) {
                this.onSegmentKeywordManagerAddKeywordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSegmentKeywordManagerAddKeywordCompleted);
            }
            // editionContext then newKeyword, matching OnBeginSegmentKeywordManagerAddKeyword.
            base.InvokeAsync(this.onBeginSegmentKeywordManagerAddKeywordDelegate, new object[] {
                        editionContext,
                        newKeyword}, this.onEndSegmentKeywordManagerAddKeywordDelegate, this.onSegmentKeywordManagerAddKeywordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call that passes keywordPrefixToDelete to the channel's
        /// DocumentKeywordManagerDeleteKeywordTree. Any effect beyond that is decided by the
        /// service, and failure comes back as an exception.
        /// </summary>
        public void DocumentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete) {
            base.Channel.DocumentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete);
        }
        
        /// <summary>
        /// Non-blocking start; finish it with EndDocumentKeywordManagerDeleteKeywordTree and the
        /// returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDocumentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDocumentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the delete to finish and rethrows its failure, if any.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDocumentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
            base.Channel.EndDocumentKeywordManagerDeleteKeywordTree(result);
        }
        
        /// <summary>
        /// Index 0 is the edition context and 1 is keywordPrefixToDelete, as packed by
        /// DocumentKeywordManagerDeleteKeywordTreeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDocumentKeywordManagerDeleteKeywordTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.Keyword keywordPrefixToDelete = ((Renmevik.Library.Base.Keyword)(inValues[1]));
            return this.BeginDocumentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call so that failures are recorded, and returns null since there are no
        /// results.
        /// </summary>
        private object[] OnEndDocumentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
            this.EndDocumentKeywordManagerDeleteKeywordTree(result);
            return null;
        }
        
        /// <summary>
        /// Raises DocumentKeywordManagerDeleteKeywordTreeCompleted with plain
        /// AsyncCompletedEventArgs; success is known only when Error is null and Cancelled is
        /// false.
        /// </summary>
        private void OnDocumentKeywordManagerDeleteKeywordTreeCompleted(object state) {
            if ((this.DocumentKeywordManagerDeleteKeywordTreeCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DocumentKeywordManagerDeleteKeywordTreeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; userState is null.
        /// </summary>
        public void DocumentKeywordManagerDeleteKeywordTreeAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete) {
            this.DocumentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then starts the call through InvokeAsync and
        /// returns at once.
        /// </summary>
        public void DocumentKeywordManagerDeleteKeywordTreeAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, object userState) {
            if ((this.onBeginDocumentKeywordManagerDeleteKeywordTreeDelegate == null)) {
                this.onBeginDocumentKeywordManagerDeleteKeywordTreeDelegate = new BeginOperationDelegate(this.OnBeginDocumentKeywordManagerDeleteKeywordTree);
            }
            if ((this.onEndDocumentKeywordManagerDeleteKeywordTreeDelegate == null)) {
                this.onEndDocumentKeywordManagerDeleteKeywordTreeDelegate = new EndOperationDelegate(this.OnEndDocumentKeywordManagerDeleteKeywordTree);
            }
            if ((this.onDocumentKeywordManagerDeleteKeywordTreeCompletedDelegate == null)) {
                this.onDocumentKeywordManagerDeleteKeywordTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDocumentKeywordManagerDeleteKeywordTreeCompleted);
            }
            // editionContext then keywordPrefixToDelete, as
            // OnBeginDocumentKeywordManagerDeleteKeywordTree reads them.
            base.InvokeAsync(this.onBeginDocumentKeywordManagerDeleteKeywordTreeDelegate, new object[] {
                        editionContext,
                        keywordPrefixToDelete}, this.onEndDocumentKeywordManagerDeleteKeywordTreeDelegate, this.onDocumentKeywordManagerDeleteKeywordTreeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking counterpart for the segment side: passes keywordPrefixToDelete to the channel's
        /// SegmentKeywordManagerDeleteKeywordTree and reports failure only by throwing.
        /// </summary>
        public void SegmentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete) {
            base.Channel.SegmentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete);
        }
        
        /// <summary>
        /// Non-blocking start. Each call here needs a matching
        /// EndSegmentKeywordManagerDeleteKeywordTree with the returned IAsyncResult to observe the
        /// outcome.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSegmentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSegmentKeywordManagerDeleteKeywordTree(editionContext, keywordPrefixToDelete, callback, asyncState);
        }

        /// <summary>
        /// Waits for the call begun by BeginSegmentKeywordManagerDeleteKeywordTree to finish and
        /// rethrows any failure; it returns nothing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSegmentKeywordManagerDeleteKeywordTree(System.IAsyncResult result) {
            base.Channel.EndSegmentKeywordManagerDeleteKeywordTree(result);
        }
    }
}
