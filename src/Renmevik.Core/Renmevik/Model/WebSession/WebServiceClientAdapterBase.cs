using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;

using Renmevik.Library.Base;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Web;
using Renmevik.DCPSecurity.SecurityWebServices;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using System.Runtime.InteropServices;
using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

namespace Renmevik.Model.WebSession
{
	/// <summary>
	/// Base class for Web Service Client adapters. All methods are virtual and implemented by
	/// raising a NotImplementedException exception. The base class is an abstract class.
	/// </summary>
	public abstract class WebServiceClientAdapterBase : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientManageContent, IWebServiceClientUpload, IWebServiceClientAccess, IWebServiceClientAccount, IWebServiceClientActivation
	{
		#region Enums
		// Enum used to describe which pool users can access
		//
		// Pools accessible by every user in WP or WP/CBS
		// pools that are expired are included or not according to user privileges
		protected enum UPLOADABLEPOOLSET { LEGACY_ALL, INCLUDE_EXPIRED_NO_SUPERADMIN }
		#endregion

		private readonly HashSet<string> m_hookedMethods = new HashSet<string>();

		/// <summary>
		/// Returns true only the first time it is asked for a key (by default the calling method), so
		/// each method attaches its completion handlers to the client once.
		/// </summary>
		protected bool TryMarkHooked([CallerMemberName] string hook = null)
		{
			lock (m_hookedMethods)
			{
				return m_hookedMethods.Add(hook);
			}
		}

		#region IWebServiceClientReadAccess Members

		/// <summary>
		/// Calls WPC Web Service CheckContentAccess
		/// </summary>
		public virtual ContentAccessFlags CheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			// Every member of this class throws NotImplementedException until a derived adapter
			// overrides it. Callers get no default value, empty result or silent no-op from the
			// base. The message carries the class name and a member name, so a missing override
			// shows up in logs.
			throw new NotImplementedException("WebServiceClientAdapterBase::CheckContentAccess");
		}

