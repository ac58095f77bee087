/*
 * Client-side proxy members for a service contract, each passing a session security token with its
 * arguments. Each operation comes in three forms: a blocking call, a Begin/End pair that forwards
 * straight to the channel, and an event-based XAsync method. The event-based form hands
 * ClientBase.InvokeAsync an object[] of arguments and three cached delegates. ClientBase calls the
 * OnBegin helper to unpack the arguments and start the Begin call, then the OnEnd helper to pack
 * the results into an object[], then the OnCompleted helper, which wraps them in event args and
 * raises the XCompleted event. Each object[] must keep the same argument order as the indices its
 * OnBegin helper reads.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    using System;
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {

        /// <summary>
        /// Starts the call without blocking. Each of the three delegates is created the first time
        /// this runs and kept in its field, so later calls reuse it instead of allocating a new
        /// one. InvokeAsync captures the caller's synchronization context, so the completion
        /// callback runs on that context (the UI thread in a UI app) rather than on an I/O thread.
        /// </summary>
        public void CreateCollectionAsync(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreateCollectionDelegate == null)) {
                this.onBeginCreateCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateCollection);
            }
            if ((this.onEndCreateCollectionDelegate == null)) {
                this.onEndCreateCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateCollection);
            }
            if ((this.onCreateCollectionCompletedDelegate == null)) {
                this.onCreateCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCollectionCompleted);
            }
            // The arguments go in as channelId, collectionName, securityToken, and the begin
            // delegate must read them back at indices 0, 1 and 2 with exactly those types.
            // userState is passed through untouched and comes back in the completed event args. A
            // caller can use it to tell overlapping calls apart.
            base.InvokeAsync(this.onBeginCreateCollectionDelegate, new object[] {
                        channelId,
                        collectionName,
                        securityToken}, this.onEndCreateCollectionDelegate, this.onCreateCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies, then returns the reply object
        /// directly. A service fault or transport failure comes out of the channel as an exception,
        /// not as a return value.
        /// </summary>
        public Renmevik.DCPSecurity.Base.GetSharedUrlResult GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSharedUrl(contentReference, securityToken);
        }
        
        /// <summary>
        /// Starts the call through the Begin/End pattern directly on the channel. The callback
        /// fires when the call completes, and asyncState is exposed on the returned IAsyncResult.
        /// The EditorBrowsable attribute only hides this pair from default IntelliSense listings
        /// and has no effect at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSharedUrl(contentReference, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by BeginGetSharedUrl. It waits if the call is
        /// still running and rethrows any failure of the call, so it has to be called even when the
        /// caller only cares about errors.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.GetSharedUrlResult EndGetSharedUrl(System.IAsyncResult result) {
            return base.Channel.EndGetSharedUrl(result);
        }
        
        /// <summary>
        /// ClientBase.InvokeAsync calls this with the array built in GetSharedUrlAsync, where index
        /// 0 is the content reference and index 1 is the token. If the order changes on only one
        /// side, these casts throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetSharedUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetSharedUrl(contentReference, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array. ClientBase stores this array as
        /// InvokeAsyncCompletedEventArgs.Results, so e.Results[0] holds the GetSharedUrlResult.
        /// </summary>
        private object[] OnEndGetSharedUrl(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.GetSharedUrlResult retVal = this.EndGetSharedUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs once the call finishes; state is the InvokeAsyncCompletedEventArgs that ClientBase
        /// built. If no handler is attached to GetSharedUrlCompleted, the result and any error are
        /// dropped silently. Error, Cancelled and UserState are copied across unchanged, so a
        /// handler should check Error before reading the result.
        /// </summary>
        private void OnGetSharedUrlCompleted(object state) {
            if ((this.GetSharedUrlCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSharedUrlCompleted(this, new GetSharedUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state. With null state, a handler cannot tell
        /// overlapping GetSharedUrl calls apart from the event args alone.
        /// </summary>
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSharedUrlAsync(contentReference, securityToken, null);
        }
        
        /// <summary>
        /// Uses the same lazy setup as the other XAsync methods: each delegate field is filled once
        /// and then reused by every later call on this client instance.
        /// </summary>
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetSharedUrlDelegate == null)) {
                this.onBeginGetSharedUrlDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSharedUrl);
            }
            if ((this.onEndGetSharedUrlDelegate == null)) {
                this.onEndGetSharedUrlDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSharedUrl);
            }
            if ((this.onGetSharedUrlCompletedDelegate == null)) {
                this.onGetSharedUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSharedUrlCompleted);
            }
            // Returns at once. The result, or the error, arrives only through the
            // GetSharedUrlCompleted event.
            base.InvokeAsync(this.onBeginGetSharedUrlDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndGetSharedUrlDelegate, this.onGetSharedUrlCompletedDelegate, userState);
        }
        
        /// <summary>
        /// One service reply carries two strings: the return value, and prefix through the out
        /// parameter. The caller gets both from this single blocking call.
        /// </summary>
        public string LookupShortURL(out string prefix, string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.LookupShortURL(out prefix, shortName, securityToken);
        }
        
        /// <summary>
        /// Takes no prefix argument, because an out value exists only once the call has completed;
        /// EndLookupShortURL delivers it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLookupShortURL(string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLookupShortURL(shortName, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Delivers both outputs of the call: the return value, and prefix through out. Call it
        /// once for each IAsyncResult from BeginLookupShortURL; any failure of the call is rethrown
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndLookupShortURL(out string prefix, System.IAsyncResult result) {
            return base.Channel.EndLookupShortURL(out prefix, result);
        }
        
        /// <summary>
        /// Reads shortName at index 0 and the token at index 1, matching the array built in
        /// LookupShortURLAsync.
        /// </summary>
        private System.IAsyncResult OnBeginLookupShortURL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string shortName = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginLookupShortURL(shortName, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Packs both outputs with prefix at index 0 and the return value at index 1. Anything that
        /// reads e.Results for this operation relies on that order, so swapping the entries would
        /// silently swap the two strings.
        /// </summary>
        private object[] OnEndLookupShortURL(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(string), which is null, so prefix
            // holds a value before the out call overwrites it.
            string prefix = this.GetDefaultValueForInitialization<string>();
            string retVal = this.EndLookupShortURL(out prefix, result);
            return new object[] {
                    prefix,
                    retVal};
        }
        
        /// <summary>
        /// Raises LookupShortURLCompleted with the two-element Results array built by
        /// OnEndLookupShortURL. Nothing is raised, and any error is lost, when no handler is
        /// attached.
        /// </summary>
        private void OnLookupShortURLCompleted(object state) {
            if ((this.LookupShortURLCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.LookupShortURLCompleted(this, new LookupShortURLCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void LookupShortURLAsync(string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.LookupShortURLAsync(shortName, securityToken, null);
        }
        
        public void LookupShortURLAsync(string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginLookupShortURLDelegate == null)) {
                this.onBeginLookupShortURLDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginLookupShortURL);
            }
            if ((this.onEndLookupShortURLDelegate == null)) {
                this.onEndLookupShortURLDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndLookupShortURL);
            }
            if ((this.onLookupShortURLCompletedDelegate == null)) {
                this.onLookupShortURLCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLookupShortURLCompleted);
            }
            // The order shortName, then securityToken must match the indices read in
            // OnBeginLookupShortURL.
            base.InvokeAsync(this.onBeginLookupShortURLDelegate, new object[] {
                        shortName,
                        securityToken}, this.onEndLookupShortURLDelegate, this.onLookupShortURLCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns nothing, so success shows only as the call returning without an exception.
        /// </summary>
        public void LinkAccountToBrandedApp(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.LinkAccountToBrandedApp(channelId, securityToken);
        }
        
        /// <summary>
        /// The callback and asyncState behave as in the other Begin methods; the IAsyncResult must
        /// later be passed to EndLinkAccountToBrandedApp.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLinkAccountToBrandedApp(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLinkAccountToBrandedApp(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns nothing but must still be called with the matching IAsyncResult, because this is
        /// where a failed call throws.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLinkAccountToBrandedApp(System.IAsyncResult result) {
            base.Channel.EndLinkAccountToBrandedApp(result);
        }
        
        private System.IAsyncResult OnBeginLinkAccountToBrandedApp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // channelId was boxed as a long in LinkAccountToBrandedAppAsync. The (long) unboxing
            // works only because the boxed type is exactly long; unboxing a boxed int the same way
            // would throw.
            long channelId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginLinkAccountToBrandedApp(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no outputs, so this returns null instead of an array, and
        /// InvokeAsyncCompletedEventArgs.Results is then null.
        /// </summary>
        private object[] OnEndLinkAccountToBrandedApp(System.IAsyncResult result) {
            this.EndLinkAccountToBrandedApp(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because there is no result to carry; handlers see
        /// only Error, Cancelled and UserState.
        /// </summary>
        private void OnLinkAccountToBrandedAppCompleted(object state) {
            if ((this.LinkAccountToBrandedAppCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.LinkAccountToBrandedAppCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void LinkAccountToBrandedAppAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.LinkAccountToBrandedAppAsync(channelId, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other XAsync methods. The completed event reports only
        /// whether the call failed or was cancelled.
        /// </summary>
        public void LinkAccountToBrandedAppAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginLinkAccountToBrandedAppDelegate == null)) {
                this.onBeginLinkAccountToBrandedAppDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginLinkAccountToBrandedApp);
            }
            if ((this.onEndLinkAccountToBrandedAppDelegate == null)) {
                this.onEndLinkAccountToBrandedAppDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndLinkAccountToBrandedApp);
            }
            if ((this.onLinkAccountToBrandedAppCompletedDelegate == null)) {
                this.onLinkAccountToBrandedAppCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLinkAccountToBrandedAppCompleted);
            }
            // channelId and securityToken go in at indices 0 and 1, as
            // OnBeginLinkAccountToBrandedApp expects.
            base.InvokeAsync(this.onBeginLinkAccountToBrandedAppDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndLinkAccountToBrandedAppDelegate, this.onLinkAccountToBrandedAppCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's int unchanged. This client gives the value no meaning and does not
        /// check its range.
        /// </summary>
        public int CheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CheckContentAccess(contentReference, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Forwards straight to the channel. The matching EndCheckContentAccess returns the
            // same int the blocking call would.
            return base.Channel.BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCheckContentAccess(System.IAsyncResult result) {
            return base.Channel.EndCheckContentAccess(result);
        }
        
        /// <summary>
        /// Reads the content reference at index 0 and the token at index 1, the order used in
        /// CheckContentAccessAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCheckContentAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The int is boxed into the results array, so the completed event args hold it as an
        /// object at index 0.
        /// </summary>
        private object[] OnEndCheckContentAccess(System.IAsyncResult result) {
            int retVal = this.EndCheckContentAccess(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CheckContentAccessCompleted with the copied Results, Error, Cancelled and
        /// UserState. It is skipped when no handler is attached.
        /// </summary>
        private void OnCheckContentAccessCompleted(object state) {
            if ((this.CheckContentAccessCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckContentAccessCompleted(this, new CheckContentAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CheckContentAccessAsync(contentReference, securityToken, null);
        }
        
        public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCheckContentAccessDelegate == null)) {
                this.onBeginCheckContentAccessDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCheckContentAccess);
            }
            if ((this.onEndCheckContentAccessDelegate == null)) {
                this.onEndCheckContentAccessDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCheckContentAccess);
            }
            if ((this.onCheckContentAccessCompletedDelegate == null)) {
                this.onCheckContentAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckContentAccessCompleted);
            }
            // Returns at once. The access result arrives through CheckContentAccessCompleted on
            // the captured synchronization context.
            base.InvokeAsync(this.onBeginCheckContentAccessDelegate, new object[] {
                        contentReference,
                        securityToken}, this.onEndCheckContentAccessDelegate, this.onCheckContentAccessCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns whatever object the service deserializes, possibly null. This
        /// client adds no checks.
        /// </summary>
        public Renmevik.Library.Base.MDSegmentExtended GetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSegmentExtendedInfo(segmentId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MDSegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentExtendedInfo(result);
        }
        
        /// <summary>
        /// segmentId must have been boxed as a long for this unboxing to succeed; the token follows
        /// at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long segmentId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array holding the MDSegmentExtended reply.
        /// </summary>
        private object[] OnEndGetSegmentExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.MDSegmentExtended retVal = this.EndGetSegmentExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSegmentExtendedInfoCompleted with the copied Results, Error, Cancelled and
        /// UserState. It does nothing when no handler is attached.
        /// </summary>
        private void OnGetSegmentExtendedInfoCompleted(object state) {
            if ((this.GetSegmentExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentExtendedInfoCompleted(this, new GetSegmentExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void GetSegmentExtendedInfoAsync(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSegmentExtendedInfoAsync(segmentId, securityToken, null);
        }
        
        public void GetSegmentExtendedInfoAsync(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetSegmentExtendedInfoDelegate == null)) {
                this.onBeginGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfo);
            }
            if ((this.onEndGetSegmentExtendedInfoDelegate == null)) {
                this.onEndGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSegmentExtendedInfo);
            }
            if ((this.onGetSegmentExtendedInfoCompletedDelegate == null)) {
                this.onGetSegmentExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoCompleted);
            }
            // segmentId then securityToken, matching OnBeginGetSegmentExtendedInfo.
            base.InvokeAsync(this.onBeginGetSegmentExtendedInfoDelegate, new object[] {
                        segmentId,
                        securityToken}, this.onEndGetSegmentExtendedInfoDelegate, this.onGetSegmentExtendedInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two ids whose order matters: poolId comes first and matchId second. Both are
        /// longs, so swapping them at a call site compiles fine but asks for a different item.
        /// </summary>
        public Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetMatchExtendedInfo(poolId, matchId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchExtendedInfo(poolId, matchId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetMatchExtendedInfo(result);
        }
        
        /// <summary>
        /// Three inputs: poolId at index 0, matchId at index 1 and the token at index 2. Because
        /// both ids are longs, a swapped order in the array would not throw; it would just send the
        /// wrong ids.
        /// </summary>
        private System.IAsyncResult OnBeginGetMatchExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetMatchExtendedInfo(poolId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array holding the MatchExtended reply.
        /// </summary>
        private object[] OnEndGetMatchExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchExtended retVal = this.EndGetMatchExtendedInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetMatchExtendedInfoCompleted with the copied Results, Error, Cancelled and
        /// UserState. It does nothing when no handler is attached.
        /// </summary>
        private void OnGetMatchExtendedInfoCompleted(object state) {
            if ((this.GetMatchExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchExtendedInfoCompleted(this, new GetMatchExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void GetMatchExtendedInfoAsync(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetMatchExtendedInfoAsync(poolId, matchId, securityToken, null);
        }
        
        public void GetMatchExtendedInfoAsync(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetMatchExtendedInfoDelegate == null)) {
                this.onBeginGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetMatchExtendedInfo);
            }
            if ((this.onEndGetMatchExtendedInfoDelegate == null)) {
                this.onEndGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetMatchExtendedInfo);
            }
            if ((this.onGetMatchExtendedInfoCompletedDelegate == null)) {
                this.onGetMatchExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchExtendedInfoCompleted);
            }
            // The order poolId, matchId, securityToken must stay in step with the indices read in
            // OnBeginGetMatchExtendedInfo.
            base.InvokeAsync(this.onBeginGetMatchExtendedInfoDelegate, new object[] {
                        poolId,
                        matchId,
                        securityToken}, this.onEndGetMatchExtendedInfoDelegate, this.onGetMatchExtendedInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole id array in one request and gets one array back. This client does not
        /// check for a null or empty list, or that the reply has one entry per id; any such rule is
        /// left to the service.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetDocumentInfoList(docIdList, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDocumentInfoList(docIdList, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndGetDocumentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetDocumentInfoList(result);
        }
        
        /// <summary>
        /// The cast to long[] lets a null docIdList pass through as null, so a null list reaches
        /// the service call unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginGetDocumentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] docIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetDocumentInfoList(docIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The reply array goes into the results array as a single element, so e.Results[0] is the
        /// whole MatchBasic[].
        /// </summary>
        private object[] OnEndGetDocumentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndGetDocumentInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDocumentInfoListCompleted with the copied Results, Error, Cancelled and
        /// UserState. It does nothing when no handler is attached.
        /// </summary>
        private void OnGetDocumentInfoListCompleted(object state) {
            if ((this.GetDocumentInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentInfoListCompleted(this, new GetDocumentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void GetDocumentInfoListAsync(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetDocumentInfoListAsync(docIdList, securityToken, null);
        }
        
        public void GetDocumentInfoListAsync(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetDocumentInfoListDelegate == null)) {
                this.onBeginGetDocumentInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetDocumentInfoList);
            }
            if ((this.onEndGetDocumentInfoListDelegate == null)) {
                this.onEndGetDocumentInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetDocumentInfoList);
            }
            if ((this.onGetDocumentInfoListCompletedDelegate == null)) {
                this.onGetDocumentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentInfoListCompleted);
            }
            // The array is stored by reference in the object[], not copied, and is read back in
            // OnBeginGetDocumentInfoList.
            base.InvokeAsync(this.onBeginGetDocumentInfoListDelegate, new object[] {
                        docIdList,
                        securityToken}, this.onEndGetDocumentInfoListDelegate, this.onGetDocumentInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call for one collection id; the reply object is returned as-is.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetCollectionInfo(collectionId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionInfo(collectionId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionInfo(result);
        }
        
        /// <summary>
        /// Reads collectionId at index 0 and the token at index 1, as GetCollectionInfoAsync packs
        /// them.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetCollectionInfo(collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array holding the CollectionBasic reply.
        /// </summary>
        private object[] OnEndGetCollectionInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionBasic retVal = this.EndGetCollectionInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCollectionInfoCompleted with the copied Results, Error, Cancelled and
        /// UserState. It does nothing when no handler is attached.
        /// </summary>
        private void OnGetCollectionInfoCompleted(object state) {
            if ((this.GetCollectionInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionInfoCompleted(this, new GetCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state.
        /// </summary>
        public void GetCollectionInfoAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetCollectionInfoAsync(collectionId, securityToken, null);
        }
        
        public void GetCollectionInfoAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetCollectionInfoDelegate == null)) {
                this.onBeginGetCollectionInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetCollectionInfo);
            }
            if ((this.onEndGetCollectionInfoDelegate == null)) {
                this.onEndGetCollectionInfoDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetCollectionInfo);
            }
            if ((this.onGetCollectionInfoCompletedDelegate == null)) {
                this.onGetCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionInfoCompleted);
            }
            // collectionId then securityToken, matching OnBeginGetCollectionInfo.
            base.InvokeAsync(this.onBeginGetCollectionInfoDelegate, new object[] {
                        collectionId,
                        securityToken}, this.onEndGetCollectionInfoDelegate, this.onGetCollectionInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// excludeCommentSegmentType is passed to the service unchanged; this client does not
        /// filter anything, so what the flag does is decided on the service side.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordListWithIdList(result);
        }
        
        /// <summary>
        /// Reads matchId at index 0, the flag at index 1 and the token at index 2. The (bool)
        /// unboxing needs the boxed value to be exactly a bool.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentKeywordListWithIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array holding the KeywordListWithId[] reply.
        /// </summary>
        private object[] OnEndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordListWithId[] retVal = this.EndGetSegmentKeywordListWithIdList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSegmentKeywordListWithIdListCompleted with the copied Results, Error,
        /// Cancelled and UserState. It does nothing when no handler is attached.
        /// </summary>
        private void OnGetSegmentKeywordListWithIdListCompleted(object state) {
            if ((this.GetSegmentKeywordListWithIdListCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordListWithIdListCompleted(this, new GetSegmentKeywordListWithIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null user state; matchId and the flag are forwarded in the same
        /// order.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
    }
}
