/*
 * Wraps a generated WCF client for the player data service so its calls surface through the
 * adapter's own completed events, as the base class and read/write interfaces define them. The
 * constructor builds one client from the static ServerBaseUrl. Each async method may attach a
 * forwarding handler to the client's matching completed event, depending on TryMarkHooked, and
 * then starts the call. The handler re-raises the outcome on the adapter's event with the adapter
 * as sender, carrying either the result or the error, plus the cancel flag and user state.
 * ServerBaseUrl is read only at construction, so it must be set before any adapter is created.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.ServiceModel;

using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientSilverlightAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess
	{
		#region Static definitions
		/// <summary>
		/// Shared by every adapter instance. Changing it later does not affect adapters that
		/// already hold a client.
		/// </summary>
		public static string ServerBaseUrl
		{
			get { return g_serverBaseUrl; }
			set { g_serverBaseUrl = value; }
		}
        public static string InterfaceVersion
        {
            get { return g_interfaceVersion; }
        }
		#endregion

		#region Private member variables
        /// <summary>
        /// Created once per adapter in the constructor and reused for every call. Its completed
        /// events carry the forwarding handlers.
        /// </summary>
        private WebPlayerDataServiceWCFClient m_client;
        #endregion

        #region Static methods

        private static WebPlayerDataServiceWCFClient CreateWCFClient()
        {
			var serverBaseUrl = ServerBaseUrl;
            var endpointAddress = new EndpointAddress(serverBaseUrl + "/" + g_serviceName);
            BasicHttpBinding binding = null;
            // The prefix test is case-sensitive, so only a lowercase "https:" selects transport
            // security. Any other URL gets an unsecured binding.
            if (serverBaseUrl.StartsWith("https:"))
                binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            else
                binding = new BasicHttpBinding();
            // Both the buffer and the received-message limits are raised to the largest int, so
            // large responses such as file or annotation lists are not cut off by the binding's
            // default quota.
            var globalMaxSize = Int32.MaxValue;
            binding.MaxBufferSize = globalMaxSize;
            binding.MaxReceivedMessageSize = globalMaxSize;
            // Sending and receiving each get five minutes before the call fails with a timeout.
            binding.SendTimeout = new TimeSpan(0, 5, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 5, 0);

            WebPlayerDataServiceWCFClient client = new WebPlayerDataServiceWCFClient(binding, endpointAddress);
            return client;
        }

        #endregion

        #region Constructor

        public WebServiceClientSilverlightAdapter()
        {
            m_client = CreateWCFClient();
        }

        #endregion

	#region IRenmevikWebServiceClient Members

	public override void CheckContentAccessAsync(DCPReference contentReference, string securityToken)
    {
        // The handler is attached only when TryMarkHooked returns true. The service call below
        // runs either way.
        if (TryMarkHooked())
        m_client.CheckContentAccessCompleted += (sender, e) =>
            {
                if (CheckContentAccessCompleted != null)
                {
                    // Result is read only when Error is null. On failure the error goes into the
                    // event args instead, so subscribers must check Error before using the result.
                    if (e.Error == null)
					{
						CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<ContentAccessFlags>(e.Result, e.Cancelled, e.UserState));
					}
                    else
						CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<ContentAccessFlags>(e.Error, e.Cancelled, e.UserState));
                }
            };
        m_client.CheckContentAccessAsync(contentReference, securityToken);
    }
    /// <summary>
    /// Left null when nothing subscribes. The forwarding handler then checks for null and drops the
    /// completed result.
    /// </summary>
    public override event EventHandler<AsyncCompletedEventArgs<ContentAccessFlags>> CheckContentAccessCompleted = null;


	public override void CreateSecurityTokenAsync(LoginInfo loginInfo)
	{
		// Unpacks the login info into the username/password overload, so both overloads share one
		// handler and one service call.
		CreateSecurityTokenAsync(loginInfo.UserNameOrEmail, loginInfo.Password);
	}
	public override void CreateSecurityTokenAsync(string username, string password)
	{
		if (TryMarkHooked())
		m_client.CreateSecurityTokenCompleted += (sender, e) =>
		{
			if (CreateSecurityTokenCompleted != null)
			{
				if (e.Error == null)
				{
					CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Result, e.Cancelled, e.UserState));
				}
				else
					CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
			}
		};
		// Both the username and the password pass through Common.Encryptor.Encrypt before they are
		// sent. No other call in this adapter encrypts its arguments.
		m_client.CreateSecurityTokenAsync(Common.Encryptor.Encrypt(username), Common.Encryptor.Encrypt(password));
	}
	public override event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenCompleted = null;


	public override void CreateAutomaticSecurityTokenAsync(AutomaticLoginInfo automaticLoginInfo)
	{
		// Delegates to the string overload, passing only AutomaticLoginId.
		CreateAutomaticSecurityTokenAsync(automaticLoginInfo.AutomaticLoginId);
	}
	public override void CreateAutomaticSecurityTokenAsync(string automaticLoginId)
	{
		if (TryMarkHooked())
		m_client.CreateAutomaticSecurityTokenCompleted += (sender, e) =>
		{
			if (CreateAutomaticSecurityTokenCompleted != null)
			{
				if (e.Error == null)
				{
					CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Result, e.Cancelled, e.UserState));
				}
				else
					CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
			}
		};
		m_client.CreateAutomaticSecurityTokenAsync(automaticLoginId);
	}
	public override event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted = null;


	public override void CreateSecurityTokenForDomainAsync(long channelId, string domain)
    {
        if (TryMarkHooked())
        m_client.CreateSecurityTokenForDomainCompleted += (sender, e) =>
        {
            if (CreateSecurityTokenForDomainCompleted != null)
            {
                if (e.Error == null)
				{
					CreateSecurityTokenForDomainCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Result, e.Cancelled, e.UserState));
				}
                else
					CreateSecurityTokenForDomainCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
            }
        };
        m_client.CreateSecurityTokenForDomainAsync(channelId, domain);
    }
    public override event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted = null;


	public void RevokeSecurityTokenAsync(string username_unused, string securityToken)
	{
		if (TryMarkHooked())
		m_client.RevokeSecurityTokenCompleted += (sender, e) =>
		{
			// Unlike the other handlers, this forwards the client's event args unchanged, so an
			// error reaches subscribers without being split from a result.
			if (RevokeSecurityTokenCompleted != null)
			{
				// Don't care if there is an error, just continue
				RevokeSecurityTokenCompleted(this, e);
			}
		};
		// Only the token goes to the service. The username parameter is not used.
		m_client.RevokeSecurityTokenAsync(securityToken);
	}
	public override event EventHandler<AsyncCompletedEventArgs> RevokeSecurityTokenCompleted = null;


	public override void GetAnnotationListAsync(long matchId, long segmentId, string securityToken)
	{
		if (TryMarkHooked())
		m_client.GetAnnotationListCompleted += (sender, e) =>
		{
			if (GetAnnotationListCompleted != null)
			{
				if (e.Error == null)
				{
					GetAnnotationListCompleted(this, new AsyncCompletedEventArgs<TextualAnnotation[]>(e.Result, e.Cancelled, e.UserState));
				}
				else
					GetAnnotationListCompleted(this, new AsyncCompletedEventArgs<TextualAnnotation[]>(e.Error, e.Cancelled, e.UserState));
			}
		};
		m_client.GetAnnotationListAsync(matchId, segmentId, securityToken);
	}
	public override event EventHandler<AsyncCompletedEventArgs<TextualAnnotation[]>> GetAnnotationListCompleted = null;


	/// <summary>
	/// No token or arguments are needed. On success the event carries the token string from the
	/// service.
	/// </summary>
	public override void GetAnonymousTokenAsync()
	{
		if (TryMarkHooked())
		m_client.GetAnonymousTokenCompleted += (sender, e) =>
		{
			if (GetAnonymousTokenCompleted != null)
			{
				if (e.Error == null)
				{
					GetAnonymousTokenCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
				}
				else
					GetAnonymousTokenCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
			}
		};
		m_client.GetAnonymousTokenAsync();
	}
	public override event EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted = null;


	/// <summary>
	/// Follows the same hook-then-call pattern. All five arguments, including the
	/// high-quality-video flag, go to the service unchanged.
	/// </summary>
	public override void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
	{
		if (TryMarkHooked())
		m_client.GetAttachedFileListCompleted += (sender, e) =>
		{
			if (GetAttachedFileListCompleted != null)
			{
				if (e.Error == null)
				{
					GetAttachedFileListCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo[]>(e.Result, e.Cancelled, e.UserState));
				}
				else
					GetAttachedFileListCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo[]>(e.Error, e.Cancelled, e.UserState));
			}
		};
		m_client.GetAttachedFileListAsync(channelId, collectionId, matchId, securityToken, canDownloadHQVideo);
	}
	#endregion


}
}
