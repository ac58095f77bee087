using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace Renmevik.Library.Web {
public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
{
    /// <summary>
    /// ClientBase.InvokeAsync posts this callback through the synchronization context captured when
    /// the call started, so handlers run on that context, for example a UI thread. With no
    /// subscriber attached, the result and any error are discarded.
    /// </summary>
    private void OnGetTestSegmentBasicCompleted(object state)
    {
        if ((this.GetTestSegmentBasicCompleted != null))
        {
            // The cast always holds because ClientBase passes its InvokeAsyncCompletedEventArgs as
            // the state of the SendOrPostCallback.
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetTestSegmentBasicCompleted(this, new GetTestSegmentBasicCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state, which comes back unchanged as UserState in the
    /// completed event args.
    /// </summary>
    public void GetTestSegmentBasicAsync()
    {
        this.GetTestSegmentBasicAsync(null);
    }
    
    public void GetTestSegmentBasicAsync(object userState)
    {
        // The three delegates are created on first use and then reused for every later call of
        // this operation, so repeated calls do not allocate new delegates.
        if ((this.onBeginGetTestSegmentBasicDelegate == null))
        {
            this.onBeginGetTestSegmentBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSegmentBasic);
        }
        if ((this.onEndGetTestSegmentBasicDelegate == null))
        {
            this.onEndGetTestSegmentBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSegmentBasic);
        }
        if ((this.onGetTestSegmentBasicCompletedDelegate == null))
        {
            this.onGetTestSegmentBasicCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSegmentBasicCompleted);
        }
        base.InvokeAsync(this.onBeginGetTestSegmentBasicDelegate, null, this.onEndGetTestSegmentBasicDelegate, this.onGetTestSegmentBasicCompletedDelegate, userState);
    }

    /// <summary>
    /// This is an explicit interface member hidden from ordinary member listings. It forwards
    /// straight to the channel proxy with no extra handling. Callers normally use the event-based
    /// GetTestSegmentExtendedAsync instead.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestSegmentExtended(System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginGetTestSegmentExtended(callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.SegmentExtended WebPlayerDataServiceWCF.EndGetTestSegmentExtended(System.IAsyncResult result)
    {
        return base.Channel.EndGetTestSegmentExtended(result);
    }
    
    private System.IAsyncResult OnBeginGetTestSegmentExtended(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // The cast to the interface is required because the explicit implementation cannot be
        // reached through the class type.
        return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSegmentExtended(callback, asyncState);
    }

    /// <summary>
    /// ClientBase calls this once the channel operation completes. If EndGetTestSegmentExtended
    /// throws, ClientBase catches the exception and reports it as Error in the completed event
    /// instead of letting it propagate. The single-element array becomes Results for the event
    /// args.
    /// </summary>
    private object[] OnEndGetTestSegmentExtended(System.IAsyncResult result)
    {
        Renmevik.Library.Base.SegmentExtended retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSegmentExtended(result);
        return new object[] {
                retVal};
    }
    
    private void OnGetTestSegmentExtendedCompleted(object state)
    {
        if ((this.GetTestSegmentExtendedCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetTestSegmentExtendedCompleted(this, new GetTestSegmentExtendedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void GetTestSegmentExtendedAsync()
    {
        this.GetTestSegmentExtendedAsync(null);
    }
    
    public void GetTestSegmentExtendedAsync(object userState)
    {
        if ((this.onBeginGetTestSegmentExtendedDelegate == null))
        {
            this.onBeginGetTestSegmentExtendedDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSegmentExtended);
        }
        if ((this.onEndGetTestSegmentExtendedDelegate == null))
        {
            this.onEndGetTestSegmentExtendedDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSegmentExtended);
        }
        if ((this.onGetTestSegmentExtendedCompletedDelegate == null))
        {
            this.onGetTestSegmentExtendedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSegmentExtendedCompleted);
        }
        // Null is passed as the input values because OnBeginGetTestSegmentExtended ignores
        // inValues. The operation takes no parameters.
        base.InvokeAsync(this.onBeginGetTestSegmentExtendedDelegate, null, this.onEndGetTestSegmentExtendedDelegate, this.onGetTestSegmentExtendedCompletedDelegate, userState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestKeyword(System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginGetTestKeyword(callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.KeywordWrapper WebPlayerDataServiceWCF.EndGetTestKeyword(System.IAsyncResult result)
    {
        return base.Channel.EndGetTestKeyword(result);
    }
    
    private System.IAsyncResult OnBeginGetTestKeyword(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        return ((WebPlayerDataServiceWCF)(this)).BeginGetTestKeyword(callback, asyncState);
    }
    
    private object[] OnEndGetTestKeyword(System.IAsyncResult result)
    {
        Renmevik.Library.Base.KeywordWrapper retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestKeyword(result);
        return new object[] {
                retVal};
    }
    
    private void OnGetTestKeywordCompleted(object state)
    {
        if ((this.GetTestKeywordCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetTestKeywordCompleted(this, new GetTestKeywordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void GetTestKeywordAsync()
    {
        this.GetTestKeywordAsync(null);
    }
    
    public void GetTestKeywordAsync(object userState)
    {
        if ((this.onBeginGetTestKeywordDelegate == null))
        {
            this.onBeginGetTestKeywordDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestKeyword);
        }
        if ((this.onEndGetTestKeywordDelegate == null))
        {
            this.onEndGetTestKeywordDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestKeyword);
        }
        if ((this.onGetTestKeywordCompletedDelegate == null))
        {
            this.onGetTestKeywordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestKeywordCompleted);
        }
        // Null is passed as the input values because OnBeginGetTestKeyword ignores inValues.
        base.InvokeAsync(this.onBeginGetTestKeywordDelegate, null, this.onEndGetTestKeywordDelegate, this.onGetTestKeywordCompletedDelegate, userState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetTestKeywordList(System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginGetTestKeywordList(callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.KeywordListWrapper WebPlayerDataServiceWCF.EndGetTestKeywordList(System.IAsyncResult result)
    {
        return base.Channel.EndGetTestKeywordList(result);
    }
    
    private System.IAsyncResult OnBeginGetTestKeywordList(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        return ((WebPlayerDataServiceWCF)(this)).BeginGetTestKeywordList(callback, asyncState);
    }
    
    private object[] OnEndGetTestKeywordList(System.IAsyncResult result)
    {
        Renmevik.Library.Base.KeywordListWrapper retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestKeywordList(result);
        return new object[] {
                retVal};
    }
    
    private void OnGetTestKeywordListCompleted(object state)
    {
        if ((this.GetTestKeywordListCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetTestKeywordListCompleted(this, new GetTestKeywordListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void GetTestKeywordListAsync()
    {
        this.GetTestKeywordListAsync(null);
    }
    
    public void GetTestKeywordListAsync(object userState)
    {
        if ((this.onBeginGetTestKeywordListDelegate == null))
        {
            this.onBeginGetTestKeywordListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestKeywordList);
        }
        if ((this.onEndGetTestKeywordListDelegate == null))
        {
            this.onEndGetTestKeywordListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestKeywordList);
        }
        if ((this.onGetTestKeywordListCompletedDelegate == null))
        {
            this.onGetTestKeywordListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestKeywordListCompleted);
        }
        // Null is passed as the input values because OnBeginGetTestKeywordList ignores inValues.
        base.InvokeAsync(this.onBeginGetTestKeywordListDelegate, null, this.onEndGetTestKeywordListDelegate, this.onGetTestKeywordListCompletedDelegate, userState);
    }

    /// <summary>
    /// This member forwards directly to the channel. The begin side takes no parameters, and the
    /// token comes back only from EndGetAnonymousToken.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetAnonymousToken(System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginGetAnonymousToken(callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    string WebPlayerDataServiceWCF.EndGetAnonymousToken(System.IAsyncResult result)
    {
        return base.Channel.EndGetAnonymousToken(result);
    }
    
    private System.IAsyncResult OnBeginGetAnonymousToken(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        return ((WebPlayerDataServiceWCF)(this)).BeginGetAnonymousToken(callback, asyncState);
    }
    
    private object[] OnEndGetAnonymousToken(System.IAsyncResult result)
    {
        // A null token from the service is passed through unchanged as element 0 of the result
        // array.
        string retVal = ((WebPlayerDataServiceWCF)(this)).EndGetAnonymousToken(result);
        return new object[] {
                retVal};
    }
    
    private void OnGetAnonymousTokenCompleted(object state)
    {
        if ((this.GetAnonymousTokenCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetAnonymousTokenCompleted(this, new GetAnonymousTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void GetAnonymousTokenAsync()
    {
        this.GetAnonymousTokenAsync(null);
    }
    
    public void GetAnonymousTokenAsync(object userState)
    {
        if ((this.onBeginGetAnonymousTokenDelegate == null))
        {
            this.onBeginGetAnonymousTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetAnonymousToken);
        }
        if ((this.onEndGetAnonymousTokenDelegate == null))
        {
            this.onEndGetAnonymousTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetAnonymousToken);
        }
        if ((this.onGetAnonymousTokenCompletedDelegate == null))
        {
            this.onGetAnonymousTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnonymousTokenCompleted);
        }
        // Null is passed as the input values because OnBeginGetAnonymousToken ignores inValues.
        base.InvokeAsync(this.onBeginGetAnonymousTokenDelegate, null, this.onEndGetAnonymousTokenDelegate, this.onGetAnonymousTokenCompletedDelegate, userState);
    }

    /// <summary>
    /// The credentials go straight to the channel here. The event-based path reaches this member
    /// through OnBeginCreateSecurityToken after unpacking the input array.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginCreateSecurityToken(string username, string password, System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginCreateSecurityToken(username, password, callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult WebPlayerDataServiceWCF.EndCreateSecurityToken(System.IAsyncResult result)
    {
        return base.Channel.EndCreateSecurityToken(result);
    }
    
    private System.IAsyncResult OnBeginCreateSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // These indices must match the array built in CreateSecurityTokenAsync. The casts are
        // checked only at run time, so a changed order or type shows up as an InvalidCastException
        // or as swapped arguments.
        string username = ((string)(inValues[0]));
        string password = ((string)(inValues[1]));
        return ((WebPlayerDataServiceWCF)(this)).BeginCreateSecurityToken(username, password, callback, asyncState);
    }
    
    private object[] OnEndCreateSecurityToken(System.IAsyncResult result)
    {
        // The result object is wrapped as the only element so the event args can read it from
        // Results.
        Renmevik.DCPSecurity.Base.CreateSecurityTokenResult retVal = ((WebPlayerDataServiceWCF)(this)).EndCreateSecurityToken(result);
        return new object[] {
                retVal};
    }
    
    private void OnCreateSecurityTokenCompleted(object state)
    {
        // When the call fails, the error arrives here in e.Error and e.Results is null, because
        // OnEndCreateSecurityToken threw before building the array.
        if ((this.CreateSecurityTokenCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.CreateSecurityTokenCompleted(this, new CreateSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state. The credentials are forwarded in the order username,
    /// password, and OnBeginCreateSecurityToken relies on that order.
    /// </summary>
    public void CreateSecurityTokenAsync(string username, string password)
    {
        this.CreateSecurityTokenAsync(username, password, null);
    }
    
    public void CreateSecurityTokenAsync(string username, string password, object userState)
    {
        if ((this.onBeginCreateSecurityTokenDelegate == null))
        {
            this.onBeginCreateSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginCreateSecurityToken);
        }
        if ((this.onEndCreateSecurityTokenDelegate == null))
        {
            this.onEndCreateSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndCreateSecurityToken);
        }
        if ((this.onCreateSecurityTokenCompletedDelegate == null))
        {
            this.onCreateSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityTokenCompleted);
        }
        // The array order is the contract with OnBeginCreateSecurityToken, which reads username
        // from index 0 and password from index 1. Swapping either side still compiles but sends
        // the password as the user name.
        base.InvokeAsync(this.onBeginCreateSecurityTokenDelegate, new object[] {
                    username,
                    password}, this.onEndCreateSecurityTokenDelegate, this.onCreateSecurityTokenCompletedDelegate, userState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginCreateAutomaticSecurityToken(string automaticLoginId, System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginCreateAutomaticSecurityToken(automaticLoginId, callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult WebPlayerDataServiceWCF.EndCreateAutomaticSecurityToken(System.IAsyncResult result)
    {
        return base.Channel.EndCreateAutomaticSecurityToken(result);
    }
    
    private System.IAsyncResult OnBeginCreateAutomaticSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // Index 0 must match the single-element array built in CreateAutomaticSecurityTokenAsync.
        string automaticLoginId = ((string)(inValues[0]));
        return ((WebPlayerDataServiceWCF)(this)).BeginCreateAutomaticSecurityToken(automaticLoginId, callback, asyncState);
    }
    
    private object[] OnEndCreateAutomaticSecurityToken(System.IAsyncResult result)
    {
        Renmevik.DCPSecurity.Base.CreateSecurityTokenResult retVal = ((WebPlayerDataServiceWCF)(this)).EndCreateAutomaticSecurityToken(result);
        return new object[] {
                retVal};
    }
    
    private void OnCreateAutomaticSecurityTokenCompleted(object state)
    {
        if ((this.CreateAutomaticSecurityTokenCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.CreateAutomaticSecurityTokenCompleted(this, new CreateAutomaticSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state, which is returned as UserState in the completed
    /// event args.
    /// </summary>
    public void CreateAutomaticSecurityTokenAsync(string automaticLoginId)
    {
        this.CreateAutomaticSecurityTokenAsync(automaticLoginId, null);
    }
    
    public void CreateAutomaticSecurityTokenAsync(string automaticLoginId, object userState)
    {
        if ((this.onBeginCreateAutomaticSecurityTokenDelegate == null))
        {
            this.onBeginCreateAutomaticSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginCreateAutomaticSecurityToken);
        }
        if ((this.onEndCreateAutomaticSecurityTokenDelegate == null))
        {
            this.onEndCreateAutomaticSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndCreateAutomaticSecurityToken);
        }
        if ((this.onCreateAutomaticSecurityTokenCompletedDelegate == null))
        {
            this.onCreateAutomaticSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAutomaticSecurityTokenCompleted);
        }
        base.InvokeAsync(this.onBeginCreateAutomaticSecurityTokenDelegate, new object[] {
                    automaticLoginId}, this.onEndCreateAutomaticSecurityTokenDelegate, this.onCreateAutomaticSecurityTokenCompletedDelegate, userState);
    }

    /// <summary>
    /// channelId and domain go to the channel in declaration order. The event-based path unpacks
    /// them from the input array before calling this member.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginCreateSecurityTokenForDomain(long channelId, string domain, System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginCreateSecurityTokenForDomain(channelId, domain, callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult WebPlayerDataServiceWCF.EndCreateSecurityTokenForDomain(System.IAsyncResult result)
    {
        return base.Channel.EndCreateSecurityTokenForDomain(result);
    }
    
    private System.IAsyncResult OnBeginCreateSecurityTokenForDomain(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // This cast unboxes, so the element must be a boxed long exactly. A boxed int would throw
        // InvalidCastException here even though int widens to long.
        long channelId = ((long)(inValues[0]));
        string domain = ((string)(inValues[1]));
        return ((WebPlayerDataServiceWCF)(this)).BeginCreateSecurityTokenForDomain(channelId, domain, callback, asyncState);
    }
    
    private object[] OnEndCreateSecurityTokenForDomain(System.IAsyncResult result)
    {
        Renmevik.DCPSecurity.Base.CreateSecurityTokenResult retVal = ((WebPlayerDataServiceWCF)(this)).EndCreateSecurityTokenForDomain(result);
        return new object[] {
                retVal};
    }
    
    private void OnCreateSecurityTokenForDomainCompleted(object state)
    {
        if ((this.CreateSecurityTokenForDomainCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.CreateSecurityTokenForDomainCompleted(this, new CreateSecurityTokenForDomainCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state. channelId stays a long all the way to the unboxing
    /// cast in OnBeginCreateSecurityTokenForDomain.
    /// </summary>
    public void CreateSecurityTokenForDomainAsync(long channelId, string domain)
    {
        this.CreateSecurityTokenForDomainAsync(channelId, domain, null);
    }
    
    public void CreateSecurityTokenForDomainAsync(long channelId, string domain, object userState)
    {
        if ((this.onBeginCreateSecurityTokenForDomainDelegate == null))
        {
            this.onBeginCreateSecurityTokenForDomainDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginCreateSecurityTokenForDomain);
        }
        if ((this.onEndCreateSecurityTokenForDomainDelegate == null))
        {
            this.onEndCreateSecurityTokenForDomainDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndCreateSecurityTokenForDomain);
        }
        if ((this.onCreateSecurityTokenForDomainCompletedDelegate == null))
        {
            this.onCreateSecurityTokenForDomainCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityTokenForDomainCompleted);
        }
        // channelId is boxed as long because the parameter is declared long, which is what the
        // unboxing cast in OnBeginCreateSecurityTokenForDomain requires. Changing the parameter
        // type means changing that cast too.
        base.InvokeAsync(this.onBeginCreateSecurityTokenForDomainDelegate, new object[] {
                    channelId,
                    domain}, this.onEndCreateSecurityTokenForDomainDelegate, this.onCreateSecurityTokenForDomainCompletedDelegate, userState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginSecurityTokenIsValid(string securityToken, System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginSecurityTokenIsValid(securityToken, callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool WebPlayerDataServiceWCF.EndSecurityTokenIsValid(System.IAsyncResult result)
    {
        return base.Channel.EndSecurityTokenIsValid(result);
    }
    
    private System.IAsyncResult OnBeginSecurityTokenIsValid(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // Index 0 must match the single-element array built in SecurityTokenIsValidAsync.
        string securityToken = ((string)(inValues[0]));
        return ((WebPlayerDataServiceWCF)(this)).BeginSecurityTokenIsValid(securityToken, callback, asyncState);
    }
    
    private object[] OnEndSecurityTokenIsValid(System.IAsyncResult result)
    {
        // The bool is boxed into the result array. The completed event args receive this array as
        // Results, so element 0 holds the validity flag.
        bool retVal = ((WebPlayerDataServiceWCF)(this)).EndSecurityTokenIsValid(result);
        return new object[] {
                retVal};
    }
    
    private void OnSecurityTokenIsValidCompleted(object state)
    {
        if ((this.SecurityTokenIsValidCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.SecurityTokenIsValidCompleted(this, new SecurityTokenIsValidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state, which is returned as UserState in the completed
    /// event args.
    /// </summary>
    public void SecurityTokenIsValidAsync(string securityToken)
    {
        this.SecurityTokenIsValidAsync(securityToken, null);
    }
    
    public void SecurityTokenIsValidAsync(string securityToken, object userState)
    {
        if ((this.onBeginSecurityTokenIsValidDelegate == null))
        {
            this.onBeginSecurityTokenIsValidDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginSecurityTokenIsValid);
        }
        if ((this.onEndSecurityTokenIsValidDelegate == null))
        {
            this.onEndSecurityTokenIsValidDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndSecurityTokenIsValid);
        }
        if ((this.onSecurityTokenIsValidCompletedDelegate == null))
        {
            this.onSecurityTokenIsValidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSecurityTokenIsValidCompleted);
        }
        base.InvokeAsync(this.onBeginSecurityTokenIsValidDelegate, new object[] {
                    securityToken}, this.onEndSecurityTokenIsValidDelegate, this.onSecurityTokenIsValidCompletedDelegate, userState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginRevokeSecurityToken(string securityToken, System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginRevokeSecurityToken(securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// The End call must still be made for a void operation, since it completes the channel call
    /// and rethrows any fault the service returned.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    void WebPlayerDataServiceWCF.EndRevokeSecurityToken(System.IAsyncResult result)
    {
        base.Channel.EndRevokeSecurityToken(result);
    }
    
    private System.IAsyncResult OnBeginRevokeSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        // Index 0 must match the single-element array built in RevokeSecurityTokenAsync.
        string securityToken = ((string)(inValues[0]));
        return ((WebPlayerDataServiceWCF)(this)).BeginRevokeSecurityToken(securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// The operation returns nothing, so there is no result array. OnRevokeSecurityTokenCompleted
    /// matches this by raising plain AsyncCompletedEventArgs without Results.
    /// </summary>
    private object[] OnEndRevokeSecurityToken(System.IAsyncResult result)
    {
        ((WebPlayerDataServiceWCF)(this)).EndRevokeSecurityToken(result);
        return null;
    }
    
    private void OnRevokeSecurityTokenCompleted(object state)
    {
        if ((this.RevokeSecurityTokenCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            // Results is left out because OnEndRevokeSecurityToken returns null. Only the error,
            // the cancellation flag and the user state reach the handler.
            this.RevokeSecurityTokenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state. Completion is reported without a result value.
    /// </summary>
    public void RevokeSecurityTokenAsync(string securityToken)
    {
        this.RevokeSecurityTokenAsync(securityToken, null);
    }
    
    public void RevokeSecurityTokenAsync(string securityToken, object userState)
    {
        if ((this.onBeginRevokeSecurityTokenDelegate == null))
        {
            this.onBeginRevokeSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginRevokeSecurityToken);
        }
        if ((this.onEndRevokeSecurityTokenDelegate == null))
        {
            this.onEndRevokeSecurityTokenDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndRevokeSecurityToken);
        }
        if ((this.onRevokeSecurityTokenCompletedDelegate == null))
        {
            this.onRevokeSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRevokeSecurityTokenCompleted);
        }
        base.InvokeAsync(this.onBeginRevokeSecurityTokenDelegate, new object[] {
                    securityToken}, this.onEndRevokeSecurityTokenDelegate, this.onRevokeSecurityTokenCompletedDelegate, userState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetWebServiceVersion(System.AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginGetWebServiceVersion(callback, asyncState);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    string WebPlayerDataServiceWCF.EndGetWebServiceVersion(System.IAsyncResult result)
    {
        return base.Channel.EndGetWebServiceVersion(result);
    }
    
    private System.IAsyncResult OnBeginGetWebServiceVersion(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        return ((WebPlayerDataServiceWCF)(this)).BeginGetWebServiceVersion(callback, asyncState);
    }
    
    private object[] OnEndGetWebServiceVersion(System.IAsyncResult result)
    {
        string retVal = ((WebPlayerDataServiceWCF)(this)).EndGetWebServiceVersion(result);
        return new object[] {
                retVal};
    }
    
    private void OnGetWebServiceVersionCompleted(object state)
    {
        if ((this.GetWebServiceVersionCompleted != null))
        {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetWebServiceVersionCompleted(this, new GetWebServiceVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// This overload passes a null user state, which is returned as UserState in the completed
    /// event args.
    /// </summary>
    public void GetWebServiceVersionAsync()
    {
        this.GetWebServiceVersionAsync(null);
    }
}
}
