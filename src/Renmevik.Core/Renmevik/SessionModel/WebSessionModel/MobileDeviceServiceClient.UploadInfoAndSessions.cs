/*
 * Forwards calls on a remote mobile-device service through the WCF ClientBase channel, for
 * operations that count and page pool upload information and open media upload session contexts.
 * Each operation is offered three ways: a blocking call, a Begin/End pair, and an event-based
 * Async method. The Async method lazily caches three delegates in fields of this class and hands
 * them to ClientBase.InvokeAsync. InvokeAsync runs the OnBegin delegate, which unpacks a
 * positional object array. It then runs the OnEnd delegate, which boxes the result, and posts the
 * OnCompleted delegate, which raises the matching Completed event.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;

namespace Renmevik.SessionModel.WebSessionModel {
public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {
    
    /// <summary>
    /// Unpacks the argument array by fixed position, so the index order here must match the array
    /// built in GetPoolCollectionInfoAsync. A value type at the wrong slot makes the cast throw
    /// InvalidCastException when the operation starts.
    /// </summary>
    private System.IAsyncResult OnBeginGetPoolCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind = ((www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum)(inValues[0]));
        long[] poolIdList = ((long[])(inValues[1]));
        int startIndex = ((int)(inValues[2]));
        int endIndex = ((int)(inValues[3]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[4]));
        // The callback and asyncState come from ClientBase.InvokeAsync, not from the caller, and
        // let ClientBase detect completion and then run the OnEnd delegate.
        return this.BeginGetPoolCollectionInfo(serviceKind, poolIdList, startIndex, endIndex, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Called by ClientBase once the Begin call has completed. It wraps the single return value in
    /// a one-element array, which reaches the event handler as
    /// InvokeAsyncCompletedEventArgs.Results.
    /// </summary>
    private object[] OnEndGetPoolCollectionInfo(System.IAsyncResult result) {
        // If the service call failed, EndGetPoolCollectionInfo throws here, and ClientBase reports
        // that exception as Error on the completion arguments instead of letting it escape.
        Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] retVal = this.EndGetPoolCollectionInfo(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Runs through the SendOrPostCallback that ClientBase posts to the synchronization context
    /// captured when InvokeAsync started, so on a UI thread the handler runs on that thread.
    /// </summary>
    private void OnGetPoolCollectionInfoCompleted(object state) {
        // With no handler subscribed, the result and any error are discarded without notice.
        if ((this.GetPoolCollectionInfoCompleted != null)) {
            // ClientBase passes its InvokeAsyncCompletedEventArgs as the untyped post state, so
            // this cast recovers the boxed results, the error, the cancel flag and the user token.
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            // On failure Results is null and Error holds the exception. UserState is handed back
            // unchanged so a handler can tell which call finished.
            this.GetPoolCollectionInfoCompleted(this, new GetPoolCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Passes a null userState, so handlers cannot tell apart several overlapping calls started
    /// through this overload.
    /// </summary>
    public void GetPoolCollectionInfoAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        this.GetPoolCollectionInfoAsync(serviceKind, poolIdList, startIndex, endIndex, securityToken, null);
    }
    
    /// <summary>
    /// Returns at once. The outcome arrives only through the GetPoolCollectionInfoCompleted event,
    /// which should be subscribed before this is called.
    /// </summary>
    public void GetPoolCollectionInfoAsync(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
        // Each of the three delegates is built on the first Async call and then reused, so later
        // calls allocate no new delegates for this operation.
        if ((this.onBeginGetPoolCollectionInfoDelegate == null)) {
            this.onBeginGetPoolCollectionInfoDelegate = new BeginOperationDelegate(this.OnBeginGetPoolCollectionInfo);
        }
        if ((this.onEndGetPoolCollectionInfoDelegate == null)) {
            this.onEndGetPoolCollectionInfoDelegate = new EndOperationDelegate(this.OnEndGetPoolCollectionInfo);
        }
        if ((this.onGetPoolCollectionInfoCompletedDelegate == null)) {
            this.onGetPoolCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPoolCollectionInfoCompleted);
        }
        // Packs serviceKind at 0, poolIdList at 1, startIndex at 2, endIndex at 3 and
        // securityToken at 4, the same slots that OnBeginGetPoolCollectionInfo reads. The int
        // arguments are boxed as int, which is the type that the unboxing casts there require.
        base.InvokeAsync(this.onBeginGetPoolCollectionInfoDelegate, new object[] {
                    serviceKind,
                    poolIdList,
                    startIndex,
                    endIndex,
                    securityToken}, this.onEndGetPoolCollectionInfoDelegate, this.onGetPoolCollectionInfoCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Blocks the calling thread until the service replies. The count comes straight from the
    /// channel with no client-side caching.
    /// </summary>
    public int CountUploadableContentPoolInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        return base.Channel.CountUploadableContentPoolInfo(token);
    }
    
    /// <summary>
    /// EditorBrowsable Advanced hides this from IntelliSense by default. Each IAsyncResult it
    /// returns should be passed once to EndCountUploadableContentPoolInfo to obtain the count.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCountUploadableContentPoolInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCountUploadableContentPoolInfo(token, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public int EndCountUploadableContentPoolInfo(System.IAsyncResult result) {
        return base.Channel.EndCountUploadableContentPoolInfo(result);
    }
    
    /// <summary>
    /// Reads the token from slot 0, the only entry that CountUploadableContentPoolInfoAsync places
    /// in the array.
    /// </summary>
    private System.IAsyncResult OnBeginCountUploadableContentPoolInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
        return this.BeginCountUploadableContentPoolInfo(token, callback, asyncState);
    }
    
    /// <summary>
    /// Boxes the int count into a one-element array because ClientBase carries every operation's
    /// results as object[].
    /// </summary>
    private object[] OnEndCountUploadableContentPoolInfo(System.IAsyncResult result) {
        int retVal = this.EndCountUploadableContentPoolInfo(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raised through the captured synchronization context. If nobody listens, the count is
    /// discarded.
    /// </summary>
    private void OnCountUploadableContentPoolInfoCompleted(object state) {
        if ((this.CountUploadableContentPoolInfoCompleted != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            // The event arguments wrap e.Results, so a handler reading the count after a failed
            // call finds no result and should check Error first.
            this.CountUploadableContentPoolInfoCompleted(this, new CountUploadableContentPoolInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Convenience overload with a null user token.
    /// </summary>
    public void CountUploadableContentPoolInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        this.CountUploadableContentPoolInfoAsync(token, null);
    }
    
    /// <summary>
    /// Same lazy delegate caching as the other Async methods. The three delegates for this
    /// operation are stored in their own fields and are never shared with another operation.
    /// </summary>
    public void CountUploadableContentPoolInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
        if ((this.onBeginCountUploadableContentPoolInfoDelegate == null)) {
            this.onBeginCountUploadableContentPoolInfoDelegate = new BeginOperationDelegate(this.OnBeginCountUploadableContentPoolInfo);
        }
        if ((this.onEndCountUploadableContentPoolInfoDelegate == null)) {
            this.onEndCountUploadableContentPoolInfoDelegate = new EndOperationDelegate(this.OnEndCountUploadableContentPoolInfo);
        }
        if ((this.onCountUploadableContentPoolInfoCompletedDelegate == null)) {
            this.onCountUploadableContentPoolInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountUploadableContentPoolInfoCompleted);
        }
        // A single-element array whose index 0 holds the token, matching
        // OnBeginCountUploadableContentPoolInfo.
        base.InvokeAsync(this.onBeginCountUploadableContentPoolInfoDelegate, new object[] {
                    token}, this.onEndCountUploadableContentPoolInfoDelegate, this.onCountUploadableContentPoolInfoCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards startIndex and endIndex unchanged. Nothing here checks that startIndex does not
    /// exceed endIndex or that either is non-negative, so range rules are whatever the service
    /// enforces.
    /// </summary>
    public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        return base.Channel.GetUploadableContentPoolInfoListWithPaging(startIndex, endIndex, securityToken);
    }
    
    /// <summary>
    /// Advanced-only Begin half of the paging call. The matching End method returns the array.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUploadableContentPoolInfoListWithPaging(startIndex, endIndex, securityToken, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging(System.IAsyncResult result) {
        return base.Channel.EndGetUploadableContentPoolInfoListWithPaging(result);
    }
    
    /// <summary>
    /// Slot order is startIndex 0, endIndex 1, securityToken 2. Swapping the two int slots would
    /// still cast without error but would silently request a different range.
    /// </summary>
    private System.IAsyncResult OnBeginGetUploadableContentPoolInfoListWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
        int startIndex = ((int)(inValues[0]));
        int endIndex = ((int)(inValues[1]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
        return this.BeginGetUploadableContentPoolInfoListWithPaging(startIndex, endIndex, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the MDContentPoolUploadInfo array in a single object slot, so the array itself, not
    /// its elements, is the one result.
    /// </summary>
    private object[] OnEndGetUploadableContentPoolInfoListWithPaging(System.IAsyncResult result) {
        Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] retVal = this.EndGetUploadableContentPoolInfoListWithPaging(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raised on the context captured at InvokeAsync time, and only when a handler is attached.
    /// </summary>
    private void OnGetUploadableContentPoolInfoListWithPagingCompleted(object state) {
        if ((this.GetUploadableContentPoolInfoListWithPagingCompleted != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUploadableContentPoolInfoListWithPagingCompleted(this, new GetUploadableContentPoolInfoListWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that omits userState and passes null.
    /// </summary>
    public void GetUploadableContentPoolInfoListWithPagingAsync(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        this.GetUploadableContentPoolInfoListWithPagingAsync(startIndex, endIndex, securityToken, null);
    }
    
    /// <summary>
    /// Builds or reuses the three cached delegates for the paging call and then starts it through
    /// ClientBase.InvokeAsync.
    /// </summary>
    public void GetUploadableContentPoolInfoListWithPagingAsync(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
        if ((this.onBeginGetUploadableContentPoolInfoListWithPagingDelegate == null)) {
            this.onBeginGetUploadableContentPoolInfoListWithPagingDelegate = new BeginOperationDelegate(this.OnBeginGetUploadableContentPoolInfoListWithPaging);
        }
        if ((this.onEndGetUploadableContentPoolInfoListWithPagingDelegate == null)) {
            this.onEndGetUploadableContentPoolInfoListWithPagingDelegate = new EndOperationDelegate(this.OnEndGetUploadableContentPoolInfoListWithPaging);
        }
        if ((this.onGetUploadableContentPoolInfoListWithPagingCompletedDelegate == null)) {
            this.onGetUploadableContentPoolInfoListWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploadableContentPoolInfoListWithPagingCompleted);
        }
        // The order startIndex, endIndex, securityToken must stay in step with the reads in
        // OnBeginGetUploadableContentPoolInfoListWithPaging.
        base.InvokeAsync(this.onBeginGetUploadableContentPoolInfoListWithPagingDelegate, new object[] {
                    startIndex,
                    endIndex,
                    securityToken}, this.onEndGetUploadableContentPoolInfoListWithPagingDelegate, this.onGetUploadableContentPoolInfoListWithPagingCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Passes selector to the service as a plain int without range checking, so any int value
    /// reaches the server.
    /// </summary>
    public int CountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        return base.Channel.CountUploadableContentPoolInfo2(selector, token);
    }
    
    /// <summary>
    /// Advanced-only Begin half of the selector-based count.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCountUploadableContentPoolInfo2(selector, token, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public int EndCountUploadableContentPoolInfo2(System.IAsyncResult result) {
        return base.Channel.EndCountUploadableContentPoolInfo2(result);
    }
    
    /// <summary>
    /// Here selector is at slot 0 and token at slot 1. The paging variant below puts selector at
    /// slot 2, so the two layouts must not be mixed up.
    /// </summary>
    private System.IAsyncResult OnBeginCountUploadableContentPoolInfo2(object[] inValues, System.AsyncCallback callback, object asyncState) {
        int selector = ((int)(inValues[0]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
        return this.BeginCountUploadableContentPoolInfo2(selector, token, callback, asyncState);
    }
    
    /// <summary>
    /// Boxes the int result for transport through InvokeAsyncCompletedEventArgs.Results.
    /// </summary>
    private object[] OnEndCountUploadableContentPoolInfo2(System.IAsyncResult result) {
        int retVal = this.EndCountUploadableContentPoolInfo2(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// No handler means the count and any error are dropped.
    /// </summary>
    private void OnCountUploadableContentPoolInfo2Completed(object state) {
        if ((this.CountUploadableContentPoolInfo2Completed != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.CountUploadableContentPoolInfo2Completed(this, new CountUploadableContentPoolInfo2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void CountUploadableContentPoolInfo2Async(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        this.CountUploadableContentPoolInfo2Async(selector, token, null);
    }
    
    /// <summary>
    /// Same lazy three-delegate setup, using fields kept only for this operation.
    /// </summary>
    public void CountUploadableContentPoolInfo2Async(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
        if ((this.onBeginCountUploadableContentPoolInfo2Delegate == null)) {
            this.onBeginCountUploadableContentPoolInfo2Delegate = new BeginOperationDelegate(this.OnBeginCountUploadableContentPoolInfo2);
        }
        if ((this.onEndCountUploadableContentPoolInfo2Delegate == null)) {
            this.onEndCountUploadableContentPoolInfo2Delegate = new EndOperationDelegate(this.OnEndCountUploadableContentPoolInfo2);
        }
        if ((this.onCountUploadableContentPoolInfo2CompletedDelegate == null)) {
            this.onCountUploadableContentPoolInfo2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountUploadableContentPoolInfo2Completed);
        }
        // selector at index 0, token at index 1, as OnBeginCountUploadableContentPoolInfo2
        // expects.
        base.InvokeAsync(this.onBeginCountUploadableContentPoolInfo2Delegate, new object[] {
                    selector,
                    token}, this.onEndCountUploadableContentPoolInfo2Delegate, this.onCountUploadableContentPoolInfo2CompletedDelegate, userState);
    }
    
    /// <summary>
    /// Combines the paging range with the selector. A count from CountUploadableContentPoolInfo2
    /// with the same selector can bound the endIndex a caller asks for, but nothing here enforces
    /// that.
    /// </summary>
    public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        return base.Channel.GetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken);
    }
    
    /// <summary>
    /// Advanced-only Begin half of the selector-based paging call.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result) {
        return base.Channel.EndGetUploadableContentPoolInfoListWithPaging2(result);
    }
    
    /// <summary>
    /// Layout is startIndex 0, endIndex 1, selector 2, securityToken 3. All three ints cast cleanly
    /// in any order, so a misordered array would send wrong values without any exception.
    /// </summary>
    private System.IAsyncResult OnBeginGetUploadableContentPoolInfoListWithPaging2(object[] inValues, System.AsyncCallback callback, object asyncState) {
        int startIndex = ((int)(inValues[0]));
        int endIndex = ((int)(inValues[1]));
        int selector = ((int)(inValues[2]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
        return this.BeginGetUploadableContentPoolInfoListWithPaging2(startIndex, endIndex, selector, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the returned page as the single boxed result.
    /// </summary>
    private object[] OnEndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result) {
        Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] retVal = this.EndGetUploadableContentPoolInfoListWithPaging2(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Forwards Results, Error, Cancelled and UserState into the typed event arguments for this
    /// operation.
    /// </summary>
    private void OnGetUploadableContentPoolInfoListWithPaging2Completed(object state) {
        if ((this.GetUploadableContentPoolInfoListWithPaging2Completed != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUploadableContentPoolInfoListWithPaging2Completed(this, new GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null user token.
    /// </summary>
    public void GetUploadableContentPoolInfoListWithPaging2Async(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        this.GetUploadableContentPoolInfoListWithPaging2Async(startIndex, endIndex, selector, securityToken, null);
    }
    
    /// <summary>
    /// Creates the cached delegates on first use, then starts the call.
    /// </summary>
    public void GetUploadableContentPoolInfoListWithPaging2Async(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
        if ((this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate == null)) {
            this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate = new BeginOperationDelegate(this.OnBeginGetUploadableContentPoolInfoListWithPaging2);
        }
        if ((this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate == null)) {
            this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate = new EndOperationDelegate(this.OnEndGetUploadableContentPoolInfoListWithPaging2);
        }
        if ((this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate == null)) {
            this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploadableContentPoolInfoListWithPaging2Completed);
        }
        // Array order must equal the reads in OnBeginGetUploadableContentPoolInfoListWithPaging2:
        // startIndex, endIndex, selector, token.
        base.InvokeAsync(this.onBeginGetUploadableContentPoolInfoListWithPaging2Delegate, new object[] {
                    startIndex,
                    endIndex,
                    selector,
                    securityToken}, this.onEndGetUploadableContentPoolInfoListWithPaging2Delegate, this.onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate, userState);
    }
    
    /// <summary>
    /// The poolIdList array reference goes to the channel as given. A null or empty list is not
    /// rejected on the client, so its meaning is left to the service.
    /// </summary>
    public int CountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        return base.Channel.CountPoolCollectionUploadInfo(poolIdList, token);
    }
    
    /// <summary>
    /// Advanced-only Begin half of the pool collection count.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCountPoolCollectionUploadInfo(poolIdList, token, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public int EndCountPoolCollectionUploadInfo(System.IAsyncResult result) {
        return base.Channel.EndCountPoolCollectionUploadInfo(result);
    }
    
    /// <summary>
    /// Casts slot 0 back to long[] and slot 1 to the token. Storing a different array type, such as
    /// int[], in slot 0 would fail this cast.
    /// </summary>
    private System.IAsyncResult OnBeginCountPoolCollectionUploadInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long[] poolIdList = ((long[])(inValues[0]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
        return this.BeginCountPoolCollectionUploadInfo(poolIdList, token, callback, asyncState);
    }
    
    /// <summary>
    /// Boxes the count for ClientBase.
    /// </summary>
    private object[] OnEndCountPoolCollectionUploadInfo(System.IAsyncResult result) {
        int retVal = this.EndCountPoolCollectionUploadInfo(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises the completion event only when a handler exists.
    /// </summary>
    private void OnCountPoolCollectionUploadInfoCompleted(object state) {
        if ((this.CountPoolCollectionUploadInfoCompleted != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.CountPoolCollectionUploadInfoCompleted(this, new CountPoolCollectionUploadInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void CountPoolCollectionUploadInfoAsync(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        this.CountPoolCollectionUploadInfoAsync(poolIdList, token, null);
    }
    
    /// <summary>
    /// Lazy delegate setup, then InvokeAsync with poolIdList and token.
    /// </summary>
    public void CountPoolCollectionUploadInfoAsync(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
        if ((this.onBeginCountPoolCollectionUploadInfoDelegate == null)) {
            this.onBeginCountPoolCollectionUploadInfoDelegate = new BeginOperationDelegate(this.OnBeginCountPoolCollectionUploadInfo);
        }
        if ((this.onEndCountPoolCollectionUploadInfoDelegate == null)) {
            this.onEndCountPoolCollectionUploadInfoDelegate = new EndOperationDelegate(this.OnEndCountPoolCollectionUploadInfo);
        }
        if ((this.onCountPoolCollectionUploadInfoCompletedDelegate == null)) {
            this.onCountPoolCollectionUploadInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountPoolCollectionUploadInfoCompleted);
        }
        // Index 0 holds poolIdList and index 1 holds the token, matching
        // OnBeginCountPoolCollectionUploadInfo.
        base.InvokeAsync(this.onBeginCountPoolCollectionUploadInfoDelegate, new object[] {
                    poolIdList,
                    token}, this.onEndCountPoolCollectionUploadInfoDelegate, this.onCountPoolCollectionUploadInfoCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Pages over the pools named in poolIdList. A caller would typically get the total first from
    /// CountPoolCollectionUploadInfo with the same list and then choose startIndex and endIndex
    /// within it.
    /// </summary>
    public Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        return base.Channel.GetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token);
    }
    
    /// <summary>
    /// Advanced-only Begin half of the pool collection paging call.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] EndGetPoolCollectionUploadInfo(System.IAsyncResult result) {
        return base.Channel.EndGetPoolCollectionUploadInfo(result);
    }
    
    /// <summary>
    /// Layout is poolIdList 0, startIndex 1, endIndex 2, token 3. This differs from
    /// GetPoolCollectionInfo, where serviceKind occupies slot 0 and the list sits at 1.
    /// </summary>
    private System.IAsyncResult OnBeginGetPoolCollectionUploadInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long[] poolIdList = ((long[])(inValues[0]));
        int startIndex = ((int)(inValues[1]));
        int endIndex = ((int)(inValues[2]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
        return this.BeginGetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token, callback, asyncState);
    }
    
    /// <summary>
    /// The result array travels as one boxed entry.
    /// </summary>
    private object[] OnEndGetPoolCollectionUploadInfo(System.IAsyncResult result) {
        Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] retVal = this.EndGetPoolCollectionUploadInfo(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Delivered on the captured synchronization context when a handler is attached.
    /// </summary>
    private void OnGetPoolCollectionUploadInfoCompleted(object state) {
        if ((this.GetPoolCollectionUploadInfoCompleted != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.GetPoolCollectionUploadInfoCompleted(this, new GetPoolCollectionUploadInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Passes null for userState.
    /// </summary>
    public void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
        this.GetPoolCollectionUploadInfoAsync(poolIdList, startIndex, endIndex, token, null);
    }
    
    /// <summary>
    /// Same cached-delegate pattern as the other Async methods in this class.
    /// </summary>
    public void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
        if ((this.onBeginGetPoolCollectionUploadInfoDelegate == null)) {
            this.onBeginGetPoolCollectionUploadInfoDelegate = new BeginOperationDelegate(this.OnBeginGetPoolCollectionUploadInfo);
        }
        if ((this.onEndGetPoolCollectionUploadInfoDelegate == null)) {
            this.onEndGetPoolCollectionUploadInfoDelegate = new EndOperationDelegate(this.OnEndGetPoolCollectionUploadInfo);
        }
        if ((this.onGetPoolCollectionUploadInfoCompletedDelegate == null)) {
            this.onGetPoolCollectionUploadInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPoolCollectionUploadInfoCompleted);
        }
        // Order poolIdList, startIndex, endIndex, token, which OnBeginGetPoolCollectionUploadInfo
        // reads back by index.
        base.InvokeAsync(this.onBeginGetPoolCollectionUploadInfoDelegate, new object[] {
                    poolIdList,
                    startIndex,
                    endIndex,
                    token}, this.onEndGetPoolCollectionUploadInfoDelegate, this.onGetPoolCollectionUploadInfoCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Sends the CBSUploadContextRequest for the given collectionId and returns the acknowledgement
    /// the service builds.
    /// </summary>
    public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        return base.Channel.CreateMediaUploadSessionContext(collectionId, request, securityToken);
    }
    
    /// <summary>
    /// Advanced-only Begin half of upload context creation.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCreateMediaUploadSessionContext(collectionId, request, securityToken, callback, asyncState);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContext(System.IAsyncResult result) {
        return base.Channel.EndCreateMediaUploadSessionContext(result);
    }
    
    /// <summary>
    /// collectionId was boxed as long by the Async method, so the (long) unbox works. An int boxed
    /// into this slot would throw InvalidCastException, because unboxing must name the exact boxed
    /// type.
    /// </summary>
    private System.IAsyncResult OnBeginCreateMediaUploadSessionContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long collectionId = ((long)(inValues[0]));
        Renmevik.Library.Web.CBSUploadContextRequest request = ((Renmevik.Library.Web.CBSUploadContextRequest)(inValues[1]));
        Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
        return this.BeginCreateMediaUploadSessionContext(collectionId, request, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the acknowledgement object as the single result.
    /// </summary>
    private object[] OnEndCreateMediaUploadSessionContext(System.IAsyncResult result) {
        Renmevik.Library.Web.CBSUploadContextAck retVal = this.EndCreateMediaUploadSessionContext(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Hands the acknowledgement, or the error, to subscribers of
    /// CreateMediaUploadSessionContextCompleted.
    /// </summary>
    private void OnCreateMediaUploadSessionContextCompleted(object state) {
        if ((this.CreateMediaUploadSessionContextCompleted != null)) {
            System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
            this.CreateMediaUploadSessionContextCompleted(this, new CreateMediaUploadSessionContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null user token.
    /// </summary>
    public void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        this.CreateMediaUploadSessionContextAsync(collectionId, request, securityToken, null);
    }
    
    /// <summary>
    /// Builds the cached delegates once, then starts upload context creation through InvokeAsync.
    /// </summary>
    public void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
        if ((this.onBeginCreateMediaUploadSessionContextDelegate == null)) {
            this.onBeginCreateMediaUploadSessionContextDelegate = new BeginOperationDelegate(this.OnBeginCreateMediaUploadSessionContext);
        }
        if ((this.onEndCreateMediaUploadSessionContextDelegate == null)) {
            this.onEndCreateMediaUploadSessionContextDelegate = new EndOperationDelegate(this.OnEndCreateMediaUploadSessionContext);
        }
        if ((this.onCreateMediaUploadSessionContextCompletedDelegate == null)) {
            this.onCreateMediaUploadSessionContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateMediaUploadSessionContextCompleted);
        }
        // collectionId at 0, request at 1, securityToken at 2, in the order
        // OnBeginCreateMediaUploadSessionContext unpacks them.
        base.InvokeAsync(this.onBeginCreateMediaUploadSessionContextDelegate, new object[] {
                    collectionId,
                    request,
                    securityToken}, this.onEndCreateMediaUploadSessionContextDelegate, this.onCreateMediaUploadSessionContextCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Same request and acknowledgement types as CreateMediaUploadSessionContext, but the target is
    /// a content pool chosen by poolId rather than a collection. The call blocks until the service
    /// answers.
    /// </summary>
    public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
        return base.Channel.CreateMediaUploadSessionContextForContentPool(poolId, request, securityToken);
    }
}
}
