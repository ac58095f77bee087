/*
 * Declares the client-side contracts for calling remote services: pool collection lookup, account
 * and personal channel creation, device activation and in-app purchase checks, and editing of
 * content pools, keyword managers and navigation trees. Each operation comes in two forms. One is
 * a blocking method that returns the result. The other is a void ...Async method whose outcome
 * arrives through a ...Completed event typed with that same result, so a handler must be attached
 * to that event to receive it. Only IWebServiceClientAccess is public; the other three interfaces
 * are internal to this assembly.
 */
namespace Renmevik.Model.WebSession
{
    using System;
    using System.ComponentModel;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Library.Base;
    using Renmevik.Library.Web;
    using Renmevik.LibraryCore.WebServices;
    using Renmevik.Model.Session;

    /// <summary>
    /// Interface giving access to content pool collection information.
    /// </summary>
    public interface IWebServiceClientAccess
    {
        #region Asynchronous Methods

        /// <summary>
        /// Asynchronously call the WCF method 'GetPoolCollectionInfo'
        /// </summary>
        void GetPoolCollectionInfoAsync(ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken);

        /// <summary>
        /// Handles asynchronous calls to WCF methods 'GetPoolCollectionInfo'
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<PoolCollectionInfo[]>> GetPoolCollectionInfoCompleted;

        #endregion Asynchronous Methods

        #region Synchronous Methods

        /// <summary>
        /// Synchronously call the WCF method 'GetPoolCollectionInfo'
        /// </summary>
        PoolCollectionInfo[] GetPoolCollectionInfo(ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken);

        #endregion

    }

    #region IWebServiceClientAccount

    /// <summary>
    /// Interface for user account creation.
    /// </summary>
    internal interface IWebServiceClientAccount
    {
        #region Asynchronous support

        /// <summary>
        /// Each of these five events completes one of the Async calls below, and its argument type
        /// carries the same value the matching synchronous method returns; for example,
        /// CreateAccountAsync ends in CreateAccountCompleted, which carries a CreateAccountResult.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<CreateAccountResult>> CreateAccountCompleted;
        /// <summary>
        /// The name keeps the spelling Personnal, which is shared with
        /// GetUserPersonnalChannelRelatedInfoAsync and GetUserPersonnalChannelRelatedInfo, so any
        /// implementer must match it exactly.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>> GetUserPersonnalChannelRelatedInfoCompleted;
        event EventHandler<AsyncCompletedEventArgs<CreatePersonalAccessResult>> CreatePersonalAccessCompleted;
        /// <summary>
        /// CreatePersonalChannelAsync completes here, but the payload type is CreateChannelResult,
        /// not a personal-specific type.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<CreateChannelResult>> CreatePersonalChannelCompleted;
        event EventHandler<AsyncCompletedEventArgs<CreateCollectionResult>>  CreateCollectionCompleted;

        /// <summary>
        /// Account creation is the only call in this interface that takes no security token. The
        /// identity is supplied as username, email and password, together with ClientAppInfo and
        /// the optional CreateAccountOptionalInfo.
        /// </summary>
        void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo);

        /// <summary>
        /// The security token is the only input, so which user's channel information comes back
        /// depends on that token alone.
        /// </summary>
        void GetUserPersonnalChannelRelatedInfoAsync(string securityToken);

        /// <summary>
        /// Request object first and token last; CreatePersonalChannelAsync and
        /// CreateCollectionAsync, and all three synchronous forms, keep this same order.
        /// </summary>
        void CreatePersonalAccessAsync(CreatePersonalAccessRequest personalAccessRequest, string securityToken);

