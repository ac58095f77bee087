/*
 * Carries the outcome of each asynchronous service call to the handlers of its completion event.
 * Every class keeps the object array it is built with, gives the error, the cancelled flag and the
 * user state to AsyncCompletedEventArgs, and exposes one typed Result. Reading Result first calls
 * RaiseExceptionIfNecessary, so a failed or cancelled call throws instead of yielding a value.
 * Only after that does Result cast element zero of the array to the operation's type: value types
 * are unboxed, reference types are cast. The classes differ only in their names and that type.
 */
namespace Renmevik.Library.Web
{
    // The completion arguments of WebPlayerDataServiceWCFClient's XCompleted events: the results of EndX (out values first, then the return value).

    public partial class AddAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Kept as handed in, with no copy and no length check. A null or empty array goes
        /// unnoticed until Result is read on a call that neither failed nor was cancelled.
        /// </summary>
        private object[] results;
        /// <summary>
        /// exception, cancelled and userState go to the base class unchanged and come back out as
        /// Error, Cancelled and UserState. These stay readable even when Result would throw.
        /// </summary>
        public AddAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws InvalidOperationException when Cancelled is true. When
        /// Error is set, it throws TargetInvocationException with Error as the inner exception
        /// instead. Either way this happens before the array is touched, so a cancelled call with a
        /// null results array still fails cleanly. Only a clean completion reaches the cast, where
        /// a null element just yields a null DownloadFileInfo.
        /// </summary>
        public Renmevik.Library.Base.DownloadFileInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DownloadFileInfo)(this.results[0])); } }
    }

    public partial class AddDocumentAnnotationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public AddDocumentAnnotationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A long result is unboxed. A null element throws NullReferenceException. An element boxed
        /// as any other type, for example an int 5, throws InvalidCastException rather than
        /// widening to 5L.
        /// </summary>
        public long Result { get { base.RaiseExceptionIfNecessary(); return ((long)(this.results[0])); } }
    }

    public partial class AddKeywordForMatchesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Nothing is validated here: a wrong element count or a wrong element type surfaces only
        /// later, as an exception from Result, never while the arguments are being built.
        /// </summary>
        public AddKeywordForMatchesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same unboxing rule with int: the element must be a boxed int exactly. A boxed long 3
        /// fails the cast with InvalidCastException, and a null element throws
        /// NullReferenceException.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class AddSegmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public AddSegmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A reference result: the cast passes for a NewSegmentCreatedInfo or any type derived from
        /// it. It gives null for a null element and throws InvalidCastException for any other type.
        /// </summary>
        public Renmevik.Library.Base.NewSegmentCreatedInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.NewSegmentCreatedInfo)(this.results[0])); } }
    }

    public partial class AddSegmentAnnotationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public AddSegmentAnnotationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same long rule as AddDocumentAnnotation. For a clean completion whose element holds a
        /// boxed 42L, Result returns 42, while a boxed int 42 would throw.
        /// </summary>
        public long Result { get { base.RaiseExceptionIfNecessary(); return ((long)(this.results[0])); } }
    }

    public partial class CheckContentAccessCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CheckContentAccessCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ContentAccessFlags is unboxed like the numeric results. A boxed enum value passes, and
        /// so does a boxed integer of the enum's own underlying type. A null element throws
        /// NullReferenceException.
        /// </summary>
        public Renmevik.Library.Web.ContentAccessFlags Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.ContentAccessFlags)(this.results[0])); } }
    }

    public partial class ContentExistsInDatabaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public ContentExistsInDatabaseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A bool result leaves no third state: a missing element throws NullReferenceException
        /// rather than reading as false.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class CreateAutomaticSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAutomaticSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This class and the next two all cast to CreateSecurityTokenResult, so code that reads
        /// Result treats the three alike; only the declaring type tells which token call finished.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenForDomainCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenForDomainCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same cast and same exceptions as the two token classes above. A handler that takes the
        /// base AsyncCompletedEventArgs has to test the concrete type to reach this Result.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateSecurityTokenResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateSecurityTokenResult)(this.results[0])); } }
    }

    public partial class DeleteMatchesFromPoolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public DeleteMatchesFromPoolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result returns the stored array itself, not a copy. C# events pass the same arguments
        /// object to every handler, so an element one handler changes is seen by the handlers after
        /// it.
        /// </summary>
        public long[] Result { get { base.RaiseExceptionIfNecessary(); return ((long[])(this.results[0])); } }
    }

    public partial class DocumentKeywordManagerModifyKeywordPrefixCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public DocumentKeywordManagerModifyKeywordPrefixCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null element gives a null array rather than an empty one, so callers that loop over
        /// Result need a null check.
        /// </summary>
        public Renmevik.Library.Base.KeywordManagerRawItem[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordManagerRawItem[])(this.results[0])); } }
    }

    public partial class GetAnnotationListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetAnnotationListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// An empty TextualAnnotation array and a null element are different outcomes here: the
        /// first is a list with nothing in it, the second is no list at all.
        /// </summary>
        public Renmevik.Library.Base.TextualAnnotation[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.TextualAnnotation[])(this.results[0])); } }
    }

    public partial class GetAnonymousTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetAnonymousTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A string result is cast with no conversion. A null element returns null, and an element
        /// of any other type throws InvalidCastException.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetAttachedFileListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetAttachedFileListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Array covariance lets the cast succeed when the element is an array of a type derived
        /// from DownloadFileInfo. An object[] that merely holds DownloadFileInfo items still fails
        /// the cast with InvalidCastException.
        /// </summary>
        public Renmevik.Library.Base.DownloadFileInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DownloadFileInfo[])(this.results[0])); } }
    }

    public partial class GetChannelExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.ChannelExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.ChannelExtended)(this.results[0])); } }
    }

    public partial class GetChannelInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.ChannelBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.ChannelBasic)(this.results[0])); } }
    }

    public partial class GetChannelSegmentInfoCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelSegmentInfoCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The count comes back as a long, while GetHighQualityVideoFileCount further down gives an
        /// int, so the two counts are unboxed to different types.
        /// </summary>
        public long Result { get { base.RaiseExceptionIfNecessary(); return ((long)(this.results[0])); } }
    }

    public partial class GetChannelSegmentInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelSegmentInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The whole list comes in one SegmentSearchInfo array. The paged variant just below
        /// returns a single SegmentSearchInfoListPage object instead, so the two results are read
        /// differently.
        /// </summary>
        public Renmevik.Library.Base.SegmentSearchInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentSearchInfo[])(this.results[0])); } }
    }

    public partial class GetChannelSegmentInfoListPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelSegmentInfoListPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Web.SegmentSearchInfoListPage Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.SegmentSearchInfoListPage)(this.results[0])); } }
    }

    public partial class GetCollectionExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.CollectionExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionExtended)(this.results[0])); } }
    }

    public partial class GetCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.CollectionBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionBasic)(this.results[0])); } }
    }

    public partial class GetCollectionSeatedMemberListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionSeatedMemberListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UserInfo[] is also the Result type of GetEmailListTest, so either class's Result can
        /// feed the same code.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserInfo[])(this.results[0])); } }
    }

    public partial class GetDocumentKeywordManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentKeywordManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same KeywordManagerRawItem[] type as both ModifyKeywordPrefix results and the segment
        /// keyword manager result; only the class name says which operation produced the items.
        /// </summary>
        public Renmevik.Library.Base.KeywordManagerRawItem[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordManagerRawItem[])(this.results[0])); } }
    }

    public partial class GetEmailListTestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetEmailListTestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.DCPSecurity.Base.UserInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserInfo[])(this.results[0])); } }
    }

    public partial class GetFilterListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetFilterListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// FilteringKeywordLists is one object, not an array, so a null element reaches the handler
        /// as a null Result without any exception.
        /// </summary>
        public Renmevik.Library.Web.FilteringKeywordLists Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.FilteringKeywordLists)(this.results[0])); } }
    }

    public partial class GetHighQualityVideoFileCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetHighQualityVideoFileCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// An int here, where the other count results in this file, such as GetMatchInfoCount, are
        /// long. An element boxed as long would throw InvalidCastException on this line.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class GetHighQualityVideoFileListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetHighQualityVideoFileListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.DownloadFileInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DownloadFileInfo[])(this.results[0])); } }
    }

    public partial class GetLimitedSharingUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetLimitedSharingUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returned as a plain string; nothing here parses it or checks it as a URL.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetManageableChannelListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetManageableChannelListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.ChannelBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.ChannelBasic[])(this.results[0])); } }
    }

    public partial class GetManageableCollectionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetManageableCollectionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.CollectionBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionBasic[])(this.results[0])); } }
    }

    public partial class GetMatchExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.MatchExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchExtended)(this.results[0])); } }
    }

    public partial class GetMatchInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.MatchBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic)(this.results[0])); } }
    }

    public partial class GetMatchInfoCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchInfoCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxed to long. A null element throws NullReferenceException, but only on a clean
        /// completion, because a cancelled or failed call throws earlier.
        /// </summary>
        public long Result { get { base.RaiseExceptionIfNecessary(); return ((long)(this.results[0])); } }
    }

    public partial class GetMatchInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same MatchBasic[] type as GetMatchInfoList and GetMatchInfoListFromId just below, so one
        /// routine can process all three results.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[0])); } }
    }

    public partial class GetMatchInfoListFromIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchInfoListFromIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[0])); } }
    }

    public partial class GetMatchInfoListPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchInfoListPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// One page object rather than an array. A null element gives a null page, with no
        /// exception, on a clean completion.
        /// </summary>
        public Renmevik.Library.Web.MatchBasicListPage Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.MatchBasicListPage)(this.results[0])); } }
    }

    public partial class GetNavigationGroupListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetNavigationGroupListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.NavigationGroup[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.NavigationGroup[])(this.results[0])); } }
    }

    public partial class GetNavigationTreeDefinitionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetNavigationTreeDefinitionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The bytes come back as the same array instance that every handler of the event receives,
        /// so a handler that alters them changes what later handlers see.
        /// </summary>
        public byte[] Result { get { base.RaiseExceptionIfNecessary(); return ((byte[])(this.results[0])); } }
    }

    public partial class GetPromoMatchesListInCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetPromoMatchesListInCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A long array, stored and returned by reference, like the other long[] results in this
        /// file.
        /// </summary>
        public long[] Result { get { base.RaiseExceptionIfNecessary(); return ((long[])(this.results[0])); } }
    }

    public partial class GetSceneExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SceneExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneExtended)(this.results[0])); } }
    }

    public partial class GetSceneInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SceneBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneBasic[])(this.results[0])); } }
    }

    public partial class GetSegmentExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The single SegmentExtended result here and the SegmentExtended[] of the list class below
        /// need different casts, so a handler written for one cannot read the other's Result
        /// unchanged.
        /// </summary>
        public Renmevik.Library.Base.SegmentExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentExtended)(this.results[0])); } }
    }

    public partial class GetSegmentExtendedInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentExtendedInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SegmentExtended[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentExtended[])(this.results[0])); } }
    }

    public partial class GetSegmentInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SegmentBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentBasic[])(this.results[0])); } }
    }

    public partial class GetSegmentKeywordListWithIdListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentKeywordListWithIdListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// KeywordListWithId belongs to the Web namespace, while the other keyword results here
        /// come from Base, so these items are a distinct type from KeywordManagerRawItem.
        /// </summary>
        public Renmevik.Library.Web.KeywordListWithId[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.KeywordListWithId[])(this.results[0])); } }
    }

    public partial class GetSegmentKeywordManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentKeywordManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.KeywordManagerRawItem[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordManagerRawItem[])(this.results[0])); } }
    }

    public partial class GetSourceCollectionIdListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSourceCollectionIdListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The same long[] shape as GetPromoMatchesListInCollection and DeleteMatchesFromPool; only
        /// the class name says which call produced it.
        /// </summary>
        public long[] Result { get { base.RaiseExceptionIfNecessary(); return ((long[])(this.results[0])); } }
    }

    public partial class GetSourceCollectionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSourceCollectionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.CollectionBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionBasic[])(this.results[0])); } }
    }

    public partial class GetTestKeywordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestKeywordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A single KeywordWrapper, against the KeywordListWrapper of the list variant below. Both
        /// are reference casts, so a null element gives a null Result.
        /// </summary>
        public Renmevik.Library.Base.KeywordWrapper Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordWrapper)(this.results[0])); } }
    }

    public partial class GetTestKeywordListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestKeywordListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.KeywordListWrapper Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordListWrapper)(this.results[0])); } }
    }

    public partial class GetTestSceneBasicCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestSceneBasicCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SceneBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneBasic)(this.results[0])); } }
    }

    public partial class GetTestSceneBasicArrayCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestSceneBasicArrayCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// An array, unlike GetTestSceneBasic above. With array covariance, a SceneBasic[] or an
        /// array of any type derived from SceneBasic passes the cast.
        /// </summary>
        public Renmevik.Library.Base.SceneBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneBasic[])(this.results[0])); } }
    }

    public partial class GetTestSegmentBasicCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestSegmentBasicCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SegmentBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentBasic)(this.results[0])); } }
    }

    public partial class GetTestSegmentExtendedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestSegmentExtendedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.SegmentExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentExtended)(this.results[0])); } }
    }

    public partial class GetTestStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTestStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetUploadParamsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploadParamsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UploadParams comes back as one object. A handler should read Error before Result,
        /// because on a failed call this getter throws instead of giving null.
        /// </summary>
        public Renmevik.Library.Web.UploadParams Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.UploadParams)(this.results[0])); } }
    }

    public partial class GetUserChannelRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserChannelRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.DCPSecurity.Base.UserChannelRights Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserChannelRights)(this.results[0])); } }
    }

    public partial class GetUserCollectionRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserCollectionRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.DCPSecurity.Base.UserCollectionRights Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserCollectionRights)(this.results[0])); } }
    }

    public partial class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.DCPSecurity.Base.UserInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserInfo)(this.results[0])); } }
    }

    public partial class GetVideoPlayerSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetVideoPlayerSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Web.VideoPlayerSettings Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.VideoPlayerSettings)(this.results[0])); } }
    }

    public partial class GetWebServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetWebServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The version arrives as text. Nothing here parses or compares it, so any check against an
        /// expected version works on the raw string.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class HasPublicReadAccessRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public HasPublicReadAccessRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This class and HasReadAccessRights below both unbox a bool. For either one, a cancelled
        /// call throws InvalidOperationException on Result rather than reporting that there is no
        /// access.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class HasReadAccessRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public HasReadAccessRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class IsMatchFavoriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsMatchFavoriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class ModifyMatchThumbnailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public ModifyMatchThumbnailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class RemoveMatchesFromCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public RemoveMatchesFromCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public long[] Result { get { base.RaiseExceptionIfNecessary(); return ((long[])(this.results[0])); } }
    }

    public partial class ReportErrorOnServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Like every constructor here, it decides nothing from exception. A non-null exception
        /// together with a full results array still makes Result throw.
        /// </summary>
        public ReportErrorOnServerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A boxed bool unboxes to the flag. Any other element type, a boxed int 1 for instance,
        /// throws InvalidCastException rather than being read as true.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class SecurityTokenIsValidCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SecurityTokenIsValidCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// As with the other flag results, false can only come from a completed call whose element
        /// is a boxed false; a failure never turns into false.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class SegmentKeywordManagerModifyKeywordPrefixCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SegmentKeywordManagerModifyKeywordPrefixCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.Library.Base.KeywordManagerRawItem[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordManagerRawItem[])(this.results[0])); } }
    }

    public partial class UnassignKeywordForMatchesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public UnassignKeywordForMatchesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxes an int, the same type as AddKeywordForMatches. For a clean completion with a
        /// boxed 7 in element zero, Result returns 7, while an empty array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
}
