/*
 * Wraps each remote operation of the WebPlayerDataServiceWCF contract three ways: as a Begin/End
 * pair that forwards to the channel, as a private trio of begin, end and completion adapters, and
 * as a public event-based Async method. Calling a public Async method fills in any of its three
 * cached delegate fields still null, packs its arguments into an object array and passes
 * everything to ClientBase.InvokeAsync. InvokeAsync calls the begin adapter, which unpacks the
 * array by position and calls the explicit Begin method. When the call finishes, the end adapter
 * wraps the single result in a one-element array. The completion adapter then raises the matching
 * Completed event, so callers subscribe before calling the Async method.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Library.Web
{
public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
    /// <summary>
    /// Starts the version request with no operation arguments and reports the result through the
    /// completion delegate; userState comes back unchanged in the completed event arguments, so a
    /// caller can match replies to requests.
    /// </summary>
    public void GetWebServiceVersionAsync(object userState) {
        // Each delegate is built on the first call and kept in its field, so later calls reuse the
        // same instance. All Async methods below follow this same three-step check before calling
        // InvokeAsync.
        if ((this.onBeginGetWebServiceVersionDelegate == null)) {
            this.onBeginGetWebServiceVersionDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetWebServiceVersion);
        }
        if ((this.onEndGetWebServiceVersionDelegate == null)) {
            this.onEndGetWebServiceVersionDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetWebServiceVersion);
        }
        if ((this.onGetWebServiceVersionCompletedDelegate == null)) {
            this.onGetWebServiceVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWebServiceVersionCompleted);
        }
        // Null is passed as the input array because this operation has no arguments to pack, so
        // the begin delegate receives null in place of inValues.
        base.InvokeAsync(this.onBeginGetWebServiceVersionDelegate, null, this.onEndGetWebServiceVersionDelegate, this.onGetWebServiceVersionCompletedDelegate, userState);
    }

    /// <summary>
    /// Explicit interface implementation that hands the call straight to the channel proxy;
    /// EditorBrowsable Advanced keeps it out of the default IntelliSense list so callers are
    /// steered to the event-based GetUserInfoAsync.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetUserInfo(string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUserInfo(securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Completes the call started by BeginGetUserInfo; the IAsyncResult must be the one that Begin
    /// returned, and any fault from the service surfaces here as an exception.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.UserInfo Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetUserInfo(System.IAsyncResult result) {
        return base.Channel.EndGetUserInfo(result);
    }
    
    /// <summary>
    /// Begin adapter for InvokeAsync: inValues is the array built in GetUserInfoAsync, so index 0
    /// must hold the security token string.
    /// </summary>
    private System.IAsyncResult OnBeginGetUserInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string securityToken = ((string)(inValues[0]));
        // The cast to the contract interface is needed because BeginGetUserInfo is an explicit
        // implementation and cannot be reached through this class type directly.
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetUserInfo(securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// End adapter: InvokeAsync expects the results as an object array, so the single UserInfo is
    /// wrapped as element 0. An exception thrown by EndGetUserInfo is caught by InvokeAsync and
    /// passed on as the Error of the completed event.
    /// </summary>
    private object[] OnEndGetUserInfo(System.IAsyncResult result) {
        Renmevik.DCPSecurity.Base.UserInfo retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetUserInfo(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Completion adapter posted by InvokeAsync through the synchronization context captured when
    /// the Async method was called, so handlers run in that context, such as a UI thread.
    /// </summary>
    private void OnGetUserInfoCompleted(object state) {
        // With no subscribers the result is simply dropped; nothing else keeps or reports it.
        if ((this.GetUserInfoCompleted != null)) {
            // InvokeAsync always hands this callback its InvokeAsyncCompletedEventArgs as the
            // state object, so the cast holds.
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            // Results is the array from OnEndGetUserInfo; the typed event arguments receive it
            // along with the error, cancel flag and caller state.
            this.GetUserInfoCompleted(this, new Renmevik.Library.Web.GetUserInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Convenience overload that passes null as userState.
    /// </summary>
    public void GetUserInfoAsync(string securityToken) {
        this.GetUserInfoAsync(securityToken, null);
    }
    
    /// <summary>
    /// Starts GetUserInfo asynchronously; the method returns right away and the outcome arrives
    /// only through GetUserInfoCompleted.
    /// </summary>
    public void GetUserInfoAsync(string securityToken, object userState) {
        if ((this.onBeginGetUserInfoDelegate == null)) {
            this.onBeginGetUserInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserInfo);
        }
        if ((this.onEndGetUserInfoDelegate == null)) {
            this.onEndGetUserInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserInfo);
        }
        if ((this.onGetUserInfoCompletedDelegate == null)) {
            this.onGetUserInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoCompleted);
        }
        // The array must list the arguments in the order OnBeginGetUserInfo reads them back, here
        // just the token at index 0.
        base.InvokeAsync(this.onBeginGetUserInfoDelegate, new object[] {
                    securityToken}, this.onEndGetUserInfoDelegate, this.onGetUserInfoCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards to the channel with the channel id and token in contract order.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetUserChannelRights(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUserChannelRights(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the UserChannelRights from the finished call; a service fault is thrown from here.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.UserChannelRights Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetUserChannelRights(System.IAsyncResult result) {
        return base.Channel.EndGetUserChannelRights(result);
    }
    
    /// <summary>
    /// Unpacks by position: index 0 is the channel id and index 1 the token, matching the array
    /// built in GetUserChannelRightsAsync.
    /// </summary>
    private System.IAsyncResult OnBeginGetUserChannelRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
        // Unboxing needs a boxed long exactly; that holds because the Async method boxes its long
        // parameter, but an array built with an int in this slot would throw InvalidCastException.
        long channelId = ((long)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetUserChannelRights(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the rights object as the only element of the results array.
    /// </summary>
    private object[] OnEndGetUserChannelRights(System.IAsyncResult result) {
        Renmevik.DCPSecurity.Base.UserChannelRights retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetUserChannelRights(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises GetUserChannelRightsCompleted only when it has handlers; the typed arguments read the
    /// result from element 0 of Results.
    /// </summary>
    private void OnGetUserChannelRightsCompleted(object state) {
        if ((this.GetUserChannelRightsCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUserChannelRightsCompleted(this, new Renmevik.Library.Web.GetUserChannelRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Same as the three-argument overload with a null userState.
    /// </summary>
    public void GetUserChannelRightsAsync(long channelId, string securityToken) {
        this.GetUserChannelRightsAsync(channelId, securityToken, null);
    }
    
    /// <summary>
    /// Starts the channel rights lookup; repeated calls reuse the cached delegates and each call
    /// gets its own completion.
    /// </summary>
    public void GetUserChannelRightsAsync(long channelId, string securityToken, object userState) {
        if ((this.onBeginGetUserChannelRightsDelegate == null)) {
            this.onBeginGetUserChannelRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserChannelRights);
        }
        if ((this.onEndGetUserChannelRightsDelegate == null)) {
            this.onEndGetUserChannelRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserChannelRights);
        }
        if ((this.onGetUserChannelRightsCompletedDelegate == null)) {
            this.onGetUserChannelRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserChannelRightsCompleted);
        }
        // Order here is channelId then securityToken; swapping them would break the casts in
        // OnBeginGetUserChannelRights.
        base.InvokeAsync(this.onBeginGetUserChannelRightsDelegate, new object[] {
                    channelId,
                    securityToken}, this.onEndGetUserChannelRightsDelegate, this.onGetUserChannelRightsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the channel id, collection id and token to the channel in contract order.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetUserCollectionRights(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUserCollectionRights(channelId, collectionId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the collection rights call and returns its UserCollectionRights.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.UserCollectionRights Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetUserCollectionRights(System.IAsyncResult result) {
        return base.Channel.EndGetUserCollectionRights(result);
    }
    
    /// <summary>
    /// For GetUserCollectionRightsAsync(5, 12, token) the array is {5L, 12L, token}, so index 0
    /// gives channelId 5, index 1 gives collectionId 12 and index 2 gives the token.
    /// </summary>
    private System.IAsyncResult OnBeginGetUserCollectionRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        long collectionId = ((long)(inValues[1]));
        string securityToken = ((string)(inValues[2]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetUserCollectionRights(channelId, collectionId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the single UserCollectionRights result for InvokeAsync.
    /// </summary>
    private object[] OnEndGetUserCollectionRights(System.IAsyncResult result) {
        Renmevik.DCPSecurity.Base.UserCollectionRights retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetUserCollectionRights(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Builds the typed event arguments from the InvokeAsync state and raises
    /// GetUserCollectionRightsCompleted if anyone listens.
    /// </summary>
    private void OnGetUserCollectionRightsCompleted(object state) {
        if ((this.GetUserCollectionRightsCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUserCollectionRightsCompleted(this, new Renmevik.Library.Web.GetUserCollectionRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void GetUserCollectionRightsAsync(long channelId, long collectionId, string securityToken) {
        this.GetUserCollectionRightsAsync(channelId, collectionId, securityToken, null);
    }
    
    /// <summary>
    /// Starts the collection rights lookup through the shared InvokeAsync path.
    /// </summary>
    public void GetUserCollectionRightsAsync(long channelId, long collectionId, string securityToken, object userState) {
        if ((this.onBeginGetUserCollectionRightsDelegate == null)) {
            this.onBeginGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUserCollectionRights);
        }
        if ((this.onEndGetUserCollectionRightsDelegate == null)) {
            this.onEndGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUserCollectionRights);
        }
        if ((this.onGetUserCollectionRightsCompletedDelegate == null)) {
            this.onGetUserCollectionRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCollectionRightsCompleted);
        }
        // The three values are packed in the positions OnBeginGetUserCollectionRights expects:
        // channel, collection, token.
        base.InvokeAsync(this.onBeginGetUserCollectionRightsDelegate, new object[] {
                    channelId,
                    collectionId,
                    securityToken}, this.onEndGetUserCollectionRightsDelegate, this.onGetUserCollectionRightsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the player settings request for a channel and token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetVideoPlayerSettings(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetVideoPlayerSettings(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the VideoPlayerSettings of the completed call.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Web.VideoPlayerSettings Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetVideoPlayerSettings(System.IAsyncResult result) {
        return base.Channel.EndGetVideoPlayerSettings(result);
    }
    
    /// <summary>
    /// Index 0 holds the boxed channel id and index 1 the token, as packed by
    /// GetVideoPlayerSettingsAsync.
    /// </summary>
    private System.IAsyncResult OnBeginGetVideoPlayerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetVideoPlayerSettings(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Single-element results array holding the settings object.
    /// </summary>
    private object[] OnEndGetVideoPlayerSettings(System.IAsyncResult result) {
        Renmevik.Library.Web.VideoPlayerSettings retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetVideoPlayerSettings(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Completed handler for the settings call; it casts the posted state and raises
    /// GetVideoPlayerSettingsCompleted when subscribed.
    /// </summary>
    private void OnGetVideoPlayerSettingsCompleted(object state) {
        if ((this.GetVideoPlayerSettingsCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetVideoPlayerSettingsCompleted(this, new Renmevik.Library.Web.GetVideoPlayerSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void GetVideoPlayerSettingsAsync(long channelId, string securityToken) {
        this.GetVideoPlayerSettingsAsync(channelId, securityToken, null);
    }
    
    /// <summary>
    /// Starts the settings request; its result is available only through
    /// GetVideoPlayerSettingsCompleted.
    /// </summary>
    public void GetVideoPlayerSettingsAsync(long channelId, string securityToken, object userState) {
        if ((this.onBeginGetVideoPlayerSettingsDelegate == null)) {
            this.onBeginGetVideoPlayerSettingsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetVideoPlayerSettings);
        }
        if ((this.onEndGetVideoPlayerSettingsDelegate == null)) {
            this.onEndGetVideoPlayerSettingsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetVideoPlayerSettings);
        }
        if ((this.onGetVideoPlayerSettingsCompletedDelegate == null)) {
            this.onGetVideoPlayerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoPlayerSettingsCompleted);
        }
        // channelId is boxed into the array here, which is why the begin adapter can unbox it as
        // long.
        base.InvokeAsync(this.onBeginGetVideoPlayerSettingsDelegate, new object[] {
                    channelId,
                    securityToken}, this.onEndGetVideoPlayerSettingsDelegate, this.onGetVideoPlayerSettingsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the content reference to the channel; this operation takes no security token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginContentExistsInDatabase(contentReference, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the boolean answer of the completed existence check.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    bool Renmevik.Library.Web.WebPlayerDataServiceWCF.EndContentExistsInDatabase(System.IAsyncResult result) {
        return base.Channel.EndContentExistsInDatabase(result);
    }
    
    /// <summary>
    /// Index 0 must be a DCPReference; it is the only packed argument.
    /// </summary>
    private System.IAsyncResult OnBeginContentExistsInDatabase(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginContentExistsInDatabase(contentReference, callback, asyncState);
    }
    
    /// <summary>
    /// The bool is boxed into the results array, so the completed event arguments have to unbox it
    /// from element 0.
    /// </summary>
    private object[] OnEndContentExistsInDatabase(System.IAsyncResult result) {
        bool retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndContentExistsInDatabase(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises ContentExistsInDatabaseCompleted with the boxed result, error and user state.
    /// </summary>
    private void OnContentExistsInDatabaseCompleted(object state) {
        if ((this.ContentExistsInDatabaseCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.ContentExistsInDatabaseCompleted(this, new Renmevik.Library.Web.ContentExistsInDatabaseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference) {
        this.ContentExistsInDatabaseAsync(contentReference, null);
    }
    
    /// <summary>
    /// Starts the existence check; the delegates are created once and reused.
    /// </summary>
    public void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference, object userState) {
        if ((this.onBeginContentExistsInDatabaseDelegate == null)) {
            this.onBeginContentExistsInDatabaseDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginContentExistsInDatabase);
        }
        if ((this.onEndContentExistsInDatabaseDelegate == null)) {
            this.onEndContentExistsInDatabaseDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndContentExistsInDatabase);
        }
        if ((this.onContentExistsInDatabaseCompletedDelegate == null)) {
            this.onContentExistsInDatabaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnContentExistsInDatabaseCompleted);
        }
        // A one-element array holding only the content reference.
        base.InvokeAsync(this.onBeginContentExistsInDatabaseDelegate, new object[] {
                    contentReference}, this.onEndContentExistsInDatabaseDelegate, this.onContentExistsInDatabaseCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the read access check with the reference and token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginHasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginHasReadAccessRights(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the boolean outcome of the read access check.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    bool Renmevik.Library.Web.WebPlayerDataServiceWCF.EndHasReadAccessRights(System.IAsyncResult result) {
        return base.Channel.EndHasReadAccessRights(result);
    }
    
    /// <summary>
    /// Index 0 is the content reference and index 1 the token, the same layout as the other
    /// reference-plus-token operations in this class.
    /// </summary>
    private System.IAsyncResult OnBeginHasReadAccessRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginHasReadAccessRights(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Boxes the boolean result into a one-element array.
    /// </summary>
    private object[] OnEndHasReadAccessRights(System.IAsyncResult result) {
        bool retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndHasReadAccessRights(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises HasReadAccessRightsCompleted only when handlers are attached.
    /// </summary>
    private void OnHasReadAccessRightsCompleted(object state) {
        if ((this.HasReadAccessRightsCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.HasReadAccessRightsCompleted(this, new Renmevik.Library.Web.HasReadAccessRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
        this.HasReadAccessRightsAsync(contentReference, securityToken, null);
    }
    
    /// <summary>
    /// Starts the read access check through InvokeAsync.
    /// </summary>
    public void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
        if ((this.onBeginHasReadAccessRightsDelegate == null)) {
            this.onBeginHasReadAccessRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginHasReadAccessRights);
        }
        if ((this.onEndHasReadAccessRightsDelegate == null)) {
            this.onEndHasReadAccessRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndHasReadAccessRights);
        }
        if ((this.onHasReadAccessRightsCompletedDelegate == null)) {
            this.onHasReadAccessRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasReadAccessRightsCompleted);
        }
        // Reference first, token second, in the order OnBeginHasReadAccessRights reads them.
        base.InvokeAsync(this.onBeginHasReadAccessRightsDelegate, new object[] {
                    contentReference,
                    securityToken}, this.onEndHasReadAccessRightsDelegate, this.onHasReadAccessRightsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the content access check to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the ContentAccessFlags value of the finished call.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Web.ContentAccessFlags Renmevik.Library.Web.WebPlayerDataServiceWCF.EndCheckContentAccess(System.IAsyncResult result) {
        return base.Channel.EndCheckContentAccess(result);
    }
    
    /// <summary>
    /// Reads the reference from index 0 and the token from index 1.
    /// </summary>
    private System.IAsyncResult OnBeginCheckContentAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginCheckContentAccess(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// ContentAccessFlags is wrapped as element 0; a value type is boxed here as well.
    /// </summary>
    private object[] OnEndCheckContentAccess(System.IAsyncResult result) {
        Renmevik.Library.Web.ContentAccessFlags retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndCheckContentAccess(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises CheckContentAccessCompleted with the typed arguments built from the posted state.
    /// </summary>
    private void OnCheckContentAccessCompleted(object state) {
        if ((this.CheckContentAccessCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.CheckContentAccessCompleted(this, new Renmevik.Library.Web.CheckContentAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
        this.CheckContentAccessAsync(contentReference, securityToken, null);
    }
    
    /// <summary>
    /// Starts the content access check; the answer comes back through CheckContentAccessCompleted.
    /// </summary>
    public void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
        if ((this.onBeginCheckContentAccessDelegate == null)) {
            this.onBeginCheckContentAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginCheckContentAccess);
        }
        if ((this.onEndCheckContentAccessDelegate == null)) {
            this.onEndCheckContentAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndCheckContentAccess);
        }
        if ((this.onCheckContentAccessCompletedDelegate == null)) {
            this.onCheckContentAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckContentAccessCompleted);
        }
        // Argument order must match OnBeginCheckContentAccess: reference, then token.
        base.InvokeAsync(this.onBeginCheckContentAccessDelegate, new object[] {
                    contentReference,
                    securityToken}, this.onEndCheckContentAccessDelegate, this.onCheckContentAccessCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the public read access check with the reference and token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginHasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginHasPublicReadAccessRights(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the boolean result of the public read access check.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    bool Renmevik.Library.Web.WebPlayerDataServiceWCF.EndHasPublicReadAccessRights(System.IAsyncResult result) {
        return base.Channel.EndHasPublicReadAccessRights(result);
    }
    
    /// <summary>
    /// Reference at index 0 and token at index 1.
    /// </summary>
    private System.IAsyncResult OnBeginHasPublicReadAccessRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginHasPublicReadAccessRights(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Boxes the boolean into the results array.
    /// </summary>
    private object[] OnEndHasPublicReadAccessRights(System.IAsyncResult result) {
        bool retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndHasPublicReadAccessRights(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises HasPublicReadAccessRightsCompleted when subscribed; otherwise the answer is dropped.
    /// </summary>
    private void OnHasPublicReadAccessRightsCompleted(object state) {
        if ((this.HasPublicReadAccessRightsCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.HasPublicReadAccessRightsCompleted(this, new Renmevik.Library.Web.HasPublicReadAccessRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
        this.HasPublicReadAccessRightsAsync(contentReference, securityToken, null);
    }
    
    /// <summary>
    /// Starts the public read access check through the shared InvokeAsync path.
    /// </summary>
    public void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
        if ((this.onBeginHasPublicReadAccessRightsDelegate == null)) {
            this.onBeginHasPublicReadAccessRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginHasPublicReadAccessRights);
        }
        if ((this.onEndHasPublicReadAccessRightsDelegate == null)) {
            this.onEndHasPublicReadAccessRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndHasPublicReadAccessRights);
        }
        if ((this.onHasPublicReadAccessRightsCompletedDelegate == null)) {
            this.onHasPublicReadAccessRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasPublicReadAccessRightsCompleted);
        }
        // Packs reference then token for OnBeginHasPublicReadAccessRights.
        base.InvokeAsync(this.onBeginHasPublicReadAccessRightsDelegate, new object[] {
                    contentReference,
                    securityToken}, this.onEndHasPublicReadAccessRightsDelegate, this.onHasPublicReadAccessRightsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the sharing URL request with the reference and token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetLimitedSharingUrl(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the string produced by the service for the completed call.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    string Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetLimitedSharingUrl(System.IAsyncResult result) {
        return base.Channel.EndGetLimitedSharingUrl(result);
    }
    
    /// <summary>
    /// Reference from index 0 and token from index 1, as packed by GetLimitedSharingUrlAsync.
    /// </summary>
    private System.IAsyncResult OnBeginGetLimitedSharingUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetLimitedSharingUrl(contentReference, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Whatever string EndGetLimitedSharingUrl returns, null included, is placed as element 0
    /// without checks.
    /// </summary>
    private object[] OnEndGetLimitedSharingUrl(System.IAsyncResult result) {
        string retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetLimitedSharingUrl(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises GetLimitedSharingUrlCompleted with the string result, error and user state.
    /// </summary>
    private void OnGetLimitedSharingUrlCompleted(object state) {
        if ((this.GetLimitedSharingUrlCompleted != null)) {
            System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetLimitedSharingUrlCompleted(this, new Renmevik.Library.Web.GetLimitedSharingUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload with a null userState.
    /// </summary>
    public void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken) {
        this.GetLimitedSharingUrlAsync(contentReference, securityToken, null);
    }
    
    /// <summary>
    /// Starts the sharing URL request; its three delegates are cached in their fields after the
    /// first call.
    /// </summary>
    public void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState) {
        if ((this.onBeginGetLimitedSharingUrlDelegate == null)) {
            this.onBeginGetLimitedSharingUrlDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetLimitedSharingUrl);
        }
        if ((this.onEndGetLimitedSharingUrlDelegate == null)) {
            this.onEndGetLimitedSharingUrlDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetLimitedSharingUrl);
        }
        if ((this.onGetLimitedSharingUrlCompletedDelegate == null)) {
            this.onGetLimitedSharingUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLimitedSharingUrlCompleted);
        }
        // Reference first, token second, to match the casts in OnBeginGetLimitedSharingUrl.
        base.InvokeAsync(this.onBeginGetLimitedSharingUrlDelegate, new object[] {
                    contentReference,
                    securityToken}, this.onEndGetLimitedSharingUrlDelegate, this.onGetLimitedSharingUrlCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the channel info request with channel id and token.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetChannelInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the ChannelBasic of the completed call; a service fault is thrown here.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.ChannelBasic Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetChannelInfo(System.IAsyncResult result) {
        return base.Channel.EndGetChannelInfo(result);
    }
    
    /// <summary>
    /// Unboxes the channel id from index 0 as long and takes the token from index 1.
    /// </summary>
    private System.IAsyncResult OnBeginGetChannelInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the ChannelBasic as the only element of the results array that InvokeAsync hands to
    /// the completion step.
    /// </summary>
    private object[] OnEndGetChannelInfo(System.IAsyncResult result) {
        Renmevik.Library.Base.ChannelBasic retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetChannelInfo(result);
        return new object[] {
                retVal};
    }
}
}
