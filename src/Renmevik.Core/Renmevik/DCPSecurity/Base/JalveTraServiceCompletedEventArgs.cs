/*
 * Each class keeps the object array given to its constructor, with the error, cancel flag and user
 * state of one finished call. Every typed property first calls RaiseExceptionIfNecessary, which
 * throws TargetInvocationException around Error when there is one, or else
 * InvalidOperationException when Cancelled is set, and only then casts one array entry. The
 * constructors check and convert nothing, so a null, short or wrongly typed array shows only when
 * a property is read.
 */
namespace Renmevik.DCPSecurity.Base
{
    // The completion arguments of JalveTraServiceClient's XCompleted events: the results of EndX (out values first, then the return value).

    public partial class AddDocumentToCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Kept as given, not copied, so a later change to the caller's array shows through Result.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Passes exception, cancelled and userState to AsyncCompletedEventArgs, which exposes them
        /// as Error, Cancelled and UserState; none of them is checked here.
        /// </summary>
        public AddDocumentToCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null entry 0 comes back as null, while an entry of any other type than string throws
        /// InvalidCastException.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class AddDocumentToCollectionsWithSynchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Nothing here reads results, so building these arguments never throws, even for a null
        /// array.
        /// </summary>
        public AddDocumentToCollectionsWithSynchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A reference-type cast: null passes as null, and an object of a type derived from
        /// DocUploadUpdateSynchData passes as well.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData)(this.results[0])); } }
    }

    public partial class AddDocumentToFavoriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public AddDocumentToFavoriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxing to bool: a null entry throws NullReferenceException, and a boxed value of
        /// another type, such as an int 1, throws InvalidCastException, so nothing is converted to
        /// true.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class AddNonPublicDocumentToCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Only the array is kept; a null or empty results is accepted and fails only on a Result
        /// read that gets past the error and cancel checks.
        /// </summary>
        public AddNonPublicDocumentToCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String from entry 0, with no check of its content.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class AddSynchronizedCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// A null exception with cancelled false is the success case, and only then does Result
        /// reach the array.
        /// </summary>
        public AddSynchronizedCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// When the call failed, this getter throws before touching the array, so a null results
        /// gives no NullReferenceException in that case.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData)(this.results[0])); } }
    }

    public partial class CountFavoriteDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountFavoriteDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxing needs the exact type: a boxed long 5 in entry 0 throws InvalidCastException
        /// instead of giving 5.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountGetContentPoolInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountGetContentPoolInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With neither Error nor Cancelled set, an empty results array makes this getter throw
        /// IndexOutOfRangeException at entry 0.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountGetPoolCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountGetPoolCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Nothing is cached: each read repeats the checks and the unboxing, so two reads give the
        /// same value unless the array changed in between.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountPoolCollectionUploadInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountPoolCollectionUploadInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A cancelled call throws InvalidOperationException here even when results holds a count,
        /// because the cancel check runs before the array is read.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountSearchMatchInChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountSearchMatchInChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Only entry 0 is read; any further entries in results are ignored.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountSearchMatchInCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountSearchMatchInCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null entry 0 throws NullReferenceException on unboxing rather than giving 0, so a
        /// missing count is never read as zero.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CountUploadableContentPoolInfo2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CountUploadableContentPoolInfo2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// userState goes unchanged to the base class and comes back through UserState, which lets
        /// a handler match this completion to its request.
        /// </summary>
        public int Result { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class CreateAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast does no parsing: the string in entry 0 is returned as it is, and null stays
        /// null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateActivationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array is the only state beyond the base class, and no property sets it, so a handler
        /// cannot replace it.
        /// </summary>
        public CreateActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null entry 0 gives a null result, so reading OperationStatus from it needs a null
        /// check first.
        /// </summary>
        public CreateActivationResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreateActivationResult)(this.results[0])); } }
    }

    public partial class CreateActivationCodeFromActivationCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateActivationCodeFromActivationCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same result type as CreateActivation; an object of another type in entry 0 throws
        /// InvalidCastException.
        /// </summary>
        public CreateActivationResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreateActivationResult)(this.results[0])); } }
    }

    public partial class CreateAutomaticSecurityTokenExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateAutomaticSecurityTokenExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A failed call surfaces here as TargetInvocationException whose InnerException is the
        /// exception passed to the constructor.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// On a call with an error this throws on every read, not just the first, since the
        /// property keeps no state of its own.
        /// </summary>
        public CreateCollectionResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreateCollectionResult)(this.results[0])); } }
    }

    public partial class CreateMediaUploadSessionContextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateMediaUploadSessionContextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// CBSUploadContextAck from entry 0; null passes through as null.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.CBSUploadContextAck)(this.results[0])); } }
    }

    public partial class CreateMediaUploadSessionContextForContentPoolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateMediaUploadSessionContextForContentPoolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same result type and same read of entry 0 as CreateMediaUploadSessionContext.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.CBSUploadContextAck)(this.results[0])); } }
    }

    public partial class CreatePersonalAccessCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreatePersonalAccessCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A reference cast builds no new object: the returned CreatePersonalAccessResult is the
        /// very instance held in entry 0.
        /// </summary>
        public CreatePersonalAccessResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreatePersonalAccessResult)(this.results[0])); } }
    }

    public partial class CreatePersonalChannelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreatePersonalChannelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Entry 0 must hold a CreateChannelResult or null, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public CreateChannelResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreateChannelResult)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unlike CreateSecurityToken2 and CreateSecurityTokenExt, which give strings, this returns
        /// a CreateSecurityTokenResult object from entry 0.
        /// </summary>
        public CreateSecurityTokenResult Result { get { base.RaiseExceptionIfNecessary(); return ((CreateSecurityTokenResult)(this.results[0])); } }
    }

    public partial class CreateSecurityToken2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityToken2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A boxed non-string in entry 0 throws InvalidCastException rather than being turned into
        /// text by ToString.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class CreateSecurityTokenExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public CreateSecurityTokenExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With Error set and Cancelled true together, TargetInvocationException is thrown, as the
        /// error check comes first.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetChannelInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ChannelBasic from entry 0, cast anew on each read.
        /// </summary>
        public Renmevik.Library.Base.ChannelBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.ChannelBasic)(this.results[0])); } }
    }

    public partial class GetChannelStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ChannelStatus from entry 0; a null entry yields null without an exception.
        /// </summary>
        public ChannelStatus Result { get { base.RaiseExceptionIfNecessary(); return ((ChannelStatus)(this.results[0])); } }
    }

    public partial class GetChannelUploadStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetChannelUploadStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast checks the runtime type, so an object of an unrelated type in entry 0 throws
        /// InvalidCastException.
        /// </summary>
        public ChannelUploadStatus Result { get { base.RaiseExceptionIfNecessary(); return ((ChannelUploadStatus)(this.results[0])); } }
    }

    public partial class GetCollectionForSynchronizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionForSynchronizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast returns the array object in entry 0 itself, so a change made to one of its
        /// elements is seen by every later reader of Result.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.CollectionFullSynchData[])(this.results[0])); } }
    }

    public partial class GetCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// CollectionBasic from entry 0; no copy of it is kept in this class.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.CollectionBasic)(this.results[0])); } }
    }

    public partial class GetContentPoolInfoListWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetContentPoolInfoListWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With array covariance an array whose element type derives from ContentPoolShortInfo also
        /// passes the cast; a null entry gives null, not an empty array.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[])(this.results[0])); } }
    }

    public partial class GetCrashLogReporterAccessCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetCrashLogReporterAccessCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The CBSAWSCredentials object in entry 0 is handed out only when the call neither failed
        /// nor was cancelled.
        /// </summary>
        public Renmevik.Library.Web.CBSAWSCredentials Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Web.CBSAWSCredentials)(this.results[0])); } }
    }

    public partial class GetDocumentForSynchronizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentForSynchronizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String from entry 0 with no length or content check; a null entry comes back as null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetDocumentFromCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentFromCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Entry 0 as a string, read the same way as GetDocumentForSynchronization.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetDocumentInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetDocumentInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// An empty array and a null entry are both returned as they are, so a caller may see
        /// either for no matches.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[0])); } }
    }

    public partial class GetFavoriteDocumentListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetFavoriteDocumentListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null result makes a foreach over it throw NullReferenceException in the caller, so
        /// check it before enumerating.
        /// </summary>
        public Renmevik.Library.Base.DCPReference[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.DCPReference[])(this.results[0])); } }
    }

    public partial class GetKeywordManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetKeywordManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The same KeywordManagerRawItem array object comes back on every read.
        /// </summary>
        public Renmevik.Library.Base.KeywordManagerRawItem[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.KeywordManagerRawItem[])(this.results[0])); } }
    }

    public partial class GetKeywordTemplateForCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetKeywordTemplateForCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// KeywordTemplatesUploaderInfo from entry 0, the same type that GetKeywordTemplateForPool
        /// gives.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo)(this.results[0])); } }
    }

    public partial class GetKeywordTemplateForPoolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetKeywordTemplateForPoolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Only the completed call differs from the collection variant; the cast of entry 0 is the
        /// same.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo)(this.results[0])); } }
    }

    public partial class GetLibraryItemSynchInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetLibraryItemSynchInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SynchSnapshot from entry 0, null when the entry is null.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.SynchSnapshot Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.SynchSnapshot)(this.results[0])); } }
    }

    public partial class GetMatchExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMatchExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A failed call throws here and not when the arguments are built, since the constructor
        /// never looks at the exception.
        /// </summary>
        public Renmevik.Library.Base.MatchExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchExtended)(this.results[0])); } }
    }

    public partial class GetMySubscriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetMySubscriptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Each element carries the channel and collection ids, the two access flags and the
        /// optional user collection rights.
        /// </summary>
        public ChannelAndCollectionAccessInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((ChannelAndCollectionAccessInfo[])(this.results[0])); } }
    }

    public partial class GetPoolCollectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetPoolCollectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Whether the PoolCollectionInfo array is null, empty or full is left to the caller to
        /// check.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.PoolCollectionInfo[])(this.results[0])); } }
    }

    public partial class GetPoolCollectionUploadInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetPoolCollectionUploadInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// PoolCollectionUploadInfo array from entry 0, read only after the error and cancel
        /// checks.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[])(this.results[0])); } }
    }

    public partial class GetRedirectUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetRedirectUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// String from entry 0 as stored; a null entry gives null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetSceneExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// On a cancelled call this throws InvalidOperationException whatever the array holds.
        /// </summary>
        public Renmevik.Library.Base.SceneExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SceneExtended)(this.results[0])); } }
    }

    public partial class GetSceneListForDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSceneListForDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The MDSceneBasic elements are neither copied nor checked for null.
        /// </summary>
        public Renmevik.Library.Base.MDSceneBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MDSceneBasic[])(this.results[0])); } }
    }

    public partial class GetSegmentExtendedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentExtendedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The constructor takes any array, so a wrong type in entry 0 shows only here, as
        /// InvalidCastException.
        /// </summary>
        public Renmevik.Library.Base.MDSegmentExtended Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MDSegmentExtended)(this.results[0])); } }
    }

    public partial class GetSegmentKeywordListWithIdListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentKeywordListWithIdListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The whole KeywordListWithId array object is returned, not a copy of it.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.KeywordListWithId[])(this.results[0])); } }
    }

    public partial class GetSegmentListForDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSegmentListForDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SegmentBasic array from entry 0, null when the entry is null.
        /// </summary>
        public Renmevik.Library.Base.SegmentBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.SegmentBasic[])(this.results[0])); } }
    }

    public partial class GetServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The string is returned as stored; nothing here parses it into a version.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetSharedUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetSharedUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetSharedUrlResult from entry 0; this class reads none of its fields.
        /// </summary>
        public GetSharedUrlResult Result { get { base.RaiseExceptionIfNecessary(); return ((GetSharedUrlResult)(this.results[0])); } }
    }

    public partial class GetTaggingTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetTaggingTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// After a failed call this throws TargetInvocationException instead of returning null.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetTaggingTemplateInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// results needs at least two entries for both properties to work: the out value at 0, then
        /// the return value at 1.
        /// </summary>
        public GetTaggingTemplateInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Entry 0 holds the total count, unboxed to int; an array of length 1 still serves this
        /// property, while Result then throws IndexOutOfRangeException.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// Entry 1, after the out value: with results {42, page}, totalCount is 42 and Result is
        /// page.
        /// </summary>
        public Renmevik.Library.Base.TaggingTemplateBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.TaggingTemplateBasic[])(this.results[1])); } }
    }

    public partial class GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This paged call has no totalCount property, so only entry 0, the page, is read.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[])(this.results[0])); } }
    }

    public partial class GetUploaderSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUploaderSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UploaderSettings from entry 0, null if the entry is null.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.UploaderSettings Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.UploaderSettings)(this.results[0])); } }
    }

    public partial class GetUserCollectionRightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserCollectionRightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same type that ChannelAndCollectionAccessInfo carries as its optional ucr member.
        /// </summary>
        public UserCollectionRights Result { get { base.RaiseExceptionIfNecessary(); return ((UserCollectionRights)(this.results[0])); } }
    }

    public partial class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The UserInfo instance is returned as held in entry 0, not copied.
        /// </summary>
        public UserInfo Result { get { base.RaiseExceptionIfNecessary(); return ((UserInfo)(this.results[0])); } }
    }

    public partial class GetUserPersonnalChannelRelatedInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetUserPersonnalChannelRelatedInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// UserPersonalChannelRelatedInfo from entry 0 under the same error and cancel checks.
        /// </summary>
        public UserPersonalChannelRelatedInfo Result { get { base.RaiseExceptionIfNecessary(); return ((UserPersonalChannelRelatedInfo)(this.results[0])); } }
    }

    public partial class IsDocumentAlreadyFavoriteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsDocumentAlreadyFavoriteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null entry throws NullReferenceException on unboxing, so a missing answer is never
        /// read as false.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class IsMediaSizeQuotaExceededCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsMediaSizeQuotaExceededCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A boxed value of any type but bool in entry 0 throws InvalidCastException.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class IsSynchroRequiredCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsSynchroRequiredCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// There is no default value: an empty array throws IndexOutOfRangeException when neither
        /// error nor cancel is set.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class IsTokenStillValidCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public IsTokenStillValidCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A failed call throws instead, so false here always comes from the array, never from an
        /// error.
        /// </summary>
        public bool Result { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }

    public partial class RequestProductUpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public RequestProductUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ProductUpdateResult from entry 0, null when the entry is null.
        /// </summary>
        public ProductUpdateResult Result { get { base.RaiseExceptionIfNecessary(); return ((ProductUpdateResult)(this.results[0])); } }
    }

    public partial class RevokeActivationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public RevokeActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RevokeActivationResult from entry 0, reached only when the call neither failed nor was
        /// cancelled.
        /// </summary>
        public RevokeActivationResult Result { get { base.RaiseExceptionIfNecessary(); return ((RevokeActivationResult)(this.results[0])); } }
    }

    public partial class SearchMatchInChannelWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// Same two-entry layout as GetTaggingTemplateInfoList: the count at 0, the page at 1.
        /// </summary>
        public SearchMatchInChannelWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With results {120, matches} this gives 120, whatever the length of the matches page.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// A results array holding only the count makes this throw IndexOutOfRangeException.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[1])); } }
    }

    public partial class SearchMatchInCollectionWithPagingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SearchMatchInCollectionWithPagingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Entry 0 as int, the same layout as the channel search; a null there throws
        /// NullReferenceException.
        /// </summary>
        public int totalCount { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// Entry 1 as a MatchBasic array; null there gives a null page.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.Library.Base.MatchBasic[])(this.results[1])); } }
    }

    public partial class SynchronizeDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public SynchronizeDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// DocUploadUpdateSynchData from entry 0, the same type AddDocumentToCollectionsWithSynch
        /// returns.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData)(this.results[0])); } }
    }
}
