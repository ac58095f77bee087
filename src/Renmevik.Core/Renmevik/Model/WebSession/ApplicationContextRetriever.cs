/*
 * Resolves a link into its long form and derives from it an application context, a limited-access
 * request and the content access rights for that context. A short link is expanded through a
 * one-shot web service lookup, and any other link is used as the long form at once. Getters that
 * need the long form start the lookup themselves and return null until it completes. The LongUrl
 * setter then raises change notifications for every dependent property so bound views refresh.
 * Access rights are fetched the same way and cached in a field holding -1 until set, and token
 * upgrades go through the session manager's success and failure events.
 */
using System;
using System.Threading.Tasks;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Library.Common;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.WebSession
{
	public class ApplicationContextRetriever : BindableObject
	{
		public ApplicationContextRetriever(ISessionManager sessionManager, string url)
		{
			m_sessionManager = Guard.ArgumentNull("ISessionManager", sessionManager);
			m_originalUrl = Guard.ArgumentNull("URL", url);

			// A link that is not a short link needs no lookup, so it becomes the long form
			// immediately and IsLongUrlAvailable is true from construction on.
			if (!IsShortUrl)
			{
				m_longUrl = m_originalUrl;
			}
		}

		public bool IsShortUrl
		{
			// The original link is parsed again on every read; the answer is not cached.
			get { return new WebLinkParser(m_originalUrl).IsRenmevikShortUrl; }
		}

		public bool IsLongUrlAvailable
		{
			get { return !string.IsNullOrEmpty(m_longUrl); }
		}

		public string LongUrl
		{
			get
			{
				if (!IsLongUrlAvailable)
				{
					// Ensure we try to retrieve if it wasn't tried yet
					RetrieveLongUrlAsync();
					// Returns null for now; the caller learns the value through the LongUrl change
					// notification raised once the lookup succeeds.
					return null;
				}
				return m_longUrl;
			}

			private set
			{
				if (m_longUrl != value)
				{
					m_longUrl = value;

					// Each of these properties is computed from m_longUrl, so all are announced
					// together, and only when the value actually changes.
					RaisePropertyChanged("LongUrl");
					RaisePropertyChanged("IsLongUrlAvailable");
					RaisePropertyChanged("ApplicationContext");
					RaisePropertyChanged("IsUrlAContext");
					RaisePropertyChanged("LimitedAccessRequest");
					RaisePropertyChanged("HasLimitedAccess");
				}
			}
		}

		public bool? IsUrlAContext
		{
			get
			{
				// null means not yet known, as distinct from false, which means the long link was
				// resolved but carries no application context.
				if (!IsLongUrlAvailable)
					return null;
				return ApplicationContext != null;
			}
		}

		public bool IsSupportedByApps
		{
			get
			{
				if (!IsLongUrlAvailable)
				{
					throw new InvalidOperationException("Please retrieve long URL before trying to retrieve this property");
				}

				return new WebLinkParser(m_longUrl).MustBeHandledByApps;
			}
		}

		public bool AreAccessRightsRetrieved
		{
			// Any value received from the service, including 0, counts as retrieved; only the
			// initial -1 means not yet retrieved.
			get { return m_accessRights != -1; }
		}

		public ContentAccessFlags ContextAccessRights
		{
			get
			{
				if (!IsLongUrlAvailable)
				{
					throw new InvalidOperationException("Please retrieve context before trying to retrieve context access rights");
				}
				// IsUrlAContext parses the long link on each read, so this check parses it twice.
				if (!IsUrlAContext.HasValue || !IsUrlAContext.Value)
				{
					throw new InvalidOperationException("The provided URL does not represent an application context");
				}


				if (!AreAccessRightsRetrieved)
				{
					// Ensure we try to retrieve if it wasn't tried yet
					// but then always exit with no rights returned until event is received
					RetrieveContextAccesRightsAsync();
					return 0;
				}

				return (ContentAccessFlags)m_accessRights;
			}

			private set
			{
				if (m_accessRights != (int)value)
				{
					m_accessRights = (int)value;
					RaisePropertyChanged("ContextAccessRights");
					RaisePropertyChanged("AreAccessRightsRetrieved");
				}
			}
		}

		public IApplicationContext ApplicationContext
		{
			get
			{
				if (!IsLongUrlAvailable)
				{
					// Ensure we try to retrieve if it wasn't tried yet
					RetrieveLongUrlAsync();
					return null;
				}
				// The check above ensures LongUrl returns the stored value here without starting
				// another lookup.
				return new WebLinkParser(LongUrl).GetApplicationContext();
			}
		}

		public LimitedAccessRequest LimitedAccessRequest
		{
			get
			{
				if (!IsLongUrlAvailable)
				{
					// Ensure we try to retrieve if it wasn't tried yet
					RetrieveLongUrlAsync();
					return null;
				}
				return new WebLinkParser(LongUrl).GetLimitedAccessRequest();
			}
		}

		public bool HasLimitedAccess
		{
			get
			{
				return LimitedAccessRequest != null;
			}
		}

		public async Task<IApplicationContext> TryRetrieveApplicationContextAsync()
		{
			// Completes at once if the long form is already known; false from the lookup covers
			// both a service error and a null result.
			if (!await RetrieveLongUrlAsync())
				return null;
			return ApplicationContext;
		}

		public async Task<ContentAccessFlags> RetrieveContextAccesRightsAsync()
		{
			var taskSource = new TaskCompletionSource<ContentAccessFlags>();
			if (!IsLongUrlAvailable)
			{
				taskSource.SetException(new Exception("Unable to retrieve access rights. Please retrieve content context first."));
				return 0;
			}

			// The reference is parsed from the long link's query string; the result is stored
			// through the setter so bound views are notified, and a service error surfaces as an
			// exception from this await.
			var rights = await RetrieveAccesRightsAsync(m_sessionManager, DCPReference);
			ContextAccessRights = rights;

			taskSource.TrySetResult(rights);
			return rights;
		}

		public async Task<bool> UpgradeSecurityTokenForLimitedAccess()
		{
			var taskSource = new TaskCompletionSource<bool>();
			if (!IsLongUrlAvailable)
			{
				taskSource.SetException(new Exception("Unable to upgrade token. Please retrieve full URL first."));
				return false;
			}

			if (LimitedAccessRequest == null)
			{
				taskSource.SetException(new Exception("Unnecessary to upgrade token. Link is not of limited access"));
				return false;
			}

			// The limited-access request is parsed again from the long link to supply its access
			// id and collection id.
			var result = await UpgradeSecurityTokenFor(m_sessionManager, LimitedAccessRequest);
			taskSource.TrySetResult(result);
			return result;
		}

		public static Task<ContentAccessFlags> RetrieveContextAccesRightsAsync(ISessionManager sessionManager, DCPReference dcpReference)
		{
			return RetrieveAccesRightsAsync(sessionManager, dcpReference);
		}

		public static Task<ContentAccessFlags> RetrieveContextAccesRightsAsync(ISessionManager sessionManager, IApplicationContext context)
		{
			var channelId = context.ChannelId;
			// The collection id is used only when the context has a content context with a
			// collection id, otherwise 0. For example, channel 7 with collection 42 gives a
			// reference to channel 7 and collection 42, while channel 7 without a collection gives
			// a channel-only reference.
			var collectionId = context.ContentContext != null && context.ContentContext.ContentCollectionId != null ? context.ContentContext.ContentCollectionId.Value : 0L;

			var reference = collectionId != 0 ? new DCPReference(channelId, collectionId) : new DCPReference(channelId);

			return RetrieveAccesRightsAsync(sessionManager, reference);
		}

		private Task<bool> RetrieveLongUrlAsync()
		{
			var taskSource = new TaskCompletionSource<bool>();
			if (IsLongUrlAvailable)
			{
				taskSource.TrySetResult(true);
				return taskSource.Task;
			}

			// A new client is created for each lookup, and the handler below detaches itself on
			// the first completion so it settles the task only once.
			var service = WebServiceClient.Create();

			EventHandler<AsyncCompletedEventArgs<string>> localHandler = null;
			localHandler = (sender, e) =>
			{
				service.LookupShortURLCompleted -= localHandler;
				// A failed call or a null result yields false rather than an exception, so callers
				// see only success or failure.
				if (e.Error == null && e.Result != null)
				{
					LongUrl = e.Result;
					taskSource.TrySetResult(true);
				}
				else
					taskSource.TrySetResult(false);
			};

			service.LookupShortURLCompleted += localHandler;
			// The service looks up the short name extracted from the original link, authorised by
			// the session's current security token.
			var shortUrlName = new WebLinkParser(m_originalUrl).ShortName;

			service.LookupShortURLAsync(shortUrlName, m_sessionManager.SecurityToken);
			return taskSource.Task;
		}

		private static Task<ContentAccessFlags> RetrieveAccesRightsAsync(ISessionManager sessionManager, DCPReference contentReference)
		{
			var taskSource = new TaskCompletionSource<ContentAccessFlags>();

			var service = WebServiceClient.Create();

			EventHandler<AsyncCompletedEventArgs<ContentAccessFlags>> localHandler = null;
			localHandler = (sender, e) =>
			{
				service.CheckContentAccessCompleted -= localHandler;
				// Unlike the long-link lookup, a service error here faults the task, so awaiting
				// callers receive the exception.
				if (e.Error == null)
					taskSource.TrySetResult(e.Result);
				else
					taskSource.SetException(e.Error);
			};

			service.CheckContentAccessCompleted += localHandler;
			service.CheckContentAccessAsync(contentReference, sessionManager.SecurityToken);

			return taskSource.Task;
		}

		private static Task<bool> UpgradeSecurityTokenFor(ISessionManager sessionManager, LimitedAccessRequest limitedAccessRequest)
		{
			var taskSource = new TaskCompletionSource<bool>();

			UpgradeSecurityTokenErrorHandler localErrorHandler = null;
			UpgradeSecurityTokenSuccessHandler localSuccessHandler = null;

			// Each handler detaches both handlers before completing the task, so only the first
			// outcome raised by the session manager settles it.
			localErrorHandler = (sender, exception) =>
			{
				sessionManager.UpgradeSecurityTokenFailed -= localErrorHandler;
				sessionManager.UpgradeSecurityTokenSuccess -= localSuccessHandler;
				taskSource.SetException(exception);
			};

			localSuccessHandler = (sender) =>
			{
				sessionManager.UpgradeSecurityTokenFailed -= localErrorHandler;
				sessionManager.UpgradeSecurityTokenSuccess -= localSuccessHandler;
				taskSource.SetResult(true);
			};

			// Handlers are attached before the upgrade call, so an outcome raised during that call
			// is still observed.
			sessionManager.UpgradeSecurityTokenFailed += localErrorHandler;
			sessionManager.UpgradeSecurityTokenSuccess += localSuccessHandler;

			sessionManager.UpgradeSecurityToken(limitedAccessRequest.AccessId, limitedAccessRequest.CollectionId);

			return taskSource.Task;
		}

		private DCPReference DCPReference
		{
			get
			{
				// Returns null until the long link is known; after that the reference is read from
				// the long link's query parameters.
				if (!IsLongUrlAvailable)
				{
					return null;
				}

				return WebQueryStringParser.GetDCPRefFromUrlParam(LongUrl);
			}
		}

		private ISessionManager m_sessionManager;
		private string m_originalUrl;
		private string m_longUrl;
		/// <summary>
		/// Holds -1 until access rights are received, then the ContentAccessFlags value stored as
		/// an int.
		/// </summary>
		int m_accessRights = -1;
	}
}
