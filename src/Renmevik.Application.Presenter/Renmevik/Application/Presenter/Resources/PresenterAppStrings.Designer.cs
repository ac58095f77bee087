namespace Renmevik.Application.Presenter.Resources {
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.7.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class PresenterAppStrings {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;

        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This class is used by Visual Studio designer to set the Culture on the resource manager.")]
        public PresenterAppStrings() {
            
        }
        
        public static object InternalSyncObject { 
            get {
                if (object.ReferenceEquals(_internalSyncObject, null)) {
                    System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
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
                if (object.ReferenceEquals(_resourceManager, null)) {
                    lock(InternalSyncObject)
                    {
                    if (object.ReferenceEquals(_resourceManager, null)) {
                        System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Renmevik.Application.Presenter.Resources.PresenterAppStrings", typeof(PresenterAppStrings).Assembly));
                    }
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
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtered by.
        /// </summary>
        public static string IDS_FILTERED_BY {
            get {
                return ResourceManager.GetString("IDS_FILTERED_BY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The application requires to be fully restarted. Please close all browser windows and relaunch the application..
        /// </summary>
        public static string IDS_OOB_MUST_RESTART_APPLICATION {
            get {
                return ResourceManager.GetString("IDS_OOB_MUST_RESTART_APPLICATION", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An application update was successfully downloaded..
        /// </summary>
        public static string IDS_OOB_UPDATE_DOWNLOADED {
            get {
                return ResourceManager.GetString("IDS_OOB_UPDATE_DOWNLOADED", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured while trying to update the application..
        /// </summary>
        public static string IDS_OOB_UPDATE_ERROR {
            get {
                return ResourceManager.GetString("IDS_OOB_UPDATE_ERROR", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The application has restarted due to an unhandled error. Press OK to reload the page.
        /// </summary>
        public static string IDS_RELOAD_PAGE {
            get {
                return ResourceManager.GetString("IDS_RELOAD_PAGE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sports Video Library.
        /// </summary>
        public static string IDS_TITLE {
            get {
                return ResourceManager.GetString("IDS_TITLE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sports Video Library {0}.
        /// </summary>
        public static string IDS_TITLE_LIBRARY {
            get {
                return ResourceManager.GetString("IDS_TITLE_LIBRARY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  - .
        /// </summary>
        public static string IDS_TITLE_SEPARATOR {
            get {
                return ResourceManager.GetString("IDS_TITLE_SEPARATOR", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The application has restarted due to an unhandled error..
        /// </summary>
        public static string IDS_UNHANDLED_ERROR {
            get {
                return ResourceManager.GetString("IDS_UNHANDLED_ERROR", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sports Video Library {0}.
        /// </summary>
        public static string IDS_TITLE_LIBRARYFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TITLE_LIBRARY, arg0);
        }

        /// <summary>
        /// Contains the resouce names used by this resource class.
        /// </summary>
        public partial class ResourceNames {
            /// <summary>
            ///   Looks up a localized string similar to Filtered by.
            /// </summary>
            public const string IDS_FILTERED_BY = "IDS_FILTERED_BY";

            /// <summary>
            ///   Looks up a localized string similar to The application requires to be fully restarted. Please close all browser windows and relaunch the application..
            /// </summary>
            public const string IDS_OOB_MUST_RESTART_APPLICATION = "IDS_OOB_MUST_RESTART_APPLICATION";

            /// <summary>
            ///   Looks up a localized string similar to An application update was successfully downloaded..
            /// </summary>
            public const string IDS_OOB_UPDATE_DOWNLOADED = "IDS_OOB_UPDATE_DOWNLOADED";

            /// <summary>
            ///   Looks up a localized string similar to An error occured while trying to update the application..
            /// </summary>
            public const string IDS_OOB_UPDATE_ERROR = "IDS_OOB_UPDATE_ERROR";

            /// <summary>
            ///   Looks up a localized string similar to The application has restarted due to an unhandled error. Press OK to reload the page.
            /// </summary>
            public const string IDS_RELOAD_PAGE = "IDS_RELOAD_PAGE";

            /// <summary>
            ///   Looks up a localized string similar to Sports Video Library.
            /// </summary>
            public const string IDS_TITLE = "IDS_TITLE";

            /// <summary>
            ///   Looks up a localized string similar to Sports Video Library {0}.
            /// </summary>
            public const string IDS_TITLE_LIBRARY = "IDS_TITLE_LIBRARY";

            /// <summary>
            ///   Looks up a localized string similar to  - .
            /// </summary>
            public const string IDS_TITLE_SEPARATOR = "IDS_TITLE_SEPARATOR";

            /// <summary>
            ///   Looks up a localized string similar to The application has restarted due to an unhandled error..
            /// </summary>
            public const string IDS_UNHANDLED_ERROR = "IDS_UNHANDLED_ERROR";
        }
    }
}
