/*
 * Declares the contract the session layer uses to talk to a remote web service. It covers sign-in
 * and security tokens, lookups of channels, collections, matches, segments and scenes, access
 * checks, sharing links, favourites, view counters, mail, error reporting and synchronization
 * data. Nearly every operation comes as a triple: a blocking method that returns the result, a
 * void Async method that starts the same request, and a Completed event that later delivers the
 * outcome in completion event args. Since the Async starters return nothing, a caller subscribes
 * to the matching event before starting a call, and one event serves every overload of its
 * operation.
 */
using System.ComponentModel;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
	/// <summary>
	/// Internal, so only code in this assembly can depend on it. An implementation or test
	/// substitute must supply every blocking method, Async starter and Completed event declared
	/// here, and should keep the three members of each operation in step so that a result reached
	/// through either path has the same shape.
	/// </summary>
	internal interface IWebServiceClientReadAccess
	{
		/// <summary>
		/// Takes no arguments and returns a bare string, unlike the login-based token calls below,
		/// which all return CreateSecurityTokenResult.
		/// </summary>
		string GetAnonymousToken();
		/// <summary>
		/// Starts the same request without blocking. The string is available only from the args of
		/// GetAnonymousTokenCompleted, never from a return value.
		/// </summary>
		void GetAnonymousTokenAsync();
		#pragma warning disable CA1030 // Use events where appropriate.
		/// <summary>
		/// Each Completed event sits inside its own CA1030 disable/restore pair, so the suppression
		/// covers only that declaration and the analyzer still checks the methods around it. New
		/// events should be bracketed the same way.
		/// </summary>
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Two overloads accept either a prepared LoginInfo or a raw username and password. Neither
		/// blocking form takes a security token, because these calls are the ones that produce a
		/// token result.
		/// </summary>
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityToken(Renmevik.DCPSecurity.Base.LoginInfo loginInfo);
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityToken(string username, string password);
		/// <summary>
		/// Both starters report through the single CreateSecurityTokenCompleted event, and neither
		/// has a userState overload, so a handler receives results from either overload on the same
		/// path.
		/// </summary>
		void CreateSecurityTokenAsync(Renmevik.DCPSecurity.Base.LoginInfo loginInfo);
		void CreateSecurityTokenAsync(string username, string password);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Same result type as the password login, but driven by ExternalLoginInfo. It completes on
		/// its own CreateExternalLoginSecurityTokenCompleted event, not on
		/// CreateSecurityTokenCompleted.
		/// </summary>
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateExternalLoginSecurityToken(Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo);
		void CreateExternalLoginSecurityTokenAsync(Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateExternalLoginSecurityTokenCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Accepts either a full AutomaticLoginInfo or just the string id. As with the other
		/// logins, both blocking forms return CreateSecurityTokenResult and both starters share one
		/// event.
		/// </summary>
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateAutomaticSecurityToken(Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo);
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateAutomaticSecurityToken(string automaticLoginId);
		void CreateAutomaticSecurityTokenAsync(Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo);
		void CreateAutomaticSecurityTokenAsync(string automaticLoginId);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// These three starters have no blocking counterpart. They take the same info types as the
		/// token-creation calls above, but all finish on the one SignInCompleted event with a
		/// SignInResponse rather than a CreateSecurityTokenResult. A handler for that event
		/// therefore has to cope with direct, automatic and external sign-ins alike.
		/// </summary>
		void SignInDirectAsync(Renmevik.DCPSecurity.Base.LoginInfo loginInfo);
		void SignInAutomaticAsync(Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo);
		void SignInExternalAsync(Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.SignInResponse>> SignInCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Validates a token string and returns a bool. It is a separate operation from
		/// IsTokenStillValid below, with its own Completed event, so a handler must be attached to
		/// the event that matches the starter actually called.
		/// </summary>
		bool SecurityTokenIsValid(string securityToken);
		void SecurityTokenIsValidAsync(string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Also maps a token to a bool, but completes on IsTokenStillValidCompleted. Subscribing
		/// only to SecurityTokenIsValidCompleted will not deliver results from
		/// IsTokenStillValidAsync.
		/// </summary>
		bool IsTokenStillValid(string token);
		void IsTokenStillValidAsync(string token);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> IsTokenStillValidCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes the username, the client application info and the token together, and returns
		/// nothing.
		/// </summary>
		void RevokeSecurityToken(string username, Renmevik.DCPSecurity.Base.ClientAppInfo clientAppInfo, string securityToken);
		void RevokeSecurityTokenAsync(string username, Renmevik.DCPSecurity.Base.ClientAppInfo clientAppInfo, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		/// <summary>
		/// Because the operation has no result, this event uses the non-generic
		/// System.ComponentModel.AsyncCompletedEventArgs, which carries Error, Cancelled and
		/// UserState but no Result. Handlers only learn whether the call failed.
		/// </summary>
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Unlike most calls it takes no security token. Its inputs are a channel id and a domain
		/// string, and it returns the same CreateSecurityTokenResult as the login calls.
		/// </summary>
		Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityTokenForDomain(long channelId, string domain);
		void CreateSecurityTokenForDomainAsync(long channelId, string domain);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes an existing token plus a LimitedAccessRequest and returns nothing. Completion is
		/// reported through the non-generic args, so any failure appears only in the event's Error.
		/// </summary>
		void UpgradeSecurityTokenWithLimitedAccess(string token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest);
		void UpgradeSecurityTokenWithLimitedAccessAsync(string token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Void operation taking a channel id and a token. Like the other void operations here, its
		/// completion event carries no result value.
		/// </summary>
		void LinkAccountToBrandedApp(long channelId, string securityToken);
		void LinkAccountToBrandedAppAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes no arguments and returns the version as a string, so a caller can query it before
		/// any sign-in.
		/// </summary>
		string GetWebServiceVersion();
		void GetWebServiceVersionAsync();
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns a ContentAccessFlags value for one DCPReference under the given token. It is a
		/// single call, whereas HasReadAccessRights and HasPublicReadAccessRights below each return
		/// a bool.
		/// </summary>
		Renmevik.Library.Web.ContentAccessFlags CheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.ContentAccessFlags>> CheckContentAccessCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// One of the few content lookups that takes no security token. The answer depends only on
		/// the DCPReference passed.
		/// </summary>
		bool ContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference);
		void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Addressed by both a match id and a segment id; an empty result is returned as an array,
		/// not as a count.
		/// </summary>
		Renmevik.Library.Base.TextualAnnotation[] GetAnnotationList(long matchId, long segmentId, string securityToken);
		void GetAnnotationListAsync(long matchId, long segmentId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.TextualAnnotation[]>> GetAnnotationListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Besides the channel, collection and match ids, the caller passes canDownloadHQVideo, so
		/// the same match can be queried with either value of the flag.
		/// </summary>
		Renmevik.Library.Base.DownloadFileInfo[] GetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo);
		void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DownloadFileInfo[]>> GetAttachedFileListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Extended and basic channel info are separate operations returning different types,
		/// ChannelExtended and ChannelBasic, each with its own Completed event.
		/// </summary>
		Renmevik.Library.Base.ChannelExtended GetChannelExtendedInfo(long channelId, string securityToken);
		void GetChannelExtendedInfoAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.ChannelExtended>> GetChannelExtendedInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, string securityToken);
		void GetChannelInfoAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.ChannelBasic>> GetChannelInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Pairs with GetChannelSegmentInfoList and its Page variant below, which take the same
		/// channel, collection and search context. A caller can size its paging from this count: 45
		/// segments at 20 per request needs three requests, the ceiling of 45 / 20.
		/// </summary>
		long GetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken);
		void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken);
		/// <summary>
		/// Adds a userState object. All calls of this operation finish on one shared event, so this
		/// overload is the one to use when several counts are in flight at once and each completion
		/// must be matched to its request.
		/// </summary>
		void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes long startIndex and endIndex to select a slice of the result and returns a plain
		/// SegmentSearchInfo array.
		/// </summary>
		Renmevik.Library.Base.SegmentSearchInfo[] GetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken);
		void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken);
		void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Same parameters as GetChannelSegmentInfoList, but the result is wrapped in a
		/// SegmentSearchInfoListPage. It completes on its own event, separate from the plain list's
		/// event.
		/// </summary>
		Renmevik.Library.Web.SegmentSearchInfoListPage GetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken);
		void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken);
		void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Extended collection info is addressed by channel and collection id, like the basic form
		/// below, but returns CollectionExtended on a separate event.
		/// </summary>
		Renmevik.Library.Base.CollectionExtended GetCollectionExtendedInfo(long channelId, long collectionId, string securityToken);
		void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionExtended>> GetCollectionExtendedInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long channelId, long collectionId, string securityToken);
		void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic>> GetCollectionInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns DCPSecurity UserInfo entries for one collection, the same type GetUserInfo
		/// returns for the current token.
		/// </summary>
		Renmevik.DCPSecurity.Base.UserInfo[] GetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken);
		void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo[]>> GetCollectionSeatedMemberListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes a NavigationPath within a channel and collection plus the documentIsTarget flag,
		/// which GetNavigationGroupList also takes.
		/// </summary>
		Renmevik.Library.Web.FilteringKeywordLists GetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget);
		void GetFilterListAsync(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.FilteringKeywordLists>> GetFilterListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Unlike the file list below, the count takes no channel id, only the collection, the
		/// match and the token, and returns an int.
		/// </summary>
		int GetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken);
		void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The list call adds the channel id that the count omits, so a caller holding only
		/// collection and match ids can count but not list.
		/// </summary>
		Renmevik.Library.Base.DownloadFileInfo[] GetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken);
		void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Needs only the token. The userState overload lets concurrent requests be told apart on
		/// the shared completion event.
		/// </summary>
		Renmevik.Library.Base.ChannelBasic[] GetManageableChannelList(string securityToken);
		void GetManageableChannelListAsync(string securityToken);
		void GetManageableChannelListAsync(string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.ChannelBasic[]>> GetManageableChannelListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Scoped to one channel, and has the same userState overload as the channel list above.
		/// </summary>
		Renmevik.Library.Base.CollectionBasic[] GetManageableCollectionList(long channelId, string securityToken);
		void GetManageableCollectionListAsync(long channelId, string securityToken);
		void GetManageableCollectionListAsync(long channelId, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic[]>> GetManageableCollectionListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Extended and basic match info take the same four arguments but return different types on
		/// separate events.
		/// </summary>
		Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken);
		void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchExtended>> GetMatchExtendedInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Base.MatchBasic GetMatchInfo(long channelId, long collectionId, long matchId, string securityToken);
		void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic>> GetMatchInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The parameter is spelled searchcontext here, unlike searchContext in the segment calls.
		/// The count pairs with GetMatchInfoList and GetMatchInfoListPage below.
		/// </summary>
		long GetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken);
		void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken);
		void GetMatchInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The blocking form has no document kind parameter.
		/// </summary>
		Renmevik.Library.Base.MatchBasic[] GetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken);
		/// <summary>
		/// Both Async starters take an extra nullable documentKind that the blocking form lacks.
		/// Passing null is allowed by the type, so the two paths can be called with different sets
		/// of arguments.
		/// </summary>
		void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Renmevik.Library.Base.Document.KindEnum? documentKind);
		void GetMatchInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Renmevik.Library.Base.Document.KindEnum? documentKind);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic[]>> GetMatchInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Fetches matches by an explicit array of ids rather than by channel, collection and
		/// search context, so no paging indexes are involved.
		/// </summary>
		Renmevik.Library.Base.MatchBasic[] GetMatchInfoListFromId(long[] matchIdList, string securityToken);
		void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken);
		void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic[]>> GetMatchInfoListFromIdCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Page-wrapped counterpart of GetMatchInfoList. As there, only the Async starters accept
		/// the nullable documentKind.
		/// </summary>
		Renmevik.Library.Web.MatchBasicListPage GetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken);
		void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Renmevik.Library.Base.Document.KindEnum? documentKind);
		void GetMatchInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Renmevik.Library.Base.Document.KindEnum? documentKind);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.MatchBasicListPage>> GetMatchInfoListPageCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes a NavigationContext for one channel plus documentIsTarget. The userState overload
		/// serves callers with overlapping requests.
		/// </summary>
		Renmevik.Library.Base.NavigationGroup[] GetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget);
		void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget);
		void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.NavigationGroup[]>> GetNavigationGroupListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns raw bytes for a channel. This interface does not interpret them, so parsing is
		/// left to the caller.
		/// </summary>
		byte[] GetNavigationTreeDefinitionList(long channelId, string securityToken);
		void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns only match ids, not match objects, so a caller needs a further lookup such as
		/// GetMatchInfoListFromId to get details.
		/// </summary>
		long[] GetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken);
		void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The extended scene lookup needs only a scene id and a token.
		/// </summary>
		Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long sceneId, string securityToken);
		void GetSceneExtendedInfoAsync(long sceneId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SceneExtended>> GetSceneExtendedInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Lists scenes by collection and match id. Its name differs by one letter from
		/// GetScenesInfoList below, which instead takes an array of scene ids, so take care to pick
		/// the right one.
		/// </summary>
		Renmevik.Library.Base.SceneBasic[] GetSceneInfoList(long collectionId, long matchId, string securityToken);
		void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SceneBasic[]>> GetSceneInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Lookup by explicit scene ids, completing on GetScenesInfoListCompleted, not on
		/// GetSceneInfoListCompleted.
		/// </summary>
		Renmevik.Library.Base.SceneBasic[] GetScenesInfoList(long[] sceneIds, string securityToken);
		void GetScenesInfoListAsync(long[] sceneIds, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SceneBasic[]>> GetScenesInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Single extended segment lookup by segment id alone.
		/// </summary>
		Renmevik.Library.Base.SegmentExtended GetSegmentExtendedInfo(long segmentId, string securityToken);
		void GetSegmentExtendedInfoAsync(long segmentId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>> GetSegmentExtendedInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// This call, GetSegmentKeywordListWithIdList and GetSegmentInfoList all take
		/// excludeCommentSegmentType. A caller combining their results should pass the same value
		/// to each so the segment sets line up.
		/// </summary>
		Renmevik.Library.Base.SegmentExtended[] GetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken);
		void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended[]>> GetSegmentExtendedInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Web.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken);
		void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Keyword lists for an explicit array of segment ids. It has no exclude flag, because the
		/// caller already chooses the segments.
		/// </summary>
		Renmevik.Library.Web.KeywordListWithId[] GetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, string securityToken);
		void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]>> GetSegmentKeywordListWithIdListFromIdListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Unlike GetSegmentExtendedInfoList, this one also takes a collection id before the match
		/// id.
		/// </summary>
		Renmevik.Library.Base.SegmentBasic[] GetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken);
		void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentBasic[]>> GetSegmentInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns collection ids only; GetSourceCollectionList below takes the same arguments and
		/// returns CollectionBasic objects instead.
		/// </summary>
		long[] GetSourceCollectionIdList(long channelId, long matchId, string securityToken);
		void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Base.CollectionBasic[] GetSourceCollectionList(long channelId, long matchId, string securityToken);
		void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic[]>> GetSourceCollectionListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Scoped to a collection and a match, with no channel id.
		/// </summary>
		Renmevik.Library.Web.UploadParams GetUploadParams(long collectionId, long matchId, string securityToken);
		void GetUploadParamsAsync(long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.UploadParams>> GetUploadParamsCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns UserChannelRights for the token's user on one channel. The collection-level
		/// counterpart below adds the collection id and returns UserCollectionRights.
		/// </summary>
		Renmevik.DCPSecurity.Base.UserChannelRights GetUserChannelBond(long channelId, string securityToken);
		void GetUserChannelBondAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserChannelRights>> GetUserChannelBondCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.DCPSecurity.Base.UserCollectionRights GetUserCollectionBond(long channelId, long collectionId, string securityToken);
		void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserCollectionRights>> GetUserCollectionBondCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes only the token, so the user is identified by it alone.
		/// </summary>
		Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(string securityToken);
		void GetUserInfoAsync(string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo>> GetUserInfoCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		Renmevik.Library.Web.VideoPlayerSettings GetVideoPlayerSettings(long channelId, string securityToken);
		void GetVideoPlayerSettingsAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Public read access and general read access are separate bool queries with separate
		/// events, both taking a DCPReference and a token.
		/// </summary>
		bool HasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		bool HasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns a string for one content reference, with its own event separate from
		/// GetSharedUrl.
		/// </summary>
		string GetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The blocking form returns a string.
		/// </summary>
		string GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken);
		void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		/// <summary>
		/// This event's args are typed on GetSharedUrlResult rather than string, so a handler reads
		/// a different type from the one the blocking GetSharedUrl returns.
		/// </summary>
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.GetSharedUrlResult>> GetSharedUrlCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes a short name and a token and returns a string on its own event.
		/// </summary>
		string LookupShortURL(string shortname, string securityToken);
		void LookupShortURLAsync(string shortname, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> LookupShortURLCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Its first parameter is named poolId where most calls here use channelId. Void, so its
		/// completion event carries only error and cancellation state.
		/// </summary>
		void IncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken);
		void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Segment counterpart, addressed by collection, match and segment ids with no pool or
		/// channel id.
		/// </summary>
		void IncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken);
		void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Favourite state for one match under the token's user. CountFavoriteMatch and
		/// GetFavoriteMatchList below also work from the token alone.
		/// </summary>
		bool IsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken);
		void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns the document as a string for a collection and document id;
		/// GetDocumentForSynchronization below takes only the document id.
		/// </summary>
		string GetDocumentFromCollection(long collectionId, long docId, string securityToken);
		void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetDocumentFromCollectionCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The count pairs with GetFavoriteMatchList. Both have userState overloads for callers
		/// with overlapping requests.
		/// </summary>
		int CountFavoriteMatch(string securityToken);
		void CountFavoriteMatchAsync(string securityToken);
		void CountFavoriteMatchAsync(string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<int>> CountFavoriteMatchCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns favourites as DCPReference values rather than match objects.
		/// </summary>
		Renmevik.Library.Base.DCPReference[] GetFavoriteMatchList(string securityToken);
		void GetFavoriteMatchListAsync(string securityToken);
		void GetFavoriteMatchListAsync(string securityToken, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DCPReference[]>> GetFavoriteMatchListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes a WPException and a log context string but no security token, so it can be called
		/// without a signed-in session. Returns a bool.
		/// </summary>
		bool ReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext);
		void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext);
		#pragma warning disable CA1030 // Use events where appropriate.
		 event System.EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes no token. The bcc and sendCopyToAuthor flags are passed through unchanged. Void,
		/// so completion carries only error and cancellation state.
		/// </summary>
		void SendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor);
		void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor);
		void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendMailCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Paged with int indexes, unlike the long indexes of the match and segment lists. It pairs
		/// with CountGetContentPoolInfoList, which takes the same kind and token.
		/// </summary>
		ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(ContentPoolInfoServiceKind kind,
																int startIndex, int endIndex, string securityToken);
		void GetContentPoolInfoListWithPagingAsync(ContentPoolInfoServiceKind kind,
													int startIndex, int endIndex, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<ContentPoolShortInfo[]>> GetContentPoolInfoListWithPagingCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// The count for the paged content pool list above; both must use the same
		/// ContentPoolInfoServiceKind for the count to describe that list.
		/// </summary>
		int CountGetContentPoolInfoList(ContentPoolInfoServiceKind kind, string securityToken);
		void CountGetContentPoolInfoListAsync(ContentPoolInfoServiceKind kind, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<int>> CountGetContentPoolInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns a DCPSecurity ChannelStatus for one channel under the token.
		/// </summary>
		Renmevik.DCPSecurity.Base.ChannelStatus GetChannelStatus(long channelId, string securityToken);
		void GetChannelStatusAsync(long channelId, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.ChannelStatus>> GetChannelStatusCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Looks channels up by a ProductInfo and returns MDContentPoolInfo entries rather than
		/// ChannelBasic.
		/// </summary>
		MDContentPoolInfo[] GetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken);
		void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<MDContentPoolInfo[]>> GetChannelListForProductCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Paged with int indexes and filtered by template kind. No matching count call exists in
		/// this interface, so a caller cannot learn the total from here.
		/// </summary>
		Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex,
				Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken);
		void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex,
				Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>> GetTaggingTemplateInfoListCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Returns the template content as a string for one DCPReference, which can be taken from
		/// entries of the list above.
		/// </summary>
		string GetTaggingTemplate(Renmevik.Library.Base.DCPReference templateReference, string securityToken);
		void GetTaggingTemplateAsync(Renmevik.Library.Base.DCPReference templateReference, string securityToken);
		#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetTaggingTemplateCompleted;
		#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Takes a pool id, an int target and a token, and returns a SynchSnapshot on its own
		/// event.
		/// </summary>
		SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, string securityToken);
		void GetLibraryItemSynchInfoAsync(long poolId, int target, string securityToken);
#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<SynchSnapshot>> GetLibraryItemSynchInfoCompleted;
#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Batch call over an array of collection ids that returns full synchronization data for
		/// each.
		/// </summary>
		CollectionFullSynchData[] GetCollectionForSynchronization(long[] colIdList, string securityToken);
		void GetCollectionForSynchronizationAsync(long[] colIdList, string securityToken);
#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> GetCollectionForSynchronizationCompleted;
#pragma warning restore CA1030 // Use events where appropriate.

		/// <summary>
		/// Needs only the document id and a token. Unlike GetDocumentFromCollection, no collection
		/// id is required.
		/// </summary>
		string GetDocumentForSynchronization(long docId, string securityToken);
		/// <summary>
		/// The userstate overload is declared before the plain one; both finish on
		/// GetDocumentForSynchronizationCompleted.
		/// </summary>
		void GetDocumentForSynchronizationAsync(long docId, string securityToken, object userstate);
		void GetDocumentForSynchronizationAsync(long docId, string securityToken);
#pragma warning disable CA1030 // Use events where appropriate.
		event System.EventHandler<AsyncCompletedEventArgs<string>> GetDocumentForSynchronizationCompleted;
#pragma warning restore CA1030 // Use events where appropriate.
	}
}
