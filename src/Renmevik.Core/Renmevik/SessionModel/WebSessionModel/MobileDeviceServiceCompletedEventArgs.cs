/*
 * Hands the outcome of each asynchronous call of the mobile device service to its completion
 * handler. Each constructor passes the error, cancel flag and caller state to
 * AsyncCompletedEventArgs and keeps the results array. Each typed getter calls
 * RaiseExceptionIfNecessary before it casts one element of that array. A handler should therefore
 * test Error and Cancelled first and read Result only on success, because a failed or cancelled
 * call makes every getter throw. Nothing is checked or cached when the object is built, so a
 * missing or mistyped element shows up only when its getter is read.
 */
namespace Renmevik.SessionModel.WebSessionModel
{
    // The completion arguments of MobileDeviceServiceClient's XCompleted events: the results of EndX (out values first, then the return value).

    public partial class AddDocumentToCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the array exactly as the constructor received it; the getters only index into it
        /// and never replace or resize it.
        /// </summary>
        private object[] results;
        /// <summary>
        /// AsyncCompletedEventArgs keeps exception, cancelled and userState as Error, Cancelled and
        /// UserState. The results array is stored by reference, so a caller that changes the array
        /// afterwards changes what Result returns.
        /// </summary>
        public AddDocumentToCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when Error
        /// is set, or else an InvalidOperationException when Cancelled is true. Element 0 is cast
        /// only after both checks pass. A null element yields a null string, and a non-string
        /// element throws InvalidCastException.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class AddDocumentToCollectionsWithSynchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// There is no length check here. An empty results array is accepted and fails with
        /// IndexOutOfRangeException only when Result is read on a call that neither failed nor was
        /// cancelled.
        /// </summary>
        public AddDocumentToCollectionsWithSynchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SynchronizeDocumentCompletedEventArgs casts to the same DocUploadUpdateSynchData type,
        /// but each class does its own cast, so changing the type here leaves the other class
        /// untouched.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData)(this.results[0])); } }
    }

    public partial class AddDocumentToFavoriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public AddDocumentToFavoriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxing to bool needs a boxed bool in element 0. A null element throws
        /// NullReferenceException and a boxed int throws InvalidCastException, and both happen only
        /// after the error and cancel checks pass.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class AddSynchronizedCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Keeps results unchanged for the getter; the exception and cancel flag go to the base
        /// class, which makes them readable without touching the array.
        /// </summary>
        public AddSynchronizedCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The check runs on every read, so a handler that reads Result twice after an error gets
        /// two exceptions rather than a cached value.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData)(this.results[0])); } }
    }

    public partial class CanInAppPurchaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CanInAppPurchaseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: with Error null, Cancelled false and results {true}, Result is true. With
        /// Cancelled true, the same results give InvalidOperationException instead.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class CheckContentAccessCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CheckContentAccessCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Element 0 is unboxed as int, and only an exact boxed int passes. A boxed long or short
        /// in the array throws InvalidCastException; it is never converted.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountFavoriteDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountFavoriteDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A count of 0 comes back like any other value. This getter has no sentinel for missing
        /// data, because a missing element throws instead of defaulting.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountGetContentPoolInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// userState is passed through untouched and comes back as UserState. A handler with
        /// several calls outstanding can use it to match this completion to the call that started
        /// it.
        /// </summary>
        public CountGetContentPoolInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same int unboxing at index 0 as the other Count classes; the classes share no code, so
        /// each cast stands on its own.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountGetPoolCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountGetPoolCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// If a handler reads Result without first testing Error, the service failure is rethrown
        /// as a TargetInvocationException whose InnerException is the same object as Error.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountPoolCollectionUploadInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountPoolCollectionUploadInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxing a null element here throws NullReferenceException, so the int result never
        /// silently becomes 0.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountSearchMatchInChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountSearchMatchInChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This plain count is the only result, at index 0. The paging search classes further down
        /// read their count from index 0 too, but next to an array at index 1.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountSearchMatchInCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountSearchMatchInCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Example: results {7} with no error or cancellation gives Result 7. Results {} gives
        /// IndexOutOfRangeException on the same read.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountSearchSegmentInChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountSearchSegmentInChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The channel and collection search counts use separate classes with identical bodies, so
        /// a change to the result type has to be made in each class.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountUploadableContentPoolInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountUploadableContentPoolInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reads the same int at index 0 as CountUploadableContentPoolInfo2CompletedEventArgs
        /// below; editing one cast does not change the other.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountUploadableContentPoolInfo2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountUploadableContentPoolInfo2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The name differs from the class above only by the trailing 2, and the getter body is the
        /// same int unboxing at index 0.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CreateAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null string in element 0 passes the cast and comes back as null, so a handler has to
        /// test for null itself even when Error is null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateActivationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A reference cast: a null element gives null, an object of an unrelated type throws
        /// InvalidCastException, and an object of a derived type passes as the declared type.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateActivationResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateActivationResult)(this.results[0])); } }
    }

    public partial class CreateAutomaticSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAutomaticSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reads a string at index 0, as CreateAutomaticSecurityTokenExtCompletedEventArgs does.
        /// The two classes differ only in name.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateAutomaticSecurityTokenExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAutomaticSecurityTokenExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same string cast as the class above, with the same rule that a null element is returned
        /// as null and not as an error.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The CreateCollectionResult comes from element 0 only after the error and cancel checks,
        /// so reading it on a failed call never returns a stale object.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateCollectionResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateCollectionResult)(this.results[0])); } }
    }

    public partial class CreateExternalLoginSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateExternalLoginSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String result at index 0, with the same check-then-cast order as the other token and
        /// sign-in classes.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateMediaUploadSessionContextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateMediaUploadSessionContextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// CreateMediaUploadSessionContextForContentPoolCompletedEventArgs casts to the same
        /// CBSUploadContextAck type, so a handler can treat both results alike once Result has been
        /// read.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.CBSUploadContextAck)(this.results[0])); } }
    }

    public partial class CreateMediaUploadSessionContextForContentPoolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateMediaUploadSessionContextForContentPoolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Element 0 is cast to CBSUploadContextAck. A null element is returned as null, so the
        /// handler cannot tell a null result apart from an empty acknowledgement by this getter.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.CBSUploadContextAck)(this.results[0])); } }
    }

    public partial class CreatePersonalChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreatePersonalChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The CreateChannelResult cast runs on each read and returns the same object each time
        /// while the array is unchanged.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateChannelResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.CreateChannelResult)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns a SessionSecurityToken object, whereas CreateSecurityToken2 and
        /// CreateSecurityTokenExt return a string. A handler that switches between these calls must
        /// change how it reads the token.
        /// </summary>
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(this.results[0])); } }
    }

    public partial class CreateSecurityToken2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityToken2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String result, unlike the SessionSecurityToken that
        /// CreateSecurityTokenCompletedEventArgs returns.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String result at index 0, cast the same way as CreateSecurityToken2CompletedEventArgs.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetAnonymousTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetAnonymousTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Shares the SessionSecurityToken result type with CreateSecurityTokenCompletedEventArgs.
        /// </summary>
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(this.results[0])); } }
    }

    public partial class GetAttachedFileListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetAttachedFileListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast returns the array held in results itself, not a copy, so changes a handler
        /// makes to its items are seen by any later reader of Result. A null element gives a null
        /// array, not an empty one.
        /// </summary>
        public Renmevik.Library.Base.DownloadFileInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DownloadFileInfo[])(this.results[0])); } }
    }

    public partial class GetChannelInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reference cast at index 0; a wrong type fails with InvalidCastException only at read
        /// time, never in the constructor.
        /// </summary>
        public Renmevik.Library.Base.ChannelBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.ChannelBasic)(this.results[0])); } }
    }

    public partial class GetChannelListForProductCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelListForProductCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns the stored array instance. The array cast also accepts an array whose element
        /// type derives from MDContentPoolInfo, by array covariance.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.MDContentPoolInfo[])(this.results[0])); } }
    }

    public partial class GetChannelStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The ChannelStatus object comes from element 0 after the error and cancel checks; null
        /// passes through as null.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ChannelStatus Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.ChannelStatus)(this.results[0])); } }
    }

    public partial class GetChannelUploadStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelUploadStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same pattern with ChannelUploadStatus: check first, then a reference cast of element 0.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ChannelUploadStatus Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.ChannelUploadStatus)(this.results[0])); } }
    }

    public partial class GetCollectionForSynchronizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionForSynchronizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Each read returns the same CollectionFullSynchData array; nothing is copied or filtered
        /// here.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.CollectionFullSynchData[])(this.results[0])); } }
    }

    public partial class GetCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A CollectionBasic object is read from index 0 after the usual checks.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionBasic)(this.results[0])); } }
    }

    public partial class GetContentPoolInfoListWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetContentPoolInfoListWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unlike the Search...WithPaging classes below, this paging call carries no totalCount, so
        /// its single array sits at index 0.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[])(this.results[0])); } }
    }

    public partial class GetDocumentForSynchronizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentForSynchronizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String at index 0; a null element is returned as null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetDocumentFromCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentFromCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same string cast as GetDocumentForSynchronizationCompletedEventArgs, in a separate
        /// class.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetDocumentInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns MatchBasic[], the same array type the two SearchMatch...WithPaging classes
        /// return at index 1.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[0])); } }
    }

    public partial class GetFavoriteDocumentListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetFavoriteDocumentListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Array of DCPReference read from index 0; an empty array comes back empty and a null
        /// element comes back null.
        /// </summary>
        public Renmevik.Library.Base.DCPReference[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DCPReference[])(this.results[0])); } }
    }

    public partial class GetFilterListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetFilterListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetNavigationGroupListCompletedEventArgs returns the same NavigationGroup[] type, so the
        /// two results can go through the same handling code.
        /// </summary>
        public Renmevik.Library.Base.NavigationGroup[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.NavigationGroup[])(this.results[0])); } }
    }

    public partial class GetKeywordTemplateForPoolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetKeywordTemplateForPoolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// KeywordTemplatesUploaderInfo is read from element 0 only after the error and cancel
        /// checks.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo)(this.results[0])); } }
    }

    public partial class GetLibraryItemSynchInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetLibraryItemSynchInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The SynchSnapshot is cast on each read; reading it twice returns the same object if the
        /// array is untouched.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.SynchSnapshot Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.SynchSnapshot)(this.results[0])); } }
    }

    public partial class GetMatchExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// MatchExtended from index 0; an object of another type throws InvalidCastException here.
        /// </summary>
        public Renmevik.Library.Base.MatchExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchExtended)(this.results[0])); } }
    }

    public partial class GetMySubscriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMySubscriptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ChannelAndCollectionAccessInfo[] is the stored array itself; sorting or editing it in a
        /// handler changes later reads.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[])(this.results[0])); } }
    }

    public partial class GetNavigationGroupListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetNavigationGroupListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same NavigationGroup[] type as GetFilterListCompletedEventArgs.
        /// </summary>
        public Renmevik.Library.Base.NavigationGroup[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.NavigationGroup[])(this.results[0])); } }
    }

    public partial class GetNavigationTreeDefinitionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetNavigationTreeDefinitionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reference cast of element 0 to NavigationTreeDefinition[], with the usual check first.
        /// </summary>
        public Renmevik.Library.Base.NavigationTreeDefinition[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.NavigationTreeDefinition[])(this.results[0])); } }
    }

    public partial class GetPoolCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetPoolCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// PoolCollectionInfo[] at index 0; a null element yields a null array.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.PoolCollectionInfo[])(this.results[0])); } }
    }

    public partial class GetPoolCollectionUploadInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetPoolCollectionUploadInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// MDPoolCollectionUploadInfo[] at index 0, read through the same check-then-cast order.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[])(this.results[0])); } }
    }

    public partial class GetSceneExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SceneExtended from element 0 after the checks.
        /// </summary>
        public Renmevik.Library.Base.SceneExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneExtended)(this.results[0])); } }
    }

    public partial class GetSceneListForDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneListForDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same MDSceneBasic[] type as GetScenesInfoListCompletedEventArgs.
        /// </summary>
        public Renmevik.Library.Base.MDSceneBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MDSceneBasic[])(this.results[0])); } }
    }

    public partial class GetScenesInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetScenesInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// MDSceneBasic[] again, cast in this class independently of
        /// GetSceneListForDocumentCompletedEventArgs.
        /// </summary>
        public Renmevik.Library.Base.MDSceneBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MDSceneBasic[])(this.results[0])); } }
    }

    public partial class GetSegmentExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// MDSegmentExtended from index 0; null passes through.
        /// </summary>
        public Renmevik.Library.Base.MDSegmentExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MDSegmentExtended)(this.results[0])); } }
    }

    public partial class GetSegmentKeywordListWithIdListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentKeywordListWithIdListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs returns the same
        /// KeywordListWithId[] type.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordListWithId[])(this.results[0])); } }
    }

    public partial class GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same KeywordListWithId[] cast as the class above.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordListWithId[])(this.results[0])); } }
    }

    public partial class GetSegmentListForDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentListForDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SegmentBasic[] at index 0, returned as the stored array.
        /// </summary>
        public Renmevik.Library.Base.SegmentBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentBasic[])(this.results[0])); } }
    }

    public partial class GetServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String at index 0; the getter does no parsing or format check of the text.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetSharedUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSharedUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetSharedUrlResult from element 0 after the checks.
        /// </summary>
        public Renmevik.DCPSecurity.Base.GetSharedUrlResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.GetSharedUrlResult)(this.results[0])); } }
    }

    public partial class GetTaggingTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTaggingTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String at index 0, returned as is.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetTaggingTemplateInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTaggingTemplateInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// TaggingTemplateBasic[] at index 0.
        /// </summary>
        public Renmevik.Library.Base.TaggingTemplateBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.TaggingTemplateBasic[])(this.results[0])); } }
    }

    public partial class GetUploadableContentPoolInfoListWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploadableContentPoolInfoListWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same MDContentPoolUploadInfo[] type as
        /// GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs, each with its own cast.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[])(this.results[0])); } }
    }

    public partial class GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same array type and index as the class above.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[])(this.results[0])); } }
    }

    public partial class GetUploaderSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploaderSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UploaderSettings from index 0; a null element comes back as null.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.UploaderSettings Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.UploaderSettings)(this.results[0])); } }
    }

    public partial class GetUserCollectionRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserCollectionRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UserCollectionRights from index 0 after the checks.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserCollectionRights Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserCollectionRights)(this.results[0])); } }
    }

    public partial class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UserInfo from element 0; wrong types fail at read time with InvalidCastException.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserInfo)(this.results[0])); } }
    }

    public partial class GetUserPersonnalChannelRelatedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserPersonnalChannelRelatedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UserPersonalChannelRelatedInfo from index 0; the class name and result type are spelled
        /// differently and must be kept as they are.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo)(this.results[0])); } }
    }

    public partial class IsDocumentAlreadyFavoriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsDocumentAlreadyFavoriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Boxed bool at index 0; a null element throws NullReferenceException instead of reading
        /// as false.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class IsSynchroRequiredCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsSynchroRequiredCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same bool unboxing; Result is false only when the array holds a boxed false.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class LookupShortURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public LookupShortURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The out value comes first, so prefix reads index 0. It runs the same checks as Result,
        /// so reading prefix on a failed call also throws.
        /// </summary>
        public string prefix { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        /// <summary>
        /// The return value sits after the out value, at index 1. Example: results {"a", "b"} gives
        /// prefix "a" and Result "b"; a one-element array throws IndexOutOfRangeException here.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    public partial class RevokeActivationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public RevokeActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RevokeActivationResult from index 0 after the checks.
        /// </summary>
        public Renmevik.DCPSecurity.Base.RevokeActivationResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.RevokeActivationResult)(this.results[0])); } }
    }

    public partial class SearchMatchInChannelWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SearchMatchInChannelWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The out count is at index 0. Example: results {120, matches} gives totalCount 120 and
        /// Result matches; a null at index 0 throws NullReferenceException on unboxing.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// The array is at index 1, after totalCount; shifting either index would swap a boxed int
        /// and an array and throw InvalidCastException.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[1])); } }
    }

    public partial class SearchMatchInCollectionWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SearchMatchInCollectionWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same layout as the channel class above: int at index 0, checked by the same
        /// RaiseExceptionIfNecessary call.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// MatchBasic[] at index 1.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[1])); } }
    }

    public partial class SearchSegmentInChannelWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SearchSegmentInChannelWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Count at index 0 for the segment search, as in the match searches.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// SegmentSearchInfo[] at index 1; both getters check the error independently.
        /// </summary>
        public Renmevik.Library.Base.SegmentSearchInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentSearchInfo[])(this.results[1])); } }
    }

    public partial class SearchSegmentInCollectionWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SearchSegmentInCollectionWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same int-then-array layout as the channel segment search.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// SegmentSearchInfo[] at index 1, the same array instance on every read.
        /// </summary>
        public Renmevik.Library.Base.SegmentSearchInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentSearchInfo[])(this.results[1])); } }
    }

    public partial class SignInAutomaticCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SignInAutomaticCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String at index 0; a null element comes back as null, not as an error.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class SignInDirectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SignInDirectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same string cast as the other sign-in classes.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class SignInExternalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SignInExternalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String at index 0 after the checks.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class SynchronizeDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SynchronizeDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same DocUploadUpdateSynchData type as
        /// AddDocumentToCollectionsWithSynchCompletedEventArgs.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData)(this.results[0])); } }
    }

    public partial class ValidateReceiptCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public ValidateReceiptCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ValidateReceiptResult from index 0; reading it after a cancellation throws
        /// InvalidOperationException.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ValidateReceiptResult Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.DCPSecurity.Base.ValidateReceiptResult)(this.results[0])); } }
    }
}
