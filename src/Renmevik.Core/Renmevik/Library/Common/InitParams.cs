/*
 * Holds the startup settings of the Silverlight web presenter plugin as typed fields, reading them
 * from a string dictionary and writing them back as one comma-separated key=value string. The
 * constructor calls Reset, which sets every setting field to its default; Init then overrides only
 * the fields whose keys are present. Init parses numbers and flags with the Read helpers, and
 * object payloads with the private converters: JSON for channel, collection and match, escaped XML
 * for search context, navigation tree and playlists. GetInitParamString walks the same fields the
 * other way through the Add helpers, and GetEmbedCode wraps that string and a computed width and
 * height in an HTML object tag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Xml;
using Renmevik.Library.Base;
using System.IO;

namespace Renmevik.Library.Common
{    
    /// <summary>
    /// Initialization parameters for Silverlight based WebPresenter plugin 
    /// </summary>
    public class InitParams 
    {
        #region Init Parameters key names
        /// <summary>
        /// Key names shared by Init and GetInitParamString. Changing one of these values means
        /// strings already produced under the old key are no longer recognised by Init.
        /// </summary>
        private const String VERSION = "version";
        private const String SERVER = "server";
        private const String SECURITY_TOKEN = "securityToken";
        private const String IS_USER_LOGGED_IN = "isUserLoggedIn";

        // Values to build the dcp content reference
        private const String POOL_ID = "poolId";
        /// <summary>
        /// These id keys are read only when the CR key is absent and poolId is present; each one
        /// fills one part of the DCPReference built from poolId.
        /// </summary>
        private const String COLLECTION_ID = "collectionId";
        private const String MATCH_ID = "matchId";
        private const String SCENE_ID = "sceneId";
        private const String SEGMENT_ID = "segmentId";
        /// <summary>
        /// When present, CR takes precedence over poolId and the separate id keys. Its value is the
        /// path form produced by DCPReference.ToPathStringForm, and it is passed straight back to
        /// the DCPReference constructor.
        /// </summary>
        private const String CONTENT_REFERENCE = "CR";

        // Render params
        private const String MATCHPANEL_WIDTH = "matchPanelWidth";
        private const String VIDEO_WIDTH = "videoWidth";
        private const String VIDEO_HEIGHT = "videoHeight";
        private const String CONTROLS_HEIGHT = "controlsHeight";
        private const String NAVIGATOR_HEIGHT = "navigatorHeight";
        private const String PLAYLIST_WIDTH = "playListWidth";
        private const String PLAYLISTS = "playLists";
        private const String AUTO_PLAY = "autoPlay";
        private const String AUTO_SIZE = "autoSize";
        private const String ACTIVATE_SHARING = "activateSharing";
        private const String AUTO_SHOW_MENU = "autoShowMenu";
        // Keeping the old name of the parameter AUTO_SHOW_MATCHNAVIGATOR to maintain backward compatibility with the previous versions
        private const String AUTO_SHOW_MATCHNAVIGATOR = "autoShowDetailsPanel";
        private const String ACTIVATE_RENMEVIK_PLAYER_LINK = "DFPlayerLink";
        private const String LOG_ERROR_ON_SERVER = "errorServerLog";
        private const String PREVIEW_VIDEOSOURCE = "previewVideoSource";
        private const String THRESHOLD = "threshold";
        private const String UICULTURE = "uiCulture";
        private const String CULTURE = "culture";

        // Param for publish in selected content of collectionn
        private const String CHANNEL_BASIC = "channelBasic";
        private const String COLLECTION_BASIC = "collectionBasic";
        private const String MATCH_BASIC = "matchBasic";
        private const String MATCH_SEARCH_CONTEXT = "matchSearchContext";
        /// <summary>
        /// Written by GetInitParamString only when the flag is true, so a string without this key
        /// reads back as false.
        /// </summary>
        private const String RESTRICT_CONTENT_TO_COLLECTION = "CL";
        /// <summary>
        /// Written only as 0 and only when the flag is false; Reset makes the flag true, so an
        /// absent key keeps true.
        /// </summary>
        private const String DOCUMENT_IS_TARGET = "DocTarget";

        // Param for sharing Mode
        private const String DEFAULT_PRESENTER_MODE = "PM";

        // Navigation bar definition
        private const String NAVIGATION_TREE_DEFINITION_LIST = "navTreeDefList";

        // obsolete - use instead MATCHNAVIGATOR_WIDTH
        private const String MATCHNAVIGATOR_WIDTH_DEPRECATED = "matchNavigatorWidth";
        // Keeping the old name of the parameter MATCHNAVIGATOR_WIDTH to maintain backward compatibility with the previous versions
        private const String MATCHNAVIGATOR_WIDTH = "detailsPanelWidth";

        private const String MATCHPANEL_HEIGHT = "matchPanelHeight";
        private const String MATCHPANEL_BELOW = "matchPanelBelow";

        private const String PLAYLIST_PLAY_ALL = "playListPlayAll";

        private const string HAS_PLAYER = "hasPlayer";
        private const string HAS_ORGANIZER = "hasOrganizer";

        /// <summary>
        /// Paging defaults applied by Reset. They are positive, so AddLong, which skips values of
        /// zero or less, always writes the two item counts while they keep these defaults.
        /// </summary>
        private const long ITEM_PER_PAGE_LARGE_LAYOUT_VALUE = 12;
        private const long ITEM_PER_PAGE_SMALL_LAYOUT_VALUE = 6;
        private const int PAGE_INDEX_COUNT_LARGE_LAYOUT_VALUE = 7;
        private const int PAGE_INDEX_COUNT_SMALL_LAYOUT_VALUE = 3;

        /// <summary>
        /// Keys for the paged item view; the item-per-page list is written as numbers joined by
        /// ITEM_PER_PAGE_LIST_SEPARATOR.
        /// </summary>
        private const string IS_ITEM_VIEW_PAGED = "isItemViewPaged";
        private const string ITEM_PER_PAGE_LARGE_LAYOUT = "itemPerPage_LargeLayout";
        private const string ITEM_PER_PAGE_SMALL_LAYOUT = "itemPerPage_SmallLayout";
        private const string ITEM_PER_PAGE_LIST = "itemmPerPageList";
        private const string PAGE_INDEX_COUNT_LARGE_LAYOUT = "pageIndexCount_LargeLayout";
        private const string PAGE_INDEX_COUNT_SMALL_LAYOUT = "pageIndexCount_SmallLayout";

        #endregion

        /// <summary>
        /// GetEmbedCode joins the server address, this folder and this file name with "/" to form
        /// the plugin source path.
        /// </summary>
        public const String SILVERLIGHT_APPPLICATION_NAME = "WebPresenterApp.xap";
        public const String SILVERLIGHT_APPPLICATION_FOLDER = "ClientBin";

        // Layout constants
        public const int PLAYER_CONTROLS_HEIGHT = 40; // NEW: plugin controls, no more silverlight controls
        /// <summary>
        /// Reset uses PLAYER_CONTROLS_HEIGHT (40) as the default controls height, not this value.
        /// </summary>
        public const int PLAYER_OLD_CONTROLS_HEIGHT = 103; // OLD: from plugin, silverlight controls
        /// <summary>
        /// Reset takes the default video size from PLAYER_VIDEO_WIDTH and PLAYER_VIDEO_HEIGHT (480
        /// by 352).
        /// </summary>
        public const int PLAYER_NAVIGATOR_HEIGHT = 90;
        public const int PLAYER_VIDEO_HEIGHT = 352;
        public const int PLAYER_VIDEO_WIDTH = 480;
        /// <summary>
        /// Reset starts the match panel width and the playlist width at 0 and the navigator width
        /// at -1, not at these values.
        /// </summary>
        public const int MATCH_PANEL_WIDTH = 450;
        public const int TABS_HEADER_OFF_SET = 160;
        public const int PLAY_LIST_WIDTH = 300;
        public const int MATCH_NAVIGATOR_WIDTH = 320;
        public const int MATCH_PANEL_HEIGHT = 202;

        // escaped characters
        public const String AMPERSAND_ISO_CHAR = "&#38;";
        /// <summary>
        /// Replacement tokens used by EscapeInitParamsString and UnescapeInitParamsString.
        /// GetEmbedCode also uses the apostrophe token.
        /// </summary>
        public const String APOSTROPHE_ISO_CHAR = "&#39;";
        public const String QUOTE_ISO_CHAR = "&#34;";
        /// <summary>
        /// The comma needs a token of its own because GetInitParamString separates entries with
        /// commas. A raw comma inside an XML payload would cut that entry short.
        /// </summary>
        public const String COMMA_ISO_CHAR = "_#44_";

        /// <summary>
        /// Object-valued settings. They stay null until Init finds their keys or a setter assigns
        /// them; Reset puts them back to null.
        /// </summary>
        ChannelBasic m_channelBasic = null;
        CollectionBasic m_collectionBasic = null;
        MatchBasic m_matchBasic = null;
        SearchContext m_matchSearchContext = null;
        NavigationTreeDefinitionList m_navigationTreeDefinitionList = null;

        /// <summary>
        /// Reset assigns both flags: restrict to false and document-is-target to true.
        /// </summary>
        bool m_restrictContentToCollection = false;
        bool m_documentIsTarget;
        /// <summary>
        /// Built by Init from the PM key through ApplicationMode.Deserialize. It is written back
        /// with Serialize, and only when the string is not for embed code.
        /// </summary>
        ApplicationMode m_defaultApplicationMode = null;

        /// <summary>
        /// Neither Reset nor Init touches this field; it changes only through the PlayerContext
        /// setter.
        /// </summary>
        IPlayerContext m_playerContext = null;

        /// <summary>
        /// HasPlaylists is true whenever this is non-null, including the empty list returned when
        /// playlist parsing fails.
        /// </summary>
        PlaylistList m_playlistList = null;

        /// <summary>
        /// Instance field initializers, including ITEM_PER_PAGE_LIST_VALUE, run before this body,
        /// so Reset can use them here.
        /// </summary>
        public InitParams()
        {
            // Every setting starts from the defaults in Reset.
            Reset();
        }

        /// <summary>
        /// Restores every setting to its default except PlayerContext. Init does not call this, so
        /// call Reset before Init to keep values from an earlier Init out of the result.
        /// </summary>
        public void Reset()
        {
            // initialize to the default values if InitParams are not present
            m_version = null; 
            m_server = null;
            m_securityToken = null;
            m_isUserLoggedIn = false; 
            // Init has no key for the application type, so it stays Hosted, and IsEmbedded false,
            // unless the setter changes it.
            m_applicationType = ApplicationType.Hosted; 
            m_dcpReference = null;
            m_matchPanelWidth = 0;
            m_videoWidth = InitParams.PLAYER_VIDEO_WIDTH;
            m_videoHeight = InitParams.PLAYER_VIDEO_HEIGHT;
            m_controlsHeight = InitParams.PLAYER_CONTROLS_HEIGHT;
            m_navigatorHeight = 0;
            m_playListWidth = 0;
            // -1 is the default width, and AddInt writes it as "-1". Init keeps the current value
            // when the text cannot be parsed.
            m_matchNavigatorWidth =  -1;
            // A negative height selects the branch of GetEmbedCode that adds the navigator height
            // instead of the match panel.
            m_matchPanelHeight = -1;
            m_matchPanelBelow = false;
            m_playListPlayAll = false;
            m_hasPlayer = true;
            m_hasOrganizer = true;

            m_isItemViewPaged = true;
            m_itemPerPage_LargeLayout = ITEM_PER_PAGE_LARGE_LAYOUT_VALUE;
            m_itemPerPage_SmallLayout = ITEM_PER_PAGE_SMALL_LAYOUT_VALUE;
            // Assigns the default array itself rather than a copy, so changing elements through
            // ItemPerPageList also changes the array that a later Reset on this instance assigns
            // again.
            m_itemPerPageList = ITEM_PER_PAGE_LIST_VALUE;
            m_pageIndexCount_LargeLayout = PAGE_INDEX_COUNT_LARGE_LAYOUT_VALUE;
            m_pageIndexCount_SmallLayout = PAGE_INDEX_COUNT_SMALL_LAYOUT_VALUE;

            m_autoPlay = true;
            m_autoSize = true;
            m_autoShowMenu = false;
            m_autoShowMatchNavigator = false;
            m_activateSharing = true;
            m_activateRenmevikPlayerLink = false;
            m_logErrorOnServer = false;
            m_previewVideoSource = 0;
            m_threshold = 0;
            m_uiCulture = null;
            m_culture = null;
            // Init stores the uiCulture text as given and does not check it against this list.
            m_supportedUICultures = new string [] { "en", "fr", "de", "it", "ko", "ja", "zh" };

            // routes
            m_channelBasic = null;
            m_collectionBasic = null;
            m_matchBasic = null;
            m_matchSearchContext = null;
            m_restrictContentToCollection = false;
            m_documentIsTarget = true;
            m_navigationTreeDefinitionList = null;
            m_playlistList = null;
            m_defaultApplicationMode = null;
            // Only Reset writes this flag within the class; anything else sets it through the
            // public setter.
            UpdatedByApplicationContext = false;
        }

        private string m_version; // Plug-in version
        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        private string m_server; // Service address
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        private string m_securityToken;
        public string SecurityToken
        {
            get { return m_securityToken; }
            set { m_securityToken = value; }
        }

        /// <summary>
        /// Computed from ApplicationType on every read, so it follows later changes to that
        /// property.
        /// </summary>
        public bool IsEmbedded
        {
            get { return m_applicationType == ApplicationType.Embedded; }
        }

        private ApplicationType m_applicationType;
        public ApplicationType ApplicationType
        {
            get { return m_applicationType; }
            set { m_applicationType = value; }
        }

        private bool m_isUserLoggedIn;
        public bool IsUserLoggedIn
        {
            get { return m_isUserLoggedIn; }
            set { m_isUserLoggedIn = value; }
        }

        private DCPReference m_dcpReference;
        public DCPReference ContentReference
        {
            get { return m_dcpReference; }
            set { m_dcpReference = value; }
        }

        private int m_matchPanelWidth;
        public int MatchPanelWidth
        {
            get { return m_matchPanelWidth; }
            set { m_matchPanelWidth = value;}
        }

        private int m_videoWidth;
        public int VideoWidth
        {
            get { return m_videoWidth; }
            set { m_videoWidth = value;}
        }

        private int m_videoHeight;
        public int VideoHeight
        {
            get { return m_videoHeight; }
            set { m_videoHeight = value; }
        }

        private int m_controlsHeight;
        public int ControlsHeight
        {
            get { return m_controlsHeight; }
            set { m_controlsHeight = value; }
        }

        private int m_navigatorHeight;
        public int NavigatorHeight
        {
            get { return m_navigatorHeight; }
            set { m_navigatorHeight = value; }
        }

        private int m_playListWidth;
        public int PlayListWidth
        {
            get { return m_playListWidth; }
            set { m_playListWidth = value; }
        }

        private int m_matchNavigatorWidth;
        public int MatchNavigatorWidth
        {
            get { return m_matchNavigatorWidth; }
            set { m_matchNavigatorWidth = value; }
        }

        private int m_matchPanelHeight;
        public int MatchPanelHeight
        {
            get { return m_matchPanelHeight; }
            set { m_matchPanelHeight = value; }
        }

        private bool m_matchPanelBelow;
        public bool MatchPanelBelow
        {
            get { return m_matchPanelBelow; }
            set { m_matchPanelBelow = value; }
        }

        private bool m_playListPlayAll;
        public bool PlayListPlayAll
        {
            get { return m_playListPlayAll; }
            set { m_playListPlayAll = value; }
        }

        /// <summary>
        /// Becomes true as soon as the playlists key is read, even when its value cannot be parsed,
        /// because parsing then returns an empty list.
        /// </summary>
        public bool HasPlaylists
        {
            get { return PlaylistList != null; }
        }

        public PlaylistList PlaylistList
        {
            get { return m_playlistList; }
            set { m_playlistList = value; }
        }

        private bool m_hasPlayer;
        public bool HasPlayer
        {
            get { return m_hasPlayer; }
            set { m_hasPlayer = value; }
        }

        private bool m_hasOrganizer;
        public bool HasOrganizer
        {
            get { return m_hasOrganizer; }
            set { m_hasOrganizer = value; }
        }

        private bool m_isItemViewPaged;
        public bool IsItemViewPaged
        {
            get { return m_isItemViewPaged; }
            set { m_isItemViewPaged = value; }
        }

        private long m_itemPerPage_LargeLayout;
        public long ItemPerPage_LargeLayout
        {
            get { return m_itemPerPage_LargeLayout; }
            set { m_itemPerPage_LargeLayout = value; }
        }

        private long m_itemPerPage_SmallLayout;
        public long ItemPerPage_SmallLayout
        {
            get { return m_itemPerPage_SmallLayout; }
            set { m_itemPerPage_SmallLayout = value; }
        }

        /// <summary>
        /// Can hold the default array, null when the key's value is empty, or an empty array when
        /// any entry fails to parse.
        /// </summary>
        private long[] m_itemPerPageList;
        public long[] ItemPerPageList
        {
            get { return m_itemPerPageList; }
            set { m_itemPerPageList = value; }
        }

        private int m_pageIndexCount_LargeLayout;
        public int PageIndexCount_LargeLayout
        {
            get { return m_pageIndexCount_LargeLayout; }
            set { m_pageIndexCount_LargeLayout = value; }
        }

        private int m_pageIndexCount_SmallLayout;
        public int PageIndexCount_SmallLayout
        {
            get { return m_pageIndexCount_SmallLayout; }
            set { m_pageIndexCount_SmallLayout = value; }
        }

        /// <summary>
        /// Readonly instance field; Reset assigns this same array to m_itemPerPageList.
        /// </summary>
        private readonly long[] ITEM_PER_PAGE_LIST_VALUE = new long[] { 12, 36, 60, 120, 300 };
        /// <summary>
        /// Semicolon rather than comma, so the joined list does not clash with the comma that
        /// separates entries.
        /// </summary>
        private const char ITEM_PER_PAGE_LIST_SEPARATOR = ';';

        private bool m_autoPlay;
        public bool AutoPlay
        {
            get { return m_autoPlay; }
            set { m_autoPlay = value; }
        }

        private bool m_autoSize;
        public bool AutoSize
        {
            get { return m_autoSize; }
            set { m_autoSize = value; }
        }

        private bool m_autoShowMenu;
        public bool AutoShowMenu
        {
            get { return m_autoShowMenu; }
            set { m_autoShowMenu = value; }
        }

        private bool m_autoShowMatchNavigator;
        public bool AutoShowMatchNavigator
        {
            get { return m_autoShowMatchNavigator; }
            set { m_autoShowMatchNavigator = value; }
        }

        private bool m_activateSharing;
        public bool ActivateSharing
        {
            get { return m_activateSharing; }
            set { m_activateSharing = value; }
        }

        private bool m_activateRenmevikPlayerLink;

        /// <summary>
        /// Still read from DFPlayerLink by Init and always written by GetInitParamString, as 1 or
        /// 0.
        /// </summary>
        [Obsolete("Download via Renmevik Player on desktops is deprecated since 1st May 2014")]
        public bool ActivateRenmevikPlayerLink
        {
            get { return m_activateRenmevikPlayerLink; }
            set { m_activateRenmevikPlayerLink = value; }
        }

        private bool m_logErrorOnServer;
        public bool LogErrorOnServer
        {
            get { return m_logErrorOnServer; }
            set { m_logErrorOnServer = value; }
        }

        private int m_previewVideoSource;
        public int PreviewVideoSource
        {
            get { return m_previewVideoSource; }
            set { m_previewVideoSource = value; }
        }

        /// <summary>
        /// Read and written with the invariant culture, so 0.5 travels as "0.5" whatever the
        /// current culture is.
        /// </summary>
        private double m_threshold;
        public double Threshold
        {
            get { return m_threshold; }
            set { m_threshold = value; }
        }

        private string m_uiCulture;
        public string UICulture
        {
            get { return m_uiCulture; }
            set { m_uiCulture = value; }
        }

        private string m_culture;
        public string Culture
        {
            get { return m_culture; }
            set { m_culture = value; }
        }

        private string[] m_supportedUICultures;
        public string[] SupportedUICultures
        {
            get { return m_supportedUICultures; }
            set { m_supportedUICultures = value; }
        }

        public ChannelBasic ChannelBasic
        {
            get { return m_channelBasic; }
            set { m_channelBasic = value; }
        }

        public CollectionBasic CollectionBasic
        {
            get { return m_collectionBasic; }
            set { m_collectionBasic = value; }
        }

        public MatchBasic MatchBasic
        {
            get { return m_matchBasic; }
            set { m_matchBasic = value; }
        }

        public SearchContext MatchSearchContext
        {
            get { return m_matchSearchContext; }
            set { m_matchSearchContext = value; }
        }

        public bool RestrictContentToCollection
        {
            get { return m_restrictContentToCollection; }
            set { m_restrictContentToCollection = value; }
        }

        public bool DocumentIsTarget
        {
            get { return m_documentIsTarget; }
            set { m_documentIsTarget = value; }
        }

        public ApplicationMode DefaultPresenterMode
        {
            get { return m_defaultApplicationMode; }
            set { m_defaultApplicationMode = value; }
        }

        public NavigationTreeDefinitionList NavigationTreeDefinitionList
        {
            get { return m_navigationTreeDefinitionList; }
            set { m_navigationTreeDefinitionList = value; }
        }

        

        /// <summary>
        /// Auto-property, set to false by Reset.
        /// </summary>
        public bool UpdatedByApplicationContext { get; set; }

        public IPlayerContext PlayerContext
        {
            get { return m_playerContext; }
            set { m_playerContext = value; }
        }
        
        #region InitParams

        /// <summary>
        /// Copies each recognised key into its field and leaves settings whose keys are absent
        /// unchanged, except the content reference, which is cleared first. Numbers and flags that
        /// fail to parse keep the current value. Most object payloads that fail to parse become
        /// null, and failed playlists become an empty list.
        /// </summary>
        public void Init(IDictionary<String, String> initParams)
        {
            if (initParams.ContainsKey(VERSION))
            {
                m_version = initParams[VERSION];
            }

            if (initParams.ContainsKey(SERVER))
            {
                m_server = initParams[SERVER];
            }

            if (initParams.ContainsKey(SECURITY_TOKEN))
            {
                m_securityToken = initParams[SECURITY_TOKEN];
            }

            if (initParams.ContainsKey(IS_USER_LOGGED_IN))
            {
                // Unlike the other flags, an unparsable value here falls back to false rather than
                // to the current value.
                m_isUserLoggedIn = ReadBool(initParams[IS_USER_LOGGED_IN], false);
            }

            // Cleared before parsing so a dictionary with neither CR nor poolId leaves no
            // reference from an earlier call.
            m_dcpReference = null;
            try
            {
                if (initParams.ContainsKey(CONTENT_REFERENCE))
                {
                    // A CR value wins outright; the poolId branch is not evaluated.
                    m_dcpReference = new DCPReference(initParams[CONTENT_REFERENCE]);
                }
                else if (initParams.ContainsKey(POOL_ID))
                {
                    // An unparsable pool id becomes 0 rather than skipping the reference.
                    long poolId = ReadLong(initParams[POOL_ID], 0);
                    m_dcpReference = new DCPReference(poolId);

                    if (initParams.ContainsKey(COLLECTION_ID))
                    {
                        m_dcpReference.CollectionId = ReadLong(initParams[COLLECTION_ID], 0);
                    }

                    if (initParams.ContainsKey(MATCH_ID))
                    {
                        m_dcpReference.MatchId = ReadLong(initParams[MATCH_ID], 0);
                    }

                    if (initParams.ContainsKey(SCENE_ID))
                    {
                        m_dcpReference.SceneId = ReadLong(initParams[SCENE_ID], 0);
                    }

                    if (initParams.ContainsKey(SEGMENT_ID))
                    {
                        m_dcpReference.SegmentId = ReadLong(initParams[SEGMENT_ID], 0);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while building the reference leaves it null; the remaining keys
                // are still processed.
                m_dcpReference = null;
            }
            
            if (initParams.ContainsKey(MATCHPANEL_WIDTH))
            {
                // The current value is passed as the fallback, so text such as "wide" leaves the
                // width as it was.
                m_matchPanelWidth = ReadInt(initParams[MATCHPANEL_WIDTH], m_matchPanelWidth);
            }

            if (initParams.ContainsKey(VIDEO_WIDTH))
            {
                m_videoWidth = ReadInt(initParams[VIDEO_WIDTH], m_videoWidth);
            }

            if (initParams.ContainsKey(VIDEO_HEIGHT))
            {
                m_videoHeight = ReadInt(initParams[VIDEO_HEIGHT], m_videoHeight);
            }

            if (initParams.ContainsKey(CONTROLS_HEIGHT))
            {
                m_controlsHeight = ReadInt(initParams[CONTROLS_HEIGHT], m_controlsHeight);
            }

            if (initParams.ContainsKey(NAVIGATOR_HEIGHT))
            {
                m_navigatorHeight = ReadInt(initParams[NAVIGATOR_HEIGHT], m_navigatorHeight);
            }

            if (initParams.ContainsKey(PLAYLIST_WIDTH))
            {
                m_playListWidth = ReadInt(initParams[PLAYLIST_WIDTH], m_playListWidth);
            }

            // The old key is read first and the new one second, so when both are present the new
            // key's value wins. GetInitParamString writes only the new key.
            if (initParams.ContainsKey(MATCHNAVIGATOR_WIDTH_DEPRECATED))
            {
                m_matchNavigatorWidth = ReadInt(initParams[MATCHNAVIGATOR_WIDTH_DEPRECATED], m_matchNavigatorWidth);
            }

            if (initParams.ContainsKey(MATCHNAVIGATOR_WIDTH))
            {
                m_matchNavigatorWidth = ReadInt(initParams[MATCHNAVIGATOR_WIDTH], m_matchNavigatorWidth);
            }

            if (initParams.ContainsKey(MATCHPANEL_HEIGHT))
            {
                m_matchPanelHeight = ReadInt(initParams[MATCHPANEL_HEIGHT], m_matchPanelHeight);
            }

            if (initParams.ContainsKey(MATCHPANEL_BELOW))
            {
                m_matchPanelBelow = ReadBool(initParams[MATCHPANEL_BELOW], m_matchPanelBelow);
            }

            if (initParams.ContainsKey(PLAYLIST_PLAY_ALL))
            {
                m_playListPlayAll = ReadBool(initParams[PLAYLIST_PLAY_ALL], m_playListPlayAll);
            }

            if (initParams.ContainsKey(HAS_PLAYER))
            {
                m_hasPlayer = ReadBool(initParams[HAS_PLAYER], m_hasPlayer);
            }

            if (initParams.ContainsKey(HAS_ORGANIZER))
            {
                m_hasOrganizer = ReadBool(initParams[HAS_ORGANIZER], m_hasOrganizer);
            }

            if (initParams.ContainsKey(IS_ITEM_VIEW_PAGED))
            {
                m_isItemViewPaged = ReadBool(initParams[IS_ITEM_VIEW_PAGED], m_isItemViewPaged);
            }

            if (initParams.ContainsKey(ITEM_PER_PAGE_LARGE_LAYOUT))
            {
                m_itemPerPage_LargeLayout = ReadLong(initParams[ITEM_PER_PAGE_LARGE_LAYOUT], m_itemPerPage_LargeLayout);
            }

            if (initParams.ContainsKey(ITEM_PER_PAGE_SMALL_LAYOUT))
            {
                m_itemPerPage_SmallLayout = ReadLong(initParams[ITEM_PER_PAGE_SMALL_LAYOUT], m_itemPerPage_SmallLayout);
            }

            if (initParams.ContainsKey(ITEM_PER_PAGE_LIST))
            {
                // Not guarded by a fallback: "" gives null, "12;x" gives an empty array, and
                // "12;36" gives {12, 36}.
                m_itemPerPageList = CreateItemPerPageListFromString(initParams[ITEM_PER_PAGE_LIST]);
            }

            if (initParams.ContainsKey(PAGE_INDEX_COUNT_LARGE_LAYOUT))
            {
                m_pageIndexCount_LargeLayout = ReadInt(initParams[PAGE_INDEX_COUNT_LARGE_LAYOUT], m_pageIndexCount_LargeLayout);
            }

            if (initParams.ContainsKey(PAGE_INDEX_COUNT_SMALL_LAYOUT))
            {
                m_pageIndexCount_SmallLayout = ReadInt(initParams[PAGE_INDEX_COUNT_SMALL_LAYOUT], m_pageIndexCount_SmallLayout);
            }

            if (initParams.ContainsKey(AUTO_PLAY))
            {
                m_autoPlay = ReadBool(initParams[AUTO_PLAY], m_autoPlay);
            }

            if (initParams.ContainsKey(AUTO_SIZE))
            {
                m_autoSize = ReadBool(initParams[AUTO_SIZE], m_autoSize);
            }

            if (initParams.ContainsKey(AUTO_SHOW_MENU))
            {
                m_autoShowMenu = ReadBool(initParams[AUTO_SHOW_MENU], m_autoShowMenu);
            }

            if (initParams.ContainsKey(AUTO_SHOW_MATCHNAVIGATOR))
            {
                m_autoShowMatchNavigator = ReadBool(initParams[AUTO_SHOW_MATCHNAVIGATOR], m_autoShowMatchNavigator);
            }

            if (initParams.ContainsKey(ACTIVATE_SHARING))
            {
                m_activateSharing = ReadBool(initParams[ACTIVATE_SHARING], m_activateSharing);
            }

            if (initParams.ContainsKey(ACTIVATE_RENMEVIK_PLAYER_LINK))
            {
                m_activateRenmevikPlayerLink = ReadBool(initParams[ACTIVATE_RENMEVIK_PLAYER_LINK], m_activateRenmevikPlayerLink);
            }

            if (initParams.ContainsKey(LOG_ERROR_ON_SERVER))
            {
                m_logErrorOnServer = ReadBool(initParams[LOG_ERROR_ON_SERVER], m_logErrorOnServer);
            }

            if (initParams.ContainsKey(PREVIEW_VIDEOSOURCE))
            {
                m_previewVideoSource = ReadInt(initParams[PREVIEW_VIDEOSOURCE], m_previewVideoSource);
            }

            if (initParams.ContainsKey(THRESHOLD))
            {
                m_threshold = ReadDouble(initParams[THRESHOLD], m_threshold);
            }

            if (initParams.ContainsKey(UICULTURE))
            {
                // Stored verbatim; both culture strings are written back unchanged by AddString.
                m_uiCulture = initParams[UICULTURE];
            }

            if (initParams.ContainsKey(CULTURE))
            {
                m_culture = initParams[CULTURE];
            }

            if (initParams.ContainsKey(CHANNEL_BASIC))
            {
                // Each object payload replaces the field, so one that fails to parse sets it to
                // null even if a value was already there.
                m_channelBasic = CreateChannelBasicFromString(initParams[CHANNEL_BASIC]);
            }

            if (initParams.ContainsKey(COLLECTION_BASIC))
            {
                m_collectionBasic = CreateCollectionBasicFromString(initParams[COLLECTION_BASIC]);
            }

            if (initParams.ContainsKey(MATCH_BASIC))
            {
                m_matchBasic = CreateMatchBasicFromString(initParams[MATCH_BASIC]);
            }

            if (initParams.ContainsKey(RESTRICT_CONTENT_TO_COLLECTION))
            {
                m_restrictContentToCollection = ReadBool(initParams[RESTRICT_CONTENT_TO_COLLECTION], m_restrictContentToCollection);
            }

            if (initParams.ContainsKey(DOCUMENT_IS_TARGET))
            {
                m_documentIsTarget = ReadBool(initParams[DOCUMENT_IS_TARGET], m_documentIsTarget);
            }

            if (initParams.ContainsKey(DEFAULT_PRESENTER_MODE))
            {
                m_defaultApplicationMode = new ApplicationMode();
                // An exception here leaves Init, so the search context, navigation tree and
                // playlist keys are not applied in that call.
                m_defaultApplicationMode.Deserialize(initParams[DEFAULT_PRESENTER_MODE]); // May throw a xml exception if the value is not valid
            }

            if (initParams.ContainsKey(MATCH_SEARCH_CONTEXT))
            {
                m_matchSearchContext = CreateSearchContextFromString(initParams[MATCH_SEARCH_CONTEXT]);
            }

            if (initParams.ContainsKey(NAVIGATION_TREE_DEFINITION_LIST))
            {
                m_navigationTreeDefinitionList = CreateNavigationTreeDefinitionListFromString(initParams[NAVIGATION_TREE_DEFINITION_LIST]);
            }

            if (initParams.ContainsKey(PLAYLISTS))
            {
                // Playlists are read last; a value whose root element is not Pll yields an empty
                // list.
                m_playlistList = CreatePlaylistListFromString(initParams[PLAYLISTS]);
            }
        }
        #endregion

        #region Read/Write Init Params
        /// <summary>
        /// With bForEmbedCode true it writes version and server and skips the token, the login flag
        /// and the object payloads. With it false it writes the token and login flag plus the
        /// payloads. Playlist width and playlists are added only when both arguments are true.
        /// </summary>
        public string GetInitParamString(bool bForEmbedCode, bool bForPlayLists)
        {
            String result = "";

            if (bForEmbedCode)
            {
                AddString(ref result, VERSION, m_version);
                // The server is left out when it equals either RENMEVIK_TV value, so embed code
                // for those servers carries no server key.
                if (m_server != null && m_server != RENMEVIK_TV && m_server != RENMEVIK_TV2)
                {
                    AddString(ref result, SERVER, m_server);
                }
            }
            else
            {
                // A null token is skipped by AddString. With default settings the string therefore
                // begins "isUserLoggedIn=0,CR=,matchPanelWidth=0".
                AddString(ref result, SECURITY_TOKEN, m_securityToken);
                AddInt(ref result, IS_USER_LOGGED_IN, (m_isUserLoggedIn) ? 1 : 0);
            }

            // AddString skips only null, so a missing reference still writes an empty "CR=" entry.
            AddString(ref result, CONTENT_REFERENCE, (ContentReference != null) ? ContentReference.ToPathStringForm() : String.Empty);
            AddInt(ref result, MATCHPANEL_WIDTH, m_matchPanelWidth);
            AddInt(ref result, VIDEO_WIDTH, m_videoWidth);
            AddInt(ref result, VIDEO_HEIGHT, m_videoHeight);
            AddInt(ref result, CONTROLS_HEIGHT, m_controlsHeight);
            AddInt(ref result, NAVIGATOR_HEIGHT, m_navigatorHeight);
            // Only the new width key is written, so a string read back sets the width from
            // detailsPanelWidth.
            AddInt(ref result, MATCHNAVIGATOR_WIDTH, m_matchNavigatorWidth);
            AddInt(ref result, MATCHPANEL_HEIGHT, m_matchPanelHeight);
            AddInt(ref result, MATCHPANEL_BELOW, (m_matchPanelBelow) ? 1 : 0);
            AddInt(ref result, PLAYLIST_PLAY_ALL, (m_playListPlayAll) ? 1 : 0);
            AddInt(ref result, HAS_PLAYER, (m_hasPlayer) ? 1 : 0);
            AddInt(ref result, HAS_ORGANIZER, (m_hasOrganizer) ? 1 : 0);

            AddInt(ref result, IS_ITEM_VIEW_PAGED, (m_isItemViewPaged) ? 1 : 0);
            // AddLong omits values of zero or less; Init then keeps the current value for a
            // missing key.
            AddLong(ref result, ITEM_PER_PAGE_LARGE_LAYOUT, m_itemPerPage_LargeLayout);
            AddLong(ref result, ITEM_PER_PAGE_SMALL_LAYOUT, m_itemPerPage_SmallLayout);
            // A null list is written as an empty value, which CreateItemPerPageListFromString
            // reads back as null.
            AddString(ref result, ITEM_PER_PAGE_LIST, ItemPerPageListToString(m_itemPerPageList));
            AddInt(ref result, PAGE_INDEX_COUNT_LARGE_LAYOUT, m_pageIndexCount_LargeLayout);
            AddInt(ref result, PAGE_INDEX_COUNT_SMALL_LAYOUT, m_pageIndexCount_SmallLayout);
            
            AddInt(ref result, AUTO_PLAY, (m_autoPlay) ? 1 : 0);
            AddInt(ref result, AUTO_SIZE, (m_autoSize) ? 1 : 0);
            AddInt(ref result, AUTO_SHOW_MENU, (m_autoShowMenu) ? 1 : 0);
            AddInt(ref result, AUTO_SHOW_MATCHNAVIGATOR, (m_autoShowMatchNavigator) ? 1 : 0);
            AddInt(ref result, ACTIVATE_SHARING, (m_activateSharing) ? 1 : 0);
            AddInt(ref result, ACTIVATE_RENMEVIK_PLAYER_LINK, (m_activateRenmevikPlayerLink) ? 1 : 0);
            AddInt(ref result, LOG_ERROR_ON_SERVER, (m_logErrorOnServer) ? 1 : 0);
            AddInt(ref result, PREVIEW_VIDEOSOURCE, m_previewVideoSource);
            // Written with the invariant culture to match ReadDouble.
            AddDouble(ref result, THRESHOLD, m_threshold);
            AddString(ref result, UICULTURE, m_uiCulture);
            AddString(ref result, CULTURE, m_culture);

            // publish in selected content of collection, new parameters
            if (m_restrictContentToCollection)
            {
                // This block runs only when the flag is true, so the value written is always 1.
                AddInt(ref result, RESTRICT_CONTENT_TO_COLLECTION, (m_restrictContentToCollection) ? 1 : 0);
            }

            if (!m_documentIsTarget)
            {
                AddInt(ref result, DOCUMENT_IS_TARGET, 0);
            }

            // The object payloads are emitted only for non-embed strings. Embed code therefore
            // carries none of them, apart from playlists.
            if (!bForEmbedCode && m_defaultApplicationMode != null)
            {
                AddString(ref result, DEFAULT_PRESENTER_MODE, m_defaultApplicationMode.Serialize());
            }

            if (!bForEmbedCode && m_channelBasic != null)
            {
                AddString(ref result, CHANNEL_BASIC, ChannelBasicToString(m_channelBasic));
            }

            if (!bForEmbedCode && m_collectionBasic != null)
            {
                AddString(ref result, COLLECTION_BASIC, CollectionBasicToString(m_collectionBasic));
            }

            if (!bForEmbedCode && m_matchBasic != null)
            {
                AddString(ref result, MATCH_BASIC, MatchBasicToString(m_matchBasic));
            }

            if (!bForEmbedCode && m_matchSearchContext != null)
            {
                AddString(ref result, MATCH_SEARCH_CONTEXT, SearchContextToString(m_matchSearchContext));
            }

            if (!bForEmbedCode && m_navigationTreeDefinitionList != null)
            {
                AddString(ref result, NAVIGATION_TREE_DEFINITION_LIST, NavigationTreeDefinitionListToString(m_navigationTreeDefinitionList));
            }

            // A null playlist list is written as an empty value, because PlaylistListToString
            // returns String.Empty.
            if (bForEmbedCode && bForPlayLists)
            {
                AddInt(ref result, PLAYLIST_WIDTH, m_playListWidth);
                AddString(ref result, PLAYLISTS, PlaylistListToString(m_playlistList));
            }

            return result;
        }

        /// <summary>
        /// Carries only the CR entry; with no reference the result is "CR=".
        /// </summary>
        public String GetInitParamStringForVideoLink()
        {
            String result = "";
            AddString(ref result, CONTENT_REFERENCE, (ContentReference != null) ? ContentReference.ToPathStringForm() : String.Empty);
            return result;
        }

        #endregion

        #region Serialization/deserialization tools
        /// <summary>
        /// Serializes a deep copy of the channel to JSON. A null argument or any exception gives
        /// String.Empty. The result is not passed through EscapeInitParamsString.
        /// </summary>
        private string ChannelBasicToString(Renmevik.Library.Base.ChannelBasic channelBasic)
        {
            try
            {
                if (channelBasic != null)
                {
                    // Operation on C# objects are Reference copy by default, creating a copy means doing a deep copy to release the references
                    ChannelBasic tempDeepCopy = new ChannelBasic();
                    channelBasic.DeepCopyTo(tempDeepCopy);
                    return JsonSerializerHelper.Serialize(tempDeepCopy);
                }                
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        /// <summary>
        /// Returns null on any exception, which Init stores over the previous value.
        /// </summary>
        private Renmevik.Library.Base.ChannelBasic CreateChannelBasicFromString(string channelBasicString)
        {
            try
            {
                return JsonSerializerHelper.Deserialize<Renmevik.Library.Base.ChannelBasic>(channelBasicString);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as ChannelBasicToString: deep copy, JSON serialization, String.Empty on
        /// null or failure.
        /// </summary>
        private string CollectionBasicToString(Renmevik.Library.Base.CollectionBasic collectionBasic)
        {
            try
            {
                if (collectionBasic != null)
                {
                    // Operation on C# objects are Reference copy by default, creating a copy means doing a deep copy to release the references
                    CollectionBasic tempDeepCopy = new CollectionBasic();
                    collectionBasic.DeepCopyTo(tempDeepCopy);
                    return JsonSerializerHelper.Serialize(tempDeepCopy);
                }
                
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        private Renmevik.Library.Base.CollectionBasic CreateCollectionBasicFromString(string collectionBasicString)
        {
            try
            {
                return JsonSerializerHelper.Deserialize<Renmevik.Library.Base.CollectionBasic>(collectionBasicString);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern for the match: deep copy, JSON serialization, String.Empty on null or
        /// failure.
        /// </summary>
        private string MatchBasicToString(Renmevik.Library.Base.MatchBasic matchBasic)
        {
            try
            {
                if (matchBasic != null)
                {
                    // Operation on C# objects are Reference copy by default, creating a copy means doing a deep copy to release the references
                    MatchBasic tempDeepCopy = new MatchBasic();
                    matchBasic.DeepCopyTo(tempDeepCopy);
                    return JsonSerializerHelper.Serialize(tempDeepCopy);
                }
                
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        /// <summary>
        /// Returns null when the JSON cannot be turned into a MatchBasic.
        /// </summary>
        private Renmevik.Library.Base.MatchBasic CreateMatchBasicFromString(string matchBasicString)
        {
            try
            {
                return JsonSerializerHelper.Deserialize<Renmevik.Library.Base.MatchBasic>(matchBasicString);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string SearchContextToString(Renmevik.Library.Base.SearchContext searchContext)
        {
            try
            {
                if (searchContext != null)
                {
                    // The XML writer buffers output, so it is flushed before ToString reads the
                    // StringWriter; reading earlier could miss content still held in the writer.
                    StringWriter stringWriter = new StringWriter(); 
                    XmlWriter writer = XmlWriter.Create(stringWriter, CreateXmlWriterSettings());
                    searchContext.WriteXml(writer);
                    writer.Flush();
                    stringWriter.Flush();
                    String result = stringWriter.ToString();
                    writer.Close();
                    stringWriter.Close();
                    // Escaping protects the commas, quotes, apostrophes and ampersands in the XML
                    // from the outer key=value format.
                    return EscapeInitParamsString(result);
                }
                
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        /// <summary>
        /// Reverses SearchContextToString: unescapes first, then lets SearchContext.ReadXml consume
        /// the XML. Returns null on any failure.
        /// </summary>
        private Renmevik.Library.Base.SearchContext CreateSearchContextFromString(string searchContextString)
        {
            try
            {
                // Unescaping must come before parsing, otherwise the replacement tokens would
                // reach the XML reader in place of the characters they stand for.
                StringReader stringReader = new StringReader(UnescapeInitParamsString(searchContextString));
                XmlReader reader = XmlReader.Create(stringReader);
                Renmevik.Library.Base.SearchContext searchContext = new Renmevik.Library.Base.SearchContext();
                searchContext.ReadXml(reader);
                reader.Close();
                stringReader.Close();
                return searchContext;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same write, flush, read and escape sequence as SearchContextToString, applied to the
        /// playlist list.
        /// </summary>
        private string PlaylistListToString(Renmevik.Library.Base.PlaylistList playlistList)
        {
            try
            {
                if (playlistList != null)
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlWriter writer = XmlWriter.Create(stringWriter, CreateXmlWriterSettings());
                    playlistList.WriteXml(writer);
                    writer.Flush();
                    stringWriter.Flush();
                    String result = stringWriter.ToString();
                    writer.Close();
                    stringWriter.Close();
                    return EscapeInitParamsString(result);
                }
               
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        private Renmevik.Library.Base.PlaylistList CreatePlaylistListFromString(string playlistListString)
        {
            try
            {
                StringReader stringReader = new StringReader(UnescapeInitParamsString(playlistListString));
                XmlReader reader = XmlReader.Create(stringReader);
                Renmevik.Library.Base.PlaylistList playlistList = new Renmevik.Library.Base.PlaylistList();

                // start the reading of pll section
                if (reader.IsStartElement("Pll"))
                {
                    // ReadXml runs only when the first element is Pll; for any other root the
                    // method returns a new, empty list.
                    playlistList.ReadXml(reader);
                }

                reader.Close();
                stringReader.Close();
                return playlistList;
            }
            catch (Exception)
            {
                // Failure returns an empty list rather than null, which makes HasPlaylists true.
                return new PlaylistList();
            }
        }

        /// <summary>
        /// Same write, flush, read and escape sequence as SearchContextToString, applied to the
        /// navigation tree list.
        /// </summary>
        private string NavigationTreeDefinitionListToString(Renmevik.Library.Base.NavigationTreeDefinitionList navigationTreeDefinitionList)
        {
            try
            {
                if (navigationTreeDefinitionList != null)
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlWriter writer = XmlWriter.Create(stringWriter, CreateXmlWriterSettings());
                    navigationTreeDefinitionList.WriteXml(writer);
                    writer.Flush();
                    stringWriter.Flush();
                    String result = stringWriter.ToString();
                    writer.Close();
                    stringWriter.Close();
                    return EscapeInitParamsString(result);
                }
                
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        /// <summary>
        /// Mirrors NavigationTreeDefinitionListToString and returns null on any failure.
        /// </summary>
        private Renmevik.Library.Base.NavigationTreeDefinitionList CreateNavigationTreeDefinitionListFromString(string navigationTreeDefinitionListString)
        {
            try
            {
                StringReader stringReader = new StringReader(UnescapeInitParamsString(navigationTreeDefinitionListString));
                XmlReader reader = XmlReader.Create(stringReader);
                Renmevik.Library.Base.NavigationTreeDefinitionList tableOfContents = new Renmevik.Library.Base.NavigationTreeDefinitionList();
                tableOfContents.ReadXml(reader);
                reader.Close();
                stringReader.Close();
                return tableOfContents;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Omitting the declaration keeps the payload a bare element with no XML header in front of
        /// it.
        /// </summary>
        private XmlWriterSettings CreateXmlWriterSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.Unicode;
            return settings;
        }

        /// <summary>
        /// Since initParams could contain special characters as "&" for example that are 
        /// used as a delimeter "," for first level (Param level), the inner values of the params 
        /// cannot contain this value. The Unescape will perform a repplacement
        /// of these special caracters by another representation of this caracters.
        /// That way we can pass parameters which values can contain & for example.
        /// </summary>
        private String UnescapeInitParamsString(string input)
        {
            // Null or empty input gives String.Empty, never null.
            String deescapedString = string.Empty;
            if (!String.IsNullOrEmpty(input))
            {

                deescapedString = input.Replace(AMPERSAND_ISO_CHAR, "&");
                deescapedString = deescapedString.Replace(APOSTROPHE_ISO_CHAR, "'");
                deescapedString = deescapedString.Replace(QUOTE_ISO_CHAR, "\"");
                // Mirrors the escape order in reverse only partly: "&#38;" is decoded first, so an
                // input that literally held "&#38;#39;" yields "'" instead of "&#39;".
                // Round-tripping is exact only when the raw text contains none of the four encoded
                // sequences.
                deescapedString = deescapedString.Replace(COMMA_ISO_CHAR, ",");
            }
            // Known issue: facet Value that contains &#38; is escaped to &38; and then unescaped
            // At this point we do not have the same string that was given originaly

            return deescapedString;

        }

        /// <summary>
        /// Null or empty input gives String.Empty. Non-empty input has ampersands, apostrophes,
        /// double quotes and commas replaced by their tokens.
        /// </summary>
        private String EscapeInitParamsString(string input)
        {

            String escapedString = string.Empty;
            if (!String.IsNullOrEmpty(input))
            {
                // Ampersand must be replaced first: the later replacements insert '&' themselves,
                // and escaping '&' afterwards would double-encode them. Example: "a'b" becomes
                // "a&#39;b"; with '&' done last it would become "a&#38;#39;b".
                escapedString = input.Replace("&", AMPERSAND_ISO_CHAR);
                escapedString = escapedString.Replace("'", APOSTROPHE_ISO_CHAR);
                escapedString = escapedString.Replace("\"", QUOTE_ISO_CHAR);
                // Runs after the ampersand pass, so the '&' inside COMMA_ISO_CHAR's replacement is
                // not touched again; it contains no '&', so it never collides with the other three
                // encodings. Reordering so '&' is replaced last would corrupt the already-inserted
                // "&#39;" and "&#34;" sequences.
                escapedString = escapedString.Replace(",", COMMA_ISO_CHAR);
                // Known issue: facet Value that contains &#38; is escaped to &38; and then unescaped
                // At this point we do not have the same string that was given originaly
            }
            return escapedString;
        }

        /// <summary>
        /// Null or empty text gives null. Any entry that Int64.Parse rejects, including the empty
        /// entry left by a trailing ";", makes the whole result an empty array.
        /// </summary>
        private long[] CreateItemPerPageListFromString(String p)
        {
            if (string.IsNullOrEmpty(p))
            {
                return null;
            }
            try
            {
                String[] item = p.Split(ITEM_PER_PAGE_LIST_SEPARATOR);
                long[] result = new long[item.Length];
                for (int i = 0; i < item.Length; i++)
                {
                    result[i] = Int64.Parse(item[i]);
                }
                return result;

            }
            catch (Exception)
            {
                // An empty array rather than null, so a caller can tell bad text apart from an
                // empty key.
                return new long[0];
            }
        }

        /// <summary>
        /// Joins the values with ";" and no trailing separator: {12, 36, 60} becomes "12;36;60". An
        /// empty array becomes "" and null becomes String.Empty.
        /// </summary>
        private String ItemPerPageListToString(long[] m_itemPerPageList)
        {
            if (m_itemPerPageList == null)
            {
                return String.Empty;
            }
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < m_itemPerPageList.Length; i++)
            {
                builder.Append(m_itemPerPageList[i].ToString());
                if (i != m_itemPerPageList.Length - 1)
                {
                    builder.Append(ITEM_PER_PAGE_LIST_SEPARATOR);
                }
            }
            return builder.ToString();
        }

        #endregion

        #region Embed code

        /// <summary>
        /// Placeholders: {0} is the width, {1} the height, {2} the plugin source and {3} the init
        /// parameter string. The attribute values are in single quotes, which is why GetEmbedCode
        /// escapes apostrophes in {3}.
        /// </summary>
        protected static String g_embedCodeTemplate = "<object id='WebPresenterSilverlightControl' type='application/x-silverlight-2' width='{0}' height='{1}'><param name='source' value='{2}'/><param name='background' value='black' /><param name='minRuntimeVersion' value='5.0.61118.0' /><param name='autoUpgrade' value='true' /><param name='enableHtmlAccess' value='true' /><param name='allowHtmlPopupWindow' value='true' /><param name='initParams' value='{3}' /><a href='http://go.microsoft.com/fwlink/?LinkID=149156&v=5.0.61118.0' style='text-decoration:none'><img src='http://go.microsoft.com/fwlink/?LinkId=161376' alt='Get Microsoft Silverlight' style='border-style:none'/></a></object>";
        
        /// <summary>
        /// Public static fields rather than constants, so other code can reassign them.
        /// GetInitParamString compares the server against their current values.
        /// </summary>
        public static String RENMEVIK_TV = "http://www.presenter-tv.example/WebPresenter";
        public static String RENMEVIK_TV2 = "http://dcp.presenter-hub.example/WebPresenter";

        public static int EMBED_PREVIEW_WIDTH_MARGIN = 40;
        /// <summary>
        /// Static fields initialise in textual order, so the width margin is already 40 here and
        /// this margin becomes 80.
        /// </summary>
        public static int EMBED_PREVIEW_HEIGHT_MARGIN = EMBED_PREVIEW_WIDTH_MARGIN + 40;

        /// <summary>
        /// Builds the embed tag from an embed-mode parameter string. With the defaults the width is
        /// 480 and, since the match panel height is -1, the height is 352 + 40 + 0 = 392.
        /// </summary>
        public string GetEmbedCode( bool bForPlayLists )
        {
            string initParams = GetInitParamString( true, bForPlayLists );
           
            // Uses m_server as is. A null server gives a source beginning with "/", because string
            // concatenation treats null as empty.
            string source = m_server + "/" + SILVERLIGHT_APPPLICATION_FOLDER + "/" + SILVERLIGHT_APPPLICATION_NAME;
            int width = m_videoWidth;
            if ( bForPlayLists )
            {
                // The playlist column sits beside the video, for example 480 + 300 = 780.
                width = width + m_playListWidth;
            }

            int height = 0;
            // A match panel height of 0 or more switches from the navigator height to the panel.
            // The panel adds height only when it sits below: 352 + 40 + 202 = 594. Otherwise the
            // result is 392.
            if ( m_matchPanelHeight >= 0 )
            {
                height = m_videoHeight
                    + m_controlsHeight;

                if ( m_matchPanelBelow )
                {
                    height += m_matchPanelHeight;
                }
            }
            else
            {
                height = m_videoHeight
                    + m_controlsHeight
                    + m_navigatorHeight;
            }
            // Apostrophes in the parameter string would end the single-quoted value attribute, so
            // they are replaced by their token first.
            return String.Format( g_embedCodeTemplate, width, height, source, initParams.Replace( "'", APOSTROPHE_ISO_CHAR ) );        
        }

        /// <summary>
        /// Makes an embed code fit inside a double-quoted JavaScript string on one line. Double
        /// quotes become apostrophes, and CRLF pairs and then bare LFs are removed; a lone CR is
        /// left in place.
        /// </summary>
        public static string GetGlobalEmbedCodeSetterJsCode( String embedCode, String embedCodeIdentifier )
        {
            string embedCodeJsFormat = embedCode.Replace( "\"", "'" );
            embedCodeJsFormat = embedCodeJsFormat.Replace( "\r\n", "" );
            embedCodeJsFormat = embedCodeJsFormat.Replace( "\n", "" );
            // The identifier is inserted without any escaping, so it must not contain a double
            // quote.
            return "AddEmbedCode(\"" + embedCodeIdentifier + "\"," + "\"" + embedCodeJsFormat + "\"" + ");";
        }

        #endregion


        /// <summary>
        /// Appends "name=value", preceded by a comma unless the result is still empty. Null values
        /// are skipped, while empty strings are written, for example "CR=".
        /// </summary>
        protected void AddString(ref String result, String paramName, String param)
        {
            if (param != null)
            {
                if (String.IsNullOrEmpty(result))
                {
                    result = paramName + "=" + param;
                }
                else
                {
                    result = result + "," + paramName + "=" + param;
                }
            }
        }

        /// <summary>
        /// Only values greater than zero are appended, so 0 and negative ids leave the result
        /// unchanged.
        /// </summary>
        protected void AddLong(ref String result, String paramName, long id)
        {
            if (id > 0)
            {
                if (String.IsNullOrEmpty(result))
                {
                    result = paramName + "=" + id.ToString();
                }
                else
                {
                    result = result + "," + paramName + "=" + id.ToString();
                }
            }
        }

        /// <summary>
        /// Always appends, including 0 and negative values, which is how flags and the -1 sentinels
        /// are written.
        /// </summary>
        protected void AddInt(ref String result, String paramName, int i)
        {
            if (String.IsNullOrEmpty(result))
            {
                result = paramName + "=" + i.ToString();
            }
            else
            {
                result = result + "," + paramName + "=" + i.ToString();
            }
        }

        /// <summary>
        /// Always appends, formatting with the invariant culture so a decimal point is written
        /// regardless of the current culture.
        /// </summary>
        protected void AddDouble(ref String result, String paramName, double d)
        {
            if (String.IsNullOrEmpty(result))
            {
                result = paramName + "=" + d.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                result = result + "," + paramName + "=" + d.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Parses with NumberStyles.Any and the invariant culture. Null, empty or unparsable text
        /// returns defaultValue.
        /// </summary>
        protected long ReadLong(String stringToParse, long defaultValue)
        {
            if (!String.IsNullOrEmpty(stringToParse))
            {
                long result = 0;
                if (Int64.TryParse(stringToParse, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Same rules as ReadLong for 32-bit values; text out of int range fails TryParse and
        /// returns defaultValue.
        /// </summary>
        protected int ReadInt(String stringToParse, int defaultValue)
        {
            if (!String.IsNullOrEmpty(stringToParse))
            {
                int result = 0;
                if (int.TryParse(stringToParse, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Flags are integers: "1" gives true, any other integer such as "0" or "2" gives false,
        /// and non-numeric text such as "true" gives defaultValue.
        /// </summary>
        protected bool ReadBool(String stringToParse, bool defaultValue)
        {
            if (!String.IsNullOrEmpty(stringToParse))
            {
                int result = 0;
                if (int.TryParse(stringToParse, System.Globalization.NumberStyles.Any, 
                    System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    return (result == 1) ? true : false;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Invariant culture: "0.5" gives 0.5, while "0,5" does not give one half.
        /// </summary>
        protected double ReadDouble(String stringToParse, double defaultValue)
        {
            if (!String.IsNullOrEmpty(stringToParse))
            {
                double result = 0;
                if (double.TryParse(stringToParse, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Tell wether the initParams are containing a security token, thus have been produced by 
        /// the Webservice url which builds/rewrites the .aspx WebPresenter pages.
        /// </summary>
        public static bool HasSecurityToken( IDictionary<String, String> initParams )
        {
            String security_token = null;

            if ( initParams.ContainsKey( SECURITY_TOKEN ) )
            {
                security_token = initParams[SECURITY_TOKEN];
            }

            // The value is checked only for null, so a key present with an empty string still
            // counts as having a token.
            return ( security_token != null );
        }
    }
}