		/// <summary>
		/// Calls WPC Web Service CheckContentAccess
		/// </summary>
		public virtual void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			// The Async stubs throw on the calling thread before any work starts, so the matching
			// Completed event is never raised by this class. A caller that only listens for
			// CheckContentAccessCompleted will not see this failure unless it also catches the
			// call. These events are field-like and virtual, and C# lets only the declaring class
			// invoke a field-like event. A derived adapter that needs to raise one must therefore
			// override the event with its own backing.
			throw new NotImplementedException("WebServiceClientAdapterBase::CheckContentAccessAsync");
		}

		/// <summary>
		/// Async completed event for Check Content
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ContentAccessFlags>> CheckContentAccessCompleted;

		#endregion

		#region IWebServiceClientAccess Members

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken
		/// </summary>
		public virtual CreateSecurityTokenResult CreateSecurityToken(LoginInfo loginInfo)
		{
			// The LoginInfo overload and the username/password overload below are separate stubs;
			// neither forwards to the other. A derived class must override each form it wants
			// callers to use.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken
		/// </summary>
		public virtual CreateSecurityTokenResult CreateSecurityToken(string username, string password)
		{
			// Overriding the LoginInfo overload does not make this one work, because this body
			// throws on its own.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken
		/// </summary>
		public virtual void CreateSecurityTokenAsync(LoginInfo loginInfo)
		{
			// Like the synchronous pair, the two CreateSecurityTokenAsync overloads are
			// independent. Both are expected to report through CreateSecurityTokenCompleted once
			// overridden.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityTokenAsync");
		}

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken
		/// </summary>
		public virtual void CreateSecurityTokenAsync(string username, string password)
		{
			// This overload and the LoginInfo one share the CreateSecurityTokenCompleted event. A
			// handler cannot tell from the event type alone which overload started the call.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityTokenAsync");
		}

		/// <summary>
		/// Async completed event for CreateSecurityToken With LoginInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenCompleted;

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken using Ext login data
		/// </summary>
		public virtual CreateSecurityTokenResult CreateExternalLoginSecurityToken(ExternalLoginInfo externalLoginInfo)
		{
			// The external-login token call has its own Completed event, separate from
			// CreateSecurityTokenCompleted, even though both carry a CreateSecurityTokenResult.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateExternalLoginSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service CreateSecurityToken using Ext login data
		/// </summary>
		public virtual void CreateExternalLoginSecurityTokenAsync(ExternalLoginInfo externalLoginInfo)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateExternalLoginSecurityTokenAsync");
		}

		/// <summary>
		/// Async completed event for CreateExternalLoginSecurityToken With ExternalLoginInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateExternalLoginSecurityTokenCompleted;

		/// <summary>
		/// Calls Calls WPC Web Service CreateAutomaticSecurityToken
		/// </summary>
		public virtual CreateSecurityTokenResult CreateAutomaticSecurityToken(AutomaticLoginInfo automaticLoginInfo)
		{
			// The AutomaticLoginInfo and string overloads are independent stubs. Each must be
			// overridden separately.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAutomaticSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service CreateAutomaticSecurityToken
		/// </summary>
		public virtual CreateSecurityTokenResult CreateAutomaticSecurityToken(string automaticLoginId)
		{
			// The plain string form does not build an AutomaticLoginInfo and forward here; it
			// throws on its own.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAutomaticSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service CreateAutomaticSecurityToken
		/// </summary>
		public virtual void CreateAutomaticSecurityTokenAsync(AutomaticLoginInfo automaticLoginInfo)
		{
			// Both automatic-token Async overloads report through
			// CreateAutomaticSecurityTokenCompleted, not CreateSecurityTokenCompleted.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAutomaticSecurityTokenAsync");
		}

		/// <summary>
		/// Calls WPC Web Service CreateAutomaticSecurityToken
		/// </summary>
		public virtual void CreateAutomaticSecurityTokenAsync(string automaticLoginId)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAutomaticSecurityTokenAsync");
		}

		/// <summary>
		/// Async completed event for CreateAutomaticSecurityToken With AutomaticLoginInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted;

		/// <summary>
		/// Calls WPC Web Service SignInDirectAsync
		/// </summary>
		public virtual void SignInDirectAsync(LoginInfo loginInfo)
		{
			// The three SignIn*Async calls have no synchronous form and share the single
			// SignInCompleted event. A handler that has to know which login kind finished must
			// keep track of that itself or read it from the SignInResponse.
			throw new NotImplementedException("WebServiceClientAdapterBase::SignInDirectAsync");
		}

		/// <summary>
		/// Calls WPC Web Service SignInAutomaticAsync
		/// </summary>
		public virtual void SignInAutomaticAsync(AutomaticLoginInfo automaticLoginInfo)
		{
			// Overriding SignInDirectAsync does not cover this entry point; each sign-in kind
			// throws until overridden.
			throw new NotImplementedException("WebServiceClientAdapterBase::SignInAutomaticAsync");
		}

		/// <summary>
		/// Calls WPC Web Service SignInExternalAsync
		/// </summary>
		public virtual void SignInExternalAsync(ExternalLoginInfo externalLoginInfo)
		{
			// External sign-in completes through the same SignInCompleted event as the direct and
			// automatic forms.
			throw new NotImplementedException("WebServiceClientAdapterBase::SignInExternalAsync");
		}

		/// <summary>
		/// Async completed event for SignInDirectAsync / SignInAutomaticAsync / SignInExternalAsync.
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<SignInResponse>> SignInCompleted;

		/// <summary>
		/// Calls WPC Web Service IsTokenStillValid
		/// </summary>
		public virtual bool IsTokenStillValid(string token)
		{
			// IsTokenStillValid and SecurityTokenIsValid further down are separate stubs with
			// separate events. Overriding one leaves the other throwing.
			throw new NotImplementedException("WebServiceClientAdapterBase::IsTokenStillValid");
		}

		/// <summary>
		/// Calls WPC Web Service IsTokenStillValidAsync
		/// </summary>
		public virtual void IsTokenStillValidAsync(string token)
		{
			// Completion is reported through IsTokenStillValidCompleted with a bool result, not
			// through SecurityTokenIsValidCompleted.
			throw new NotImplementedException("WebServiceClientAdapterBase::IsTokenStillValidAsync");
		}

		/// <summary>
		/// Async completed event for IsTokenStillValidCompleted
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> IsTokenStillValidCompleted;

		/// <summary>
		/// Calls WPC Web Service CreateSecurityTokenForDomain
		/// </summary>
		public virtual CreateSecurityTokenResult CreateSecurityTokenForDomain(long channelId, string domain)
		{
			// channelId and domain are both handed over as given; this class checks neither of
			// them.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityTokenForDomain");
		}

		/// <summary>
		/// Calls WPC Web Service CreateSecurityTokenForDomainAsync
		/// </summary>
		public virtual void CreateSecurityTokenForDomainAsync(long channelId, string domain)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateSecurityTokenForDomainAsync");
		}

		/// <summary>
		/// Async completed event for CreateSecurityTokenForDomainCompleted
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted;

		/// <summary>
		/// Calls WPC Web Service RevokeSecurityToken
		/// </summary>
		public virtual void RevokeSecurityToken(string username, ClientAppInfo clientAppInfo, string securityToken)
		{
			// The method returns nothing. Once overridden, success can only be inferred from the
			// absence of an exception.
			throw new NotImplementedException("WebServiceClientAdapterBase::RevokeSecurityToken");
		}

		/// <summary>
		/// Calls WPC Web Service RevokeSecurityTokenAsync
		/// </summary>
		public virtual void RevokeSecurityTokenAsync(string username, ClientAppInfo clientAppInfo, string securityToken)
		{
			// The non-generic RevokeSecurityTokenCompleted event carries no result value, only
			// completion or error.
			throw new NotImplementedException("WebServiceClientAdapterBase::RevokeSecurityTokenAsync");
		}

		/// <summary>
		/// Async completed event for RevokeSecurityToken
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;

		/// <summary>
		/// Calls WPC Web Service UpgradeSecurityTokenWithLimitedAccess
		/// </summary>
		public virtual void UpgradeSecurityTokenWithLimitedAccess(string token, LimitedAccessRequest limitedAccessRequest)
		{
			// This is a void call that takes an existing token. Any change to that token is not
			// returned here, so the caller cannot read the upgraded token from this method's
			// result.
			throw new NotImplementedException("WebServiceClientAdapterBase::UpgradeSecurityTokenWithLimitedAccess");
		}

		/// <summary>
		/// Calls WPC Web Service UpgradeSecurityTokenWithLimitedAccessAsync
		/// </summary>
		public virtual void UpgradeSecurityTokenWithLimitedAccessAsync(string token, LimitedAccessRequest limitedAccessRequest)
		{
			// The event for this call is non-generic, so a handler receives completion or error
			// but no token.
			throw new NotImplementedException("WebServiceClientAdapterBase::UpgradeSecurityTokenWithLimitedAccessAsync");
		}

		/// <summary>
		/// Async completed event for UpgradeSecurityTokenWithLimitedAccess
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;

		#endregion

		#region IWebServiceClientReadAccess Members

		/// <summary>
		/// Calls WPC Web Service GetAnnotationList
		/// </summary>

		public virtual TextualAnnotation[] GetAnnotationList(long matchId, long segmentId, string securityToken)
		{
			// matchId and segmentId are passed together. The signature takes no channel or
			// collection id for this lookup.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAnnotationList");
		}

		/// <summary>
		/// Calls WPC Web Service GetAnnotationListAsync
		/// </summary>
		public virtual void GetAnnotationListAsync(long matchId, long segmentId, string securityToken)
		{
			// The result arrives as a TextualAnnotation array through GetAnnotationListCompleted.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAnnotationListAsync");

		}

		/// <summary>
		/// Callback for Async GetAnnotationList completed
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<TextualAnnotation[]>> GetAnnotationListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetAnonymousToken
		/// </summary>
		public virtual string GetAnonymousToken()
		{
			// This is one of the few read calls that takes no security token. It is the way to
			// obtain one before any sign-in.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAnonymousToken");
		}

		/// <summary>
		/// Calls WPC Web Service GetAnonymousTokenAsync
		/// </summary>
		public virtual void GetAnonymousTokenAsync()
		{
			// GetAnonymousTokenCompleted carries the token as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAnonymousTokenAsync");
		}

		/// <summary>
		/// Callback for Async GetAnonymousToken completed
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted;

		/// <summary>
		/// Calls WPC Web Service LinkAccountToApp
		/// </summary>
		public virtual void LinkAccountToBrandedApp(long channelId, string securityToken)
		{
			// The method name says BrandedApp while the summary names the service call.
			throw new NotImplementedException("WebServiceClientAdapterBase::LinkAccountToBrandedApp");
		}

		/// <summary>
		/// Calls WPC Web Service LinkAccountToAppAsync
		/// </summary>
		public virtual void LinkAccountToBrandedAppAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::LinkAccountToBrandedAppAsync");
		}

		/// <summary>
		/// Async completed event for LinkAccountToBrandedApp
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;


		/// <summary>
		/// Calls WPC Web Service GetAttachedFileList
		/// </summary>

		public virtual DownloadFileInfo[] GetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
		{
			// canDownloadHQVideo is passed in by the caller. This class does not look it up from
			// the user's rights.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAttachedFileList");
		}

		/// <summary>
		/// Calls WPC Web Service GetAttachedFileListAsync
		/// </summary>
		public virtual void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetAttachedFileListAsync");
		}

		/// <summary>
		/// Async completed event for GetAttachedFileList
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetAttachedFileListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetChannelExtendedInfo
		/// </summary>

		public virtual ChannelExtended GetChannelExtendedInfo(long channelId, string securityToken)
		{
			// The extended and basic channel lookups are separate stubs with separate result
			// types.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelExtendedInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelExtendedInfoAsync
		/// </summary>
		public virtual void GetChannelExtendedInfoAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelExtendedInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetChannelExtendedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ChannelExtended>> GetChannelExtendedInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetChannelInfo
		/// </summary>

		public virtual ChannelBasic GetChannelInfo(long channelId, string securityToken)
		{
			// GetChannelInfo returns ChannelBasic; overriding GetChannelExtendedInfo does not
			// cover it.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelInfoAsync
		/// </summary>
		public virtual void GetChannelInfoAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetChannelInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ChannelBasic>> GetChannelInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMySubscriptions
		/// </summary>
		public virtual ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, string securityToken)
		{
			// The paging indices here are int, while the segment and match list calls use long. An
			// override that shares paging code between them has to convert.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMySubscriptions");
		}

		/// <summary>
		/// Calls WPC Web Service GetMySubscriptionsAsync
		/// </summary>
		public virtual void GetMySubscriptionsAsync(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, string securityToken)
		{
			// The sort value is passed through untouched; its meaning belongs to
			// ChannelAndCollectionAccessInfo.SortEnum.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMySubscriptionsAsync");
		}

		/// <summary>
		/// Async completed event for GetMySubscriptions
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>> GetMySubscriptionsCompleted;

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoCount
		/// </summary>
		public virtual long GetChannelSegmentInfoCount(long channelId, long collectionId, SearchContext searchContext, string securityToken)
		{
			// This count is the companion of GetChannelSegmentInfoList and
			// GetChannelSegmentInfoListPage. It takes the same channel, collection and
			// SearchContext, so paging code can ask for the total first and then the ranges.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoCount");
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoCount
		/// </summary>
		public virtual void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken)
		{
			// Passes null as the user state. Because this overload delegates to the userState
			// overload, overriding that one alone makes both forms work. Overriding only this one
			// bypasses the userState overload.
			GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoCount
		/// </summary>
		public virtual void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoCountAsync");
		}

		/// <summary>
		/// Async completed event for GetChannelSegmentInfoCount
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoList
		/// </summary>
		public virtual SegmentSearchInfo[] GetChannelSegmentInfoList(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoCount");
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoListAsync
		/// </summary>
		public virtual void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
		{
			// Forwards with a null user state to the seven-parameter overload. A derived class
			// normally overrides that one and leaves this delegation in place.
			GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoListAsync
		/// </summary>

		public virtual void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoCountAsync");
		}

		/// <summary>
		/// Async completed event for GetChannelSegmentInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoListPage
		/// </summary>
		public virtual SegmentSearchInfoListPage GetChannelSegmentInfoListPage(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
		{
			// The Page form returns a SegmentSearchInfoListPage instead of a bare array. It is a
			// separate stub from GetChannelSegmentInfoList and needs its own override.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoListPage");
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoListPageAsync
		/// </summary>
		public virtual void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
		{
			// Null is passed as the user state. Everything else goes through unchanged to the
			// userState overload, which is the one to override.
			GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetChannelSegmentInfoListPageAsync
		/// </summary>
		public virtual void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelSegmentInfoListPageAsync");
		}

		/// <summary>
		/// Async completed event for GetChannelSegmentInfoListPage
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;

		/// <summary>
		/// Calls WPC Web Service GetCollectionExtendedInfo
		/// </summary>

		public virtual CollectionExtended GetCollectionExtendedInfo(long channelId, long collectionId, string securityToken)
		{
			// The extended and basic collection lookups take the same three arguments but are
			// independent stubs.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionExtendedInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetCollectionExtendedInfoAsync
		/// </summary>
		public virtual void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionExtendedInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetCollectionExtendedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollectionExtended>> GetCollectionExtendedInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetCollectionInfo
		/// </summary>

		public virtual CollectionBasic GetCollectionInfo(long channelId, long collectionId, string securityToken)
		{
			// GetCollectionInfo returns CollectionBasic; it is not derived from the extended call.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetCollectionInfoAsync
		/// </summary>
		public virtual void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetCollectionInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollectionBasic>> GetCollectionInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetCollectionSeatedMemberList
		/// </summary>
		public virtual Renmevik.DCPSecurity.Base.UserInfo[] GetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken)
		{
			// The result type is Renmevik.DCPSecurity.Base.UserInfo, named in full because the
			// usings bring in more than one namespace.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionSeatedMemberList");
		}

		/// <summary>
		/// Calls WPC Web Service GetCollectionSeatedMemberListAsync
		/// </summary>
		public virtual void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionSeatedMemberListAsync");
		}

		/// <summary>
		/// Async completed event for GetCollectionSeatedMemberList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo[]>> GetCollectionSeatedMemberListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetFilterList
		/// </summary>

		public virtual FilteringKeywordLists GetFilterList(long channelId, long collectionId, NavigationPath navigationPath, string securityToken, bool documentIsTarget)
		{
			// documentIsTarget is passed through as given. The same flag appears on
			// GetNavigationGroupList, so an override sharing code between the two keeps its
			// meaning the same for both.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetFilterList");
		}

		/// <summary>
		/// Calls WPC Web Service GetFilterListAsync
		/// </summary>
		public virtual void GetFilterListAsync(long channelId, long collectionId, NavigationPath navigationPath, string securityToken, bool documentIsTarget)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetFilterListAsync");
		}

		/// <summary>
		/// Async completed event for GetFilterList
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<FilteringKeywordLists>> GetFilterListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetHighQualityVideoFileCount
		/// </summary>
		public virtual int GetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken)
		{
			// The count takes no channelId, unlike GetHighQualityVideoFileList, which does.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetHighQualityVideoFileCount");
		}

		/// <summary>
		/// Calls WPC Web Service GetHighQualityVideoFileCountAsync
		/// </summary>
		public virtual void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetHighQualityVideoFileCountAsync");
		}

		/// <summary>
		/// Async completed event for GetHighQualityVideoFileCount
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;

		/// <summary>
		/// Calls WPC Web Service GetHighQualityVideoFileList
		/// </summary>

		public virtual DownloadFileInfo[] GetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken)
		{
			// This list call takes channelId in addition to the collection and match ids used by
			// the count.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetHighQualityVideoFileList");
		}

		/// <summary>
		/// Calls WPC Web Service GetHighQualityVideoFileListAsync
		/// </summary>
		public virtual void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetHighQualityVideoFileListAsync");
		}

		/// <summary>
		/// Async completed event for GetHighQualityVideoFileList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetManageableChannelList
		/// </summary>

		public virtual ChannelBasic[] GetManageableChannelList(string securityToken)
		{
			// This call takes only the security token, so the set of channels returned can depend
			// only on the token.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetManageableChannelList");
		}

		/// <summary>
		/// Calls WPC Web Service GetManageableChannelListAsync
		/// </summary>
		public virtual void GetManageableChannelListAsync(string securityToken)
		{
			// Forwards with a null user state. Override the two-parameter overload to serve both
			// forms.
			GetManageableChannelListAsync(securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetManageableChannelListAsync
		/// </summary>

		public virtual void GetManageableChannelListAsync(string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetManageableChannelListAsync");
		}

		/// <summary>
		/// Async completed event for GetManageableChannelList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ChannelBasic[]>> GetManageableChannelListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetManageableCollectionList
		/// </summary>

		public virtual CollectionBasic[] GetManageableCollectionList(long channelId, string securityToken)
		{
			// The manageable collections are asked for per channel, so listing them for every
			// channel means one call per entry from GetManageableChannelList.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetManageableCollectionList");
		}

		/// <summary>
		/// Calls WPC Web Service GetManageableCollectionListAsync
		/// </summary>
		public virtual void GetManageableCollectionListAsync(long channelId, string securityToken)
		{
			// Passes null as the user state to the overload that takes one; that overload holds
			// the actual work once overridden.
			GetManageableCollectionListAsync(channelId, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetManageableCollectionListAsync
		/// </summary>

		public virtual void GetManageableCollectionListAsync(long channelId, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetManageableCollectionListAsync");
		}

		/// <summary>
		/// Async completed event for GetManageableCollectionList
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetManageableCollectionListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchExtendedInfo
		/// </summary>

		public virtual MatchExtended GetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken)
		{
			// The extended and basic match lookups share the same four parameters but are separate
			// stubs.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchExtendedInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchExtendedInfoAsync
		/// </summary>
		public virtual void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchExtendedInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchExtendedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<MatchExtended>> GetMatchExtendedInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchInfo
		/// </summary>

		public virtual MatchBasic GetMatchInfo(long channelId, long collectionId, long matchId, string securityToken)
		{
			// GetMatchInfo returns MatchBasic and is independent of GetMatchInfoExtended.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoAsync
		/// </summary>
		public virtual void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<MatchBasic>> GetMatchInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoCount
		/// </summary>
		public virtual long GetMatchInfoCount(long channelId, long collectionId, SearchContext searchcontext, string securityToken)
		{
			// This count is the companion of GetMatchInfoList and GetMatchInfoListPage over the
			// same channel, collection and search context.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoCount");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoCountAsync
		/// </summary>
		public virtual void GetMatchInfoCountAsync(long channelId, long collectionId, SearchContext searchcontext, string securityToken)
		{
			// Null is inserted as the user state. The userState overload is the one that needs
			// overriding.
			GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoCountAsync
		/// </summary>

		public virtual void GetMatchInfoCountAsync(long channelId, long collectionId, SearchContext searchcontext, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoCountAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchInfoCount
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoList
		/// </summary>

		public virtual MatchBasic[] GetMatchInfoList(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken)
		{
			// The synchronous list takes no documentKind, while both Async overloads do. An Async
			// override cannot simply call this method and still honour that filter.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListAsync
		/// </summary>
		public virtual void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
		{
			// The userState parameter comes before documentKind in the target overload. The null
			// therefore fills the user state slot, and documentKind is passed through in its own
			// position.
			GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListAsync
		/// </summary>

		public virtual void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListFromId
		/// </summary>
		public virtual MatchBasic[] GetMatchInfoListFromId(long[] matchIdList, string securityToken)
		{
			// matchIdList is passed through as given; this class does nothing special for an empty
			// array, a null array or duplicate ids.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoListFromId");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListFromIdAsync
		/// </summary>
		public virtual void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken)
		{
			// Forwards with a null user state to the three-parameter overload.
			GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListFromIdAsync
		/// </summary>

		public virtual void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoListFromIdAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchInfoListFromId
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListFromIdCompleted;

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListPage
		/// </summary>

		public virtual MatchBasicListPage GetMatchInfoListPage(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken)
		{
			// The Page form returns MatchBasicListPage and, like GetMatchInfoList, has no
			// documentKind in its synchronous signature.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoListPage");
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListPageAsync
		/// </summary>
		public virtual void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
		{
			// As with GetMatchInfoListAsync, the null goes into the userState slot ahead of
			// documentKind, so the kind filter still reaches the target overload.
			GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
		}

		/// <summary>
		/// Calls WPC Web Service GetMatchInfoListPageAsync
		/// </summary>

		public virtual void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetMatchInfoListPageAsync");
		}

		/// <summary>
		/// Async completed event for GetMatchInfoListPage
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<MatchBasicListPage>> GetMatchInfoListPageCompleted;

		/// <summary>
		/// Calls WPC Web Service GetNavigationGroupList
		/// </summary>

		public virtual NavigationGroup[] GetNavigationGroupList(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget)
		{
			// documentIsTarget is passed through as given, matching the flag on GetFilterList.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetNavigationGroupList");
		}

		/// <summary>
		/// Calls WPC Web Service GetNavigationGroupListAsync
		/// </summary>
		public virtual void GetNavigationGroupListAsync(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget)
		{
			// Null is appended as the user state after documentIsTarget. The five-parameter
			// overload is the one to override.
			GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
		}

		/// <summary>
		/// Calls WPC Web Service GetNavigationGroupListAsync
		/// </summary>
		public virtual void GetNavigationGroupListAsync(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetNavigationGroupListAsync");
		}

		/// <summary>
		/// Async completed event for GetNavigationGroupList
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<NavigationGroup[]>> GetNavigationGroupListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetNavigationTreeDefinitionList
		/// </summary>
		public virtual byte[] GetNavigationTreeDefinitionList(long channelId, string securityToken)
		{
			// The definition list comes back as raw bytes. This class neither parses nor validates
			// them; SetNavigationTreeDefinitionList is the write counterpart.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetNavigationTreeDefinitionList");
		}

		/// <summary>
		/// Calls WPC Web Service GetNavigationTreeDefinitionListAsync
		/// </summary>

		public virtual void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetNavigationTreeDefinitionListAsync");
		}

		/// <summary>
		/// Async completed event for GetNavigationTreeDefinitionList
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetPromoMatchesListInCollection
		/// </summary>

		public virtual long[] GetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken)
		{
			// The result is a list of match ids, not match objects. Turning them into details
			// takes a further call such as GetMatchInfoListFromId.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPromoMatchesListInCollection");
		}

		/// <summary>
		/// Calls WPC Web Service GetPromoMatchesListInCollectionAsync
		/// </summary>
		public virtual void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPromoMatchesListInCollectionAsync");
		}

		/// <summary>
		/// Async completed event for GetPromoMatchesListInCollection
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSceneExtendedInfo
		/// </summary>

		public virtual SceneExtended GetSceneExtendedInfo(long sceneId, string securityToken)
		{
			// Scene extended info is fetched by sceneId alone, without channel or collection ids.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneExtendedInfo");
		}



		/// <summary>
		/// Calls WPC Web Service GetSceneExtendedInfoAsync
		/// </summary>
		public virtual void GetSceneExtendedInfoAsync(long sceneId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneExtendedInfoAsync");
		}


		/// <summary>
		/// Async completed event for GetSceneExtendedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SceneExtended>> GetSceneExtendedInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSceneInfoList
		/// </summary>

		public virtual SceneBasic[] GetSceneInfoList(long collectionId, long matchId, string securityToken)
		{
			// GetSceneInfoList works per match, while GetScenesInfoList below works from explicit
			// scene ids. The two are separate stubs.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSceneInfoListAsync
		/// </summary>
		public virtual void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetSceneInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetSceneInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetScenesInfoList
		/// </summary>

		public virtual SceneBasic[] GetScenesInfoList(long[] sceneIds, string securityToken)
		{
			// sceneIds is passed through as given; nothing here filters duplicates or handles an
			// empty array.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetScenesInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetScenesInfoListAsync
		/// </summary>
		public virtual void GetScenesInfoListAsync(long[] sceneIds, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetScenesInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetScenesInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetScenesInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSegmentExtendedInfo
		/// </summary>

		public virtual SegmentExtended GetSegmentExtendedInfo(long segmentId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentExtendedInfoAsync
		/// </summary>
		public virtual void GetSegmentExtendedInfoAsync(long segmentId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSceneInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentExtendedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SegmentExtended>> GetSegmentExtendedInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSegmentExtendedInfoList
		/// </summary>
		public virtual SegmentExtended[] GetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			// excludeCommentSegmentType is passed through as given. The same flag appears on
			// GetSegmentKeywordListWithIdList and GetSegmentInfoList.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentExtendedInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentExtendedInfoListAsync
		/// </summary>
		public virtual void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentExtendedInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentExtendedInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>> GetSegmentExtendedInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordListWithIdList
		/// </summary>
		public virtual KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			// The result pairs keyword lists with ids for every segment of the match. The
			// FromIdList variant below takes explicit segment ids instead.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordListWithIdList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordListWithIdListAsync
		/// </summary>
		public virtual void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordListWithIdListAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentKeywordListWithIdList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordListWithIdListFromIdList
		/// </summary>
		public virtual KeywordListWithId[] GetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, string securityToken)
		{
			// segmentIdList is passed through unchanged; no empty, null or duplicate handling
			// happens here.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordListWithIdListFromIdList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordListWithIdListFromIdListAsync
		/// </summary>
		public virtual void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordListWithIdListFromIdListAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentKeywordListWithIdListFromIdList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListFromIdListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSegmentInfoList
		/// </summary>
		public virtual SegmentBasic[] GetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			// Unlike GetSegmentExtendedInfoList, this basic list also takes collectionId.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentInfoList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentInfoListAsync
		/// </summary>
		public virtual void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> GetSegmentInfoListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSourceCollectionIdList
		/// </summary>
		public virtual long[] GetSourceCollectionIdList(long channelId, long matchId, string securityToken)
		{
			// GetSourceCollectionIdList returns only ids, and GetSourceCollectionList below
			// returns CollectionBasic objects for the same channel and match. The two are
			// independent stubs.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSourceCollectionIdList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSourceCollectionIdListAsync
		/// </summary>
		public virtual void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSourceCollectionIdListAsync");
		}

		/// <summary>
		/// Async completed event for GetSourceCollectionIdList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetSourceCollectionList
		/// </summary>
		public virtual CollectionBasic[] GetSourceCollectionList(long channelId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSourceCollectionList");
		}

		/// <summary>
		/// Calls WPC Web Service GetSourceCollectionListAsync
		/// </summary>
		public virtual void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSourceCollectionListAsync");
		}

		/// <summary>
		/// Async completed event for GetSourceCollectionList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetSourceCollectionListCompleted;

		/// <summary>
		/// Calls WPC Web Service GetUploadParams
		/// </summary>

		public virtual UploadParams GetUploadParams(long collectionId, long matchId, string securityToken)
		{
			// Upload parameters are asked for per collection and match. This class builds nothing
			// locally.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUploadParams");
		}

		/// <summary>
		/// Calls WPC Web Service GetUploadParamsAsync
		/// </summary>
		public virtual void GetUploadParamsAsync(long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUploadParamsAsync");
		}

		/// <summary>
		/// Async completed event for GetUploadParams
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<UploadParams>> GetUploadParamsCompleted;

		/// <summary>
		/// Calls WPC Web Service GetUserChannelBond
		/// </summary>

		public virtual UserChannelRights GetUserChannelBond(long channelId, string securityToken)
		{
			// The result type is UserChannelRights despite the Bond name. The collection-level
			// counterpart is GetUserCollectionBond.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserChannelBond");
		}

		/// <summary>
		/// Calls WPC Web Service GetUserChannelBondAsync
		/// </summary>
		public virtual void GetUserChannelBondAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserChannelBondAsync");
		}

		/// <summary>
		/// Async completed event for GetUserChannelBond
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<UserChannelRights>> GetUserChannelBondCompleted;

		/// <summary>
		/// Calls WPC Web Service GetUserCollectionBond
		/// </summary>

		public virtual UserCollectionRights GetUserCollectionBond(long channelId, long collectionId, string securityToken)
		{
			// The collection-level rights need both channelId and collectionId.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserCollectionBond");
		}

		/// <summary>
		/// Calls WPC Web Service GetUserCollectionBondAsync
		/// </summary>
		public virtual void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserCollectionBondAsync");
		}

		/// <summary>
		/// Async completed event for GetUserCollectionBond
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> GetUserCollectionBondCompleted;

		/// <summary>
		/// Calls WPC Web Service GetUserInfo
		/// </summary>
		public virtual Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(string securityToken)
		{
			// The user is identified only by the security token.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserInfo");
		}

		/// <summary>
		/// Calls WPC Web Service GetUserInfoAsync
		/// </summary>
		public virtual void GetUserInfoAsync(string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetUserInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo>> GetUserInfoCompleted;

		/// <summary>
		/// Calls WPC Web Service GetVideoPlayerSettings
		/// </summary>

		public virtual VideoPlayerSettings GetVideoPlayerSettings(long channelId, string securityToken)
		{
			// Player settings are per channel.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetVideoPlayerSettings");
		}

		/// <summary>
		/// Calls WPC Web Service GetVideoPlayerSettingsAsync
		/// </summary>
		public virtual void GetVideoPlayerSettingsAsync(long channelId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetVideoPlayerSettingsAsync");
		}

		/// <summary>
		/// Async completed event for GetVideoPlayerSettings
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs<VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;

		/// <summary>
		/// Calls WPC Web Service GetWebServiceVersion
		/// </summary>
		public virtual string GetWebServiceVersion()
		{
			// This call takes no token, so it can be used before sign-in.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetWebServiceVersion");
		}

		/// <summary>
		/// Calls WPC Web Service GetWebServiceVersionAsync
		/// </summary>
		public virtual void GetWebServiceVersionAsync()
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetWebServiceVersionAsync");
		}

		/// <summary>
		/// Async completed event for GetWebServiceVersion
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;

		/// <summary>
		/// Calls WPC Web Service HasPublicReadAccessRights
		/// </summary>
		public virtual bool HasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			// HasPublicReadAccessRights and HasReadAccessRights take the same arguments but are
			// separate stubs with separate events.
			throw new NotImplementedException("WebServiceClientAdapterBase::HasPublicReadAccessRights");
		}

		/// <summary>
		/// Calls WPC Web Service HasPublicReadAccessRightsAsync
		/// </summary>
		public virtual void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::HasPublicReadAccessRightsAsync");
		}


		/// <summary>
		/// Async completed event for HasPublicReadAccessRights
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;

		/// <summary>
		/// Calls WPC Web Service HasReadAccessRights
		/// </summary>
		public virtual bool HasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			// Overriding HasPublicReadAccessRights does not cover this method.
			throw new NotImplementedException("WebServiceClientAdapterBase::HasReadAccessRights");
		}

		/// <summary>
		/// Calls WPC Web Service HasReadAccessRightsAsync
		/// </summary>
		public virtual void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::HasReadAccessRightsAsync");
		}

		/// <summary>
		/// Async completed event for HasReadAccessRights
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;

		/// <summary>
		/// Calls WPC Web Service GetLimitedSharingUrl
		/// </summary>
		public virtual string GetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			// The URL comes back as a plain string; nothing here checks its form.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetLimitedSharingUrl");
		}

		/// <summary>
		/// Calls WPC Web Service GetLimitedSharingUrlAsync
		/// </summary>
		public virtual void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetLimitedSharingUrlAsync");
		}

		/// <summary>
		/// Async completed event for GetLimitedSharingUrl
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;

		/// <summary>
		/// Calls WPC Web Service IncrementMatchViewCount
		/// </summary>
		public virtual void IncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken)
		{
			// The first id is named poolId here, whereas the favourite calls use channelId in the
			// same position.
			throw new NotImplementedException("WebServiceClientAdapterBase::IncrementMatchViewCount");
		}

		/// <summary>
		/// Calls WPC Web Service IncrementMatchViewCountAsync
		/// </summary>
		public virtual void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IncrementMatchViewCountAsync");
		}

		/// <summary>
		/// Async completed event for IncrementMatchViewCount
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;

		/// <summary>
		/// Calls WPC Web Service IncrementSegmentViewCount
		/// </summary>
		public virtual void IncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken)
		{
			// The segment view counter takes collectionId, matchId and segmentId but no pool or
			// channel id.
			throw new NotImplementedException("WebServiceClientAdapterBase::IncrementSegmentViewCount");
		}

		/// <summary>
		/// Calls WPC Web Service IncrementSegmentViewCountAsync
		/// </summary>
		public virtual void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IncrementSegmentViewCountAsync");
		}

		/// <summary>
		/// Async completed event for IncrementSegmentViewCount
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;

		/// <summary>
		/// Calls WPC Web Service IsMatchFavorite
		/// </summary>
		public virtual bool IsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken)
		{
			// IsMatchFavorite has the same four arguments as AddMatchToFavorite and
			// RemoveMatchFromFavorite, so the three can share one argument set.
			throw new NotImplementedException("WebServiceClientAdapterBase::IsMatchFavorite");
		}

		/// <summary>
		/// Calls WPC Web Service IsMatchFavorite
		/// </summary>
		public virtual void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IsMatchFavoriteAsync");
		}

		/// <summary>
		/// Async completed event for IsMatchFavorite
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;


		/// <summary>
		/// Calls WPC Web Service ReportErrorOnServer
		/// </summary>
		public virtual bool ReportErrorOnServer(WPException exception, string logContext)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::HasReadAccessRights");
		}

		/// <summary>
		/// Calls WPC Web Service ReportErrorOnServerAsync
		/// </summary>
		public virtual void ReportErrorOnServerAsync(WPException exception, string logContext)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::HasReadAccessRightsAsync");
		}

		/// <summary>
		/// Async completed event for ReportErrorOnServer
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;

		/// <summary>
		/// Calls WPC Web Service SecurityTokenIsValid
		/// </summary>
		public virtual bool SecurityTokenIsValid(string securityToken)
		{
			// SecurityTokenIsValid is independent of IsTokenStillValid.
			throw new NotImplementedException("WebServiceClientAdapterBase::SecurityTokenIsValid");
		}

		/// <summary>
		/// Calls WPC Web Service SecurityTokenIsValidAsync
		/// </summary>
		public virtual void SecurityTokenIsValidAsync(string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SecurityTokenIsValidAsync");
		}

		/// <summary>
		/// Async completed event for SecurityTokenIsValidAsync
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;

		/// <summary>
		/// Calls WPC Web Service SendMail
		/// </summary>
		public virtual void SendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
		{
			// bcc and sendCopyToAuthor are passed through as given. This class sends nothing
			// itself.
			throw new NotImplementedException("WebServiceClientAdapterBase::SendMail");
		}

		/// <summary>
		/// Calls WPC Web Service SendMailAsync
		/// </summary>
		public virtual void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
		{
			// Null is passed as the user state. The seven-parameter overload carries the work once
			// overridden.
			SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
		}

		/// <summary>
		/// Calls WPC Web Service SendMailAsync
		/// </summary>
		public virtual void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SendMailAsync");
		}

		/// <summary>
		/// Async completed event for SendMail
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SendMailCompleted;

		/// <summary>
		/// Calls WPC Web Service ContentExistsInDatabase
		/// </summary>
		public virtual bool ContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference)
		{
			// This check takes only a content reference and no security token.
			throw new NotImplementedException("WebServiceClientAdapterBase::ContentExistsInDatabase");
		}

		/// <summary>
		/// Calls WPC Web Service ContentExistsInDatabaseAsync
		/// </summary>

		public virtual void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ContentExistsInDatabaseAsync");
		}

		/// <summary>
		/// Async completed event for ContentExistsInDatabase
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;

		/// <summary>
		/// Calls GetSharedUrl method of the WS.
		/// </summary>
		/// <param name="contentReference">The content ref to share.</param>
		/// <param name="securityToken">The security token.</param>
		/// <returns>The shared URL.</returns>
		public virtual String GetSharedUrl(Library.Base.DCPReference contentReference, string securityToken)
		{
			// The synchronous form returns a string, while GetSharedUrlCompleted carries a
			// GetSharedUrlResult. An override has to build that result object for the Async path.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSharedUrl");
		}


		/// <summary>
		/// Calls GetSharedUrlAsync method of the WS.
		/// </summary>
		/// <param name="contentReference">The content ref to share.</param>
		/// <param name="securityToken">The security token.</param>
		public virtual void GetSharedUrlAsync(Library.Base.DCPReference contentReference, string securityToken)
		{
			// Forwards with a null user state to the three-parameter overload.
			GetSharedUrlAsync(contentReference, securityToken, null);
		}


		/// <summary>
		/// Calls GetSharedUrlAsync method of the WS.
		/// </summary>
		/// <param name="contentReference">The content ref to share.</param>
		/// <param name="securityToken">The security token.</param>
		/// <param name="userstate">The user-defined state.</param>
		public virtual void GetSharedUrlAsync(Library.Base.DCPReference contentReference, string securityToken, object userstate)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSharedUrlAsync");
		}

		/// <summary>
		/// Async completed event for GetSharedUrl
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<GetSharedUrlResult>> GetSharedUrlCompleted;

		/// <summary>
		/// Calls GetContentPoolListWithPaging method of the WS.
		/// </summary>
		/// <param name="kind">The kind of pools to get.</param>
		/// <param name="startIndex">The start index in the overall list of contents to start looking for.</param>
		/// <param name="endIndex">The end index in the overall list of contents to look for.</param>
		/// <param name="securityToken">The security token.</param>
		/// <returns></returns>
		public virtual Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
		{
			// The indices are int here. The count for the same kind comes from
			// CountGetContentPoolInfoList.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetContentPoolInfoListWithPaging");
		}


		/// <summary>
		/// Calls GetContentPoolListWithPaging method of the WS.
		/// </summary>
		/// <param name="kind">The kind of pools to get.</param>
		/// <param name="startIndex">The start index in the overall list of contents to start looking for.</param>
		/// <param name="endIndex">The end index in the overall list of contents to look for.</param>
		/// <param name="securityToken">The security token.</param>
		public virtual void GetContentPoolInfoListWithPagingAsync(Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
		{
			// Completion carries a ContentPoolShortInfo array through
			// GetContentPoolInfoListWithPagingCompleted.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetContentPoolInfoListWithPagingAsync");
		}

		/// <summary>
		/// Async completed event for GetContentPoolInfoListWithPaging
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[]>> GetContentPoolInfoListWithPagingCompleted;

		/// <summary>
		/// Calls CountGetContentPoolInfoList method of the WS.
		/// </summary>
		/// <param name="kind">The kind of pools to get.</param>
		/// <param name="securityToken">The security token.</param>
		/// <returns></returns>
		public virtual int CountGetContentPoolInfoList(Session.ContentPoolInfoServiceKind kind, string securityToken)
		{
			// This count uses the same kind and token as GetContentPoolInfoListWithPaging, so
			// paging code can ask for the total before the ranges.
			throw new NotImplementedException("WebServiceClientAdapterBase::CountGetContentPoolInfoList");
		}


		/// <summary>
		/// Calls CountGetContentPoolInfoList method of the WS.
		/// </summary>
		/// <param name="kind">The kind of pools to get.</param>
		/// <param name="securityToken">The security token.</param>
		public virtual void CountGetContentPoolInfoListAsync(Session.ContentPoolInfoServiceKind kind, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CountGetContentPoolInfoListAsync");
		}

		/// <summary>
		/// Async completed event for CountGetContentPoolInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> CountGetContentPoolInfoListCompleted;


		/// <summary>
		/// Calls GetKeywordTemplateForPool method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, string securityToken)
		{
			// The pool-level keyword template has a collection-level counterpart,
			// GetKeywordTemplateForCollection, further down. The two are independent stubs.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetKeywordTemplateForPool");
		}


		/// <summary>
		/// Calls GetKeywordTemplateForPoolAsync method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="securityToken"></param>
		public virtual void GetKeywordTemplateForPoolAsync(long poolId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetKeywordTemplateForPoolAsync");
		}

		/// <summary>
		/// Async completed event for GetKeywordTemplateForPool
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo>> GetKeywordTemplateForPoolCompleted;

		/// <summary>
		/// Calls GetChannelStatus method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.DCPSecurity.Base.ChannelStatus GetChannelStatus(long channelId, string securityToken)
		{
			// The result type is Renmevik.DCPSecurity.Base.ChannelStatus, named in full.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelStatus");
		}


		/// <summary>
		/// Calls GetChannelStatusAsync method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="securityToken"></param>
		/// <param name="userstate"></param>
		public virtual void GetChannelStatusAsync(long channelId, string securityToken, object userstate)
		{
			// The userState overload is declared before the short one here, but the delegation is
			// the same: the short form below passes null to this one.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelStatusAsync");
		}

		/// <summary>
		/// Calls GetChannelStatusAsync method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="securityToken"></param>
		public virtual void GetChannelStatusAsync(long channelId, string securityToken)
		{
			// Passes null as the user state, so overriding the three-parameter overload is enough
			// for both forms.
			GetChannelStatusAsync(channelId, securityToken, null);
		}

		/// <summary>
		/// Async completed event for GetChannelStatus
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.ChannelStatus>> GetChannelStatusCompleted;

		/// <summary>
		/// Calls GetChannelListForProduct method of the WS.
		/// </summary>
		/// <param name="productInfo"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] GetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken)
		{
			// The result is an MDContentPoolInfo array for the given ProductInfo.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelListForProduct");
		}


		/// <summary>
		/// Calls GetChannelListForProductAsync method of the WS.
		/// </summary>
		/// <param name="productInfo"></param>
		/// <param name="securityToken"></param>
		public virtual void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken, object userstate)
		{
			// This is the overload the short form delegates to; override this one to serve both.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetChannelListForProductAsync");
		}

		/// <summary>
		/// Calls GetChannelListForProductAsync method of the WS.
		/// </summary>
		/// <param name="productInfo"></param>
		/// <param name="securityToken"></param>
		public virtual void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken)
		{
			// Null is passed as the user state.
			GetChannelListForProductAsync(productInfo, securityToken, null);
		}

		/// <summary>
		/// Async completed event for GetChannelListForProduct
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.MDContentPoolInfo[]>> GetChannelListForProductCompleted;

		/// <summary>
		/// Calls GetDocumentFromCollection method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		public virtual String GetDocumentFromCollection(long collectionId, long docId, string securityToken)
		{
			// The document comes back as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentFromCollection");
		}


		/// <summary>
		/// Calls GetDocumentFromCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		/// <param name="userstate"></param>
		public virtual void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken, object userstate)
		{
			// The four-parameter overload is the delegation target of the short form below.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentFromCollectionAsync");
		}

		/// <summary>
		/// Calls GetDocumentFromCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		public virtual void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken)
		{
			// Forwards with a null user state.
			GetDocumentFromCollectionAsync(collectionId, docId, securityToken, null);
		}

		/// <summary>
		/// Async completed event for GetDocumentFromCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<String>> GetDocumentFromCollectionCompleted;

		/// <summary>
		/// Calls CountFavoriteMatch method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		public virtual int CountFavoriteMatch(string securityToken)
		{
			// The count takes only a token, so it can only count favourites of the user behind
			// that token.
			throw new NotImplementedException("WebServiceClientAdapterBase::CountFavoriteMatch");
		}


		/// <summary>
		/// Calls CountFavoriteMatchAsync method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		public virtual void CountFavoriteMatchAsync(string securityToken, object userstate)
		{
			// The short overload below delegates here with a null user state.
			throw new NotImplementedException("WebServiceClientAdapterBase::CountFavoriteMatchAsync");
		}

		/// <summary>
		/// Calls CountFavoriteMatchAsync method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		public virtual void CountFavoriteMatchAsync(string securityToken)
		{
			// Passes null as the user state to the two-parameter overload.
			CountFavoriteMatchAsync(securityToken, null);
		}

		/// <summary>
		/// Async completed event for CountFavoriteMatch
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> CountFavoriteMatchCompleted;

		/// <summary>
		/// Calls GetFavoriteMatchList method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		public virtual Renmevik.Library.Base.DCPReference[] GetFavoriteMatchList(string securityToken)
		{
			// Favourites come back as DCPReference values, not match objects.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetFavoriteMatchList");
		}


		/// <summary>
		/// Calls GetFavoriteMatchListAsync method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		/// <param name="userstate"></param>
		public virtual void GetFavoriteMatchListAsync(string securityToken, object userstate)
		{
			// This is the delegation target for the short overload below.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetFavoriteMatchListAsync");
		}

		/// <summary>
		/// Calls GetFavoriteMatchListAsync method of the WS.
		/// </summary>
		/// <param name="securityToken"></param>
		public virtual void GetFavoriteMatchListAsync(string securityToken)
		{
			// Forwards with a null user state.
			GetFavoriteMatchListAsync(securityToken, null);
		}

		/// <summary>
		/// Async completed event for GetFavoriteMatchList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DCPReference[]>> GetFavoriteMatchListCompleted;


		#endregion

		#region IWebServiceClientWriteAccess Members
		#region Attachements
		/// <summary>
		/// Calls the WPC AddAttachment
		/// </summary>
		public virtual DownloadFileInfo AddAttachment(
			EditionContext editionContext,
			string filenameOnMediaServer,
			string originalFilename)
		{
			// The file is named both by its name on the media server and by its original name. An
			// override must keep the two in step when calling the service.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddAttachment");
		}

		/// <summary>
		/// Calls the WPC AddAttachmentAsync
		/// </summary>
		public virtual void AddAttachmentAsync(
			EditionContext editionContext,
			string filenameOnMediaServer,
			string originalFilename)
		{
			// This Async form has no userState overload, unlike DeleteAttachmentAsync.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddAttachmentAsync");
		}

		/// <summary>
		/// Async completed event for AddAttachment
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<DownloadFileInfo>> AddAttachmentCompleted;
		#endregion

		#region ChannelHeadline
		/// <summary>
		/// Calls WPC Web Service AddChannelHeadline
		/// </summary>
		public virtual void AddChannelHeadline(long channelId, string sharedUrl, string securityToken)
		{
			// sharedUrl is passed through as given; this class checks nothing about it.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddChannelHeadline");
		}

		/// <summary>
		/// Calls WPC Web Service AddChannelHeadlineAsync
		/// </summary>
		public virtual void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddChannelHeadlineAsync");
		}

		/// <summary>
		/// Async completed event for AddChannelHeadline
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> AddChannelHeadlineCompleted;
		#endregion

		#region DocumentAnnotation
		/// <summary>
		/// Calls WPC Web Service AddDocumentAnnotation
		/// </summary>
		public virtual long AddDocumentAnnotation(EditionContext editionContext,
			TextualAnnotation annotation)
		{
			// The returned long is the only place a caller can learn the new annotation's id.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service AddDocumentAnnotationAsync
		/// </summary>
		public virtual void AddDocumentAnnotationAsync(EditionContext editionContext,
			TextualAnnotation annotation)
		{
			// Null is passed as the user state; override the three-parameter overload.
			AddDocumentAnnotationAsync(editionContext, annotation, null);
		}

		/// <summary>
		/// Calls WPC Web Service AddDocumentAnnotationAsync
		/// </summary>
		public virtual void AddDocumentAnnotationAsync(EditionContext editionContext,
			TextualAnnotation annotation, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for AddDocumentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;
		#endregion

		#region Keywords
		/// <summary>
		/// Calls the WPC AddKeywordForMatches
		/// </summary>
		public virtual int AddKeywordForMatches(EditionContext editionContext, long[] matchIdList, Keyword newKeyword)
		{
			// The int result comes from the service. This class computes nothing from matchIdList.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddKeywordForMatches");
		}

		/// <summary>
		/// Calls the WPC AddKeywordForMatchesAsync
		/// </summary>
		public virtual void AddKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword newKeyword)
		{
			// Forwards with a null user state to the four-parameter overload.
			AddKeywordForMatchesAsync(editionContext, matchIdList, newKeyword, null);
		}

		/// <summary>
		/// Calls the WPC AddKeywordForMatchesAsync
		/// </summary>
		public virtual void AddKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword newKeyword, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddKeywordForMatchesAsync");
		}

		/// <summary>
		/// Async completed event for AddKeywordForMatches
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> AddKeywordForMatchesCompleted;
		#endregion

		#region MatchFavorites
		/// <summary>
		/// Calls the WPC AddMatchToFavorite
		/// </summary>
		public virtual void AddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken)
		{
			// The channel, collection and match ids are passed without an EditionContext, unlike
			// the other write calls in this region.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddMatchToFavorite");
		}

		/// <summary>
		/// Calls the WPC AddMatchToFavoriteAsync
		/// </summary>
		public virtual void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddMatchToFavoriteAsync");
		}

		/// <summary>
		/// Async completed event for AddMatchToFavorite
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> AddMatchToFavoriteCompleted;
		#endregion

		#region Segments
		/// <summary>
		/// Calls WPC Web Service AddSegmentAnnotation
		/// </summary>
		public virtual long AddSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
		{
			// The returned long is the new segment annotation's id, as for AddDocumentAnnotation.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSegmentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service AddSegmentAnnotationAsync
		/// </summary>
		public virtual void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
		{
			// Passes null as the user state to the five-parameter overload.
			AddSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
		}

		/// <summary>
		/// Calls WPC Web Service AddSegmentAnnotationAsync
		/// </summary>
		public virtual void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSegmentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for AddSegmentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long>> AddSegmentAnnotationCompleted;

		/// <summary>
		/// Calls the WPC AddSegment
		/// </summary>
		public virtual NewSegmentCreatedInfo AddSegment(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate)
		{
			// The created segment's details come back in NewSegmentCreatedInfo. This class assigns
			// no ids itself.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSegment");
		}

		/// <summary>
		/// Calls the WPC AddSegmentAsync
		/// </summary>
		public virtual void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate)
		{
			// Forwards with a null user state.
			AddSegmentAsync(editionContext, newSegmentToCreate, null);
		}

		/// <summary>
		/// Calls the WPC AddSegmentAsync
		/// </summary>
		public virtual void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSegmentAsync");
		}

		/// <summary>
		/// Async completed event for AddSegment
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<NewSegmentCreatedInfo>> AddSegmentCompleted;
		#endregion

		#region DeleteAttachment
		/// <summary>
		/// Calls the WPC DeleteAttachment
		/// </summary>
		public virtual void DeleteAttachment(
			EditionContext editionContext,
			string downloadFileUrl,
			string originalFilename)
		{
			// The attachment is named by its download URL here, whereas AddAttachment used the
			// media-server file name.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteAttachment");
		}

		/// <summary>
		/// Calls the WPC DeleteAttachment
		/// </summary>
		public virtual void DeleteAttachmentAsync(
			EditionContext editionContext,
			string downloadFileUrl,
			string originalFilename)
		{
			// Null is added as the user state; the four-parameter overload is the one to override.
			DeleteAttachmentAsync(editionContext, downloadFileUrl, originalFilename, null);
		}

		/// <summary>
		/// Calls the WPC DeleteAttachment
		/// </summary>
		public virtual void DeleteAttachmentAsync(
			EditionContext editionContext,
			string downloadFileUrl,
			string originalFilename,
			object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteAttachmentAsync");
		}

		/// <summary>
		/// Async completed event for DeleteAttachment
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteAttachmentCompleted;
		#endregion

		#region DeleteDocumentAnnotation
		/// <summary>
		/// Calls WPC Web Service DeleteDocumentAnnotation
		/// </summary>
		public virtual void DeleteDocumentAnnotation(EditionContext editionContext,
			long annotationId)
		{
			// The annotation is identified by id alone within the EditionContext.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteDocumentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service DeleteDocumentAnnotationAsync
		/// </summary>
		public virtual void DeleteDocumentAnnotationAsync(EditionContext editionContext,
			long annotationId)
		{
			// Forwards with a null user state.
			DeleteDocumentAnnotationAsync(editionContext, annotationId, null);
		}

		/// <summary>
		/// Calls WPC Web Service DeleteDocumentAnnotationAsync
		/// </summary>
		public virtual void DeleteDocumentAnnotationAsync(EditionContext editionContext,
			long annotationId, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteDocumentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for DeleteDocumentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteDocumentAnnotationCompleted;
		#endregion

		#region DeleteKeywordForMatches
		/// <summary>
		/// Calls the WPC UnassignKeywordForMatches
		/// </summary>
		public virtual int UnassignKeywordForMatches(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete)
		{
			// UnassignKeywordForMatches has the same shape as AddKeywordForMatches, and both
			// return an int.
			throw new NotImplementedException("WebServiceClientAdapterBase::UnassignKeywordForMatches");
		}

		/// <summary>
		/// Calls the WPC UnassignKeywordForMatchesAsync
		/// </summary>
		public virtual void UnassignKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete)
		{
			// Passes null as the user state.
			UnassignKeywordForMatchesAsync(editionContext, matchIdList, keywordToDelete, null);
		}

		/// <summary>
		/// Calls the WPC UnassignKeywordForMatchesAsync
		/// </summary>
		public virtual void UnassignKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::UnassignKeywordForMatchesAsync");
		}

		/// <summary>
		/// Async completed event for UnassignKeywordForMatches
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> UnassignKeywordForMatchesCompleted;
		#endregion

		#region DeleteSegmentAnnotation
		/// <summary>
		/// Calls WPC Web Service DeleteSegmentAnnotation
		/// </summary>
		public virtual void DeleteSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, long annotationId)
		{
			// Deletion needs sceneId, segmentId and annotationId together.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSegmentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service DeleteSegmentAnnotationAsync
		/// </summary>
		public virtual void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId)
		{
			// Forwards with a null user state to the five-parameter overload.
			DeleteSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotationId, null);
		}

		/// <summary>
		/// Calls WPC Web Service DeleteSegmentAnnotationAsync
		/// </summary>
		public virtual void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSegmentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for DeleteSegmentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteSegmentAnnotationCompleted;
		#endregion

		#region DeleteSegment
		/// <summary>
		/// Calls the WPC DeleteSegment
		/// </summary>
		public virtual void DeleteSegment(EditionContext editionContext, long segmentId, string segmentName)
		{
			// segmentName is passed in as well as segmentId; this class does not check that they
			// match.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSegment");
		}

		/// <summary>
		/// Calls the WPC DeleteSegmentAsync
		/// </summary>
		public virtual void DeleteSegmentAsync(EditionContext editionContext, long segmentId, string segmentName)
		{
			// Null is passed as the user state.
			DeleteSegmentAsync(editionContext, segmentId, segmentName, null);
		}

		/// <summary>
		/// Calls the WPC DeleteSegmentAsync
		/// </summary>
		public virtual void DeleteSegmentAsync(EditionContext editionContext, long segmentId, string segmentName, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSegmentAsync");
		}

		/// <summary>
		/// Async completed event for DeleteSegment
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteSegmentCompleted;
		#endregion

		#region EditDocumentAnnotation
		/// <summary>
		/// Calls WPC Web Service EditDocumentAnnotation
		/// </summary>
		public virtual void EditDocumentAnnotation(EditionContext editionContext,
			TextualAnnotation annotation)
		{
			// The whole TextualAnnotation is sent. This class does not diff it against the stored
			// one.
			throw new NotImplementedException("WebServiceClientAdapterBase::EditDocumentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service EditDocumentAnnotationAsync
		/// </summary>
		public virtual void EditDocumentAnnotationAsync(EditionContext editionContext,
			TextualAnnotation annotation)
		{
			// Forwards with a null user state.
			EditDocumentAnnotationAsync(editionContext, annotation, null);
		}

		/// <summary>
		/// Calls WPC Web Service EditDocumentAnnotationAsync
		/// </summary>
		public virtual void EditDocumentAnnotationAsync(EditionContext editionContext,
			TextualAnnotation annotation, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::EditDocumentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for EditDocumentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> EditDocumentAnnotationCompleted;
		#endregion

		#region EditSegmentAnnotation
		/// <summary>
		/// Calls WPC Web Service EditSegmentAnnotation
		/// </summary>
		public virtual void EditSegmentAnnotation(EditionContext editionContext,
				long sceneId,
				long segmentId,
				TextualAnnotation annotation)
		{
			// Like DeleteSegmentAnnotation, an edit needs the scene and segment ids besides the
			// annotation itself.
			throw new NotImplementedException("WebServiceClientAdapterBase::EditSegmentAnnotation");
		}

		/// <summary>
		/// Calls WPC Web Service EditSegmentAnnotationAsync
		/// </summary>
		public virtual void EditSegmentAnnotationAsync(EditionContext editionContext,
						long sceneId,
						long segmentId,
						TextualAnnotation annotation)
		{
			// Passes null as the user state to the five-parameter overload.
			EditSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
		}

		/// <summary>
		/// Calls WPC Web Service EditSegmentAnnotationAsync
		/// </summary>
		public virtual void EditSegmentAnnotationAsync(EditionContext editionContext,
						long sceneId,
						long segmentId,
						TextualAnnotation annotation, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::EditSegmentAnnotationAsync");
		}

		/// <summary>
		/// Async completed event for EditSegmentAnnotation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> EditSegmentAnnotationCompleted;
		#endregion

		#region ModifyMatchInfo
		/// <summary>
		/// Calls the WPC ModifyMatchInfo
		/// </summary>
		public virtual void ModifyMatchInfo(EditionContext editionContext, string newName, string newDescription)
		{
			// Name and description are replaced together; the signature has no way to change only
			// one.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchInfo");
		}

		/// <summary>
		/// Calls the WPC ModifyMatchInfoAsync
		/// </summary>
		public virtual void ModifyMatchInfoAsync(EditionContext editionContext, string newName, string newDescription)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchInfoAsync");
		}

		/// <summary>
		/// Async completed event for ModifyMatchInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifyMatchInfoCompleted;
		#endregion

		#region ModifyMatchKeywords
		/// <summary>
		/// Calls the WPC ModifyMatchKeywords
		/// </summary>
		public virtual void ModifyMatchKeywords(EditionContext editionContext, KeywordList keywordList)
		{
			// The whole KeywordList is passed at once.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchKeywords");
		}

		/// <summary>
		/// Calls the WPC ModifyMatchKeywordsAsync
		/// </summary>
		public virtual void ModifyMatchKeywordsAsync(EditionContext editionContext, KeywordList keywordList)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchKeywordsAsync");
		}

		/// <summary>
		/// Async completed event for ModifyMatchKeywords
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifyMatchKeywordsCompleted;
		#endregion

		#region ModifyMatchThumbnail
		/// <summary>
		/// Modify the match thumbnail
		/// </summary>
		/// <param name="editionContext">Edition context</param>
		/// <param name="sceneId">The scene id of the new thumbnail frame</param>
		/// <param name="videoPosition">Offset in the scene of the new thumbnail</param>
		/// <returns>URL where to retrieve the thumbnail</returns>
		public virtual string ModifyMatchThumbnail(EditionContext editionContext, long sceneId, long videoPosition)
		{
			// sceneId and videoPosition select the frame. The returned string is where the new
			// thumbnail can be fetched.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchThumbnail");
		}

		/// <summary>
		/// Modify TheMatch Thumbnail Async
		/// </summary>
		/// <param name="editionContext">Edition context</param>
		/// <param name="sceneId">The scene id of the new thumbnail frame</param>
		/// <param name="videoPosition">Offset in the scene of the new thumbnail</param>
		public virtual void ModifyMatchThumbnailAsync(EditionContext editionContext, long sceneId, long videoPosition)
		{
			// ModifyMatchThumbnailCompleted carries the thumbnail location as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifyMatchThumbnailAsync");
		}

		/// <summary>
		/// Async completed event for ModifyMatchThumbnail
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> ModifyMatchThumbnailCompleted;
		#endregion

		#region ModifySceneInfo
		/// <summary>
		/// Calls the WPC ModifySceneInfo
		/// </summary>
		public virtual void ModifySceneInfo(EditionContext editionContext, long sceneId, string newName, string newDescription)
		{
			// Scene name and description are replaced together.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySceneInfo");
		}

		/// <summary>
		/// Calls the WPC ModifySceneInfoAsync
		/// </summary>
		public virtual void ModifySceneInfoAsync(EditionContext editionContext, long sceneId, string newName, string newDescription)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySceneInfoAsync");
		}

		/// <summary>
		/// Async completed event for ModifySceneInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySceneInfoCompleted;
		#endregion

		#region ModifySceneKeywords
		/// <summary>
		/// Calls the WPC ModifySceneKeywords
		/// </summary>
		public virtual void ModifySceneKeywords(EditionContext editionContext, long sceneId, KeywordList keywordList)
		{
			// The whole KeywordList replaces the scene's keywords in one call.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySceneKeywords");
		}

		/// <summary>
		/// Calls the WPC ModifySceneKeywordsAsync
		/// </summary>
		public virtual void ModifySceneKeywordsAsync(EditionContext editionContext, long sceneId, KeywordList keywordList)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySceneKeywordsAsync");
		}

		/// <summary>
		/// Async completed event for ModifySceneKeywords
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySceneKeywordsCompleted;
		#endregion

		#region ModifySegmentAllInfo
		/// <summary>
		/// Calls the WPC ModifySegmentAllInfo
		/// </summary>
		public virtual void ModifySegmentAllInfo(EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut)
		{
			// ModifySegmentAllInfo does not forward to ModifySegmentInfo or
			// ModifySegmentCueInCueOut. Each of the three throws until it is overridden on its
			// own.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentAllInfo");
		}

		/// <summary>
		/// Calls the WPC ModifySegmentAllInfoAsync
		/// </summary>
		public virtual void ModifySegmentAllInfoAsync(EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentAllInfoAsync");
		}

		/// <summary>
		/// Async completed event for ModifySegmentAllInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySegmentAllInfoCompleted;
		#endregion

		#region ModifySegmentCueInCueOut
		/// <summary>
		/// Calls the WPC ModifySegmentCueInCueOut
		/// </summary>
		public virtual void ModifySegmentCueInCueOut(EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut)
		{
			// Only the cue points go through here. Name and description changes use
			// ModifySegmentInfo or ModifySegmentAllInfo.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentCueInCueOut");
		}

		/// <summary>
		/// Calls the WPC ModifySegmentCueInCueOutAsync
		/// </summary>
		public virtual void ModifySegmentCueInCueOutAsync(EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentCueInCueOutAsync");
		}

		/// <summary>
		/// Async completed event for ModifySegmentCueInCueOut
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySegmentCueInCueOutCompleted;
		#endregion

		#region ModifySegmentInfo
		/// <summary>
		/// Calls the WPC ModifySegmentInfo
		/// </summary>
		public virtual void ModifySegmentInfo(EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription)
		{
			// Only name and description go through here; cue points are left to the other two
			// calls.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentInfo");
		}

		/// <summary>
		/// Calls the WPC ModifySegmentInfoAsync
		/// </summary>
		public virtual void ModifySegmentInfoAsync(EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentInfoAsync");
		}

		/// <summary>
		/// Async completed event for ModifySegmentInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySegmentInfoCompleted;
		#endregion

		#region ModifySegmentColor
		/// <summary>
		/// Calls the WPC ModifySegmentColor
		/// </summary>
		public virtual void ModifySegmentColor(EditionContext editionContext, long sceneId, long segmentId, string newColorString)
		{
			// The colour arrives as a string and is passed through without parsing.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentColor");
		}

		/// <summary>
		/// Calls the WPC ModifySegmentColorAsync
		/// </summary>
		public virtual void ModifySegmentColorAsync(EditionContext editionContext, long sceneId, long segmentId, string newColorString)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentColorAsync");
		}

		/// <summary>
		/// Async completed event for ModifySegmentColor
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySegmentColorCompleted;
		#endregion

		#region ModifySegmentKeywords
		/// <summary>
		/// Calls the WPC ModifySegmentKeywords
		/// </summary>
		public virtual void ModifySegmentKeywords(EditionContext editionContext, long sceneId, long segmentId, KeywordList keywordList)
		{
			// The whole KeywordList is sent for one segment.
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentKeywords");
		}

		/// <summary>
		/// Calls the WPC ModifySegmentKeywordsAsync
		/// </summary>
		public virtual void ModifySegmentKeywordsAsync(EditionContext editionContext, long sceneId, long segmentId, KeywordList keywordList)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ModifySegmentKeywordsAsync");
		}

		/// <summary>
		/// Async completed event for ModifySegmentKeywords
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> ModifySegmentKeywordsCompleted;
		#endregion

		#region UserManageableMatches
		/// <summary>
		/// Calls the WPC PromoteMatch
		/// </summary>
		public virtual void PromoteMatch(EditionContext editionContext, long matchId, bool promote)
		{
			// The single promote flag both promotes and unpromotes.
			throw new NotImplementedException("WebServiceClientAdapterBase::PromoteMatch");
		}

		/// <summary>
		/// Calls the WPC PromoteMatchAsync
		/// </summary>
		public virtual void PromoteMatchAsync(EditionContext editionContext, long matchId, bool promote)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::PromoteMatchAsync");
		}

		/// <summary>
		/// Async completed event for PromoteMatch
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> PromoteMatchCompleted;

		/// <summary>
		/// Calls the WPC PromoteMatchesInCollection
		/// </summary>

		public virtual void PromoteMatchesInCollection(
			EditionContext editionContext,
			long[] matchIdList, bool promote)
		{
			// This synchronous form sits in this region, while its Async overloads sit further
			// down with the other match-management calls.
			throw new NotImplementedException("WebServiceClientAdapterBase::PromoteMatchesInCollection");
		}
		#endregion

		#region MatchFavorites Removal
		/// <summary>
		/// Calls the WPC RemoveMatchFromFavorite
		/// </summary>
		public virtual void RemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken)
		{
			// The argument set is the same as for AddMatchToFavorite.
			throw new NotImplementedException("WebServiceClientAdapterBase::RemoveMatchFromFavorite");
		}

		/// <summary>
		/// Calls the WPC RemoveMatchFromFavoriteAsync
		/// </summary>
		public virtual void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::RemoveMatchFromFavoriteAsync");
		}

		/// <summary>
		/// Async completed event for RemoveMatchFromFavorite
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> RemoveMatchFromFavoriteCompleted;
		#endregion

		#region WriteAccessMatchManagement
		/// <summary>
		/// Calls the WPC DeleteMatchesFromPool
		/// </summary>
		public virtual long[] DeleteMatchesFromPool(EditionContext editionContext, long[] matchIdList)
		{
			// The returned ids come from the service. This class does not derive them from
			// matchIdList.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteMatchesFromPool");
		}

		/// <summary>
		/// Calls the WPC DeleteMatchesFromPoolAsync
		/// </summary>
		public virtual void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList)
		{
			// Forwards with a null user state to the three-parameter overload.
			DeleteMatchesFromPoolAsync(editionContext, matchIdList, null);
		}

		/// <summary>
		/// Calls the WPC DeleteMatchesFromPoolAsync
		/// </summary>
		public virtual void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteMatchesFromPoolAsync");
		}

		/// <summary>
		/// Async completed event for DeleteMatchesFromPool
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long[]>> DeleteMatchesFromPoolCompleted;


		/// <summary>
		/// Calls the WPC MoveMatchesToCollection
		/// </summary>
		public virtual void MoveMatchesToCollection(EditionContext editionContext, long[] matchIdList,
			long targetCollectionId,
			bool moveDontCopy)
		{
			// targetCollectionId and moveDontCopy are passed through as given.
			throw new NotImplementedException("WebServiceClientAdapterBase::MoveMatchesToCollection");
		}

		/// <summary>
		/// Calls the WPC MoveMatchesToCollectionAsync
		/// </summary>
		public virtual void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList,
			long targetCollectionId,
			bool moveDontCopy)
		{
			// Null is appended as the user state after moveDontCopy.
			MoveMatchesToCollectionAsync(editionContext, matchIdList,
					targetCollectionId, moveDontCopy, null);
		}

		/// <summary>
		/// Calls the WPC MoveMatchesToCollectionAsync
		/// </summary>
		public virtual void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList,
			long targetCollectionId,
			bool moveDontCopy,
			object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::MoveMatchesToCollectionAsync");
		}

		/// <summary>
		/// Async completed event for MoveMatchesToCollection
		/// </summary>

		public virtual event System.EventHandler<AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;


		/// <summary>
		/// Calls the WPC PromoteMatchesInCollectionAsync
		/// </summary>
		public virtual void PromoteMatchesInCollectionAsync(EditionContext editionContext,
			long[] matchIdList, bool promote)
		{
			// Passes null as the user state. The synchronous PromoteMatchesInCollection is
			// declared further up.
			PromoteMatchesInCollectionAsync(editionContext, matchIdList, promote, null);
		}

		/// <summary>
		/// Calls the WPC PromoteMatchesInCollectionAsync
		/// </summary>
		public virtual void PromoteMatchesInCollectionAsync(EditionContext editionContext,
			long[] matchIdList, bool promote, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::PromoteMatchesInCollectionAsync");
		}

		/// <summary>
		/// Async completed event for PromoteMatchesInCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;

		/// <summary>
		/// Calls the WPC RemoveMatchesFromCollection
		/// </summary>
		public virtual long[] RemoveMatchesFromCollection(EditionContext editionContext, long[] matchIdList)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::RemoveMatchesFromCollection");
		}


		/// <summary>
		/// Calls the WPC RemoveMatchesFromCollectionAsync
		/// </summary>
		public virtual void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList)
		{
			// Forwards with a null user state.
			RemoveMatchesFromCollectionAsync(editionContext, matchIdList, null);
		}

		/// <summary>
		/// Calls the WPC RemoveMatchesFromCollectionAsync
		/// </summary>
		public virtual void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::RemoveMatchesFromCollectionAsync");
		}

		/// <summary>
		/// Async completed event for RemoveMatchesFromCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<long[]>> RemoveMatchesFromCollectionCompleted;
		#endregion

		#region KeywordManagerForDocumentManagement
		/// <summary>
		/// Calls WPC Web Service GetDocumentKeywordManager
		/// </summary>
		public virtual KeywordManagerRawItem[] GetDocumentKeywordManager(EditionContext editionContext)
		{
			// The document keyword manager calls mirror the segment ones further down. They are
			// separate stubs, so each side needs its own overrides.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentKeywordManager");
		}

		/// <summary>
		/// Calls WPC Web Service GetDocumentKeywordManagerAsync
		/// </summary>
		public virtual void GetDocumentKeywordManagerAsync(EditionContext editionContext)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentKeywordManagerAsync");
		}

		/// <summary>
		/// Async completed event for GetDocumentKeywordManager
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetDocumentKeywordManagerCompleted;

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerAddKeyword
		/// </summary>
		public virtual void DocumentKeywordManagerAddKeyword(EditionContext editionContext, Keyword newKeyword)
		{
			// newKeyword is passed through as given; this class does not check it for duplicates.
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerAddKeyword");
		}

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerAddKeywordAsync
		/// </summary>
		public virtual void DocumentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerAddKeywordAsync");
		}

		/// <summary>
		/// Async completed event for DocumentKeywordManagerAddKeyword
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerDeleteKeywordTree
		/// </summary>
		public virtual void DocumentKeywordManagerDeleteKeywordTree(EditionContext editionContext, Keyword keywordPrefixToDelete)
		{
			// The keyword passed in is a prefix, so what is removed is decided by the service, not
			// here.
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerDeleteKeywordTree");
		}

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerDeleteKeywordTreeAsync
		/// </summary>
		public virtual void DocumentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerDeleteKeywordTreeAsync");
		}

		/// <summary>
		/// Async completed event for DocumentKeywordManagerDeleteKeywordTree
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerModifyKeywordPrefix
		/// </summary>
		public virtual KeywordManagerRawItem[] DocumentKeywordManagerModifyKeywordPrefix(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			// The updated keyword manager items are returned, so a caller can refresh without a
			// separate GetDocumentKeywordManager call.
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerModifyKeywordPrefix");
		}

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerModifyKeywordPrefixAsync
		/// </summary>
		public virtual void DocumentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerModifyKeywordPrefixAsync");
		}

		/// <summary>
		/// Async completed event for DocumentKeywordManagerModifyKeywordPrefix
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> DocumentKeywordManagerModifyKeywordPrefixCompleted;

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerSetOptions
		/// </summary>
		public virtual void DocumentKeywordManagerSetOptions(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			// requiredOption is passed through as given; its values belong to
			// KMKeyword.RequiredEnum.
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerSetOptions");
		}

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerSetOptionsAsync
		/// </summary>
		public virtual void DocumentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerSetOptionsAsync");
		}

		/// <summary>
		/// Async completed event for DocumentKeywordManagerSetOptions
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerDeleteUnassignedKeywords
		/// </summary>
		public virtual void DocumentKeywordManagerDeleteUnassignedKeywords(EditionContext editionContext, bool alsoRequired)
		{
			// alsoRequired is passed through as given.
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerDeleteUnassignedKeywords");
		}

		/// <summary>
		/// Calls WPC Web Service DocumentKeywordManagerDeleteUnassignedKeywordsAsync
		/// </summary>
		public virtual void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::DocumentKeywordManagerDeleteUnassignedKeywordsAsync");
		}

		/// <summary>
		/// Async completed event for DocumentKeywordManagerDeleteUnassignedKeywords
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;
		#endregion

		#region KeywordManagerForSegmentManagement
		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordManager
		/// </summary>
		public virtual KeywordManagerRawItem[] GetSegmentKeywordManager(EditionContext editionContext)
		{
			// This is the segment-side counterpart of GetDocumentKeywordManager, with the same
			// result type.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordManager");
		}

		/// <summary>
		/// Calls WPC Web Service GetSegmentKeywordManagerAsync
		/// </summary>
		public virtual void GetSegmentKeywordManagerAsync(EditionContext editionContext)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetSegmentKeywordManagerAsync");
		}

		/// <summary>
		/// Async completed event for GetSegmentKeywordManager
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetSegmentKeywordManagerCompleted;

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerAddKeyword
		/// </summary>
		public virtual void SegmentKeywordManagerAddKeyword(EditionContext editionContext, Keyword newKeyword)
		{
			// This method is separate from DocumentKeywordManagerAddKeyword.
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerAddKeyword");
		}

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerAddKeywordAsync
		/// </summary>
		public virtual void SegmentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerAddKeywordAsync");
		}

		/// <summary>
		/// Async completed event for SegmentKeywordManagerAddKeyword
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerDeleteKeywordTree
		/// </summary>
		public virtual void SegmentKeywordManagerDeleteKeywordTree(EditionContext editionContext, Keyword keywordPrefixToDelete)
		{
			// As on the document side, the argument is a prefix, not a single keyword.
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerDeleteKeywordTree");
		}

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerDeleteKeywordTreeAsync
		/// </summary>
		public virtual void SegmentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerDeleteKeywordTreeAsync");
		}

		/// <summary>
		/// Async completed event for SegmentKeywordManagerDeleteKeywordTree
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerModifyKeywordPrefix
		/// </summary>
		public virtual KeywordManagerRawItem[] SegmentKeywordManagerModifyKeywordPrefix(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			// The updated items are returned as for the document variant.
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerModifyKeywordPrefix");
		}

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerModifyKeywordPrefixAsync
		/// </summary>
		public virtual void SegmentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerModifyKeywordPrefixAsync");
		}

		/// <summary>
		/// Async completed event for SegmentKeywordManagerModifyKeywordPrefix
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> SegmentKeywordManagerModifyKeywordPrefixCompleted;

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerSetOptions
		/// </summary>
		public virtual void SegmentKeywordManagerSetOptions(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			// requiredOption is passed through as given.
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerSetOptions");
		}

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerSetOptionsAsync
		/// </summary>
		public virtual void SegmentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerSetOptionsAsync");
		}

		/// <summary>
		/// Async completed event for SegmentKeywordManagerSetOptions
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerDeleteUnassignedKeywords
		/// </summary>
		public virtual void SegmentKeywordManagerDeleteUnassignedKeywords(EditionContext editionContext, bool alsoRequired)
		{
			// alsoRequired is passed through as given.
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerDeleteUnassignedKeywords");
		}

		/// <summary>
		/// Calls WPC Web Service SegmentKeywordManagerDeleteUnassignedKeywordsAsync
		/// </summary>
		public virtual void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SegmentKeywordManagerDeleteUnassignedKeywordsAsync");
		}

		/// <summary>
		/// Async completed event for SegmentKeywordManagerDeleteUnassignedKeywords
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;
		#endregion

		#region NavigationTree
		/// <summary>
		/// Calls WPC Web Service SetNavigationTreeDefinitionList
		/// </summary>
		public virtual void SetNavigationTreeDefinitionList(EditionContext editionContext, byte[] newNavigationTree)
		{
			// The tree is sent as raw bytes, the same form GetNavigationTreeDefinitionList
			// returns. This class does not validate them.
			throw new NotImplementedException("WebServiceClientAdapterBase::SetNavigationTreeDefinitionList");
		}

		/// <summary>
		/// Calls WPC Web Service SetNavigationTreeDefinitionListAsync
		/// </summary>
		public virtual void SetNavigationTreeDefinitionListAsync(EditionContext editionContext, byte[] newNavigationTree)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::SetNavigationTreeDefinitionListAsync");
		}

		/// <summary>
		/// Async completed event for SetNavigationTreeDefinitionList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SetNavigationTreeDefinitionListCompleted;
		#endregion

		/// <summary>
		/// Calls WPC Web Service GetUploaderSettings
		/// </summary>
		public virtual Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long contentPoolId, string securityToken)
		{
			// The settings are asked for per content pool.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUploaderSettings");
		}


		/// <summary>
		/// Calls WPC Web Service GetUploaderSettingsAsync
		/// </summary>
		public virtual void GetUploaderSettingsAsync(long contentPoolId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUploaderSettingsAsync");
		}

		/// <summary>
		/// Async completed event for GetUploaderSettings
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.UploaderSettings>> GetUploaderSettingsCompleted;

		/// <summary>
		/// Calls IsMediaSizeQuotaExceeded method of the server; this method will evaluate if the Media Size quota (any colletion in all the pools linked to the channel) has been exceeded.
		/// </summary>
		/// <param name="poolId">the channel Id</param>
		/// <param name="securitytoken"> user security token</param>
		/// <returns></returns>
		public virtual bool IsMediaSizeQuotaExceeded(Int64 poolId, string securitytoken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IsMediaSizeQuotaExceeded");
		}


		/// <summary>
		/// Calls IsMediaSizeQuotaExceededAsync method of the server; this method will evaluate if the Media Size quota (any colletion in all the pools linked to the channel) has been exceeded.
		/// </summary>
		/// <param name="poolId">the channel Id</param>
		/// <param name="securitytoken"> user security token</param>
		public virtual void IsMediaSizeQuotaExceededAsync(Int64 poolId, string securitytoken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IsMediaSizeQuotaExceeded");
		}

		/// <summary>
		/// Async completed event for IsMediaSizeQuotaExceeded
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMediaSizeQuotaExceededCompleted;
		#endregion

		#region IWebServiceClientManageContent Members

		/// <summary>
		/// Calls CountPoolCollectionUploadInfo method o fthe WS.
		/// </summary>
		/// <param name="poolIdList"></param>
		/// <param name="securityToken"></param>
		public virtual int CountPoolCollectionUploadInfo(long[] poolIdList, string securityToken)
		{
			// This count is the companion of GetPoolCollectionUploadInfo over the same poolIdList.
			throw new NotImplementedException("WebServiceClientAdapterBase::CountPoolCollectionUploadInfo");
		}


		/// <summary>
		/// Calls CountPoolCollectionUploadInfoAsync method of the WS.
		/// </summary>
		/// <param name="poolIdList"></param>
		/// <param name="securityToken"></param>
		public virtual void CountPoolCollectionUploadInfoAsync(long[] poolIdList, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CountPoolCollectionUploadInfoAsync");
		}

		/// <summary>
		/// Async completed event for CountPoolCollectionUploadInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<int>> CountPoolCollectionUploadInfoCompleted;

		/// <summary>
		/// Calls GetPoolCollectionUploadInfo method of the WS.
		/// </summary>
		/// <param name="poolIdList"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, string securityToken)
		{
			// startIndex and endIndex are int; pair them with the total from
			// CountPoolCollectionUploadInfo.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPoolCollectionUploadInfo");
		}

		/// <summary>
		/// Calls GetPoolCollectionUploadInfoAsync method of the WS.
		/// </summary>
		/// <param name="poolIdList"></param>
		/// <param name="securityToken"></param>
		public virtual void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPoolCollectionUploadInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetPoolCollectionUploadInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[]>> GetPoolCollectionUploadInfoCompleted;

		/// <summary>
		/// Calls CreateMediaUploadSessionContext method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		public virtual Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Library.Web.CBSUploadContextRequest request, string securityToken)
		{
			// The context is created per collection; the ForContentPool variant below takes a
			// channel id instead.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateMediaUploadSessionContext");
		}


		/// <summary>
		/// Calls CreateMediaUploadSessionContextAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		public virtual void CreateMediaUploadSessionContextAsync(long collectionId, Library.Web.CBSUploadContextRequest request, string securityToken)
		{
			// Forwards with a null user state to the four-parameter overload.
			CreateMediaUploadSessionContextAsync(collectionId, request, securityToken, null);
		}

		/// <summary>
		/// Calls CreateMediaUploadSessionContextAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		/// <param name="userState"></param>
		public virtual void CreateMediaUploadSessionContextAsync(long collectionId, Library.Web.CBSUploadContextRequest request, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateMediaUploadSessionContextAsync");
		}

		/// <summary>
		/// Async completed event for CreateMediaUploadSessionContext
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Library.Web.CBSUploadContextAck>> CreateMediaUploadSessionContextCompleted;

		#region Channel Media upload session
		/// <summary>
		/// Calls CreateMediaUploadSessionContextForContentPool method of the WS.
		/// </summary>
		/// <param name="channelId">the id of the channel where the files will be uploaded</param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		public virtual Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long channelId, Library.Web.CBSUploadContextRequest request, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateMediaUploadSessionContext");
		}

		/// <summary>
		/// Calls CreateMediaUploadSessionContextForContentPoolAsync method of the WS.
		/// </summary>
		/// <param name="channelId">the id of the channel where the files will be uploaded</param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		public virtual void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Library.Web.CBSUploadContextRequest request, string securityToken)
		{
			// Passes null as the user state. Override the four-parameter overload to serve both
			// forms.
			CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, securityToken, null);
		}

		/// <summary>
		/// Calls CreateMediaUploadSessionContextForContentPoolAsync method of the WS.
		/// </summary>
		/// <param name="channelId">the id of the channel where the files will be uploaded</param>
		/// <param name="request"></param>
		/// <param name="securityToken"></param>
		/// <param name="userState"></param>
		public virtual void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Library.Web.CBSUploadContextRequest request, string securityToken, object userState)
		{
			// CreateMediaUploadSessionContextForContentPoolCompleted is separate from
			// CreateMediaUploadSessionContextCompleted, although both carry a CBSUploadContextAck.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateMediaUploadSessionContextForContentPoolAsync");
		}

		/// <summary>
		/// Async completed event for CreateMediaUploadSessionContextForContentPool
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Library.Web.CBSUploadContextAck>> CreateMediaUploadSessionContextForContentPoolCompleted;
		#endregion

		#endregion

		#region IWebServiceClientUpload Members

		/// <summary>
		/// Calls AddDocumentToCollection method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual string AddDocumentToCollection(long collectionId, string document, string securityToken, bool mediaDirectUpload)
		{
			// The document is passed as a string, and the result is returned as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentToCollection");
		}


		/// <summary>
		/// Calls AddDocumentToCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual void AddDocumentToCollectionAsync(long collectionId, string document, string securityToken, bool mediaDirectUpload)
		{
			// This Async form has no userState overload.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentToCollectionAsync");
		}

		/// <summary>
		/// Async completed event for AddDocumentToCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> AddDocumentToCollectionCompleted;

		/// <summary>
		/// Calls AddNonPublicDocumentToCollection method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		public virtual string AddNonPublicDocumentToCollection(long collectionId, string document, string securityToken)
		{
			// This call has no mediaDirectUpload flag, unlike AddDocumentToCollection.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddNonPublicDocumentToCollection");
		}


		/// <summary>
		/// Calls AddNonPublicDocumentToCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		public virtual void AddNonPublicDocumentToCollectionAsync(long collectionId, string document, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddNonPublicDocumentToCollectionAsync");
		}

		/// <summary>
		/// Async completed event for AddNonPublicDocumentToCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> AddNonPublicDocumentToCollectionCompleted;

		/// <summary>
		/// Calls AddTaggingTemplateToChannel method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="securityToken"></param>
		/// <param name="taggingTemplate"></param> 
		public virtual void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, string securityToken)
		{
			// taggingTemplate comes before securityToken in this signature, which is the reverse
			// of its position in the parameter docs.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddTaggingTemplateToChannel");
		}


		/// <summary>
		/// Calls AddTaggingTemplateToChannelAsync method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="securityToken"></param>
		/// <param name="taggingTemplate"></param> 
		public virtual void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, string securityToken)
		{
			// The completion event carries a string although the synchronous form returns nothing.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddTaggingTemplateToChannelAsync");
		}

		/// <summary>
		/// Async completed event for AddTaggingTemplateToChannel
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> AddTaggingTemplateToChannelCompleted;

		#endregion

		#region TaggingTemplateManagement Members

		/// <summary>
		/// Calls GetTaggingTemplateInfoList method of the WS.
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="templateKind"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken)
		{
			// templateKind is passed through; its values belong to TaggingTemplateKindEnum.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetTaggingTemplateInfoList");
		}

		/// <summary>
		/// Calls GetTaggingTemplateInfoListAsync method of the WS
		/// </summary>
		/// <param name="channelId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="templateKind"></param>
		/// <param name="securityToken"></param>
		public virtual void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetTaggingTemplateInfoListAsync");
		}

		/// <summary>
		/// Async completed event for GetTaggingTemplateInfoList
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>> GetTaggingTemplateInfoListCompleted;

		/// <summary>
		/// Calls GetTaggingTemplate methods of the WS.
		/// </summary>
		/// <param name="templateReference"></param>
		/// <param name="securityToken"></param>
		public virtual string GetTaggingTemplate(Renmevik.Library.Base.DCPReference templateReference, string securityToken)
		{
			// The template comes back as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetTaggingTemplate");
		}

		/// <summary>
		/// Calls GetTaggingTemplateAsync method of the WS
		/// </summary>
		/// <param name="templateReference"></param>
		/// <param name="securityToken"></param>
		public virtual void GetTaggingTemplateAsync(Renmevik.Library.Base.DCPReference templateReference, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetTaggingTemplateAsync");
		}

		/// <summary>
		/// Async completed event for GetTaggingTemplate
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<string>> GetTaggingTemplateCompleted;

		#endregion

		#region IWebServiceClientSynchronize Members


		/// <summary>
		/// Calls GetDocumentForSynchronization method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		public virtual String GetDocumentForSynchronization(long docId, string securityToken)
		{
			// The document for synchronisation comes back as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentForSynchronization");
		}


		/// <summary>
		/// Calls GetDocumentForSynchronizationAsync method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		/// <param name="userstate"></param>
		public virtual void GetDocumentForSynchronizationAsync(long docId, string securityToken, object userstate)
		{
			// This is the target of the short overload below.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetDocumentForSynchronizationAsync");
		}

		/// <summary>
		/// Calls GetDocumentForSynchronizationAsync method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		public virtual void GetDocumentForSynchronizationAsync(long docId, string securityToken)
		{
			// Forwards with a null user state.
			GetDocumentForSynchronizationAsync(docId, securityToken, null);
		}


		/// <summary>
		/// Async completed event for GetDocumentForSynchronization
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<String>> GetDocumentForSynchronizationCompleted;

		/// <summary>
		/// Calls GetLibraryItemSynchInfo method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="target"></param>
		/// <param name="securityToken"></param>
		public virtual SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, string securityToken)
		{
			// target is an int passed through without interpretation here.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetLibraryItemSynchInfo");
		}


		/// <summary>
		/// Calls GetLibraryItemSynchInfoAsync method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="target"></param>
		/// <param name="securityToken"></param>
		public virtual void GetLibraryItemSynchInfoAsync(long poolId, int target, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetLibraryItemSynchInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetLibraryItemSynchInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<SynchSnapshot>> GetLibraryItemSynchInfoCompleted;

		/// <summary>
		/// Calls GetCollectionForSynchronization method of the WS.
		/// </summary>
		/// <param name="colIdList"></param>
		/// <param name="securityToken"></param>
		public virtual CollectionFullSynchData[] GetCollectionForSynchronization(long[] colIdList, string securityToken)
		{
			// colIdList is passed through unchanged.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionForSynchronization");
		}


		/// <summary>
		/// Calls GetCollectionForSynchronizationAsync method of the WS.
		/// </summary>
		/// <param name="colIdList"></param>
		/// <param name="securityToken"></param>
		public virtual void GetCollectionForSynchronizationAsync(long[] colIdList, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetCollectionForSynchronizationAsync");
		}

		/// <summary>
		/// Async completed event for GetCollectionForSynchronization
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> GetCollectionForSynchronizationCompleted;

		/// <summary>
		/// Calls AddDocumentToCollectionsWithSynch method of the WS.
		/// </summary>
		/// <param name="collIdList"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] collIdList, string document, string securityToken, bool mediaDirectUpload)
		{
			// One document is added to several collections in a single call. This class does not
			// split the work per collection.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentToCollectionsWithSynch");
		}


		/// <summary>
		/// Calls AddDocumentToCollectionsWithSynchAsync method of the WS.
		/// </summary>
		/// <param name="collIdList"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual void AddDocumentToCollectionsWithSynchAsync(long[] collIdList, string document, string securityToken, bool mediaDirectUpload)
		{
			// Passes null as the user state to the five-parameter overload.
			AddDocumentToCollectionsWithSynchAsync(collIdList, document, securityToken, mediaDirectUpload, null);
		}

		/// <summary>
		/// Calls AddDocumentToCollectionsWithSynchAsync method of the WS.
		/// </summary>
		/// <param name="collIdList"></param>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		/// <param name="userState"></param>
		public virtual void AddDocumentToCollectionsWithSynchAsync(long[] collIdList, string document, string securityToken, bool mediaDirectUpload, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddDocumentToCollectionsWithSynchAsync");
		}

		/// <summary>
		/// Async completed event for AddDocumentToCollectionsWithSynch
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> AddDocumentToCollectionsWithSynchCompleted;


		/// <summary>
		/// Calls DeleteDocumentInPool method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		public virtual void DeleteDocumentInPool(long docId, string securityToken, System.DateTime? snapshotTime)
		{
			// snapshotTime is nullable and is passed on as given, including null.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteDocumentInPool");
		}


		/// <summary>
		/// Calls DeleteDocumentInPoolAsync method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		/// <param name="userState"></param>
		public virtual void DeleteDocumentInPoolAsync(long docId, string securityToken, System.DateTime? snapshotTime, object userState)
		{
			// This is the delegation target for the three-parameter form below.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteDocumentInPoolAsync");
		}

		/// <summary>
		/// Calls DeleteDocumentInPoolAsync method of the WS.
		/// </summary>
		/// <param name="docId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		public virtual void DeleteDocumentInPoolAsync(long docId, string securityToken, System.DateTime? snapshotTime)
		{
			// Forwards with a null user state; snapshotTime is passed through even when null.
			DeleteDocumentInPoolAsync(docId, securityToken, snapshotTime, null);
		}

		/// <summary>
		/// Async completed event for DeleteDocumentInPool
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;

		/// <summary>
		/// Calls AddSynchronizedCollection method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, CollUploadSynchData data, string securityToken)
		{
			// The updated synch data returned is built by the service, not here.
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSynchronizedCollection");
		}


		/// <summary>
		/// Calls AddSynchronizedCollectionAsync method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual void AddSynchronizedCollectionAsync(long poolId, CollUploadSynchData data, string securityToken)
		{
			// Null is passed as the user state to the four-parameter overload.
			AddSynchronizedCollectionAsync(poolId, data, securityToken, null);
		}


		/// <summary>
		/// Calls AddSynchronizedCollectionAsync method of the WS.
		/// </summary>
		/// <param name="poolId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		/// <param name="userstate"></param>
		public virtual void AddSynchronizedCollectionAsync(long poolId, CollUploadSynchData data, string securityToken, object userstate)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::AddSynchronizedCollectionAsync");
		}

		/// <summary>
		/// Async completed event for AddSynchronizedCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CollUploadUpdateSynchData>> AddSynchronizedCollectionCompleted;

		/// <summary>
		/// Calls SynchronizeDocumentCollectionLinks method of the WS.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual void SynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, string securityToken)
		{
			// This void call reports success only by not throwing once overridden.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeDocumentCollectionLinks");
		}


		/// <summary>
		/// Calls SynchronizeDocumentCollectionLinksAsync method of the WS.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		/// <param name="userState"></param>
		public virtual void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, string securityToken, object userState)
		{
			// This is the target of the two-parameter overload below.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeDocumentCollectionLinksAsync");
		}

		/// <summary>
		/// Calls SynchronizeDocumentCollectionLinksAsync method of the WS.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, string securityToken)
		{
			// Forwards with a null user state.
			SynchronizeDocumentCollectionLinksAsync(data, securityToken, null);
		}

		/// <summary>
		/// Async completed event for SynchronizeDocumentCollectionLinks
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;

		/// <summary>
		/// Calls IsSynchroRequired method of the WS.
		/// </summary>
		/// <param name="pooldId"></param>
		/// <param name="lastSynchUTCTimestamp"></param>
		/// <param name="securityToken"></param>
		public virtual bool IsSynchroRequired(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken)
		{
			// The parameter name asks for a UTC timestamp, but the signature does not enforce
			// DateTime.Kind. Whatever is passed goes through unchanged.
			throw new NotImplementedException("WebServiceClientAdapterBase::IsSynchroRequired");
		}

		/// <summary>
		/// Short form of IsSynchroRequiredAsync: it passes null as the user state to the
		/// four-parameter overload, which is the one to override.
		/// </summary>
		public virtual void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken)
		{
			IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, securityToken, null);
		}

		/// <summary>
		/// Calls IsSynchroRequiredAsync method of the WS.
		/// </summary>
		/// <param name="pooldId"></param>
		/// <param name="lastSynchUTCTimestamp"></param>
		/// <param name="securityToken"></param>
		/// <param name="userState"></param>
		public virtual void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::IsSynchroRequiredAsync");
		}

		/// <summary>
		/// Async completed event for IsSynchroRequired
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> IsSynchroRequiredCompleted;

		/// <summary>
		/// Calls SynchronizeDocument method of the WS.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual DocUploadUpdateSynchData SynchronizeDocument(string document, string securityToken, bool mediaDirectUpload)
		{
			// The document is sent as a string, as in AddDocumentToCollection.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeDocument");
		}

		/// <summary>
		/// Calls SynchronizeDocumentAsync method of the WS.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		/// <param name="userState"></param>
		public virtual void SynchronizeDocumentAsync(string document, string securityToken, bool mediaDirectUpload, object userState)
		{
			// This is the target of the three-parameter overload below.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeDocumentAsync");
		}

		/// <summary>
		/// Calls SynchronizeDocumentAsync method of the WS.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="securityToken"></param>
		/// <param name="mediaDirectUpload"></param>
		public virtual void SynchronizeDocumentAsync(string document, string securityToken, bool mediaDirectUpload)
		{
			// Forwards with a null user state.
			SynchronizeDocumentAsync(document, securityToken, mediaDirectUpload, null);
		}

		/// <summary>
		/// Async completed event for SynchronizeDocument
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> SynchronizeDocumentCompleted;

		/// <summary>
		/// Calls DeleteSynchronizedCollection method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		public virtual void DeleteSynchronizedCollection(long collId, string securityToken, DateTime? snapshotTime)
		{
			// snapshotTime may be null and is passed through as given.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSynchronizedCollection");
		}

		/// <summary>
		/// Calls DeleteSynchronizedCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		/// <param name="userState"></param>
		public virtual void DeleteSynchronizedCollectionAsync(long collId, string securityToken, DateTime? snapshotTime, object userState)
		{
			// This is the delegation target of the short form below.
			throw new NotImplementedException("WebServiceClientAdapterBase::DeleteSynchronizedCollectionAsync");
		}

		/// <summary>
		/// Calls DeleteSynchronizedCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="securityToken"></param>
		/// <param name="snapshotTime"></param>
		public virtual void DeleteSynchronizedCollectionAsync(long collId, string securityToken, DateTime? snapshotTime)
		{
			// Passes null as the user state; snapshotTime goes through unchanged.
			DeleteSynchronizedCollectionAsync(collId, securityToken, snapshotTime, null);
		}

		/// <summary>
		/// Async completed event for DeleteSynchronizedCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> DeleteSynchronizedCollectionCompleted;
		/// <summary>
		/// Calls SynchronizeCollection method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual void SynchronizeCollection(long collId, CollUploadSynchData data, string securityToken)
		{
			// This void call has no result, and success shows only as the absence of an exception.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeCollection");
		}

		/// <summary>
		/// Calls SynchronizeCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		/// <param name="userState"></param>
		public virtual void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, string securityToken, object userState)
		{
			// This is the target of the three-parameter overload below.
			throw new NotImplementedException("WebServiceClientAdapterBase::SynchronizeCollectionAsync");
		}

		/// <summary>
		/// Calls SynchronizeCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collId"></param>
		/// <param name="data"></param>
		/// <param name="securityToken"></param>
		public virtual void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, string securityToken)
		{
			// Forwards with a null user state.
			SynchronizeCollectionAsync(collId, data, securityToken, null);
		}
		/// <summary>
		/// Async completed event for SynchronizeCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs> SynchronizeCollectionCompleted;
		#endregion

		#region IPublishing Members

		/// <summary>
		/// Calls GetPoolCollectionInfo method of the WS.
		/// </summary>
		/// <param name="kind">the kind of collections that should be returned.</param>
		/// <param name="poolIdList"></param>
		/// <param name="startIndex">inclusive position index of the first PoolCollectionInfo object to fill the returned array</param>
		/// <param name="endIndex">inclusive position index of the last PoolCollectionInfo object to fill the returned array</param>
		/// <param name="securityToken"></param>
		public virtual PoolCollectionInfo[] GetPoolCollectionInfo(Session.ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken)
		{
			// By the parameter docs both indices are inclusive, so startIndex 0 and endIndex 9 ask
			// for ten entries.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPoolCollectionInfo");
		}



		/// <summary>
		/// Calls GetPoolCollectionInfoAsync method of the WS.
		/// </summary>
		/// <param name="kind">the kind of collections that should be returned.</param>
		/// <param name="poolIdList"></param>
		/// <param name="startIndex">inclusive position index of the first PoolCollectionInfo object to fill the returned array</param>
		/// <param name="endIndex">inclusive position index of the last PoolCollectionInfo object to fill the returned array</param>
		/// <param name="securityToken"></param>
		public virtual void GetPoolCollectionInfoAsync(Session.ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken)
		{
			// Completion carries a PoolCollectionInfo array through
			// GetPoolCollectionInfoCompleted.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetPoolCollectionInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetPoolCollectionInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.PoolCollectionInfo[]>> GetPoolCollectionInfoCompleted;

		#endregion

		#region IKeywordTemplateUploader Members

		/// <summary>
		/// Calls GetKeywordTemplateForCollection method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="securityToken"></param>
		public virtual Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForCollection(long collectionId, string securityToken)
		{
			// This is the collection-level counterpart of GetKeywordTemplateForPool, with the same
			// result type but a separate stub.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetKeywordTemplateForCollection");
		}


		/// <summary>
		/// Calls GetKeywordTemplateForCollectionAsync method of the WS.
		/// </summary>
		/// <param name="collectionId"></param>
		/// <param name="securityToken"></param>
		public virtual void GetKeywordTemplateForCollectionAsync(long collectionId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetKeywordTemplateForCollectionAsync");
		}

		/// <summary>
		/// Async completed event for GetKeywordTemplateForCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo>> GetKeywordTemplateForCollectionCompleted;

		#endregion

		#region IWebServiceClientWebService method

		/// <summary>
		/// Calls NotifyPublishingProgress method of the WS.
		/// </summary>
		public virtual void NotifyPublishingProgress(Int64 contentPoolId, String documentName, UploadStatus status, UploadNotificationContent content, string securityToken)
		{
			// The completion event for this call is spelled out as
			// System.ComponentModel.AsyncCompletedEventArgs.
			throw new NotImplementedException("WebServiceClientAdapterBase::NotifyPublishingProgress");
		}


		/// <summary>
		/// Calls NotifyPublishingProgressAsync method of the WS.
		/// </summary>
		public virtual void NotifyPublishingProgressAsync(Int64 contentPoolId, String documentName, UploadStatus status, UploadNotificationContent content, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::NotifyPublishingProgressAsync");
		}

		/// <summary>
		/// Async completed event for NotifyPublishingProgress
		/// </summary>
		public virtual event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> NotifyPublishingProgressCompleted;

		#endregion

		#region ACCOUNT
		/// <summary>
		/// Calls CreateAccount method of the WS.
		/// </summary>
		public virtual CreateAccountResult CreateAccount(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo)
		{
			// The username, email and password are passed as given. This class does not check
			// their format.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAccount");
		}

		/// <summary>
		/// Calls CreateAccount method of the WS.
		/// </summary>
		public virtual void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo)
		{
			// Passes null as the user state to the six-parameter overload.
			CreateAccountAsync(username, email, password, clientAppInfo, accountInfo, null);
		}

		/// <summary>
		/// Calls CreateAccount method of the WS.
		/// </summary>
		public virtual void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateAccountAsync");
		}

		/// <summary>
		/// Async completed event for CreateAccount
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateAccountResult>> CreateAccountCompleted;

		/// <summary>
		/// Calls CreatePersonalAccess method of the WS.
		/// </summary>
		public virtual CreatePersonalAccessResult CreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, string securityToken)
		{
			// This call takes an existing security token, unlike CreateAccount.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreatePersonalAccess");
		}

		/// <summary>
		/// Calls CreatePersonalAccessAsync method of the WS.
		/// </summary>
		public virtual void CreatePersonalAccessAsync(CreatePersonalAccessRequest personalAccessRequest, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreatePersonalAccessAsync");
		}

		/// <summary>
		/// Async completed event for CreatePersonalAccess
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreatePersonalAccessResult>> CreatePersonalAccessCompleted;

		/// <summary>
		/// Calls GetUserPersonnalChannelRelatedInfo
		/// </summary>
		public virtual UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(string securityToken)
		{
			// The user is identified only by the token.
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserPersonnalChannelRelatedInfo");
		}
		/// <summary>
		/// Calls GetUserPersonnalChannelRelatedInfoAsync
		/// </summary>
		public virtual void GetUserPersonnalChannelRelatedInfoAsync(string securityToken)
		{
			// Forwards with a null user state.
			GetUserPersonnalChannelRelatedInfoAsync(securityToken, null);
		}

		/// <summary>
		/// Calls GetUserPersonnalChannelRelatedInfoAsync
		/// </summary>
		public virtual void GetUserPersonnalChannelRelatedInfoAsync(string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::GetUserPersonnalChannelRelatedInfoAsync");
		}

		/// <summary>
		/// Async completed event for GetUserPersonnalChannelRelatedInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>> GetUserPersonnalChannelRelatedInfoCompleted;

		/// <summary>
		/// Calls CreatePersonalChannel
		/// </summary>
		public virtual CreateChannelResult CreatePersonalChannel(CreateChannelRequest channelCreationInfo, string securityToken)
		{
			// A personal channel is created from the request and the token alone.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreatePersonalChannel");
		}

		/// <summary>
		/// Calls CreatePersonalChannelAsync
		/// </summary>
		public virtual void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken)
		{
			// Passes null as the user state to the three-parameter overload.
			CreatePersonalChannelAsync(channelCreationInfo, securityToken, null);
		}

		/// <summary>
		/// Calls CreatePersonalChannelAsync
		/// </summary>
		public virtual void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreatePersonalChannelAsync");
		}

		/// <summary>
		/// Async completed event for CreatePersonalChannel
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateChannelResult>> CreatePersonalChannelCompleted;

		/// <summary>
		/// Calls CreateCollection
		/// </summary>
		public virtual CreateCollectionResult CreateCollection(CreateCollectionRequest collectionInfo, string securityToken)
		{
			// The collection request carries its own target. No channel id is passed separately.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateCollection");
		}

		/// <summary>
		/// Calls CreateCollectionAsync
		/// </summary>
		public virtual void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken)
		{
			// Forwards with a null user state.
			CreateCollectionAsync(collectionInfo, securityToken, null);
		}

		/// <summary>
		/// Calls CreateCollectionAsync
		/// </summary>
		public virtual void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken, object userState)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateCollectionAsync");
		}

		/// <summary>
		/// Async completed event for CreateCollection
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateCollectionResult>> CreateCollectionCompleted;
		#endregion

		#region IWebServiceClientActivation Members

		/// <summary>
		/// Calls WPC Web Service CreateActivation
		/// </summary>
		public virtual CreateActivationResult CreateActivation(string deviceId, string deviceName, Guid productId, string securityToken)
		{
			// CreateActivation and RevokeActivation take the same device id, device name, product
			// Guid and token, so an override can share one argument set.
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateActivation");
		}

		/// <summary>
		/// Calls WPC Web Service CreateActivationAsync
		/// </summary>
		public virtual void CreateActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CreateActivationAsync");
		}

		/// <summary>
		/// Async completed event for CreateActivationInfo
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationCompleted;

		/// <summary>
		/// Calls WPC Web Service RevokeActivation
		/// </summary>
		public virtual RevokeActivationResult RevokeActivation(string deviceId, string deviceName, Guid productId, string securityToken)
		{
			// Revocation returns its own result type, RevokeActivationResult.
			throw new NotImplementedException("WebServiceClientAdapterBase::RevokeActivation");
		}

		/// <summary>
		/// Calls WPC Web Service RevokeActivationAsync
		/// </summary>
		public virtual void RevokeActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::RevokeActivationAsync");
		}

		/// <summary>
		/// Async completed event for RevokeActivation
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<RevokeActivationResult>> RevokeActivationCompleted;

		/// <summary>
		/// Calls WPC Web Service CanInAppPurchase.
		/// </summary>
		public virtual bool CanInAppPurchase(String productId, string securityToken)
		{
			// productId is a string here, whereas the activation calls take a Guid.
			throw new NotImplementedException("WebServiceClientAdapterBase::CanInAppPurchase");
		}

		/// <summary>
		/// Calls WPC Web Service CanInAppPurchaseAsync.
		/// </summary>
		public virtual void CanInAppPurchaseAsync(String productId, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::CanInAppPurchaseAsync");
		}

		/// <summary>
		/// Async completed event for CanInAppPurchase.
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<bool>> CanInAppPurchaseCompleted;

		/// <summary>
		/// Calls WPC Web Service ValidateReceipt.
		/// </summary>
		public virtual ValidateReceiptResult ValidateReceipt(ValidateReceiptRequest validateReceiptRequest, string securityToken)
		{
			// The receipt is passed inside ValidateReceiptRequest; this class does not inspect it.
			throw new NotImplementedException("WebServiceClientAdapterBase::ValidateReceipt");
		}

		/// <summary>
		/// Calls WPC Web Service ValidateReceiptAsync.
		/// </summary>
		public virtual void ValidateReceiptAsync(ValidateReceiptRequest validateReceiptRequest, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::ValidateReceiptAsync");
		}

		/// <summary>
		/// Async completed event for ValidateReceipt.
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<ValidateReceiptResult>> ValidateReceiptCompleted;


		#endregion
		#region IWebServiceClientAccess Members

		/// <summary>
		/// Calls WPC Web Service LookupShortURL.
		/// </summary>
		public virtual String LookupShortURL(String shortname, string securityToken)
		{
			// shortname is passed through as given. The resolved target comes back as a string.
			throw new NotImplementedException("WebServiceClientAdapterBase::LookupShortURL");
		}

		/// <summary>
		/// Calls WPC Web Service LookupShortURLAsync.
		/// </summary>
		public virtual void LookupShortURLAsync(String shortname, string securityToken)
		{
			throw new NotImplementedException("WebServiceClientAdapterBase::LookupShortURLAsync");
		}

		/// <summary>
		/// Async completed event for LookupShortURL.
		/// </summary>
		public virtual event System.EventHandler<AsyncCompletedEventArgs<String>> LookupShortURLCompleted;

		#endregion
	}

}