        void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken);

        void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken);

        #endregion

        #region Synchronous support

        /// <summary>
        /// Blocking form of CreateAccountAsync with identical parameters; it returns the
        /// CreateAccountResult directly instead of raising CreateAccountCompleted.
        /// </summary>
        CreateAccountResult CreateAccount(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo);

        /// <summary>
        /// Blocking counterpart of GetUserPersonnalChannelRelatedInfoAsync, with the same spelling
        /// and the same single token parameter.
        /// </summary>
        UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(string securityToken);


        /// <summary>
        /// Returns the CreatePersonalAccessResult that the async form delivers through
        /// CreatePersonalAccessCompleted.
        /// </summary>
        CreatePersonalAccessResult CreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, string securityToken);

        CreateChannelResult CreatePersonalChannel(CreateChannelRequest channelCreationInfo, string securityToken);


        /// <summary>
        /// Blocking counterpart of CreateCollectionAsync; the same CreateCollectionResult type is
        /// the payload of CreateCollectionCompleted.
        /// </summary>
        CreateCollectionResult CreateCollection(CreateCollectionRequest collectionInfo, string securityToken);
        #endregion
    }

    #endregion

    #region IWebServiceClientActivation

    /// <summary>
    /// Interface for device activation handling.
    /// </summary>
    internal interface IWebServiceClientActivation
    {
        #region Asynchronous support

        /// <summary>
        /// Completion events for the four activation calls, each typed with the return type of the
        /// matching synchronous method.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationCompleted;
        event EventHandler<AsyncCompletedEventArgs<RevokeActivationResult>> RevokeActivationCompleted;
        /// <summary>
        /// CanInAppPurchaseCompleted carries a plain bool, matching CanInAppPurchase. In both
        /// in-app purchase calls productId is a string, while the activation calls take it as a
        /// Guid.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<bool>> CanInAppPurchaseCompleted;
        /// <summary>
        /// Delivers the ValidateReceiptResult for ValidateReceiptAsync, the same type that
        /// ValidateReceipt returns.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<ValidateReceiptResult>> ValidateReceiptCompleted;

        /// <summary>
        /// Creates a new Activation record.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="deviceName"></param>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        void CreateActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken);


        /// <summary>
        /// Revoke activation for device.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="deviceName"></param>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        void RevokeActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken);

        /// <summary>
        /// Determines if an in-app purchase can be done for given product.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        void CanInAppPurchaseAsync(string productId, string securityToken);

        /// <summary>
        /// Validate App Store recepit.
        /// </summary>
        /// <param name="validateReceiptRequest"></param>
        /// <param name="securityToken"></param>
        void ValidateReceiptAsync(ValidateReceiptRequest validateReceiptRequest, string securityToken);

        #endregion

        #region Synchronous support

        /// <summary>
        /// Creates a new Activation record.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="deviceName"></param>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        /// <returns>Activation status.</returns>
        CreateActivationResult CreateActivation(string deviceId, string deviceName, Guid productId, string securityToken);


        /// <summary>
        /// Revoke activation for device.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="deviceName"></param>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        /// <returns>Activation status</returns>
        RevokeActivationResult RevokeActivation(string deviceId, string deviceName, Guid productId, string securityToken);

        /// <summary>
        /// Determines if an in-app purchase can be done for given product.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="securityToken"></param>
        /// <returns>in-app purchase can be applied.</returns>
        bool CanInAppPurchase(string productId, string securityToken);

        /// <summary>
        /// Validate App Store recepit.
        /// </summary>
        /// <param name="validateReceiptRequest"></param>
        /// <param name="securityToken"></param>
        /// <returns>Activation status</returns>
        ValidateReceiptResult ValidateReceipt(ValidateReceiptRequest validateReceiptRequest, string securityToken);

        #endregion
    }

    #endregion

    #region IWebServiceClientManageContent

    /// <summary>
    /// Web service interface that manages content pools
    /// </summary>
    internal interface IWebServiceClientManageContent
    {
        #region Asynchronous support

        /// <summary>
        /// Delete and remove completions carry long[] payloads, matching their synchronous forms.
        /// The move and promote events use the non-generic args because MoveMatchesToCollection and
        /// PromoteMatchesInCollection return void.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<long[]>> DeleteMatchesFromPoolCompleted;
        event EventHandler<AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;
        event EventHandler<AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;
        event EventHandler<AsyncCompletedEventArgs<long[]>> RemoveMatchesFromCollectionCompleted;

        /// <summary>
        /// Of the six document keyword manager events, only this fetch and ModifyKeywordPrefix
        /// carry KeywordManagerRawItem[]; add, delete tree, set options and delete unassigned
        /// report completion only.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetDocumentKeywordManagerCompleted;
        event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;
        event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;
        event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> DocumentKeywordManagerModifyKeywordPrefixCompleted;
        event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;
        event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;

        /// <summary>
        /// The segment keyword manager events mirror the six document ones one for one, with the
        /// same payload types.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetSegmentKeywordManagerCompleted;
        event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;
        event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;
        event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> SegmentKeywordManagerModifyKeywordPrefixCompleted;
        event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;
        event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;

        /// <summary>
        /// The only completion for replacing the navigation tree; it carries no result, matching
        /// the void SetNavigationTreeDefinitionList.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> SetNavigationTreeDefinitionListCompleted;

        #region async initiators

        /// <summary>
        /// Overload without userState. Each of the four match operations has a pair like this,
        /// while the keyword and navigation tree initiators below exist only without userState.
        /// </summary>
        void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList);

        /// <summary>
        /// Same call with an extra userState object; an implementer has to provide both overloads
        /// of each match operation.
        /// </summary>
        void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList, object userState);

        /// <summary>
        /// targetCollectionId and moveDontCopy are passed with the match ids; the synchronous form
        /// takes the same four parameters and returns nothing.
        /// </summary>
        void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy);

        void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, object userState);

        void PromoteMatchesInCollectionAsync(EditionContext editionContext, long[] matchIdList, bool promote);

        void PromoteMatchesInCollectionAsync(EditionContext editionContext, long[] matchIdList, bool promote, object userState);

        void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList);

        void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList, object userState);

        /// <summary>
        /// Needs only the EditionContext. Every call in this interface takes that context as its
        /// first parameter.
        /// </summary>
        void GetDocumentKeywordManagerAsync(EditionContext editionContext);

        void DocumentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword);

        void DocumentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete);

        /// <summary>
        /// Takes both the old and the new prefix. Unlike the other keyword edits, its result, like
        /// the full fetch, is a KeywordManagerRawItem[] array.
        /// </summary>
        void DocumentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix);

        /// <summary>
        /// requiredOption is of the nested type KMKeyword.RequiredEnum, and the segment variant
        /// takes the same type.
        /// </summary>
        void DocumentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption);

        /// <summary>
        /// alsoRequired is the only parameter besides the context, and the completion event carries
        /// no result.
        /// </summary>
        void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired);

        /// <summary>
        /// Segment counterparts of the document keyword calls above, with identical parameter lists
        /// and event payloads.
        /// </summary>
        void GetSegmentKeywordManagerAsync(EditionContext editionContext);

        void SegmentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword);

        void SegmentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete);

        void SegmentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix);

        void SegmentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption);

        void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired);

        /// <summary>
        /// The new navigation tree is passed as a raw byte array; this interface does not define
        /// its layout.
        /// </summary>
        void SetNavigationTreeDefinitionListAsync(EditionContext editionContext, byte[] newNavigationTree);

        #endregion


        #endregion

        #region Synchronous support

        /// <summary>
        /// Synchronous forms, in the same order as the async initiators. Each takes the async
        /// parameters minus userState and returns what the matching Completed event carries.
        /// </summary>
        long[] DeleteMatchesFromPool(EditionContext editionContext, long[] matchIdList);

        void MoveMatchesToCollection(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy);

        void PromoteMatchesInCollection(EditionContext editionContext, long[] matchIdList, bool promote);

        long[] RemoveMatchesFromCollection(EditionContext editionContext, long[] matchIdList);

        /// <summary>
        /// Returns the whole document keyword manager content as KeywordManagerRawItem[], the same
        /// type the prefix change returns.
        /// </summary>
        KeywordManagerRawItem[] GetDocumentKeywordManager(EditionContext editionContext);

        void DocumentKeywordManagerAddKeyword(EditionContext editionContext, Keyword newKeyword);

        void DocumentKeywordManagerDeleteKeywordTree(EditionContext editionContext, Keyword keywordPrefixToDelete);

        KeywordManagerRawItem[] DocumentKeywordManagerModifyKeywordPrefix(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix);

        void DocumentKeywordManagerSetOptions(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption);

        void DocumentKeywordManagerDeleteUnassignedKeywords(EditionContext editionContext, bool alsoRequired);

        /// <summary>
        /// Segment-side fetch, with the same shape as GetDocumentKeywordManager.
        /// </summary>
        KeywordManagerRawItem[] GetSegmentKeywordManager(EditionContext editionContext);

        void SegmentKeywordManagerAddKeyword(EditionContext editionContext, Keyword newKeyword);

        void SegmentKeywordManagerDeleteKeywordTree(EditionContext editionContext, Keyword keywordPrefixToDelete);

        KeywordManagerRawItem[] SegmentKeywordManagerModifyKeywordPrefix(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix);

        void SegmentKeywordManagerSetOptions(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption);

        void SegmentKeywordManagerDeleteUnassignedKeywords(EditionContext editionContext, bool alsoRequired);

        /// <summary>
        /// Blocking replacement of the navigation tree from raw bytes; it returns nothing, so
        /// failure can surface only as an exception from the implementation.
        /// </summary>
        void SetNavigationTreeDefinitionList(EditionContext editionContext, byte[] newNavigationTree);

        #endregion
    }

    #endregion

    #region EmbeddedTokenRetriever

    // EmbeddedTokenRetrieverFinishedHandler and EmbeddedTokenRetrieverErrorHandler: declared in
    // EmbeddedTokenRetriever.cs (the same two delegates stood here too).
    #endregion
}
