namespace Renmevik.ViewModel.Organizer.Resources
{
    /// <summary>
    ///   Une classe de ressources fortement typées destinée, entre autres, à la recherche de chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis relancez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=true)]
    public class OrganizerViewModelStrings
    {
        private static global::System.Resources.ResourceManager _resourceManager;
        private static object _internalSyncObject;
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OrganizerViewModelStrings()
        {
        }
        
        /// <summary>
        ///   Gets the internal lock object
        /// </summary>
        public static object InternalSyncObject
        {
            get
            {
                if ((_internalSyncObject == null))
                {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, 
                            new object(), 
                            null);
                }
                return _internalSyncObject;
            }
        }
        
        /// <summary>
        ///   Renvoie l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((_resourceManager == null))
                {
                    global::System.Threading.Monitor.Enter(InternalSyncObject);
                    try
                    {
                        if ((_resourceManager == null))
                        {
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, 
                                    new global::System.Resources.ResourceManager("Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings", typeof(OrganizerViewModelStrings).Assembly));
                        }
                    }
                    finally
                    {
                        global::System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resourceCulture;
            }
            set
            {
                _resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All Segments of {0}.
        /// </summary>
        public static string IDS_ALL_SEGMENTS_OF
        {
            get
            {
                return ResourceManager.GetString("IDS_ALL_SEGMENTS_OF", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All videos of {0}.
        /// </summary>
        public static string IDS_ALL_VIDEOS_OF
        {
            get
            {
                return ResourceManager.GetString("IDS_ALL_VIDEOS_OF", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Browsing {0}.
        /// </summary>
        public static string IDS_BROWSING_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_BROWSING_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If you delete the video &quot;{0}&quot; from the library, you will not be able to use it anymore. Are you sure to delete this video ?.
        /// </summary>
        public static string IDS_CONFIRM_DELETE_VIDEO
        {
            get
            {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_VIDEO", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If you delete the videos &quot;{0}&quot; from the library, you will not be able to use them anymore. Are you sure to delete these videos ?.
        /// </summary>
        public static string IDS_CONFIRM_DELETE_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot delete the video &quot;{0}&quot; : {1}.
        /// </summary>
        public static string IDS_ERROR_DELETE_VIDEO
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_DELETE_VIDEO", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Some videos could not be deleted:\n{0}\n\n{1} videos were deleted..
        /// </summary>
        public static string IDS_ERROR_DELETE_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_DELETE_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filtered by &quot;{0}&quot;.
        /// </summary>
        public static string IDS_FILTERED_BY
        {
            get
            {
                return ResourceManager.GetString("IDS_FILTERED_BY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last week.
        /// </summary>
        public static string IDS_GROUPNAME_LASTWEEK
        {
            get
            {
                return ResourceManager.GetString("IDS_GROUPNAME_LASTWEEK", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This week.
        /// </summary>
        public static string IDS_GROUPNAME_THISWEEK
        {
            get
            {
                return ResourceManager.GetString("IDS_GROUPNAME_THISWEEK", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Today.
        /// </summary>
        public static string IDS_GROUPNAME_TODAY
        {
            get
            {
                return ResourceManager.GetString("IDS_GROUPNAME_TODAY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Week of {0}.
        /// </summary>
        public static string IDS_GROUPNAME_WEEKFORMATTER
        {
            get
            {
                return ResourceManager.GetString("IDS_GROUPNAME_WEEKFORMATTER", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Yesterday.
        /// </summary>
        public static string IDS_GROUPNAME_YESTERDAY
        {
            get
            {
                return ResourceManager.GetString("IDS_GROUPNAME_YESTERDAY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All videos.
        /// </summary>
        public static string IDS_NAVIGATION_ALL_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_NAVIGATION_ALL_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Videos.
        /// </summary>
        public static string IDS_NAVIGATION_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_NAVIGATION_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Next page.
        /// </summary>
        public static string IDS_NEXT_PAGE
        {
            get
            {
                return ResourceManager.GetString("IDS_NEXT_PAGE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Previous page.
        /// </summary>
        public static string IDS_PREVIOUS_PAGE
        {
            get
            {
                return ResourceManager.GetString("IDS_PREVIOUS_PAGE", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Library ({0}).
        /// </summary>
        public static string IDS_TITLE_LIBRARY
        {
            get
            {
                return ResourceManager.GetString("IDS_TITLE_LIBRARY", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Share from selection....
        /// </summary>
        public static string IDS_TXT_SHARE_SELECTION
        {
            get
            {
                return ResourceManager.GetString("IDS_TXT_SHARE_SELECTION", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ({0}).
        /// </summary>
        public static string IDS_VIDEOS_COUNT
        {
            get
            {
                return ResourceManager.GetString("IDS_VIDEOS_COUNT", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The session associated to the video &quot;{0}&quot; doesn&apos;t exist anymore..
        /// </summary>
        public static string IDS_WARNING_ORPHAN_VIDEO
        {
            get
            {
                return ResourceManager.GetString("IDS_WARNING_ORPHAN_VIDEO", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The session(s) associated to the video(s) &quot;{0}&quot; don&apos;t exist anymore.\n\nDo you still want to keep the video(s) in the library?.
        /// </summary>
        public static string IDS_WARNING_ORPHAN_VIDEOS
        {
            get
            {
                return ResourceManager.GetString("IDS_WARNING_ORPHAN_VIDEOS", _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All Segments of {0}.
        /// </summary>
        public static string IDS_ALL_SEGMENTS_OFFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_ALL_SEGMENTS_OF, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All videos of {0}.
        /// </summary>
        public static string IDS_ALL_VIDEOS_OFFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_ALL_VIDEOS_OF, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If you delete the video &quot;{0}&quot; from the library, you will not be able to use it anymore. Are you sure to delete this video ?.
        /// </summary>
        public static string IDS_CONFIRM_DELETE_VIDEOFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_CONFIRM_DELETE_VIDEO, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If you delete the videos &quot;{0}&quot; from the library, you will not be able to use them anymore. Are you sure to delete these videos ?.
        /// </summary>
        public static string IDS_CONFIRM_DELETE_VIDEOSFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_CONFIRM_DELETE_VIDEOS, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot delete the video &quot;{0}&quot; : {1}.
        /// </summary>
        public static string IDS_ERROR_DELETE_VIDEOFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_ERROR_DELETE_VIDEO, arg0, string.Empty);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Some videos could not be deleted:\n{0}\n\n{1} videos were deleted..
        /// </summary>
        public static string IDS_ERROR_DELETE_VIDEOSFormat(object arg0, object arg1)
        {
            return string.Format(_resourceCulture, IDS_ERROR_DELETE_VIDEOS, arg0, arg1);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Week of {0}.
        /// </summary>
        public static string IDS_GROUPNAME_WEEKFORMATTERFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_GROUPNAME_WEEKFORMATTER, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Library ({0}).
        /// </summary>
        public static string IDS_TITLE_LIBRARYFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_TITLE_LIBRARY, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ({0}).
        /// </summary>
        public static string IDS_VIDEOS_COUNTFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_VIDEOS_COUNT, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The session associated to the video &quot;{0}&quot; doesn&apos;t exist anymore..
        /// </summary>
        public static string IDS_WARNING_ORPHAN_VIDEOFormat(object arg0)
        {
            return string.Format(_resourceCulture, IDS_WARNING_ORPHAN_VIDEO, arg0);
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The session(s) associated to the video(s) &quot;{0}&quot; don&apos;t exist anymore.\n\nDo you still want to keep the video(s) in the library?.
        /// </summary>
        public static string IDS_WARNING_ORPHAN_VIDEOSFormat(object arg0, object arg1)
        {
            return string.Format(_resourceCulture, IDS_WARNING_ORPHAN_VIDEOS, arg0, arg1);
        }

        public class ResourceNames
        {
            /// Name of the <see cref="IDS_ALL_SEGMENTS_OF"/> 
            public const string IDS_ALL_SEGMENTS_OF = "IDS_ALL_SEGMENTS_OF";
            /// Name of the <see cref="IDS_ALL_VIDEOS_OF"/> 
            public const string IDS_ALL_VIDEOS_OF = "IDS_ALL_VIDEOS_OF";
            /// Name of the <see cref="IDS_BROWSING_VIDEOS"/> 
            public const string IDS_BROWSING_VIDEOS = "IDS_BROWSING_VIDEOS";
            /// Name of the <see cref="IDS_CONFIRM_DELETE_VIDEO"/> 
            public const string IDS_CONFIRM_DELETE_VIDEO = "IDS_CONFIRM_DELETE_VIDEO";
            /// Name of the <see cref="IDS_CONFIRM_DELETE_VIDEOS"/> 
            public const string IDS_CONFIRM_DELETE_VIDEOS = "IDS_CONFIRM_DELETE_VIDEOS";
            /// Name of the <see cref="IDS_ERROR_DELETE_VIDEO"/> 
            public const string IDS_ERROR_DELETE_VIDEO = "IDS_ERROR_DELETE_VIDEO";
            /// Name of the <see cref="IDS_ERROR_DELETE_VIDEOS"/> 
            public const string IDS_ERROR_DELETE_VIDEOS = "IDS_ERROR_DELETE_VIDEOS";
            /// Name of the <see cref="IDS_FILTERED_BY"/> 
            public const string IDS_FILTERED_BY = "IDS_FILTERED_BY";
            /// Name of the <see cref="IDS_GROUPNAME_LASTWEEK"/> 
            public const string IDS_GROUPNAME_LASTWEEK = "IDS_GROUPNAME_LASTWEEK";
            /// Name of the <see cref="IDS_GROUPNAME_THISWEEK"/> 
            public const string IDS_GROUPNAME_THISWEEK = "IDS_GROUPNAME_THISWEEK";
            /// Name of the <see cref="IDS_GROUPNAME_TODAY"/> 
            public const string IDS_GROUPNAME_TODAY = "IDS_GROUPNAME_TODAY";
            /// Name of the <see cref="IDS_GROUPNAME_WEEKFORMATTER"/> 
            public const string IDS_GROUPNAME_WEEKFORMATTER = "IDS_GROUPNAME_WEEKFORMATTER";
            /// Name of the <see cref="IDS_GROUPNAME_YESTERDAY"/> 
            public const string IDS_GROUPNAME_YESTERDAY = "IDS_GROUPNAME_YESTERDAY";
            /// Name of the <see cref="IDS_NAVIGATION_ALL_VIDEOS"/> 
            public const string IDS_NAVIGATION_ALL_VIDEOS = "IDS_NAVIGATION_ALL_VIDEOS";
            /// Name of the <see cref="IDS_NAVIGATION_VIDEOS"/> 
            public const string IDS_NAVIGATION_VIDEOS = "IDS_NAVIGATION_VIDEOS";
            /// Name of the <see cref="IDS_NEXT_PAGE"/> 
            public const string IDS_NEXT_PAGE = "IDS_NEXT_PAGE";
            /// Name of the <see cref="IDS_PREVIOUS_PAGE"/> 
            public const string IDS_PREVIOUS_PAGE = "IDS_PREVIOUS_PAGE";
            /// Name of the <see cref="IDS_TITLE_LIBRARY"/> 
            public const string IDS_TITLE_LIBRARY = "IDS_TITLE_LIBRARY";
            /// Name of the <see cref="IDS_TXT_SHARE_SELECTION"/> 
            public const string IDS_TXT_SHARE_SELECTION = "IDS_TXT_SHARE_SELECTION";
            /// Name of the <see cref="IDS_VIDEOS_COUNT"/> 
            public const string IDS_VIDEOS_COUNT = "IDS_VIDEOS_COUNT";
            /// Name of the <see cref="IDS_WARNING_ORPHAN_VIDEO"/> 
            public const string IDS_WARNING_ORPHAN_VIDEO = "IDS_WARNING_ORPHAN_VIDEO";
            /// Name of the <see cref="IDS_WARNING_ORPHAN_VIDEOS"/> 
            public const string IDS_WARNING_ORPHAN_VIDEOS = "IDS_WARNING_ORPHAN_VIDEOS";
        }
    }
}
