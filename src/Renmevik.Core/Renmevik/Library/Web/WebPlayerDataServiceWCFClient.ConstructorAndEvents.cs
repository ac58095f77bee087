/*
 * Builds the service client on a binding and an endpoint address, and declares the completion
 * events its asynchronous operations report through. A handler finds the outcome in the event's
 * arguments. Operations with a typed result use a matching XCompletedEventArgs class, whose Result
 * throws for a failed or cancelled call. The rest use plain AsyncCompletedEventArgs and carry only
 * Error, Cancelled and UserState.
 */
namespace Renmevik.Library.Web
{
    /// <summary>
    /// What the other parts of this client use and none declares: the constructor the adapter
    /// calls, and the XCompleted events of the operations whose XAsync and OnXCompleted stand in
    /// the other files.
    /// </summary>
    public partial class WebPlayerDataServiceWCFClient
    {
        /// <summary>
        /// The binding and remoteAddress are the only inputs and go to the base constructor
        /// unchanged; this constructor adds no state of its own, so the channel's settings and the
        /// server the calls reach are fixed by what the caller passes here.
        /// </summary>
        public WebPlayerDataServiceWCFClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Field-like events: each is null until a handler subscribes, so whatever raises one has
        /// to test for null or copy the delegate first. A handler added after a call has completed
        /// does not see that completion.
        /// </summary>
        public event System.EventHandler<AddAttachmentCompletedEventArgs> AddAttachmentCompleted;

        /// <summary>
        /// With plain AsyncCompletedEventArgs there is no Result to read, so a handler learns of
        /// success only from Error being null and Cancelled being false.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddChannelHeadlineCompleted;

        public event System.EventHandler<AddKeywordForMatchesCompletedEventArgs> AddKeywordForMatchesCompleted;

        /// <summary>
        /// This event and CreateSecurityTokenCompleted below use different argument classes, but
        /// both read Result as CreateSecurityTokenResult, so one routine that takes that type can
        /// process either outcome.
        /// </summary>
        public event System.EventHandler<CreateAutomaticSecurityTokenCompletedEventArgs> CreateAutomaticSecurityTokenCompleted;

        public event System.EventHandler<CreateSecurityTokenCompletedEventArgs> CreateSecurityTokenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteAttachmentCompleted;

        /// <summary>
        /// Its arguments give a long array as Result; the same array object reaches every handler
        /// of the event.
        /// </summary>
        public event System.EventHandler<DeleteMatchesFromPoolCompletedEventArgs> DeleteMatchesFromPoolCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;

        public event System.EventHandler<DocumentKeywordManagerModifyKeywordPrefixCompletedEventArgs> DocumentKeywordManagerModifyKeywordPrefixCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EditDocumentAnnotationCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EditSegmentAnnotationCompleted;

        public event System.EventHandler<GetAnonymousTokenCompletedEventArgs> GetAnonymousTokenCompleted;

        public event System.EventHandler<GetDocumentKeywordManagerCompletedEventArgs> GetDocumentKeywordManagerCompleted;

        public event System.EventHandler<GetEmailListTestCompletedEventArgs> GetEmailListTestCompleted;

        public event System.EventHandler<GetManageableChannelListCompletedEventArgs> GetManageableChannelListCompleted;

        public event System.EventHandler<GetManageableCollectionListCompletedEventArgs> GetManageableCollectionListCompleted;

        /// <summary>
        /// The definition list arrives in the arguments as a raw byte array; nothing in this client
        /// turns the bytes into definitions.
        /// </summary>
        public event System.EventHandler<GetNavigationTreeDefinitionListCompletedEventArgs> GetNavigationTreeDefinitionListCompleted;

        public event System.EventHandler<GetPromoMatchesListInCollectionCompletedEventArgs> GetPromoMatchesListInCollectionCompleted;

        public event System.EventHandler<GetSegmentKeywordManagerCompletedEventArgs> GetSegmentKeywordManagerCompleted;

        public event System.EventHandler<GetTestKeywordCompletedEventArgs> GetTestKeywordCompleted;

        public event System.EventHandler<GetTestKeywordListCompletedEventArgs> GetTestKeywordListCompleted;

        public event System.EventHandler<GetTestSceneBasicArrayCompletedEventArgs> GetTestSceneBasicArrayCompleted;

        public event System.EventHandler<GetTestSceneBasicCompletedEventArgs> GetTestSceneBasicCompleted;

        public event System.EventHandler<GetTestSegmentBasicCompletedEventArgs> GetTestSegmentBasicCompleted;

        public event System.EventHandler<GetTestSegmentExtendedCompletedEventArgs> GetTestSegmentExtendedCompleted;

        public event System.EventHandler<GetTestStringCompletedEventArgs> GetTestStringCompleted;

        public event System.EventHandler<GetUploadParamsCompletedEventArgs> GetUploadParamsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;

        public event System.EventHandler<RemoveMatchesFromCollectionCompletedEventArgs> RemoveMatchesFromCollectionCompleted;

        /// <summary>
        /// Its arguments hold a bool Result, so a false answer can be told apart from a failed or
        /// cancelled call only by checking Error and Cancelled before Result is read.
        /// </summary>
        public event System.EventHandler<ReportErrorOnServerCompletedEventArgs> ReportErrorOnServerCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;

        public event System.EventHandler<SegmentKeywordManagerModifyKeywordPrefixCompletedEventArgs> SegmentKeywordManagerModifyKeywordPrefixCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendMailCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNavigationTreeDefinitionListCompleted;

        public event System.EventHandler<UnassignKeywordForMatchesCompletedEventArgs> UnassignKeywordForMatchesCompleted;
    }
}
