namespace Renmevik.Control.Organizer.Resources { 
    using System.ComponentModel;
    
    
    /// <summary>
    ///   A strongly typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.4.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OrganizerStrings {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OrganizerStrings() {
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static object InternalSyncObject {
            get {
                // The null check only avoids allocating a spare object on later reads;
                // CompareExchange alone decides the winner, so when two threads race both get the
                // same instance and the losing allocation is dropped.
                if (object.ReferenceEquals(_internalSyncObject, null)) {
                    // CompareExchange stores the new object only while the field is still null, so
                    // the lock object is created at most once and is never replaced after that.
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Double-checked locking: this first test lets every read after initialization
                // return without taking the lock.
                if (object.ReferenceEquals(_resourceManager, null)) {
                    // The lock is the shared InternalSyncObject, so any other code locking on it
                    // also blocks this first initialization.
                    global::System.Threading.Monitor.Enter(OrganizerStrings.InternalSyncObject);
                    try {
                        // Checked again under the lock because another thread may have created the
                        // manager between the first test and acquiring the monitor; without this
                        // second test two managers could be built and one discarded.
                        if (object.ReferenceEquals(_resourceManager, null)) {
                            // The base name must match the embedded resource name in this
                            // assembly, namespace included; if a rename or move makes them differ,
                            // every property below fails at lookup time instead of at compile
                            // time.
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Renmevik.Control.Organizer.Resources.OrganizerStrings", typeof(OrganizerStrings).Assembly));
                        }
                    }
                    finally {
                        // Released in finally so the monitor is freed even if the constructor
                        // throws; the field then stays null and the next read tries again.
                        global::System.Threading.Monitor.Exit(OrganizerStrings.InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Null by default, which makes every lookup use the calling thread's
                // CurrentUICulture.
                return _resourceCulture;
            }
            set {
                // No lock or copy is taken: the new culture applies to every lookup that follows
                // on all threads, and setting null returns to the per-thread UI culture. Strings
                // already read and shown keep their old language.
                _resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a collection.
        /// </summary>
        public static string IDS_AlertPleaseSelectCollection { 
            get {
                // Passes the culture field rather than the Culture property; both hold the same
                // value, so this path does not change if the getter is ever given extra logic.
                return ResourceManager.GetString("IDS_AlertPleaseSelectCollection", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate Intelligent Navigator.
        /// </summary>
        public static string IDS_CmdActivateMatchNavigator { 
            get {
                // The key names a match navigator while the neutral text speaks of an intelligent
                // navigator; the text shown comes from the resource file, not from the key.
                return ResourceManager.GetString("IDS_CmdActivateMatchNavigator", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear filter.
        /// </summary>
        public static string IDS_CmdClearFilter { 
            get {
                return ResourceManager.GetString("IDS_CmdClearFilter", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete from Pool.
        /// </summary>
        public static string IDS_CmdDeleteFromPool { 
            get {
                return ResourceManager.GetString("IDS_CmdDeleteFromPool", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deselect all.
        /// </summary>
        public static string IDS_CmdDeselectAll { 
            get {
                return ResourceManager.GetString("IDS_CmdDeselectAll", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the edition mode.
        /// </summary>
        public static string IDS_CmdEnterDefiningMode { 
            get {
                return ResourceManager.GetString("IDS_CmdEnterDefiningMode", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the manage mode.
        /// </summary>
        public static string IDS_CmdEnterManagingMode { 
            get {
                return ResourceManager.GetString("IDS_CmdEnterManagingMode", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave context.
        /// </summary>
        public static string IDS_CmdLeaveCollectionContext { 
            get {
                return ResourceManager.GetString("IDS_CmdLeaveCollectionContext", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Present.
        /// </summary>
        public static string IDS_CmdPresent { 
            get {
                return ResourceManager.GetString("IDS_CmdPresent", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select to Team.
        /// </summary>
        public static string IDS_CmdPromote { 
            // The key says Promote while the neutral text speaks of selecting to a team; the
            // resource file decides what is shown.
            get {
                return ResourceManager.GetString("IDS_CmdPromote", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from Team.
        /// </summary>
        public static string IDS_CmdRemoveFromCollection { 
            // The key names a collection while the neutral text says Team; this text and
            // IDS_CmdUnpromote hold the same neutral text under two keys, so translating one
            // leaves the other as it was.
            get {
                return ResourceManager.GetString("IDS_CmdRemoveFromCollection", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scroll Left.
        /// </summary>
        public static string IDS_CmdScrollLeft { 
            get {
                return ResourceManager.GetString("IDS_CmdScrollLeft", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scroll Right.
        /// </summary>
        public static string IDS_CmdScrollRight { 
            get {
                return ResourceManager.GetString("IDS_CmdScrollRight", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string IDS_CmdSelectAll { 
            get {
                return ResourceManager.GetString("IDS_CmdSelectAll", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share context.
        /// </summary>
        public static string IDS_CmdShareNavigationContext { 
            get {
                return ResourceManager.GetString("IDS_CmdShareNavigationContext", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from Team.
        /// </summary>
        public static string IDS_CmdUnpromote { 
            // Same neutral text as IDS_CmdRemoveFromCollection under a different key; each key is
            // looked up on its own.
            get {
                return ResourceManager.GetString("IDS_CmdUnpromote", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collection list.
        /// </summary>
        public static string IDS_COLLECTIONLIST_POPUP_TITLE { 
            get {
                return ResourceManager.GetString("IDS_COLLECTIONLIST_POPUP_TITLE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display the list of collections.
        /// </summary>
        public static string IDS_CollectionsPopupTooltip { 
            get {
                return ResourceManager.GetString("IDS_CollectionsPopupTooltip", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtered by:.
        /// </summary>
        public static string IDS_FILTERED_BY { 
            get {
                return ResourceManager.GetString("IDS_FILTERED_BY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FREE SAMPLE.
        /// </summary>
        public static string IDS_FREESAMPLE_OVERLAY { 
            get {
                return ResourceManager.GetString("IDS_FREESAMPLE_OVERLAY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item(s) per page.
        /// </summary>
        public static string IDS_ITEM_PER_PAGE { 
            get {
                return ResourceManager.GetString("IDS_ITEM_PER_PAGE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyword list.
        /// </summary>
        public static string IDS_KEYWORDLIST_POPUP_TITLE { 
            get {
                return ResourceManager.GetString("IDS_KEYWORDLIST_POPUP_TITLE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display the list of keywords.
        /// </summary>
        public static string IDS_KeywordsPopupTooltip { 
            get {
                return ResourceManager.GetString("IDS_KeywordsPopupTooltip", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        public static string IDS_LOADING { 
            get {
                return ResourceManager.GetString("IDS_LOADING", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No video.
        /// </summary>
        public static string IDS_NO_VIDEO { 
            get {
                return ResourceManager.GetString("IDS_NO_VIDEO", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Collections.
        /// </summary>
        public static string IDS_NOT_FILTERED { 
            // The key speaks of no filter while the neutral text is All Collections; callers pick
            // the key by meaning, so changing the text alone does not change when it appears.
            get {
                return ResourceManager.GetString("IDS_NOT_FILTERED", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document hierarchy.
        /// </summary>
        public static string IDS_ParentDocumentPopupTitle { 
            get {
                return ResourceManager.GetString("IDS_ParentDocumentPopupTitle", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display the hierarchy for the collection.
        /// </summary>
        public static string IDS_ParentDocumentPopupTooltip { 
            get {
                return ResourceManager.GetString("IDS_ParentDocumentPopupTooltip", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To use the Clipboard insert, please select a collection where the clip could be integrated.
        /// </summary>
        public static string IDS_SELECT_COLLECTION_TO_MANAGE { 
            get {
                return ResourceManager.GetString("IDS_SELECT_COLLECTION_TO_MANAGE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TRAILER.
        /// </summary>
        public static string IDS_TRAILER_OVERLAY { 
            get {
                return ResourceManager.GetString("IDS_TRAILER_OVERLAY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        public static string IDS_TxtBtnClearFilter { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnClearFilter", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deselect all.
        /// </summary>
        public static string IDS_TxtBtnDeselectAll { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnDeselectAll", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string IDS_TxtBtnEnterDefiningMode { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnEnterDefiningMode", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage.
        /// </summary>
        public static string IDS_TxtBtnEnterManagingMode { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnEnterManagingMode", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string IDS_TxtBtnLeaveCollectionContext { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnLeaveCollectionContext", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string IDS_TxtBtnSelectAll { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnSelectAll", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share.
        /// </summary>
        public static string IDS_TxtBtnShare { 
            get {
                return ResourceManager.GetString("IDS_TxtBtnShare", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIDEO.
        /// </summary>
        public static string IDS_VIDEO { 
            // Singular and plural are separate keys; the choice between this and IDS_VIDEOS rests
            // with the caller, since no count is passed here.
            get {
                return ResourceManager.GetString("IDS_VIDEO", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIDEOS.
        /// </summary>
        public static string IDS_VIDEOS { 
            get {
                return ResourceManager.GetString("IDS_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} view(s).
        /// </summary>
        public static string IDS_VIEWCOUNT_VIEWS { 
            get {
                // Returned unformatted with a {0} placeholder; the caller has to pass it to
                // string.Format with the count, for example 12 gives "12 view(s)". Shown raw, the
                // braces appear on screen, and a translation that drops or renumbers the
                // placeholder breaks that call.
                return ResourceManager.GetString("IDS_VIEWCOUNT_VIEWS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///    Holds all of the resource names.
        /// </summary>
        public class ResourceNames {
            /// <summary>
            /// Each constant equals its own name and the key used by the property of the same name,
            /// for callers that look up by string or bind in markup; a key renamed in the resource
            /// file has to be renamed here and in the property together, or the lookup returns
            /// null.
            /// </summary>
            public const string IDS_AlertPleaseSelectCollection = "IDS_AlertPleaseSelectCollection";
            public const string IDS_CmdActivateMatchNavigator = "IDS_CmdActivateMatchNavigator";
            public const string IDS_CmdClearFilter = "IDS_CmdClearFilter";
            public const string IDS_CmdDeleteFromPool = "IDS_CmdDeleteFromPool";
            public const string IDS_CmdDeselectAll = "IDS_CmdDeselectAll";
            public const string IDS_CmdEnterDefiningMode = "IDS_CmdEnterDefiningMode";
            public const string IDS_CmdEnterManagingMode = "IDS_CmdEnterManagingMode";
            public const string IDS_CmdLeaveCollectionContext = "IDS_CmdLeaveCollectionContext";
            public const string IDS_CmdPresent = "IDS_CmdPresent";
            public const string IDS_CmdPromote = "IDS_CmdPromote";
            public const string IDS_CmdRemoveFromCollection = "IDS_CmdRemoveFromCollection";
            public const string IDS_CmdScrollLeft = "IDS_CmdScrollLeft";
            public const string IDS_CmdScrollRight = "IDS_CmdScrollRight";
            public const string IDS_CmdSelectAll = "IDS_CmdSelectAll";
            public const string IDS_CmdShareNavigationContext = "IDS_CmdShareNavigationContext";
            public const string IDS_CmdUnpromote = "IDS_CmdUnpromote";
            public const string IDS_COLLECTIONLIST_POPUP_TITLE = "IDS_COLLECTIONLIST_POPUP_TITLE";
            public const string IDS_CollectionsPopupTooltip = "IDS_CollectionsPopupTooltip";
            public const string IDS_FILTERED_BY = "IDS_FILTERED_BY";
            public const string IDS_FREESAMPLE_OVERLAY = "IDS_FREESAMPLE_OVERLAY";
            public const string IDS_ITEM_PER_PAGE = "IDS_ITEM_PER_PAGE";
            public const string IDS_KEYWORDLIST_POPUP_TITLE = "IDS_KEYWORDLIST_POPUP_TITLE";
            public const string IDS_KeywordsPopupTooltip = "IDS_KeywordsPopupTooltip";
            public const string IDS_LOADING = "IDS_LOADING";
            public const string IDS_NO_VIDEO = "IDS_NO_VIDEO";
            public const string IDS_NOT_FILTERED = "IDS_NOT_FILTERED";
            public const string IDS_ParentDocumentPopupTitle = "IDS_ParentDocumentPopupTitle";
            public const string IDS_ParentDocumentPopupTooltip = "IDS_ParentDocumentPopupTooltip";
            public const string IDS_SELECT_COLLECTION_TO_MANAGE = "IDS_SELECT_COLLECTION_TO_MANAGE";
            public const string IDS_TRAILER_OVERLAY = "IDS_TRAILER_OVERLAY";
            public const string IDS_TxtBtnClearFilter = "IDS_TxtBtnClearFilter";
            public const string IDS_TxtBtnDeselectAll = "IDS_TxtBtnDeselectAll";
            public const string IDS_TxtBtnEnterDefiningMode = "IDS_TxtBtnEnterDefiningMode";
            public const string IDS_TxtBtnEnterManagingMode = "IDS_TxtBtnEnterManagingMode";
            public const string IDS_TxtBtnLeaveCollectionContext = "IDS_TxtBtnLeaveCollectionContext";
            public const string IDS_TxtBtnSelectAll = "IDS_TxtBtnSelectAll";
            public const string IDS_TxtBtnShare = "IDS_TxtBtnShare";
            public const string IDS_VIDEO = "IDS_VIDEO";
            public const string IDS_VIDEOS = "IDS_VIDEOS";
            public const string IDS_VIEWCOUNT_VIEWS = "IDS_VIEWCOUNT_VIEWS";

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public ResourceNames() {
            }
        }
    }
}
