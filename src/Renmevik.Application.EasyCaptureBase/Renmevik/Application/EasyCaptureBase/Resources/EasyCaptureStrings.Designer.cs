namespace Renmevik.Application.EasyCaptureBase.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilder" +
        "Ex", "3.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=true)]
    public partial class EasyCaptureStrings {
        
        private static System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        private static System.Globalization.CultureInfo _resourceCulture;
        
        public EasyCaptureStrings() {
        }

        public static object InternalSyncObject {
            get {
                if ((_internalSyncObject == null)) {
                    System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if ((_resourceManager == null)) {
                    System.Threading.Monitor.Enter(InternalSyncObject);
                    try {
                        if ((_resourceManager == null)) {
                            System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings", typeof(EasyCaptureStrings).Assembly));
                        }
                    }
                    finally {
                        System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }

        public class ResourceNames {
            
            public const string IDS_0_REMOVED_FROM_FAVORITE = "IDS_0_REMOVED_FROM_FAVORITE";
            
            public const string IDS_1_ADDED_TO_FAVORITE = "IDS_1_ADDED_TO_FAVORITE";
            
            public const string IDS_1_COLLECTION = "IDS_1_COLLECTION";
            
            public const string IDS_1_GROUP = "IDS_1_GROUP";
            
            public const string IDS_1_REMOVED_FROM_FAVORITE = "IDS_1_REMOVED_FROM_FAVORITE";
            
            public const string IDS_1_SUBSCRIPTION = "IDS_1_SUBSCRIPTION";
            
            public const string IDS_1_VIDEO = "IDS_1_VIDEO";
            
            public const string IDS_1_EVENT = "IDS_1_EVENT";
            
            public const string IDS_1_VIDEO_SELECTED = "IDS_1_VIDEO_SELECTED";
            
            public const string IDS_1_VIEW = "IDS_1_VIEW";
            
            public const string IDS_ABOUT_DOCUMENT = "IDS_ABOUT_DOCUMENT";
            
            public const string IDS_ABOUT_US = "IDS_ABOUT_US";
            
            public const string IDS_ACCESS_TYPE_DESCRIPTION = "IDS_ACCESS_TYPE_DESCRIPTION";
            
            public const string IDS_ACCESS_TYPE_DESCRIPTION_TITLE = "IDS_ACCESS_TYPE_DESCRIPTION_TITLE";
            
            public const string IDS_ACCESS_TYPE_TITLE = "IDS_ACCESS_TYPE_TITLE";
            
            public const string IDS_ACTION_DELETE = "IDS_ACTION_DELETE";
            
            public const string IDS_ACTION_EXPORTTV = "IDS_ACTION_EXPORTTV";
            
            public const string IDS_ACTION_MOVETO = "IDS_ACTION_MOVETO";
            
            public const string IDS_ACTION_SHARE = "IDS_ACTION_SHARE";
            
            public const string IDS_ADD_COLLECTION = "IDS_ADD_COLLECTION";
            
            public const string IDS_ADDEDTOFAVORITES = "IDS_ADDEDTOFAVORITES";
            
            public const string IDS_ADDTOFAVORITES = "IDS_ADDTOFAVORITES";
            
            public const string IDS_ALL_VIDEOS_OF = "IDS_ALL_VIDEOS_OF";
            
            public const string IDS_ALREADY_FAVORITE = "IDS_ALREADY_FAVORITE";
            
            public const string IDS_APP_FOR_ANDROID = "IDS_APP_FOR_ANDROID";
            
            public const string IDS_APP_FOR_IOS = "IDS_APP_FOR_IOS";
            
            public const string IDS_BLE_NOTAUTHORIZED = "IDS_BLE_NOTAUTHORIZED";
            
            public const string IDS_BLE_NOTPOWERED = "IDS_BLE_NOTPOWERED";
            
            public const string IDS_BLE_NOTSUPPORTED = "IDS_BLE_NOTSUPPORTED";
            
            public const string IDS_CAMERA_NO_ACCESS_ERROR = "IDS_CAMERA_NO_ACCESS_ERROR";
            
            public const string IDS_CAMERA_NO_ACCESS_ERROR_DETAIL = "IDS_CAMERA_NO_ACCESS_ERROR_DETAIL";
            
            public const string IDS_CAMERAROLL_ALLOW_USE = "IDS_CAMERAROLL_ALLOW_USE";
            
            public const string IDS_CAMERAROLL_DOWNLOADING_MSG = "IDS_CAMERAROLL_DOWNLOADING_MSG";
            
            public const string IDS_CAMERAROLL_ERROR = "IDS_CAMERAROLL_ERROR";
            
            public const string IDS_CAMERAROLL_ERROR_FULL = "IDS_CAMERAROLL_ERROR_FULL";
            
            public const string IDS_CAMERAROLL_EXPORT_ERROR = "IDS_CAMERAROLL_EXPORT_ERROR";
            
            public const string IDS_CAMERAROLL_EXPORT_INCOMPATIBLE = "IDS_CAMERAROLL_EXPORT_INCOMPATIBLE";
            
            public const string IDS_CAMERAROLL_EXPORT_SUCCESS = "IDS_CAMERAROLL_EXPORT_SUCCESS";
            
            public const string IDS_CAMERAROLL_NOTLOCAL_MSG = "IDS_CAMERAROLL_NOTLOCAL_MSG";
            
            public const string IDS_CAMERAROLL_NOTLOCAL_TITLE = "IDS_CAMERAROLL_NOTLOCAL_TITLE";
            
            public const string IDS_CAMERAROLL_SAVE = "IDS_CAMERAROLL_SAVE";
            
            public const string IDS_CAMERAROLL_SAVING = "IDS_CAMERAROLL_SAVING";
            
            public const string IDS_CAMERAROLL_SUCCESS = "IDS_CAMERAROLL_SUCCESS";
            
            public const string IDS_CANCEL = "IDS_CANCEL";
            
            public const string IDS_CANNOT_ADD_COLLECTION = "IDS_CANNOT_ADD_COLLECTION";
            
            public const string IDS_CANNOT_ADD_COLLECTION_TITLE = "IDS_CANNOT_ADD_COLLECTION_TITLE";
            
            public const string IDS_CANNOT_DELETE_STILLSHOT_MATCH_IS_LOCKED = "IDS_CANNOT_DELETE_STILLSHOT_MATCH_IS_LOCKED";
            
            public const string IDS_CANNOT_DELETE_STILLSHOTS_MATCH_IS_LOCKED = "IDS_CANNOT_DELETE_STILLSHOTS_MATCH_IS_LOCKED";
            
            public const string IDS_CANNOT_EDIT_STILLSHOT = "IDS_CANNOT_EDIT_STILLSHOT";
            
            public const string IDS_CANNOT_EDIT_STILLSHOT_MATCH_IS_LOCKED = "IDS_CANNOT_EDIT_STILLSHOT_MATCH_IS_LOCKED";
            
            public const string IDS_CANNOT_PUBLISH = "IDS_CANNOT_PUBLISH";
            
            public const string IDS_CANNOT_PUBLISH_NEED_CONFIGURATION = "IDS_CANNOT_PUBLISH_NEED_CONFIGURATION";
            
            public const string IDS_CANNOT_PUBLISH_STORAGE_FULL_INCREASE = "IDS_CANNOT_PUBLISH_STORAGE_FULL_INCREASE";
            
            public const string IDS_CANNOT_PUBLISH_STORAGE_FULL_UPGRADE = "IDS_CANNOT_PUBLISH_STORAGE_FULL_UPGRADE";
            
            public const string IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_EXTEND = "IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_EXTEND";
            
            public const string IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_UPGRADE = "IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_UPGRADE";
            
            public const string IDS_CANNOT_RETRIEVE_LINK_TITLE = "IDS_CANNOT_RETRIEVE_LINK_TITLE";
            
            public const string IDS_CAPTURE_TO = "IDS_CAPTURE_TO";
            
            public const string IDS_CHANGE_CHANNEL = "IDS_CHANGE_CHANNEL";
            
            public const string IDS_CHANGE_COLLECTION = "IDS_CHANGE_COLLECTION";
            
            public const string IDS_CHANNEL_CREATION_FAILED = "IDS_CHANNEL_CREATION_FAILED";
            
            public const string IDS_CHANNEL_DESCRIPTION = "IDS_CHANNEL_DESCRIPTION";
            
            public const string IDS_CHANNEL_EXPIRED = "IDS_CHANNEL_EXPIRED";
            
            public const string IDS_CHANNEL_EXPIRED_MESSAGE = "IDS_CHANNEL_EXPIRED_MESSAGE";
            
            public const string IDS_CHANNEL_HEADER_TITLE = "IDS_CHANNEL_HEADER_TITLE";
            
            public const string IDS_CHANNEL_LOCKED = "IDS_CHANNEL_LOCKED";
            
            public const string IDS_CHANNEL_NAME = "IDS_CHANNEL_NAME";
            
            public const string IDS_CHANNEL_QUOTA = "IDS_CHANNEL_QUOTA";
            
            public const string IDS_CHANNEL_STATUS = "IDS_CHANNEL_STATUS";
            
            public const string IDS_CLOSE = "IDS_CLOSE";
            
            public const string IDS_CLOUD_COLLECTION = "IDS_CLOUD_COLLECTION";
            
            public const string IDS_CLOUD_COLLECTIONS = "IDS_CLOUD_COLLECTIONS";
            
            public const string IDS_COLLECTION_NAME = "IDS_COLLECTION_NAME";
            
            public const string IDS_COLLECTION_NAME_ALREADY_IN_USE = "IDS_COLLECTION_NAME_ALREADY_IN_USE";
            
            public const string IDS_COLLECTIONS = "IDS_COLLECTIONS";
            
            public const string IDS_CONFIGURE = "IDS_CONFIGURE";
            
            public const string IDS_CONFIRM_DELETE_DOCUMENT = "IDS_CONFIRM_DELETE_DOCUMENT";
            
            public const string IDS_CONFIRM_DELETE_N_DOCUMENTS = "IDS_CONFIRM_DELETE_N_DOCUMENTS";
            
            public const string IDS_CONFIRM_DELETE_SEGMENT = "IDS_CONFIRM_DELETE_SEGMENT";
            
            public const string IDS_CONFIRM_LOGOUT_MSG = "IDS_CONFIRM_LOGOUT_MSG";
            
            public const string IDS_CONFIRM_LOGOUT_TITLE = "IDS_CONFIRM_LOGOUT_TITLE";
            
            public const string IDS_CONNECTION_ERROR = "IDS_CONNECTION_ERROR";
            
            public const string IDS_CONTINUE = "IDS_CONTINUE";
            
            public const string IDS_CREATE = "IDS_CREATE";
            
            public const string IDS_CREATE_CHANNEL_BUTTON = "IDS_CREATE_CHANNEL_BUTTON";
            
            public const string IDS_CREATE_CHANNEL_DESCRIPTION = "IDS_CREATE_CHANNEL_DESCRIPTION";
            
            public const string IDS_CREATE_CHANNEL_TITLE = "IDS_CREATE_CHANNEL_TITLE";
            
            public const string IDS_CREATE_COLLECTION_NOT_ALLOWED = "IDS_CREATE_COLLECTION_NOT_ALLOWED";
            
            public const string IDS_RENMEVIK_BLOG = "IDS_RENMEVIK_BLOG";
            
            public const string IDS_DATADEVICEPRX_NOTSUPPORTED = "IDS_DATADEVICEPRX_NOTSUPPORTED";
            
            public const string IDS_DATADEVICEPRX_UNKNOWN = "IDS_DATADEVICEPRX_UNKNOWN";
            
            public const string IDS_DEFAULT_EMAIL = "IDS_DEFAULT_EMAIL";
            
            public const string IDS_DELETE = "IDS_DELETE";
            
            public const string IDS_DELETE_AUDIO_COMMENT = "IDS_DELETE_AUDIO_COMMENT";
            
            public const string IDS_DELETE_CLOUD_COLLECTION_CONFIRMATION = "IDS_DELETE_CLOUD_COLLECTION_CONFIRMATION";
            
            public const string IDS_DELETE_ITEM = "IDS_DELETE_ITEM";
            
            public const string IDS_DELETE_N_ITEM = "IDS_DELETE_N_ITEM";
            
            public const string IDS_DESCRIPTION = "IDS_DESCRIPTION";
            
            public const string IDS_DESELECT = "IDS_DESELECT";
            
            public const string IDS_DESELECT_ALL = "IDS_DESELECT_ALL";
            
            public const string IDS_DEVICE_DISCONNECTED = "IDS_DEVICE_DISCONNECTED";
            
            public const string IDS_DEVICE_INCOMPATIBLE = "IDS_DEVICE_INCOMPATIBLE";
            
            public const string IDS_DEVICECONNECTED = "IDS_DEVICECONNECTED";
            
            public const string IDS_DISCLAIMER = "IDS_DISCLAIMER";
            
            public const string IDS_DISPLAYDRAWING_OPTION = "IDS_DISPLAYDRAWING_OPTION";
            
            public const string IDS_DOCEDITOR_SIZERES = "IDS_DOCEDITOR_SIZERES";
            
            public const string IDS_DOCUMENT = "IDS_DOCUMENT";
            
            public const string IDS_DONE = "IDS_DONE";
            
            public const string IDS_DOWNLOAD = "IDS_DOWNLOAD";
            
            public const string IDS_DOWNLOAD_SUCCESS = "IDS_DOWNLOAD_SUCCESS";
            
            public const string IDS_DOWNLOAD_SUCCESSES = "IDS_DOWNLOAD_SUCCESSES";
            
            public const string IDS_DOWNLOAD_SUCCESSESTO = "IDS_DOWNLOAD_SUCCESSESTO";
            
            public const string IDS_DOWNLOAD_SUCCESSTO = "IDS_DOWNLOAD_SUCCESSTO";
            
            public const string IDS_DOWNLOADING = "IDS_DOWNLOADING";
            
            public const string IDS_DRAWING_TOOL_SELECT = "IDS_DRAWING_TOOL_SELECT";
            
            public const string IDS_EDIT = "IDS_EDIT";
            
            public const string IDS_EDIT_DESCRIPTION = "IDS_EDIT_DESCRIPTION";
            
            public const string IDS_EDIT_NAME = "IDS_EDIT_NAME";
            
            public const string IDS_EMAIL = "IDS_EMAIL";
            
            public const string IDS_EMPTY = "IDS_EMPTY";
            
            public const string IDS_ENABLE_SOUNDS_OPTION = "IDS_ENABLE_SOUNDS_OPTION";
            
            public const string IDS_END_DATE = "IDS_END_DATE";
            
            public const string IDS_END_OF_LIFE = "IDS_END_OF_LIFE";
            
            public const string IDS_END_PRESENTATION = "IDS_END_PRESENTATION";
            
            public const string IDS_ERROR_DOWNLOADING_NO_RIGHTS = "IDS_ERROR_DOWNLOADING_NO_RIGHTS";
            
            public const string IDS_ERROR_SHARELINK_NO_RIGHTS = "IDS_ERROR_SHARELINK_NO_RIGHTS";
            
            public const string IDS_ERROR_DOWNLOADING_NO_RIGHTS_MULTIPULL = "IDS_ERROR_DOWNLOADING_NO_RIGHTS_MULTIPULL";
            
            public const string IDS_ERROR_DOWNLOADING_NO_RIGHTS_PULL = "IDS_ERROR_DOWNLOADING_NO_RIGHTS_PULL";
            
            public const string IDS_EULA_TITLE = "IDS_EULA_TITLE";
            
            public const string IDS_EXIT = "IDS_EXIT";
            
            public const string IDS_EXPIRED = "IDS_EXPIRED";
            
            public const string IDS_FAVORITES = "IDS_FAVORITES";
            
            public const string IDS_FINISHED = "IDS_FINISHED";
            
            public const string IDS_GIFT_APP = "IDS_GIFT_APP";

            public const string IDS_HD_HIGHSPEED_RECORDING_PROFILE_DESCRIPTION = "IDS_HD_HIGHSPEED_RECORDING_PROFILE_DESCRIPTION";

            public const string IDS_HD_HIGHSPEED_RECORDING_PROFILE_TITLE = "IDS_HD_HIGHSPEED_RECORDING_PROFILE_TITLE";

            public const string IDS_HD_IMAGE_RECORDING_PROFILE_DESCRIPTION = "IDS_HD_IMAGE_RECORDING_PROFILE_DESCRIPTION";

            public const string IDS_HD_IMAGE_RECORDING_PROFILE_TITLE = "IDS_HD_IMAGE_RECORDING_PROFILE_TITLE";

            public const string IDS_HD_MOTION_RECORDING_PROFILE_DESCRIPTION = "IDS_HD_MOTION_RECORDING_PROFILE_DESCRIPTION";

            public const string IDS_HD_MOTION_RECORDING_PROFILE_TITLE = "IDS_HD_MOTION_RECORDING_PROFILE_TITLE";

            public const string IDS_GENERIC_RECORDING_PROFILE_TITLE = "IDS_GENERIC_RECORDING_PROFILE_TITLE";

            public const string IDS_4K_RECORDING_PROFILE_TITLE = "IDS_4K_RECORDING_PROFILE_TITLE";

            public const string IDS_IFRAME_RECORDING_PROFILE_TITLE = "IDS_IFRAME_RECORDING_PROFILE_TITLE";

            public const string IDS_HINT_TYPESOMETEXT = "IDS_HINT_TYPESOMETEXT";
            
            public const string IDS_IMPORTFROMGALLERY_CANCELED = "IDS_IMPORTFROMGALLERY_CANCELED";
            
            public const string IDS_IMPORTFROMGALLERY_FAILED = "IDS_IMPORTFROMGALLERY_FAILED";
            
            public const string IDS_INTRO_TEXT1 = "IDS_INTRO_TEXT1";
            
            public const string IDS_INTRO_TEXT2 = "IDS_INTRO_TEXT2";
            
            public const string IDS_INTRO_TEXT3 = "IDS_INTRO_TEXT3";
            
            public const string IDS_INTRO_TEXT4 = "IDS_INTRO_TEXT4";
            
            public const string IDS_INTRO_TITLE1 = "IDS_INTRO_TITLE1";
            
            public const string IDS_INTRO_TITLE2 = "IDS_INTRO_TITLE2";
            
            public const string IDS_INTRO_TITLE3 = "IDS_INTRO_TITLE3";
            
            public const string IDS_INTRO_TITLE4 = "IDS_INTRO_TITLE4";
            
            public const string IDS_IPC_ADD = "IDS_IPC_ADD";
            
            public const string IDS_IPC_ADD_CAMERA = "IDS_IPC_ADD_CAMERA";
            
            public const string IDS_IPC_CAMERAID = "IDS_IPC_CAMERAID";
            
            public const string IDS_IPC_CHOOSE_MESSAGE = "IDS_IPC_CHOOSE_MESSAGE";
            
            public const string IDS_IPC_CONNECTION_SETTINGS = "IDS_IPC_CONNECTION_SETTINGS";
            
            public const string IDS_LIVEDELAY_TITLE_SETTINGS = "IDS_LIVEDELAY_TITLE_SETTINGS";
            
            public const string IDS_LIVEDELAY_MSG_SETTINGS = "IDS_LIVEDELAY_MSG_SETTINGS";
            
            public const string IDS_LIVEDELAY_SMALL_SETTINGS = "IDS_LIVEDELAY_SMALL_SETTINGS";
            
            public const string IDS_LIVEDELAY_MEDIUM_SETTINGS = "IDS_LIVEDELAY_MEDIUM_SETTINGS";
            
            public const string IDS_LIVEDELAY_LARGE_SETTINGS = "IDS_LIVEDELAY_LARGE_SETTINGS";
            
            public const string IDS_MEASUREUNIT_SETTINGS = "IDS_MEASUREUNIT_SETTINGS";
            
            public const string IDS_DRAWINGTOOLS_SETTINGS = "IDS_DRAWINGTOOLS_SETTINGS";
            
            public const string IDS_IPC_ENCODING_PROFILE = "IDS_IPC_ENCODING_PROFILE";
            
            public const string IDS_IPC_ENCODING_PROFILE_MESSAGE = "IDS_IPC_ENCODING_PROFILE_MESSAGE";
            
            public const string IDS_IPC_ERROR = "IDS_IPC_ERROR";
            
            public const string IDS_IPC_ERROR_ENCODING_PROFILE_NO_TOKEN = "IDS_IPC_ERROR_ENCODING_PROFILE_NO_TOKEN";
            
            public const string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_EXIST = "IDS_IPC_ERROR_ENCODING_PROFILE_NOT_EXIST";
            
            public const string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_FOUND = "IDS_IPC_ERROR_ENCODING_PROFILE_NOT_FOUND";
            
            public const string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_SUPPORTED = "IDS_IPC_ERROR_ENCODING_PROFILE_NOT_SUPPORTED";
            
            public const string IDS_IPC_ERROR_NO_CAMERA = "IDS_IPC_ERROR_NO_CAMERA";
            
            public const string IDS_IPC_ERROR_STREAM_URL_NULL = "IDS_IPC_ERROR_STREAM_URL_NULL";
            
            public const string IDS_IPC_ERROR_UNREACHABLE = "IDS_IPC_ERROR_UNREACHABLE";
            
            public const string IDS_IPC_FORGET = "IDS_IPC_FORGET";
            
            public const string IDS_IPC_FORGET_MESSAGE = "IDS_IPC_FORGET_MESSAGE";
            
            public const string IDS_IPC_IPV4 = "IDS_IPC_IPV4";
            
            public const string IDS_IPC_IPV4_AUTOMATIC = "IDS_IPC_IPV4_AUTOMATIC";
            
            public const string IDS_IPC_LIVE_RECORDER = "IDS_IPC_LIVE_RECORDER";
            
            public const string IDS_IPC_MANUAL_EDITION = "IDS_IPC_MANUAL_EDITION";
            
            public const string IDS_IPC_MANUFACTURER = "IDS_IPC_MANUFACTURER";
            
            public const string IDS_IPC_MODEL = "IDS_IPC_MODEL";
            
            public const string IDS_IPC_NO_PROFILE = "IDS_IPC_NO_PROFILE";
            
            public const string IDS_IPC_PASSWORD = "IDS_IPC_PASSWORD";
            
            public const string IDS_IPC_REFRESH = "IDS_IPC_REFRESH";
            
            public const string IDS_IPC_REFRESHING = "IDS_IPC_REFRESHING";
            
            public const string IDS_IPC_SCAN = "IDS_IPC_SCAN";
            
            public const string IDS_IPC_SCANNING = "IDS_IPC_SCANNING";
            
            public const string IDS_IPC_SECURED_CONNECTION = "IDS_IPC_SECURED_CONNECTION";
            
            public const string IDS_IPC_SECURED_CONNECTION_MESSAGE = "IDS_IPC_SECURED_CONNECTION_MESSAGE";
            
            public const string IDS_IPC_TITLE = "IDS_IPC_TITLE";
            
            public const string IDS_IPC_UNAUTHORIZED = "IDS_IPC_UNAUTHORIZED";
            
            public const string IDS_IPC_UNAUTHORIZED_MESSAGE = "IDS_IPC_UNAUTHORIZED_MESSAGE";
            
            public const string IDS_IPC_UNREACHABLE = "IDS_IPC_UNREACHABLE";
            
            public const string IDS_IPC_UNREACHABLE_MESSAGE = "IDS_IPC_UNREACHABLE_MESSAGE";
            
            public const string IDS_IPC_USER_LABEL = "IDS_IPC_USER_LABEL";
            
            public const string IDS_IPC_USER_LABEL_HINT = "IDS_IPC_USER_LABEL_HINT";
            
            public const string IDS_IPC_USERNAME = "IDS_IPC_USERNAME";
            
            public const string IDS_IPC_X_TITLE = "IDS_IPC_X_TITLE";
            
            public const string IDS_NAS_CHOOSE_LOCATION = "IDS_NAS_CHOOSE_LOCATION";
            
            public const string IDS_NAS_ADD_LOCATION = "IDS_NAS_ADD_LOCATION";
            
            public const string IDS_NAS_SERVERNAME = "IDS_NAS_SERVERNAME";
            
            public const string IDS_NAS_SECURED_CONNECTION_MESSAGE = "IDS_NAS_SECURED_CONNECTION_MESSAGE";
            
            public const string IDS_NAS_FORGET = "IDS_NAS_FORGET";
            
            public const string IDS_NAS_LOCATIONS = "IDS_NAS_LOCATIONS";
            
            public const string IDS_NAS_ERROR = "IDS_NAS_ERROR";
            
            public const string IDS_NAS_NORESOURCE = "IDS_NAS_NORESOURCE";
            
            public const string IDS_NAS_ILLFORMED_SERVER = "IDS_NAS_ILLFORMED_SERVER";
            
            public const string IDS_KEY_POSITION = "IDS_KEY_POSITION";
            
            public const string IDS_LANGUAGE = "IDS_LANGUAGE";
            
            public const string IDS_LAST_NAME = "IDS_LAST_NAME";
            
            public const string IDS_LINK_COPIED = "IDS_LINK_COPIED";
            
            public const string IDS_LINK_MISSING = "IDS_LINK_MISSING";
            
            public const string IDS_LINK_NO_ACCESS = "IDS_LINK_NO_ACCESS";
            
            public const string IDS_LOADING = "IDS_LOADING";
            
            public const string IDS_LOADMORE = "IDS_LOADMORE";
            
            public const string IDS_LOCAL_COLLECTION = "IDS_LOCAL_COLLECTION";
            
            public const string IDS_LOG_IN = "IDS_LOG_IN";
            
            public const string IDS_LOG_OUT = "IDS_LOG_OUT";
            
            public const string IDS_LOGGING_IN = "IDS_LOGGING_IN";
            
            public const string IDS_LOGIN = "IDS_LOGIN";
            
            public const string IDS_LOGIN_FAILED = "IDS_LOGIN_FAILED";
            
            public const string IDS_LOGOUT_NOT_POSSIBLE = "IDS_LOGOUT_NOT_POSSIBLE";
            
            public const string IDS_MAKEAVAILABLEOFFLINE_BUTTON = "IDS_MAKEAVAILABLEOFFLINE_BUTTON";
            
            public const string IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_MSG = "IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_MSG";
            
            public const string IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_TITLE = "IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_TITLE";
            
            public const string IDS_MATCHHUB_KEEPONDEVICE = "IDS_MATCHHUB_KEEPONDEVICE";
            
            public const string IDS_MATCHNAV_EVENTCOUNT = "IDS_MATCHNAV_EVENTCOUNT";
            
            public const string IDS_MENU_ITEM_SHARE = "IDS_MENU_ITEM_SHARE";
            
            public const string IDS_MICROPHONE_NO_ACCESS_ERROR = "IDS_MICROPHONE_NO_ACCESS_ERROR";
            
            public const string IDS_MICROPHONE_NO_ACCESS_ERROR_DETAIL = "IDS_MICROPHONE_NO_ACCESS_ERROR_DETAIL";
            
            public const string IDS_MISSINGMYDDFSUBS_DOWNLOAD_MSG = "IDS_MISSINGMYDDFSUBS_DOWNLOAD_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_DOWNLOAD_TITLE = "IDS_MISSINGMYDDFSUBS_DOWNLOAD_TITLE";
            
            public const string IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG = "IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE = "IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE";
            
            public const string IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG = "IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE = "IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE";
            
            public const string IDS_MISSINGMYDDFSUBS_PUBLISH_MSG = "IDS_MISSINGMYDDFSUBS_PUBLISH_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE = "IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE";
            
            public const string IDS_MISSINGMYDDFSUBS_SHARE_MSG = "IDS_MISSINGMYDDFSUBS_SHARE_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_SHARE_TITLE = "IDS_MISSINGMYDDFSUBS_SHARE_TITLE";
            
            public const string IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG = "IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG";
            
            public const string IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE = "IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE";
            
            public const string IDS_MOVE = "IDS_MOVE";
            
            public const string IDS_MOVETO_ELLIPSIS = "IDS_MOVETO_ELLIPSIS";
            
            public const string IDS_MYCOLLECTIONS = "IDS_MYCOLLECTIONS";
            
            public const string IDS_MYRENMEVIKREQUIRED = "IDS_MYRENMEVIKREQUIRED";
            
            public const string IDS_MYVIDEOS = "IDS_MYVIDEOS";
            
            public const string IDS_N_ADDED_TO_FAVORITE = "IDS_N_ADDED_TO_FAVORITE";
            
            public const string IDS_N_COLLECTIONS = "IDS_N_COLLECTIONS";
            
            public const string IDS_N_REMOVED_FROM_FAVORITE = "IDS_N_REMOVED_FROM_FAVORITE";
            
            public const string IDS_N_SUBSCRIPTIONS = "IDS_N_SUBSCRIPTIONS";
            
            public const string IDS_N_VIEWS = "IDS_N_VIEWS";
            
            public const string IDS_NAME = "IDS_NAME";
            
            public const string IDS_NAVIGATION_TREE_ROOT = "IDS_NAVIGATION_TREE_ROOT";
            
            public const string IDS_NEW_APP_VERSION = "IDS_NEW_APP_VERSION";
            
            public const string IDS_NEW_CLOUD_COLLECTION = "IDS_NEW_CLOUD_COLLECTION";
            
            public const string IDS_NEWINTRO_TEXT1 = "IDS_NEWINTRO_TEXT1";
            
            public const string IDS_NEWINTRO_TEXT2 = "IDS_NEWINTRO_TEXT2";
            
            public const string IDS_NEWINTRO_TEXT3 = "IDS_NEWINTRO_TEXT3";
            
            public const string IDS_NEWINTRO_TEXT4 = "IDS_NEWINTRO_TEXT4";
            
            public const string IDS_NEWINTRO_TEXT5 = "IDS_NEWINTRO_TEXT5";
            
            public const string IDS_NEWINTRO_TEXT6 = "IDS_NEWINTRO_TEXT6";
            
            public const string IDS_NEWINTRO_TITLE1 = "IDS_NEWINTRO_TITLE1";
            
            public const string IDS_NEWINTRO_TITLE2 = "IDS_NEWINTRO_TITLE2";
            
            public const string IDS_NEWINTRO_TITLE3 = "IDS_NEWINTRO_TITLE3";
            
            public const string IDS_NEWINTRO_TITLE4 = "IDS_NEWINTRO_TITLE4";
            
            public const string IDS_NEWINTRO_TITLE5 = "IDS_NEWINTRO_TITLE5";
            
            public const string IDS_NEWINTRO_TITLE6 = "IDS_NEWINTRO_TITLE6";
            
            public const string IDS_NEXT = "IDS_NEXT";
            
            public const string IDS_NO_BRANDED_CHANNEL = "IDS_NO_BRANDED_CHANNEL";
            
            public const string IDS_NO_CLOUD_COLLECTION = "IDS_NO_CLOUD_COLLECTION";
            
            public const string IDS_NO_CLOUD_COLLECTION_HINT = "IDS_NO_CLOUD_COLLECTION_HINT";
            
            public const string IDS_NO_DESCRIPTION = "IDS_NO_DESCRIPTION";
            
            public const string IDS_NO_RESULT = "IDS_NO_RESULT";
            
            public const string IDS_NO_UPLOAD_RIGHTS = "IDS_NO_UPLOAD_RIGHTS";
            
            public const string IDS_NO_INTERNET_FOR_REMOTE_ACCESS = "IDS_NO_INTERNET_FOR_REMOTE_ACCESS";
            
            public const string IDS_NO_VIDEO_YET = "IDS_NO_VIDEO_YET";
            
            public const string IDS_NO_VIDEOS = "IDS_NO_VIDEOS";
            
            public const string IDS_NODEVICEDETECTED = "IDS_NODEVICEDETECTED";
            
            public const string IDS_NODOWNLOADRIGHTS = "IDS_NODOWNLOADRIGHTS";
            
            public const string IDS_NOTIFICATION_CHANNEL_CONTENT_NAME = "IDS_NOTIFICATION_CHANNEL_CONTENT_NAME";
            
            public const string IDS_NOTIFICATION_CHANNEL_DESCRIPTION = "IDS_NOTIFICATION_CHANNEL_DESCRIPTION";
            
            public const string IDS_OK = "IDS_OK";
            
            public const string IDS_ONLINESTATUS_DESC_NOTSIGNEDIN = "IDS_ONLINESTATUS_DESC_NOTSIGNEDIN";
            
            public const string IDS_ONLINESTATUS_TITLE_NOTSIGNEDIN = "IDS_ONLINESTATUS_TITLE_NOTSIGNEDIN";
            
            public const string IDS_OPTIONAL = "IDS_OPTIONAL";
            
            public const string IDS_PASSWORD = "IDS_PASSWORD";
            
            public const string IDS_PAUSE_AT_STILLSHOT_OFF = "IDS_PAUSE_AT_STILLSHOT_OFF";
            
            public const string IDS_PAUSE_AT_STILLSHOT_ON = "IDS_PAUSE_AT_STILLSHOT_ON";
            
            public const string IDS_PAUSEDVIDEO_OPTION = "IDS_PAUSEDVIDEO_OPTION";
            
            public const string IDS_PLAY_NEXT = "IDS_PLAY_NEXT";
            
            public const string IDS_POPULATE_AUTOCOMPLETION = "IDS_POPULATE_AUTOCOMPLETION";
            
            public const string IDS_POPULATE_STABLENAMESFORMATCH = "IDS_POPULATE_STABLENAMESFORMATCH";
            
            public const string IDS_POPULATE_STABLENAMESFORSCENE = "IDS_POPULATE_STABLENAMESFORSCENE";
            
            public const string IDS_POPULATE_STABLENAMESFORSEGMENTS = "IDS_POPULATE_STABLENAMESFORSEGMENTS";
            
            public const string IDS_PROMOTITLE_TOOLS = "IDS_PROMOTITLE_TOOLS";
            
            public const string IDS_PROMODESC_TOOLS = "IDS_PROMODESC_TOOLS";
            
            public const string IDS_PROMOTITLE_SHARE = "IDS_PROMOTITLE_SHARE";
            
            public const string IDS_PROMODESC_SHARE = "IDS_PROMODESC_SHARE";
            
            public const string IDS_PROMOTITLE_CLOUD = "IDS_PROMOTITLE_CLOUD";
            
            public const string IDS_PROMODESC_CLOUD = "IDS_PROMODESC_CLOUD";
            
            public const string IDS_IAP_ACCCOUNTREQUIRED = "IDS_IAP_ACCCOUNTREQUIRED";

            public const string IDS_IAP_DISCLAIMER = "IDS_IAP_DISCLAIMER";

            public const string IDS_IAP_PRIVACY = "IDS_IAP_PRIVACY";

            public const string IDS_IAP_PERDAY = "IDS_IAP_PERDAY";
            
            public const string IDS_IAP_PERWEEK = "IDS_IAP_PERWEEK";

            public const string IDS_IAP_PERMONTH = "IDS_IAP_PERMONTH";

            public const string IDS_IAP_PERYEAR = "IDS_IAP_PERYEAR";
            
            public const string IDS_IAP_PERDAYS = "IDS_IAP_PERDAYS";

            public const string IDS_IAP_PERWEEKS = "IDS_IAP_PERWEEKS";

            public const string IDS_IAP_PERMONTHS = "IDS_IAP_PERMONTHS";

            public const string IDS_IAP_PERYEARS = "IDS_IAP_PERYEARS";

            public const string IDS_IAP_ERRORAUTHORIZATION = "IDS_IAP_ERRORAUTHORIZATION";

            public const string IDS_IAP_ERRORAPPSTORE = "IDS_IAP_ERRORAPPSTORE";

            public const string IDS_IAP_ERRORDFSERVER = "IDS_IAP_ERRORDFSERVER";

            public const string IDS_IAP_ERRORLOCALDEVICE = "IDS_IAP_ERRORLOCALDEVICE";

            public const string IDS_IAP_CONTACTDFSUPPORT = "IDS_IAP_CONTACTDFSUPPORT";

            public const string IDS_PROMO_LEARNMORE = "IDS_PROMO_LEARNMORE";
            
            public const string IDS_PROMO_TRYMYRENMEVIK = "IDS_PROMO_TRYMYRENMEVIK";
            
            public const string IDS_PROMO_TRYMYRENMEVIK2 = "IDS_PROMO_TRYMYRENMEVIK2";
            
            public const string IDS_PUBLISH = "IDS_PUBLISH";
            
            public const string IDS_PUBLISH_DOWNLOADING_MSG = "IDS_PUBLISH_DOWNLOADING_MSG";
            
            public const string IDS_PUBLISH_NOTLOCAL_MSG = "IDS_PUBLISH_NOTLOCAL_MSG";
            
            public const string IDS_PUBLISH_NOTLOCAL_TITLE = "IDS_PUBLISH_NOTLOCAL_TITLE";
            
            public const string IDS_PUBLISH_SUCCESS = "IDS_PUBLISH_SUCCESS";
            
            public const string IDS_PUBLISH_SUCCESS_MSG = "IDS_PUBLISH_SUCCESS_MSG";
            
            public const string IDS_PUBLISH_ADDKEYWORDBUTTON = "IDS_PUBLISH_ADDKEYWORDBUTTON";
            
            public const string IDS_PUBLISH_FILTERKEYWORDS = "IDS_PUBLISH_FILTERKEYWORDS";
            
            public const string IDS_PUBLISH_FOOTNOTE = "IDS_PUBLISH_FOOTNOTE";
            
            public const string IDS_PUBLISH_KEYWORDSLABEL = "IDS_PUBLISH_KEYWORDSLABEL";
            
            public const string IDS_PUBLISH_KWPREDEFINEDSECTION = "IDS_PUBLISH_KWPREDEFINEDSECTION";
            
            public const string IDS_PUBLISH_KWSELECTEDSECTION = "IDS_PUBLISH_KWSELECTEDSECTION";
            
            public const string IDS_PUBLISH_REQUIREDKW = "IDS_PUBLISH_REQUIREDKW";
            
            public const string IDS_PUBLISHING_CANCELMSG = "IDS_PUBLISHING_CANCELMSG";
            
            public const string IDS_PUBLISHING_CANCELTITLE = "IDS_PUBLISHING_CANCELTITLE";
            
            public const string IDS_PUBLISHING_CHANNELS = "IDS_PUBLISHING_CHANNELS";
            
            public const string IDS_PUBLISHING_COLLECTIONS = "IDS_PUBLISHING_COLLECTIONS";
            
            public const string IDS_PUBLISHING_ERROR = "IDS_PUBLISHING_ERROR";
            
            public const string IDS_PUBLISHING_ERROR_NODETAIL = "IDS_PUBLISHING_ERROR_NODETAIL";
            
            public const string IDS_PUBLISHING_ERROR_TITLE = "IDS_PUBLISHING_ERROR_TITLE";
            
            public const string IDS_PUBLISHING_ERRORTRYAGAIN = "IDS_PUBLISHING_ERRORTRYAGAIN";
            
            public const string IDS_PUBLISHING_NOCONNECTION = "IDS_PUBLISHING_NOCONNECTION";
            
            public const string IDS_PUBLISHING_VIDEO = "IDS_PUBLISHING_VIDEO";
            
            public const string IDS_PUBLISHING_VIDEOS = "IDS_PUBLISHING_VIDEOS";
            
            public const string IDS_QUOTA_EXCEEDED = "IDS_QUOTA_EXCEEDED";
            
            public const string IDS_QUOTA_EXCEEDED_MESSAGE = "IDS_QUOTA_EXCEEDED_MESSAGE";
            
            public const string IDS_RATE_ON_ITUNES = "IDS_RATE_ON_ITUNES";
            
            public const string IDS_RECORD = "IDS_RECORD";
            
            public const string IDS_RECORD_FIRST = "IDS_RECORD_FIRST";
            
            public const string IDS_RECORDER_APP_SENT_TO_BACKGROUND = "IDS_RECORDER_APP_SENT_TO_BACKGROUND";
            
            public const string IDS_RECORDER_DISKFULL_INVALIDFILE = "IDS_RECORDER_DISKFULL_INVALIDFILE";
            
            public const string IDS_RECORDER_DISKFULL_VALIDFILE = "IDS_RECORDER_DISKFULL_VALIDFILE";
            
            public const string IDS_RECORDER_MAX_DURATION_EXCEEDED = "IDS_RECORDER_MAX_DURATION_EXCEEDED";
            
            public const string IDS_RECORDER_UNKNOWN_ERROR = "IDS_RECORDER_UNKNOWN_ERROR";
            
            public const string IDS_RECORDER_UNKNOWN_ERROR_INVALID_FILE_AND_DOCUMENT_HAS_NOT_BEEN_ADDED_TO_LIBRARY = "IDS_RECORDER_UNKNOWN_ERROR_INVALID_FILE_AND_DOCUMENT_HAS_NOT_BEEN_ADDED_TO_LIBRARY";
            
            public const string IDS_RECOVERING_FILES = "IDS_RECOVERING_FILES";
            
            public const string IDS_REMOVEDFROMFAVORITES = "IDS_REMOVEDFROMFAVORITES";
            
            public const string IDS_REMOVEFROMFAVORITES = "IDS_REMOVEFROMFAVORITES";
            
            public const string IDS_RENAME = "IDS_RENAME";
            
            public const string IDS_RENAME_COLLECTION = "IDS_RENAME_COLLECTION";
            
            public const string IDS_RENAME_SCENE = "IDS_RENAME_SCENE";
            
            public const string IDS_RENAME_SEGMENT = "IDS_RENAME_SEGMENT";
            
            public const string IDS_RENEW_MYRENMEVIK = "IDS_RENEW_MYRENMEVIK";
            
            public const string IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO = "IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO";
            
            public const string IDS_REPLAY = "IDS_REPLAY";
            
            public const string IDS_RETRY = "IDS_RETRY";
            
            public const string IDS_SAVE = "IDS_SAVE";
            
            public const string IDS_SAVE_COMPARISON = "IDS_SAVE_COMPARISON";
            
            public const string IDS_SCANNINGFORDEVICE = "IDS_SCANNINGFORDEVICE";
            
            public const string IDS_SCENE = "IDS_SCENE";
            
            public const string IDS_SCENE_NAMES_AUTOCOMPLETION = "IDS_SCENE_NAMES_AUTOCOMPLETION";

            public const string IDS_SD_RECORDING_PROFILE_DESCRIPTION = "IDS_SD_RECORDING_PROFILE_DESCRIPTION";

            public const string IDS_SD_RECORDING_PROFILE_TITLE = "IDS_SD_RECORDING_PROFILE_TITLE";

            public const string IDS_SEARCH_COLLECTION = "IDS_SEARCH_COLLECTION";
            
            public const string IDS_SEARCH_EVENTS = "IDS_SEARCH_EVENTS";
            
            public const string IDS_SEARCH_VIDEO = "IDS_SEARCH_VIDEO";
            
            public const string IDS_SEARCHRESULT = "IDS_SEARCHRESULT";
            
            public const string IDS_SELECT = "IDS_SELECT";
            
            public const string IDS_SELECT_ALL = "IDS_SELECT_ALL";
            
            public const string IDS_SELECT_DESTINATION = "IDS_SELECT_DESTINATION";
            
            public const string IDS_SELECT_VIDEO = "IDS_SELECT_VIDEO";
            
            public const string IDS_SELECT_VIDEO_SOURCE = "IDS_SELECT_VIDEO_SOURCE";
            
            public const string IDS_SELECT_VIDEOS = "IDS_SELECT_VIDEOS";
            
            public const string IDS_SELECTCAPTURESOURCE = "IDS_SELECTCAPTURESOURCE";
            
            public const string IDS_SELECTDEVICE = "IDS_SELECTDEVICE";
            
            public const string IDS_SEND_FEEDBACK = "IDS_SEND_FEEDBACK";
            
            public const string IDS_SETTINGS = "IDS_SETTINGS";
            
            public const string IDS_SETTINGS_CAMERA = "IDS_SETTINGS_CAMERA";
            
            public const string IDS_SETTINGS_HELP = "IDS_SETTINGS_HELP";
            
            public const string IDS_SETTINGS_NETWORK = "IDS_SETTINGS_NETWORK";
            
            public const string IDS_SETTINGS_PLAYBACK = "IDS_SETTINGS_PLAYBACK";
            
            public const string IDS_SETTINGS_REPORTPROBLEM = "IDS_SETTINGS_REPORTPROBLEM";
            
            public const string IDS_SETTINGS_RESOURCES = "IDS_SETTINGS_RESOURCES";
            
            public const string IDS_SETTINGS_SHARE = "IDS_SETTINGS_SHARE";
            
            public const string IDS_SETTINGS_USECELLULAR = "IDS_SETTINGS_USECELLULAR";
            
            public const string IDS_SETTINGS_USECELLULAR_DESC = "IDS_SETTINGS_USECELLULAR_DESC";
            
            public const string IDS_SHARE_CANNOT_FACEBOOK = "IDS_SHARE_CANNOT_FACEBOOK";
            
            public const string IDS_SHARE_CANNOT_SENDMAIL = "IDS_SHARE_CANNOT_SENDMAIL";
            
            public const string IDS_SHARE_CANNOT_SENDMESSAGE = "IDS_SHARE_CANNOT_SENDMESSAGE";
            
            public const string IDS_SHARE_CANNOT_TWEET = "IDS_SHARE_CANNOT_TWEET";
            
            public const string IDS_SHARE_COPYLINK = "IDS_SHARE_COPYLINK";
            
            public const string IDS_SHARE_DISABLED_MSG = "IDS_SHARE_DISABLED_MSG";
            
            public const string IDS_SHARE_EMAIL = "IDS_SHARE_EMAIL";
            
            public const string IDS_SHARE_FACEBOOK = "IDS_SHARE_FACEBOOK";
            
            public const string IDS_SHARE_CONTENTLINK_MSG = "IDS_SHARE_CONTENTLINK_MSG";
            
            public const string IDS_SHARE_LINK_HTML = "IDS_SHARE_LINK_HTML";
            
            public const string IDS_SHARE_LINK_MESSAGE = "IDS_SHARE_LINK_MESSAGE";
            
            public const string IDS_SHARE_LINK_SMS = "IDS_SHARE_LINK_SMS";
            
            public const string IDS_SHARE_LINK_SUBJECT = "IDS_SHARE_LINK_SUBJECT";
            
            public const string IDS_SHARE_LINK_TWITTER = "IDS_SHARE_LINK_TWITTER";
            
            public const string IDS_SHARE_NOTSYNC_BUTTON = "IDS_SHARE_NOTSYNC_BUTTON";
            
            public const string IDS_SHARE_NOTSYNC_MSG = "IDS_SHARE_NOTSYNC_MSG";
            
            public const string IDS_SHARE_NOTSYNC_NOMYRENMEVIK = "IDS_SHARE_NOTSYNC_NOMYRENMEVIK";
            
            public const string IDS_SHARE_NOTSYNC_NOMYRENMEVIK_TITLE = "IDS_SHARE_NOTSYNC_NOMYRENMEVIK_TITLE";
            
            public const string IDS_SHARE_NOTSYNC_TITLE = "IDS_SHARE_NOTSYNC_TITLE";
            
            public const string IDS_SHARE_NOTSYNCYET__NOTSCHED_TITLE = "IDS_SHARE_NOTSYNCYET__NOTSCHED_TITLE";
            
            public const string IDS_SHARE_NOTSYNCYET_MSG = "IDS_SHARE_NOTSYNCYET_MSG";
            
            public const string IDS_SHARE_COLNOTSYNCYET_MSG = "IDS_SHARE_COLNOTSYNCYET_MSG";

            public const string IDS_SHARE_NOTSYNCYET_NOTSCHED_MSG = "IDS_SHARE_NOTSYNCYET_NOTSCHED_MSG";
            
            public const string IDS_SHARE_COLNOTSYNCYET_NOTSCHED_MSG = "IDS_SHARE_COLNOTSYNCYET_NOTSCHED_MSG";

            public const string IDS_SHARE_NOTSYNCYET_TITLE = "IDS_SHARE_NOTSYNCYET_TITLE";
            
            public const string IDS_SHARE_ON_RENMEVIKTV = "IDS_SHARE_ON_RENMEVIKTV";
            
            public const string IDS_SHARE_ONLINE = "IDS_SHARE_ONLINE";
            
            public const string IDS_SHARE_PUBLISH_ON_RENMEVIKTV = "IDS_SHARE_PUBLISH_ON_RENMEVIKTV";
            
            public const string IDS_SHARE_SHARING = "IDS_SHARE_SHARING";
            
            public const string IDS_SHARE_SMS = "IDS_SHARE_SMS";
            
            public const string IDS_SHARE_STILL_SHOT_TEXT = "IDS_SHARE_STILL_SHOT_TEXT";
            
            public const string IDS_SHARE_SYNCNOW_BUTTON = "IDS_SHARE_SYNCNOW_BUTTON";
            
            public const string IDS_SHARE_TITLE_DISABLED = "IDS_SHARE_TITLE_DISABLED";
            
            public const string IDS_SHARE_TWITTER = "IDS_SHARE_TWITTER";
            
            public const string IDS_SHARE_VIEW = "IDS_SHARE_VIEW";
            
            public const string IDS_SHOWHELP_OPTION = "IDS_SHOWHELP_OPTION";
            
            public const string IDS_SIGN_UP = "IDS_SIGN_UP";
            
            public const string IDS_SIGNIN_OTHERACCOUNT = "IDS_SIGNIN_OTHERACCOUNT";
            
            public const string IDS_SIGNIN_HAVEANACCOUNT = "IDS_SIGNIN_HAVEANACCOUNT";
            
            public const string IDS_SIGNUP_BUTTON = "IDS_SIGNUP_BUTTON";
            
            public const string IDS_SMARTCLOUD_MSG = "IDS_SMARTCLOUD_MSG";
            
            public const string IDS_SMARTCLOUD_TITLE = "IDS_SMARTCLOUD_TITLE";
            
            public const string IDS_SMARTVIEW_MSG = "IDS_SMARTVIEW_MSG";
            
            public const string IDS_SMARTVIEW_TITLE = "IDS_SMARTVIEW_TITLE";
            
            public const string IDS_SORT_AZ = "IDS_SORT_AZ";
            
            public const string IDS_SORT_LASTMODIFIED = "IDS_SORT_LASTMODIFIED";
            
            public const string IDS_SORT_MOSTCONTENT = "IDS_SORT_MOSTCONTENT";
            
            public const string IDS_SORT_MOSTRECENT = "IDS_SORT_MOSTRECENT";
            
            public const string IDS_SORT_MOSTVIEWED = "IDS_SORT_MOSTVIEWED";
            
            public const string IDS_SORT_ZA = "IDS_SORT_ZA";
            
            public const string IDS_SPACE_LEFT = "IDS_SPACE_LEFT";
            
            public const string IDS_SPLITSCREEN_CHANGE = "IDS_SPLITSCREEN_CHANGE";
            
            public const string IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTED = "IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTED";
            
            public const string IDS_SPLITSCREEN_NOTSUPPORTED = "IDS_SPLITSCREEN_NOTSUPPORTED";
            
            public const string IDS_SPLITSCREEN_REMOTE_VIDEOS_NOT_SUPPORTED = "IDS_SPLITSCREEN_REMOTE_VIDEOS_NOT_SUPPORTED";
            
            public const string IDS_SPLITSCREEN_SAVE = "IDS_SPLITSCREEN_SAVE";
            
            public const string IDS_SPLITSCREEN_SAVED = "IDS_SPLITSCREEN_SAVED";
            
            public const string IDS_SPLITSCREEN_SAVING = "IDS_SPLITSCREEN_SAVING";
            
            public const string IDS_SPLITSCREEN_SELECT = "IDS_SPLITSCREEN_SELECT";
            
            public const string IDS_START = "IDS_START";
            
            public const string IDS_FREETRIAL = "IDS_FREETRIAL";
            
            public const string IDS_FREETRIALPURCHASE = "IDS_FREETRIALPURCHASE";
            
            public const string IDS_FREETRIALINCL = "IDS_FREETRIALINCL";
            
            public const string IDS_CANCELWHENTRIAL = "IDS_CANCELWHENTRIAL";
            
            public const string IDS_SUBSCRIBENOW = "IDS_SUBSCRIBENOW";
            
            public const string IDS_STORE_COLLECTION = "IDS_STORE_COLLECTION";
            
            public const string IDS_SUBSCRIBETO = "IDS_SUBSCRIBETO";
            
            public const string IDS_SUBSCRIPTIONS = "IDS_SUBSCRIPTIONS";
            
            public const string IDS_SYNCH_WITH_ITUNES = "IDS_SYNCH_WITH_ITUNES";
            
            public const string IDS_SYNCHRONIZE = "IDS_SYNCHRONIZE";
            
            public const string IDS_SYNCSTATUS_DESC_CONNECTWIFI = "IDS_SYNCSTATUS_DESC_CONNECTWIFI";
            
            public const string IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED = "IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED";
            
            public const string IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED = "IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED";
            
            public const string IDS_SYNCSTATUS_DESC_NEVER = "IDS_SYNCSTATUS_DESC_NEVER";
            
            public const string IDS_SYNCSTATUS_DESC_NOMYRENMEVIK = "IDS_SYNCSTATUS_DESC_NOMYRENMEVIK";
            
            public const string IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2 = "IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2";
            
            public const string IDS_SYNCSTATUS_DESC_NOTSIGNEDIN = "IDS_SYNCSTATUS_DESC_NOTSIGNEDIN";
            
            public const string IDS_SYNCSTATUS_DESC_OUTDATED = "IDS_SYNCSTATUS_DESC_OUTDATED";
            
            public const string IDS_SYNCSTATUS_DESC_UNKNOWN = "IDS_SYNCSTATUS_DESC_UNKNOWN";
            
            public const string IDS_SYNCSTATUS_DESC_VERIFYNETWORK = "IDS_SYNCSTATUS_DESC_VERIFYNETWORK";
            
            public const string IDS_SYNCSTATUS_SYNCING = "IDS_SYNCSTATUS_SYNCING";
            
            public const string IDS_SYNCSTATUS_SYNCING2 = "IDS_SYNCSTATUS_SYNCING2";
            
            public const string IDS_SYNCSTATUS_TITLE = "IDS_SYNCSTATUS_TITLE";
            
            public const string IDS_SYNCSTATUS_TITLE_CONNECTIONERROR = "IDS_SYNCSTATUS_TITLE_CONNECTIONERROR";
            
            public const string IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK = "IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK";
            
            public const string IDS_SYNCSTATUS_TITLE_LASTUPDATED = "IDS_SYNCSTATUS_TITLE_LASTUPDATED";
            
            public const string IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED = "IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED";
            
            public const string IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK = "IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK";
            
            public const string IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2 = "IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2";
            
            public const string IDS_SYNCSTATUS_TITLE_NOTSIGNEDIN = "IDS_SYNCSTATUS_TITLE_NOTSIGNEDIN";
            
            public const string IDS_SYNCSTATUS_TITLE_OUTDATED = "IDS_SYNCSTATUS_TITLE_OUTDATED";
            
            public const string IDS_SYNCSTATUS_TITLE_UNKNOWN = "IDS_SYNCSTATUS_TITLE_UNKNOWN";
            
            public const string IDS_SYNCSTATUS_TITLE_UPTODATE = "IDS_SYNCSTATUS_TITLE_UPTODATE";
            
            public const string IDS_TAGGER_NO_NETWORK = "IDS_TAGGER_NO_NETWORK";
            
            public const string IDS_TAGGER_NO_NETWORK_DURING_PLAYBACK = "IDS_TAGGER_NO_NETWORK_DURING_PLAYBACK";
            
            public const string IDS_TAGGER_NO_NETWORK_SERVER_NOT_REACHED = "IDS_TAGGER_NO_NETWORK_SERVER_NOT_REACHED";
            
            public const string IDS_TAGGER_NO_NETWORK_WIFI_OK_NO_INTERNET = "IDS_TAGGER_NO_NETWORK_WIFI_OK_NO_INTERNET";
            
            public const string IDS_TAGGER_PROMO_START = "IDS_TAGGER_PROMO_START";
            
            public const string IDS_TAGGER_PROMO_TEXT1 = "IDS_TAGGER_PROMO_TEXT1";
            
            public const string IDS_TAGGER_PROMO_TEXT2 = "IDS_TAGGER_PROMO_TEXT2";
            
            public const string IDS_TAGGER_PROMO_TEXT3 = "IDS_TAGGER_PROMO_TEXT3";
            
            public const string IDS_TAGGER_PROMO_TEXT4 = "IDS_TAGGER_PROMO_TEXT4";
            
            public const string IDS_TAGGER_PROMO_TITLE1 = "IDS_TAGGER_PROMO_TITLE1";
            
            public const string IDS_TAGGER_PROMO_TITLE2 = "IDS_TAGGER_PROMO_TITLE2";
            
            public const string IDS_TAGGER_PROMO_TITLE3 = "IDS_TAGGER_PROMO_TITLE3";
            
            public const string IDS_TAGGER_PROMO_TITLE4 = "IDS_TAGGER_PROMO_TITLE4";
            
            public const string IDS_TAGGER_REMOTE_VIDEO_FILE_NOT_FOUND = "IDS_TAGGER_REMOTE_VIDEO_FILE_NOT_FOUND";
            
            public const string IDS_TAGGER_VIDEO_FILE_INVALID_FORMAT = "IDS_TAGGER_VIDEO_FILE_INVALID_FORMAT";
            
            public const string IDS_TAGGER_VIDEO_FILE_NOT_FOUND = "IDS_TAGGER_VIDEO_FILE_NOT_FOUND";
            
            public const string IDS_TAGGER_VIDEO_FILE_UNKNOWN_ERROR = "IDS_TAGGER_VIDEO_FILE_UNKNOWN_ERROR";
            
            public const string IDS_TAP_TO_ADD_DESCRIPTION = "IDS_TAP_TO_ADD_DESCRIPTION";
            
            public const string IDS_TAP_TO_ADD_NAME = "IDS_TAP_TO_ADD_NAME";
            
            public const string IDS_TAP_TO_EDIT = "IDS_TAP_TO_EDIT";
            
            public const string IDS_TELLFRIENDS = "IDS_TELLFRIENDS";
            
            public const string IDS_TELLFRIENDS_MAIL_SUB = "IDS_TELLFRIENDS_MAIL_SUB";
            
            public const string IDS_TELLFRIENDS_SENTENCE1 = "IDS_TELLFRIENDS_SENTENCE1";
            
            public const string IDS_TELLFRIENDS_SENTENCE2 = "IDS_TELLFRIENDS_SENTENCE2";
            
            public const string IDS_TELLFRIENDS_SENTENCE3 = "IDS_TELLFRIENDS_SENTENCE3";
            
            public const string IDS_TELLFRIENDS_SMS = "IDS_TELLFRIENDS_SMS";
            
            public const string IDS_TELLFRIENDS_SOCIALNETWORK = "IDS_TELLFRIENDS_SOCIALNETWORK";
            
            public const string IDS_TELLFRIENDS_TITLE = "IDS_TELLFRIENDS_TITLE";
            
            public const string IDS_TUTO_COMPARE = "IDS_TUTO_COMPARE";
            
            public const string IDS_TUTO_DRAWONVIDEO = "IDS_TUTO_DRAWONVIDEO";
            
            public const string IDS_TUTO_FULLSCREEN = "IDS_TUTO_FULLSCREEN";
            
            public const string IDS_TUTO_LEFTRIGHT = "IDS_TUTO_LEFTRIGHT";
            
            public const string IDS_TUTO_PINCH = "IDS_TUTO_PINCH";
            
            public const string IDS_TUTO_STILLSHOT = "IDS_TUTO_STILLSHOT";
            
            public const string IDS_TUTO_UPDOWN = "IDS_TUTO_UPDOWN";
            
            public const string IDS_UNABLE_TO_SHARE = "IDS_UNABLE_TO_SHARE";
            
            public const string IDS_UNABLE_TO_SHARE_TITLE = "IDS_UNABLE_TO_SHARE_TITLE";
            
            public const string IDS_UP_TO_DATE = "IDS_UP_TO_DATE";
            
            public const string IDS_UPGRADE_TO_ADD_COLLECTIONS = "IDS_UPGRADE_TO_ADD_COLLECTIONS";
            
            public const string IDS_UPLOAD_TO = "IDS_UPLOAD_TO";
            
            public const string IDS_UPLOADING = "IDS_UPLOADING";
            
            public const string IDS_VALIDITY_UNLIMITED = "IDS_VALIDITY_UNLIMITED";
            
            public const string IDS_VERSION = "IDS_VERSION";
            
            public const string IDS_VIDEO = "IDS_VIDEO";
            
            public const string IDS_VIDEO_IMPORTER_ALREADY_OPENED = "IDS_VIDEO_IMPORTER_ALREADY_OPENED";
            
            public const string IDS_VIDEO_IMPORTER_FAILED = "IDS_VIDEO_IMPORTER_FAILED";
            
            public const string IDS_VIDEO_IMPORTER_IMPORTING = "IDS_VIDEO_IMPORTER_IMPORTING";
            
            public const string IDS_VIDEO_IMPORTER_SUCCESS = "IDS_VIDEO_IMPORTER_SUCCESS";
            
            public const string IDS_VIDEO_IMPORTER_SUCCESSES = "IDS_VIDEO_IMPORTER_SUCCESSES";
            
            public const string IDS_VIDEO_IMPORTER_USE = "IDS_VIDEO_IMPORTER_USE";
            
            public const string IDS_IMPORTOPTION_CAMERAROLL = "IDS_IMPORTOPTION_CAMERAROLL";
            
            public const string IDS_IMPORTOPTION_NAS = "IDS_IMPORTOPTION_NAS";
            
            public const string IDS_VIDEO_NOT_PUBLISHED = "IDS_VIDEO_NOT_PUBLISHED";
            
            public const string IDS_VIDEO_TRIMMER_FAILED = "IDS_VIDEO_TRIMMER_FAILED";
            
            public const string IDS_VIDEO_TRIMMER_IMPORTING = "IDS_VIDEO_TRIMMER_IMPORTING";
            
            public const string IDS_VIDEO_TRIMMER_SUCCESS = "IDS_VIDEO_TRIMMER_SUCCESS";
            
            public const string IDS_VIDEO_TRIMMER_USE = "IDS_VIDEO_TRIMMER_USE";
            
            public const string IDS_VIDEOS = "IDS_VIDEOS";
            
            public const string IDS_WARNING_MSG_CANNOTEXPORT_MEDIALESS = "IDS_WARNING_MSG_CANNOTEXPORT_MEDIALESS";
            
            public const string IDS_WARNING_MSG_CANNOTOPENTAGGER_LOCKED = "IDS_WARNING_MSG_CANNOTOPENTAGGER_LOCKED";
            
            public const string IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED = "IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED";
            
            public const string IDS_WARNING_MSG_CANNOTMULMOVETOCOL_LOCKED = "IDS_WARNING_MSG_CANNOTMULMOVETOCOL_LOCKED";
            
            public const string IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESS = "IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESS";
            
            public const string IDS_WARNING_TITLE_CANNOTEXPORTROLL = "IDS_WARNING_TITLE_CANNOTEXPORTROLL";
            
            public const string IDS_WARNING_TITLE_CANNOTOPENTAGGER = "IDS_WARNING_TITLE_CANNOTOPENTAGGER";
            
            public const string IDS_WHERE_TO_KEEP = "IDS_WHERE_TO_KEEP";
            
            public const string IDS_X_GROUPS = "IDS_X_GROUPS";
            
            public const string IDS_X_VIDEOS = "IDS_X_VIDEOS";
            
            public const string IDS_X_EVENTS = "IDS_X_EVENTS";
            
            public const string IDS_X_VIDEOS_SELECTED = "IDS_X_VIDEOS_SELECTED";
        }
        
        public static string IDS_0_REMOVED_FROM_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_0_REMOVED_FROM_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_1_ADDED_TO_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_1_ADDED_TO_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_1_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_1_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_1_GROUP {
            get {
                return ResourceManager.GetString("IDS_1_GROUP", _resourceCulture);
            }
        }
        
        public static string IDS_1_REMOVED_FROM_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_1_REMOVED_FROM_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_1_SUBSCRIPTION {
            get {
                return ResourceManager.GetString("IDS_1_SUBSCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_1_VIDEO {
            get {
                return ResourceManager.GetString("IDS_1_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_1_EVENT {
            get {
                return ResourceManager.GetString("IDS_1_EVENT", _resourceCulture);
            }
        }
        
        public static string IDS_1_VIDEO_SELECTED {
            get {
                return ResourceManager.GetString("IDS_1_VIDEO_SELECTED", _resourceCulture);
            }
        }
        
        public static string IDS_1_VIEW {
            get {
                return ResourceManager.GetString("IDS_1_VIEW", _resourceCulture);
            }
        }
        
        public static string IDS_ABOUT_DOCUMENT {
            get {
                return ResourceManager.GetString("IDS_ABOUT_DOCUMENT", _resourceCulture);
            }
        }
        
        public static string IDS_ABOUT_US {
            get {
                return ResourceManager.GetString("IDS_ABOUT_US", _resourceCulture);
            }
        }
        
        public static string IDS_ACCESS_TYPE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_ACCESS_TYPE_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_ACCESS_TYPE_DESCRIPTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_ACCESS_TYPE_DESCRIPTION_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_ACCESS_TYPE_TITLE {
            get {
                return ResourceManager.GetString("IDS_ACCESS_TYPE_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_ACTION_DELETE {
            get {
                return ResourceManager.GetString("IDS_ACTION_DELETE", _resourceCulture);
            }
        }
        
        public static string IDS_ACTION_EXPORTTV {
            get {
                return ResourceManager.GetString("IDS_ACTION_EXPORTTV", _resourceCulture);
            }
        }
        
        public static string IDS_ACTION_MOVETO {
            get {
                return ResourceManager.GetString("IDS_ACTION_MOVETO", _resourceCulture);
            }
        }
        
        public static string IDS_ACTION_SHARE {
            get {
                return ResourceManager.GetString("IDS_ACTION_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_ADD_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_ADD_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_ADDEDTOFAVORITES {
            get {
                return ResourceManager.GetString("IDS_ADDEDTOFAVORITES", _resourceCulture);
            }
        }
        
        public static string IDS_ADDTOFAVORITES {
            get {
                return ResourceManager.GetString("IDS_ADDTOFAVORITES", _resourceCulture);
            }
        }
        
        public static string IDS_ALL_VIDEOS_OF {
            get {
                return ResourceManager.GetString("IDS_ALL_VIDEOS_OF", _resourceCulture);
            }
        }
        
        public static string IDS_ALREADY_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_ALREADY_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_APP_FOR_ANDROID {
            get {
                return ResourceManager.GetString("IDS_APP_FOR_ANDROID", _resourceCulture);
            }
        }
        
        public static string IDS_APP_FOR_IOS {
            get {
                return ResourceManager.GetString("IDS_APP_FOR_IOS", _resourceCulture);
            }
        }
        
        public static string IDS_BLE_NOTAUTHORIZED {
            get {
                return ResourceManager.GetString("IDS_BLE_NOTAUTHORIZED", _resourceCulture);
            }
        }
        
        public static string IDS_BLE_NOTPOWERED {
            get {
                return ResourceManager.GetString("IDS_BLE_NOTPOWERED", _resourceCulture);
            }
        }
        
        public static string IDS_BLE_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_BLE_NOTSUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERA_NO_ACCESS_ERROR {
            get {
                return ResourceManager.GetString("IDS_CAMERA_NO_ACCESS_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERA_NO_ACCESS_ERROR_DETAIL {
            get {
                return ResourceManager.GetString("IDS_CAMERA_NO_ACCESS_ERROR_DETAIL", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_ALLOW_USE {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_ALLOW_USE", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_DOWNLOADING_MSG {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_DOWNLOADING_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_ERROR {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_ERROR_FULL {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_ERROR_FULL", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_EXPORT_ERROR {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_EXPORT_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_EXPORT_INCOMPATIBLE {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_EXPORT_INCOMPATIBLE", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_EXPORT_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_EXPORT_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_NOTLOCAL_MSG {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_NOTLOCAL_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_NOTLOCAL_TITLE {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_NOTLOCAL_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_SAVE {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_SAVE", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_SAVING {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_SAVING", _resourceCulture);
            }
        }
        
        public static string IDS_CAMERAROLL_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_CAMERAROLL_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_CANCEL {
            get {
                return ResourceManager.GetString("IDS_CANCEL", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_ADD_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_CANNOT_ADD_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_ADD_COLLECTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_CANNOT_ADD_COLLECTION_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_DELETE_STILLSHOT_MATCH_IS_LOCKED {
            get {
                return ResourceManager.GetString("IDS_CANNOT_DELETE_STILLSHOT_MATCH_IS_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_DELETE_STILLSHOTS_MATCH_IS_LOCKED {
            get {
                return ResourceManager.GetString("IDS_CANNOT_DELETE_STILLSHOTS_MATCH_IS_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_EDIT_STILLSHOT {
            get {
                return ResourceManager.GetString("IDS_CANNOT_EDIT_STILLSHOT", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_EDIT_STILLSHOT_MATCH_IS_LOCKED {
            get {
                return ResourceManager.GetString("IDS_CANNOT_EDIT_STILLSHOT_MATCH_IS_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH_NEED_CONFIGURATION {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH_NEED_CONFIGURATION", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH_STORAGE_FULL_INCREASE {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH_STORAGE_FULL_INCREASE", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH_STORAGE_FULL_UPGRADE {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH_STORAGE_FULL_UPGRADE", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_EXTEND {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_EXTEND", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_UPGRADE {
            get {
                return ResourceManager.GetString("IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_UPGRADE", _resourceCulture);
            }
        }
        
        public static string IDS_CANNOT_RETRIEVE_LINK_TITLE {
            get {
                return ResourceManager.GetString("IDS_CANNOT_RETRIEVE_LINK_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CAPTURE_TO {
            get {
                return ResourceManager.GetString("IDS_CAPTURE_TO", _resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_CHANNEL {
            get {
                return ResourceManager.GetString("IDS_CHANGE_CHANNEL", _resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_CHANGE_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_CREATION_FAILED {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_CREATION_FAILED", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_EXPIRED {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_EXPIRED", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_EXPIRED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_EXPIRED_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_HEADER_TITLE {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_HEADER_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_LOCKED {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_NAME {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_QUOTA {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_QUOTA", _resourceCulture);
            }
        }
        
        public static string IDS_CHANNEL_STATUS {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_STATUS", _resourceCulture);
            }
        }
        
        public static string IDS_CLOSE {
            get {
                return ResourceManager.GetString("IDS_CLOSE", _resourceCulture);
            }
        }
        
        public static string IDS_CLOUD_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_CLOUD_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_CLOUD_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_CLOUD_COLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_COLLECTION_NAME_ALREADY_IN_USE {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_NAME_ALREADY_IN_USE", _resourceCulture);
            }
        }
        
        public static string IDS_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_COLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIGURE {
            get {
                return ResourceManager.GetString("IDS_CONFIGURE", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_DOCUMENT {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_DOCUMENT", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_N_DOCUMENTS {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_N_DOCUMENTS", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_DELETE_SEGMENT {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_DELETE_SEGMENT", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_LOGOUT_MSG {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_LOGOUT_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_CONFIRM_LOGOUT_TITLE {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_LOGOUT_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CONNECTION_ERROR {
            get {
                return ResourceManager.GetString("IDS_CONNECTION_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_CONTINUE", _resourceCulture);
            }
        }
        
        public static string IDS_CREATE {
            get {
                return ResourceManager.GetString("IDS_CREATE", _resourceCulture);
            }
        }
        
        public static string IDS_CREATE_CHANNEL_BUTTON {
            get {
                return ResourceManager.GetString("IDS_CREATE_CHANNEL_BUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_CREATE_CHANNEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_CREATE_CHANNEL_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_CREATE_CHANNEL_TITLE {
            get {
                return ResourceManager.GetString("IDS_CREATE_CHANNEL_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_CREATE_COLLECTION_NOT_ALLOWED {
            get {
                return ResourceManager.GetString("IDS_CREATE_COLLECTION_NOT_ALLOWED", _resourceCulture);
            }
        }
        
        public static string IDS_RENMEVIK_BLOG {
            get {
                return ResourceManager.GetString("IDS_RENMEVIK_BLOG", _resourceCulture);
            }
        }
        
        public static string IDS_DATADEVICEPRX_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_DATADEVICEPRX_NOTSUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_DATADEVICEPRX_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_DATADEVICEPRX_UNKNOWN", _resourceCulture);
            }
        }
        
        public static string IDS_DEFAULT_EMAIL {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_EMAIL", _resourceCulture);
            }
        }
        
        public static string IDS_DELETE {
            get {
                return ResourceManager.GetString("IDS_DELETE", _resourceCulture);
            }
        }
        
        public static string IDS_DELETE_AUDIO_COMMENT {
            get {
                return ResourceManager.GetString("IDS_DELETE_AUDIO_COMMENT", _resourceCulture);
            }
        }
        
        public static string IDS_DELETE_CLOUD_COLLECTION_CONFIRMATION {
            get {
                return ResourceManager.GetString("IDS_DELETE_CLOUD_COLLECTION_CONFIRMATION", _resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM", _resourceCulture);
            }
        }
        
        public static string IDS_DELETE_N_ITEM {
            get {
                return ResourceManager.GetString("IDS_DELETE_N_ITEM", _resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_DESELECT {
            get {
                return ResourceManager.GetString("IDS_DESELECT", _resourceCulture);
            }
        }
        
        public static string IDS_DESELECT_ALL {
            get {
                return ResourceManager.GetString("IDS_DESELECT_ALL", _resourceCulture);
            }
        }
        
        public static string IDS_DEVICE_DISCONNECTED {
            get {
                return ResourceManager.GetString("IDS_DEVICE_DISCONNECTED", _resourceCulture);
            }
        }
        
        public static string IDS_DEVICE_INCOMPATIBLE {
            get {
                return ResourceManager.GetString("IDS_DEVICE_INCOMPATIBLE", _resourceCulture);
            }
        }
        
        public static string IDS_DEVICECONNECTED {
            get {
                return ResourceManager.GetString("IDS_DEVICECONNECTED", _resourceCulture);
            }
        }
        
        public static string IDS_DISCLAIMER {
            get {
                return ResourceManager.GetString("IDS_DISCLAIMER", _resourceCulture);
            }
        }
        
        public static string IDS_DISPLAYDRAWING_OPTION {
            get {
                return ResourceManager.GetString("IDS_DISPLAYDRAWING_OPTION", _resourceCulture);
            }
        }
        
        public static string IDS_DOCEDITOR_SIZERES {
            get {
                return ResourceManager.GetString("IDS_DOCEDITOR_SIZERES", _resourceCulture);
            }
        }
        
        public static string IDS_DOCUMENT {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT", _resourceCulture);
            }
        }
        
        public static string IDS_DONE {
            get {
                return ResourceManager.GetString("IDS_DONE", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOAD {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOAD_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOAD_SUCCESSES {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD_SUCCESSES", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOAD_SUCCESSESTO {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD_SUCCESSESTO", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOAD_SUCCESSTO {
            get {
                return ResourceManager.GetString("IDS_DOWNLOAD_SUCCESSTO", _resourceCulture);
            }
        }
        
        public static string IDS_DOWNLOADING {
            get {
                return ResourceManager.GetString("IDS_DOWNLOADING", _resourceCulture);
            }
        }
        
        public static string IDS_DRAWING_TOOL_SELECT {
            get {
                return ResourceManager.GetString("IDS_DRAWING_TOOL_SELECT", _resourceCulture);
            }
        }
        
        public static string IDS_EDIT {
            get {
                return ResourceManager.GetString("IDS_EDIT", _resourceCulture);
            }
        }
        
        public static string IDS_EDIT_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_EDIT_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_EDIT_NAME {
            get {
                return ResourceManager.GetString("IDS_EDIT_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_EMAIL {
            get {
                return ResourceManager.GetString("IDS_EMAIL", _resourceCulture);
            }
        }
        
        public static string IDS_EMPTY {
            get {
                return ResourceManager.GetString("IDS_EMPTY", _resourceCulture);
            }
        }
        
        public static string IDS_ENABLE_SOUNDS_OPTION {
            get {
                return ResourceManager.GetString("IDS_ENABLE_SOUNDS_OPTION", _resourceCulture);
            }
        }
        
        public static string IDS_END_DATE {
            get {
                return ResourceManager.GetString("IDS_END_DATE", _resourceCulture);
            }
        }
        
        public static string IDS_END_OF_LIFE {
            get {
                return ResourceManager.GetString("IDS_END_OF_LIFE", _resourceCulture);
            }
        }
        
        public static string IDS_END_PRESENTATION {
            get {
                return ResourceManager.GetString("IDS_END_PRESENTATION", _resourceCulture);
            }
        }
        
        public static string IDS_ERROR_DOWNLOADING_NO_RIGHTS {
            get {
                return ResourceManager.GetString("IDS_ERROR_DOWNLOADING_NO_RIGHTS", _resourceCulture);
            }
        }
        
        public static string IDS_ERROR_SHARELINK_NO_RIGHTS {
            get {
                return ResourceManager.GetString("IDS_ERROR_SHARELINK_NO_RIGHTS", _resourceCulture);
            }
        }

        public static string IDS_ERROR_DOWNLOADING_NO_RIGHTS_MULTIPULL {
            get {
                return ResourceManager.GetString("IDS_ERROR_DOWNLOADING_NO_RIGHTS_MULTIPULL", _resourceCulture);
            }
        }
        
        public static string IDS_ERROR_DOWNLOADING_NO_RIGHTS_PULL {
            get {
                return ResourceManager.GetString("IDS_ERROR_DOWNLOADING_NO_RIGHTS_PULL", _resourceCulture);
            }
        }
        
        public static string IDS_EULA_TITLE {
            get {
                return ResourceManager.GetString("IDS_EULA_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_EXIT {
            get {
                return ResourceManager.GetString("IDS_EXIT", _resourceCulture);
            }
        }
        
        public static string IDS_EXPIRED {
            get {
                return ResourceManager.GetString("IDS_EXPIRED", _resourceCulture);
            }
        }
        
        public static string IDS_FAVORITES {
            get {
                return ResourceManager.GetString("IDS_FAVORITES", _resourceCulture);
            }
        }
        
        public static string IDS_FINISHED {
            get {
                return ResourceManager.GetString("IDS_FINISHED", _resourceCulture);
            }
        }
        
        public static string IDS_GIFT_APP {
            get {
                return ResourceManager.GetString("IDS_GIFT_APP", _resourceCulture);
            }
        }

        public static string IDS_HD_HIGHSPEED_RECORDING_PROFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_HD_HIGHSPEED_RECORDING_PROFILE_DESCRIPTION", _resourceCulture);
            }
        }

        public static string IDS_HD_HIGHSPEED_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_HD_HIGHSPEED_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_HD_IMAGE_RECORDING_PROFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_HD_IMAGE_RECORDING_PROFILE_DESCRIPTION", _resourceCulture);
            }
        }

        public static string IDS_HD_IMAGE_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_HD_IMAGE_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_HD_MOTION_RECORDING_PROFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_HD_MOTION_RECORDING_PROFILE_DESCRIPTION", _resourceCulture);
            }
        }

        public static string IDS_HD_MOTION_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_HD_MOTION_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_GENERIC_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_GENERIC_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_4K_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_4K_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_IFRAME_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_IFRAME_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_HINT_TYPESOMETEXT {
            get {
                return ResourceManager.GetString("IDS_HINT_TYPESOMETEXT", _resourceCulture);
            }
        }
        
        public static string IDS_IMPORTFROMGALLERY_CANCELED {
            get {
                return ResourceManager.GetString("IDS_IMPORTFROMGALLERY_CANCELED", _resourceCulture);
            }
        }
        
        public static string IDS_IMPORTFROMGALLERY_FAILED {
            get {
                return ResourceManager.GetString("IDS_IMPORTFROMGALLERY_FAILED", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TEXT1 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TEXT1", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TEXT2 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TEXT2", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TEXT3 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TEXT3", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TEXT4 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TEXT4", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TITLE1 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TITLE1", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TITLE2 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TITLE2", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TITLE3 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TITLE3", _resourceCulture);
            }
        }
        
        public static string IDS_INTRO_TITLE4 {
            get {
                return ResourceManager.GetString("IDS_INTRO_TITLE4", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ADD {
            get {
                return ResourceManager.GetString("IDS_IPC_ADD", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ADD_CAMERA {
            get {
                return ResourceManager.GetString("IDS_IPC_ADD_CAMERA", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_CAMERAID {
            get {
                return ResourceManager.GetString("IDS_IPC_CAMERAID", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_CHOOSE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_CHOOSE_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_CONNECTION_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_IPC_CONNECTION_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_LIVEDELAY_TITLE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_LIVEDELAY_TITLE_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_LIVEDELAY_MSG_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_LIVEDELAY_MSG_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_LIVEDELAY_SMALL_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_LIVEDELAY_SMALL_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_LIVEDELAY_MEDIUM_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_LIVEDELAY_MEDIUM_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_LIVEDELAY_LARGE_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_LIVEDELAY_LARGE_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_MEASUREUNIT_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_MEASUREUNIT_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_DRAWINGTOOLS_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_DRAWINGTOOLS_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ENCODING_PROFILE {
            get {
                return ResourceManager.GetString("IDS_IPC_ENCODING_PROFILE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ENCODING_PROFILE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_ENCODING_PROFILE_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_ENCODING_PROFILE_NO_TOKEN {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_ENCODING_PROFILE_NO_TOKEN", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_EXIST {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_ENCODING_PROFILE_NOT_EXIST", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_ENCODING_PROFILE_NOT_FOUND", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_ENCODING_PROFILE_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_ENCODING_PROFILE_NOT_SUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_NO_CAMERA {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_NO_CAMERA", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_STREAM_URL_NULL {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_STREAM_URL_NULL", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_ERROR_UNREACHABLE {
            get {
                return ResourceManager.GetString("IDS_IPC_ERROR_UNREACHABLE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_FORGET {
            get {
                return ResourceManager.GetString("IDS_IPC_FORGET", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_FORGET_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_FORGET_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_IPV4 {
            get {
                return ResourceManager.GetString("IDS_IPC_IPV4", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_IPV4_AUTOMATIC {
            get {
                return ResourceManager.GetString("IDS_IPC_IPV4_AUTOMATIC", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_LIVE_RECORDER {
            get {
                return ResourceManager.GetString("IDS_IPC_LIVE_RECORDER", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_MANUAL_EDITION {
            get {
                return ResourceManager.GetString("IDS_IPC_MANUAL_EDITION", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_MANUFACTURER {
            get {
                return ResourceManager.GetString("IDS_IPC_MANUFACTURER", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_MODEL {
            get {
                return ResourceManager.GetString("IDS_IPC_MODEL", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_NO_PROFILE {
            get {
                return ResourceManager.GetString("IDS_IPC_NO_PROFILE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_PASSWORD {
            get {
                return ResourceManager.GetString("IDS_IPC_PASSWORD", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_REFRESH {
            get {
                return ResourceManager.GetString("IDS_IPC_REFRESH", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_REFRESHING {
            get {
                return ResourceManager.GetString("IDS_IPC_REFRESHING", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_SCAN {
            get {
                return ResourceManager.GetString("IDS_IPC_SCAN", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_SCANNING {
            get {
                return ResourceManager.GetString("IDS_IPC_SCANNING", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_SECURED_CONNECTION {
            get {
                return ResourceManager.GetString("IDS_IPC_SECURED_CONNECTION", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_SECURED_CONNECTION_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_SECURED_CONNECTION_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_TITLE {
            get {
                return ResourceManager.GetString("IDS_IPC_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_UNAUTHORIZED {
            get {
                return ResourceManager.GetString("IDS_IPC_UNAUTHORIZED", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_UNAUTHORIZED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_UNAUTHORIZED_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_UNREACHABLE {
            get {
                return ResourceManager.GetString("IDS_IPC_UNREACHABLE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_UNREACHABLE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_IPC_UNREACHABLE_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_USER_LABEL {
            get {
                return ResourceManager.GetString("IDS_IPC_USER_LABEL", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_USER_LABEL_HINT {
            get {
                return ResourceManager.GetString("IDS_IPC_USER_LABEL_HINT", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_USERNAME {
            get {
                return ResourceManager.GetString("IDS_IPC_USERNAME", _resourceCulture);
            }
        }
        
        public static string IDS_IPC_X_TITLE {
            get {
                return ResourceManager.GetString("IDS_IPC_X_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_CHOOSE_LOCATION {
            get {
                return ResourceManager.GetString("IDS_NAS_CHOOSE_LOCATION", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_ADD_LOCATION {
            get {
                return ResourceManager.GetString("IDS_NAS_ADD_LOCATION", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_SERVERNAME {
            get {
                return ResourceManager.GetString("IDS_NAS_SERVERNAME", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_SECURED_CONNECTION_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_NAS_SECURED_CONNECTION_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_FORGET {
            get {
                return ResourceManager.GetString("IDS_NAS_FORGET", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_LOCATIONS {
            get {
                return ResourceManager.GetString("IDS_NAS_LOCATIONS", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_ERROR {
            get {
                return ResourceManager.GetString("IDS_NAS_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_NORESOURCE {
            get {
                return ResourceManager.GetString("IDS_NAS_NORESOURCE", _resourceCulture);
            }
        }
        
        public static string IDS_NAS_ILLFORMED_SERVER {
            get {
                return ResourceManager.GetString("IDS_NAS_ILLFORMED_SERVER", _resourceCulture);
            }
        }
        
        public static string IDS_KEY_POSITION {
            get {
                return ResourceManager.GetString("IDS_KEY_POSITION", _resourceCulture);
            }
        }
        
        public static string IDS_LANGUAGE {
            get {
                return ResourceManager.GetString("IDS_LANGUAGE", _resourceCulture);
            }
        }
        
        public static string IDS_LAST_NAME {
            get {
                return ResourceManager.GetString("IDS_LAST_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_LINK_COPIED {
            get {
                return ResourceManager.GetString("IDS_LINK_COPIED", _resourceCulture);
            }
        }
        
        public static string IDS_LINK_MISSING {
            get {
                return ResourceManager.GetString("IDS_LINK_MISSING", _resourceCulture);
            }
        }
        
        public static string IDS_LINK_NO_ACCESS {
            get {
                return ResourceManager.GetString("IDS_LINK_NO_ACCESS", _resourceCulture);
            }
        }
        
        public static string IDS_LOADING {
            get {
                return ResourceManager.GetString("IDS_LOADING", _resourceCulture);
            }
        }
        
        public static string IDS_LOADMORE {
            get {
                return ResourceManager.GetString("IDS_LOADMORE", _resourceCulture);
            }
        }
        
        public static string IDS_LOCAL_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_LOCAL_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_LOG_IN {
            get {
                return ResourceManager.GetString("IDS_LOG_IN", _resourceCulture);
            }
        }
        
        public static string IDS_LOG_OUT {
            get {
                return ResourceManager.GetString("IDS_LOG_OUT", _resourceCulture);
            }
        }
        
        public static string IDS_LOGGING_IN {
            get {
                return ResourceManager.GetString("IDS_LOGGING_IN", _resourceCulture);
            }
        }
        
        public static string IDS_LOGIN {
            get {
                return ResourceManager.GetString("IDS_LOGIN", _resourceCulture);
            }
        }
        
        public static string IDS_LOGIN_FAILED {
            get {
                return ResourceManager.GetString("IDS_LOGIN_FAILED", _resourceCulture);
            }
        }
        
        public static string IDS_LOGOUT_NOT_POSSIBLE {
            get {
                return ResourceManager.GetString("IDS_LOGOUT_NOT_POSSIBLE", _resourceCulture);
            }
        }
        
        public static string IDS_MAKEAVAILABLEOFFLINE_BUTTON {
            get {
                return ResourceManager.GetString("IDS_MAKEAVAILABLEOFFLINE_BUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_MSG {
            get {
                return ResourceManager.GetString("IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_TITLE {
            get {
                return ResourceManager.GetString("IDS_MAKEAVAILABLEOFFLINE_NOTSYNCYET_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MATCHHUB_KEEPONDEVICE {
            get {
                return ResourceManager.GetString("IDS_MATCHHUB_KEEPONDEVICE", _resourceCulture);
            }
        }
        
        public static string IDS_MATCHNAV_EVENTCOUNT {
            get {
                return ResourceManager.GetString("IDS_MATCHNAV_EVENTCOUNT", _resourceCulture);
            }
        }
        
        public static string IDS_MENU_ITEM_SHARE {
            get {
                return ResourceManager.GetString("IDS_MENU_ITEM_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_MICROPHONE_NO_ACCESS_ERROR {
            get {
                return ResourceManager.GetString("IDS_MICROPHONE_NO_ACCESS_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_MICROPHONE_NO_ACCESS_ERROR_DETAIL {
            get {
                return ResourceManager.GetString("IDS_MICROPHONE_NO_ACCESS_ERROR_DETAIL", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_DOWNLOAD_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_DOWNLOAD_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_DOWNLOAD_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_DOWNLOAD_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_PUBLISH_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_PUBLISH_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_SHARE_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_SHARE_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_SHARE_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_SHARE_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE {
            get {
                return ResourceManager.GetString("IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_MOVE {
            get {
                return ResourceManager.GetString("IDS_MOVE", _resourceCulture);
            }
        }
        
        public static string IDS_MOVETO_ELLIPSIS {
            get {
                return ResourceManager.GetString("IDS_MOVETO_ELLIPSIS", _resourceCulture);
            }
        }
        
        public static string IDS_MYCOLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_MYCOLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_MYRENMEVIKREQUIRED {
            get {
                return ResourceManager.GetString("IDS_MYRENMEVIKREQUIRED", _resourceCulture);
            }
        }
        
        public static string IDS_MYVIDEOS {
            get {
                return ResourceManager.GetString("IDS_MYVIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_N_ADDED_TO_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_N_ADDED_TO_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_N_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_N_COLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_N_REMOVED_FROM_FAVORITE {
            get {
                return ResourceManager.GetString("IDS_N_REMOVED_FROM_FAVORITE", _resourceCulture);
            }
        }
        
        public static string IDS_N_SUBSCRIPTIONS {
            get {
                return ResourceManager.GetString("IDS_N_SUBSCRIPTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_N_VIEWS {
            get {
                return ResourceManager.GetString("IDS_N_VIEWS", _resourceCulture);
            }
        }
        
        public static string IDS_NAME {
            get {
                return ResourceManager.GetString("IDS_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_NAVIGATION_TREE_ROOT {
            get {
                return ResourceManager.GetString("IDS_NAVIGATION_TREE_ROOT", _resourceCulture);
            }
        }
        
        public static string IDS_NEW_APP_VERSION {
            get {
                return ResourceManager.GetString("IDS_NEW_APP_VERSION", _resourceCulture);
            }
        }
        
        public static string IDS_NEW_CLOUD_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_NEW_CLOUD_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT1 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT1", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT2 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT2", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT3 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT3", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT4 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT4", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT5 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT5", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TEXT6 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TEXT6", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE1 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE1", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE2 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE2", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE3 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE3", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE4 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE4", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE5 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE5", _resourceCulture);
            }
        }
        
        public static string IDS_NEWINTRO_TITLE6 {
            get {
                return ResourceManager.GetString("IDS_NEWINTRO_TITLE6", _resourceCulture);
            }
        }
        
        public static string IDS_NEXT {
            get {
                return ResourceManager.GetString("IDS_NEXT", _resourceCulture);
            }
        }
        
        public static string IDS_NO_BRANDED_CHANNEL {
            get {
                return ResourceManager.GetString("IDS_NO_BRANDED_CHANNEL", _resourceCulture);
            }
        }
        
        public static string IDS_NO_CLOUD_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_NO_CLOUD_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_NO_CLOUD_COLLECTION_HINT {
            get {
                return ResourceManager.GetString("IDS_NO_CLOUD_COLLECTION_HINT", _resourceCulture);
            }
        }
        
        public static string IDS_NO_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_NO_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_NO_RESULT {
            get {
                return ResourceManager.GetString("IDS_NO_RESULT", _resourceCulture);
            }
        }
        
        public static string IDS_NO_UPLOAD_RIGHTS {
            get {
                return ResourceManager.GetString("IDS_NO_UPLOAD_RIGHTS", _resourceCulture);
            }
        }

        public static string IDS_NO_INTERNET_FOR_REMOTE_ACCESS {
            get {
                return ResourceManager.GetString("IDS_NO_INTERNET_FOR_REMOTE_ACCESS", _resourceCulture);
            }
        }

        public static string IDS_NO_VIDEO_YET {
            get {
                return ResourceManager.GetString("IDS_NO_VIDEO_YET", _resourceCulture);
            }
        }
        
        public static string IDS_NO_VIDEOS {
            get {
                return ResourceManager.GetString("IDS_NO_VIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_NODEVICEDETECTED {
            get {
                return ResourceManager.GetString("IDS_NODEVICEDETECTED", _resourceCulture);
            }
        }
        
        public static string IDS_NODOWNLOADRIGHTS {
            get {
                return ResourceManager.GetString("IDS_NODOWNLOADRIGHTS", _resourceCulture);
            }
        }
        
        public static string IDS_NOTIFICATION_CHANNEL_CONTENT_NAME {
            get {
                return ResourceManager.GetString("IDS_NOTIFICATION_CHANNEL_CONTENT_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_NOTIFICATION_CHANNEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_NOTIFICATION_CHANNEL_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_OK {
            get {
                return ResourceManager.GetString("IDS_OK", _resourceCulture);
            }
        }
        
        public static string IDS_ONLINESTATUS_DESC_NOTSIGNEDIN {
            get {
                return ResourceManager.GetString("IDS_ONLINESTATUS_DESC_NOTSIGNEDIN", _resourceCulture);
            }
        }
        
        public static string IDS_ONLINESTATUS_TITLE_NOTSIGNEDIN {
            get {
                return ResourceManager.GetString("IDS_ONLINESTATUS_TITLE_NOTSIGNEDIN", _resourceCulture);
            }
        }
        
        public static string IDS_OPTIONAL {
            get {
                return ResourceManager.GetString("IDS_OPTIONAL", _resourceCulture);
            }
        }
        
        public static string IDS_PASSWORD {
            get {
                return ResourceManager.GetString("IDS_PASSWORD", _resourceCulture);
            }
        }
        
        public static string IDS_PAUSE_AT_STILLSHOT_OFF {
            get {
                return ResourceManager.GetString("IDS_PAUSE_AT_STILLSHOT_OFF", _resourceCulture);
            }
        }
        
        public static string IDS_PAUSE_AT_STILLSHOT_ON {
            get {
                return ResourceManager.GetString("IDS_PAUSE_AT_STILLSHOT_ON", _resourceCulture);
            }
        }
        
        public static string IDS_PAUSEDVIDEO_OPTION {
            get {
                return ResourceManager.GetString("IDS_PAUSEDVIDEO_OPTION", _resourceCulture);
            }
        }
        
        public static string IDS_PLAY_NEXT {
            get {
                return ResourceManager.GetString("IDS_PLAY_NEXT", _resourceCulture);
            }
        }
        
        public static string IDS_POPULATE_AUTOCOMPLETION {
            get {
                return ResourceManager.GetString("IDS_POPULATE_AUTOCOMPLETION", _resourceCulture);
            }
        }
        
        public static string IDS_POPULATE_STABLENAMESFORMATCH {
            get {
                return ResourceManager.GetString("IDS_POPULATE_STABLENAMESFORMATCH", _resourceCulture);
            }
        }
        
        public static string IDS_POPULATE_STABLENAMESFORSCENE {
            get {
                return ResourceManager.GetString("IDS_POPULATE_STABLENAMESFORSCENE", _resourceCulture);
            }
        }
        
        public static string IDS_POPULATE_STABLENAMESFORSEGMENTS {
            get {
                return ResourceManager.GetString("IDS_POPULATE_STABLENAMESFORSEGMENTS", _resourceCulture);
            }
        }
        
        public static string IDS_PROMOTITLE_TOOLS {
            get {
                return ResourceManager.GetString("IDS_PROMOTITLE_TOOLS", _resourceCulture);
            }
        }
        
        public static string IDS_PROMODESC_TOOLS {
            get {
                return ResourceManager.GetString("IDS_PROMODESC_TOOLS", _resourceCulture);
            }
        }
        
        public static string IDS_PROMOTITLE_SHARE {
            get {
                return ResourceManager.GetString("IDS_PROMOTITLE_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_PROMODESC_SHARE {
            get {
                return ResourceManager.GetString("IDS_PROMODESC_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_PROMOTITLE_CLOUD {
            get {
                return ResourceManager.GetString("IDS_PROMOTITLE_CLOUD", _resourceCulture);
            }
        }
        
        public static string IDS_PROMODESC_CLOUD {
            get {
                return ResourceManager.GetString("IDS_PROMODESC_CLOUD", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_DISCLAIMER {
            get {
                return ResourceManager.GetString("IDS_IAP_DISCLAIMER", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_ACCCOUNTREQUIRED {
            get {
                return ResourceManager.GetString("IDS_IAP_ACCCOUNTREQUIRED", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PRIVACY {
            get {
                return ResourceManager.GetString("IDS_IAP_PRIVACY", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERDAY {
            get {
                return ResourceManager.GetString("IDS_IAP_PERDAY", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERWEEK {
            get {
                return ResourceManager.GetString("IDS_IAP_PERWEEK", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERMONTH {
            get {
                return ResourceManager.GetString("IDS_IAP_PERMONTH", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERYEAR {
            get {
                return ResourceManager.GetString("IDS_IAP_PERYEAR", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERDAYS {
            get {
                return ResourceManager.GetString("IDS_IAP_PERDAYS", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERWEEKS {
            get {
                return ResourceManager.GetString("IDS_IAP_PERWEEKS", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERMONTHS {
            get {
                return ResourceManager.GetString("IDS_IAP_PERMONTHS", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_PERYEARS {
            get {
                return ResourceManager.GetString("IDS_IAP_PERYEARS", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_ERRORAUTHORIZATION {
            get {
                return ResourceManager.GetString("IDS_IAP_ERRORAUTHORIZATION", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_ERRORAPPSTORE {
            get {
                return ResourceManager.GetString("IDS_IAP_ERRORAPPSTORE", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_ERRORDFSERVER {
            get {
                return ResourceManager.GetString("IDS_IAP_ERRORDFSERVER", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_ERRORLOCALDEVICE {
            get {
                return ResourceManager.GetString("IDS_IAP_ERRORLOCALDEVICE", _resourceCulture);
            }
        }
        
        public static string IDS_IAP_CONTACTDFSUPPORT {
            get {
                return ResourceManager.GetString("IDS_IAP_CONTACTDFSUPPORT", _resourceCulture);
            }
        }
        
        public static string IDS_PROMO_LEARNMORE {
            get {
                return ResourceManager.GetString("IDS_PROMO_LEARNMORE", _resourceCulture);
            }
        }
        
        public static string IDS_PROMO_TRYMYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_PROMO_TRYMYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_PROMO_TRYMYRENMEVIK2 {
            get {
                return ResourceManager.GetString("IDS_PROMO_TRYMYRENMEVIK2", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH {
            get {
                return ResourceManager.GetString("IDS_PUBLISH", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_DOWNLOADING_MSG {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_DOWNLOADING_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_NOTLOCAL_MSG {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_NOTLOCAL_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_NOTLOCAL_TITLE {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_NOTLOCAL_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_SUCCESS_MSG {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_SUCCESS_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_ADDKEYWORDBUTTON {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_ADDKEYWORDBUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_FILTERKEYWORDS {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_FILTERKEYWORDS", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_FOOTNOTE {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_FOOTNOTE", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_KEYWORDSLABEL {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_KEYWORDSLABEL", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_KWPREDEFINEDSECTION {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_KWPREDEFINEDSECTION", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_KWSELECTEDSECTION {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_KWSELECTEDSECTION", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_REQUIREDKW {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_REQUIREDKW", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_CANCELMSG {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_CANCELMSG", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_CANCELTITLE {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_CANCELTITLE", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_CHANNELS {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_CHANNELS", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_COLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_ERROR {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_ERROR_NODETAIL {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_ERROR_NODETAIL", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_ERROR_TITLE {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_ERROR_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_ERRORTRYAGAIN {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_ERRORTRYAGAIN", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_NOCONNECTION {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_NOCONNECTION", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_VIDEO {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISHING_VIDEOS {
            get {
                return ResourceManager.GetString("IDS_PUBLISHING_VIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_QUOTA_EXCEEDED {
            get {
                return ResourceManager.GetString("IDS_QUOTA_EXCEEDED", _resourceCulture);
            }
        }
        
        public static string IDS_QUOTA_EXCEEDED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_QUOTA_EXCEEDED_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_RATE_ON_ITUNES {
            get {
                return ResourceManager.GetString("IDS_RATE_ON_ITUNES", _resourceCulture);
            }
        }
        
        public static string IDS_RECORD {
            get {
                return ResourceManager.GetString("IDS_RECORD", _resourceCulture);
            }
        }
        
        public static string IDS_RECORD_FIRST {
            get {
                return ResourceManager.GetString("IDS_RECORD_FIRST", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_APP_SENT_TO_BACKGROUND {
            get {
                return ResourceManager.GetString("IDS_RECORDER_APP_SENT_TO_BACKGROUND", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_DISKFULL_INVALIDFILE {
            get {
                return ResourceManager.GetString("IDS_RECORDER_DISKFULL_INVALIDFILE", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_DISKFULL_VALIDFILE {
            get {
                return ResourceManager.GetString("IDS_RECORDER_DISKFULL_VALIDFILE", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_MAX_DURATION_EXCEEDED {
            get {
                return ResourceManager.GetString("IDS_RECORDER_MAX_DURATION_EXCEEDED", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_UNKNOWN_ERROR {
            get {
                return ResourceManager.GetString("IDS_RECORDER_UNKNOWN_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_RECORDER_UNKNOWN_ERROR_INVALID_FILE_AND_DOCUMENT_HAS_NOT_BEEN_ADDED_TO_LIBRARY {
            get {
                return ResourceManager.GetString("IDS_RECORDER_UNKNOWN_ERROR_INVALID_FILE_AND_DOCUMENT_HAS_NOT_BEEN_ADDED_TO_LIBR" +
                        "ARY", _resourceCulture);
            }
        }
        
        public static string IDS_RECOVERING_FILES {
            get {
                return ResourceManager.GetString("IDS_RECOVERING_FILES", _resourceCulture);
            }
        }
        
        public static string IDS_REMOVEDFROMFAVORITES {
            get {
                return ResourceManager.GetString("IDS_REMOVEDFROMFAVORITES", _resourceCulture);
            }
        }
        
        public static string IDS_REMOVEFROMFAVORITES {
            get {
                return ResourceManager.GetString("IDS_REMOVEFROMFAVORITES", _resourceCulture);
            }
        }
        
        public static string IDS_RENAME {
            get {
                return ResourceManager.GetString("IDS_RENAME", _resourceCulture);
            }
        }
        
        public static string IDS_RENAME_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_RENAME_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_RENAME_SCENE {
            get {
                return ResourceManager.GetString("IDS_RENAME_SCENE", _resourceCulture);
            }
        }
        
        public static string IDS_RENAME_SEGMENT {
            get {
                return ResourceManager.GetString("IDS_RENAME_SEGMENT", _resourceCulture);
            }
        }
        
        public static string IDS_RENEW_MYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_RENEW_MYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO {
            get {
                return ResourceManager.GetString("IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_REPLAY {
            get {
                return ResourceManager.GetString("IDS_REPLAY", _resourceCulture);
            }
        }
        
        public static string IDS_RETRY {
            get {
                return ResourceManager.GetString("IDS_RETRY", _resourceCulture);
            }
        }
        
        public static string IDS_SAVE {
            get {
                return ResourceManager.GetString("IDS_SAVE", _resourceCulture);
            }
        }
        
        public static string IDS_SAVE_COMPARISON {
            get {
                return ResourceManager.GetString("IDS_SAVE_COMPARISON", _resourceCulture);
            }
        }
        
        public static string IDS_SCANNINGFORDEVICE {
            get {
                return ResourceManager.GetString("IDS_SCANNINGFORDEVICE", _resourceCulture);
            }
        }
        
        public static string IDS_SCENE {
            get {
                return ResourceManager.GetString("IDS_SCENE", _resourceCulture);
            }
        }
        
        public static string IDS_SCENE_NAMES_AUTOCOMPLETION {
            get {
                return ResourceManager.GetString("IDS_SCENE_NAMES_AUTOCOMPLETION", _resourceCulture);
            }
        }

        public static string IDS_SD_RECORDING_PROFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_SD_RECORDING_PROFILE_DESCRIPTION", _resourceCulture);
            }
        }

        public static string IDS_SD_RECORDING_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_SD_RECORDING_PROFILE_TITLE", _resourceCulture);
            }
        }

        public static string IDS_SEARCH_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_SEARCH_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_SEARCH_EVENTS {
            get {
                return ResourceManager.GetString("IDS_SEARCH_EVENTS", _resourceCulture);
            }
        }
        
        public static string IDS_SEARCH_VIDEO {
            get {
                return ResourceManager.GetString("IDS_SEARCH_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_SEARCHRESULT {
            get {
                return ResourceManager.GetString("IDS_SEARCHRESULT", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT {
            get {
                return ResourceManager.GetString("IDS_SELECT", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT_ALL {
            get {
                return ResourceManager.GetString("IDS_SELECT_ALL", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT_DESTINATION {
            get {
                return ResourceManager.GetString("IDS_SELECT_DESTINATION", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT_VIDEO {
            get {
                return ResourceManager.GetString("IDS_SELECT_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT_VIDEO_SOURCE {
            get {
                return ResourceManager.GetString("IDS_SELECT_VIDEO_SOURCE", _resourceCulture);
            }
        }
        
        public static string IDS_SELECT_VIDEOS {
            get {
                return ResourceManager.GetString("IDS_SELECT_VIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_SELECTCAPTURESOURCE {
            get {
                return ResourceManager.GetString("IDS_SELECTCAPTURESOURCE", _resourceCulture);
            }
        }
        
        public static string IDS_SELECTDEVICE {
            get {
                return ResourceManager.GetString("IDS_SELECTDEVICE", _resourceCulture);
            }
        }
        
        public static string IDS_SEND_FEEDBACK {
            get {
                return ResourceManager.GetString("IDS_SEND_FEEDBACK", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS {
            get {
                return ResourceManager.GetString("IDS_SETTINGS", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_CAMERA {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_CAMERA", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_HELP {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_HELP", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_NETWORK {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_NETWORK", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_PLAYBACK {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_PLAYBACK", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_REPORTPROBLEM {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_REPORTPROBLEM", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_RESOURCES {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_RESOURCES", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_SHARE {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_USECELLULAR {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_USECELLULAR", _resourceCulture);
            }
        }
        
        public static string IDS_SETTINGS_USECELLULAR_DESC {
            get {
                return ResourceManager.GetString("IDS_SETTINGS_USECELLULAR_DESC", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_CANNOT_FACEBOOK {
            get {
                return ResourceManager.GetString("IDS_SHARE_CANNOT_FACEBOOK", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_CANNOT_SENDMAIL {
            get {
                return ResourceManager.GetString("IDS_SHARE_CANNOT_SENDMAIL", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_CANNOT_SENDMESSAGE {
            get {
                return ResourceManager.GetString("IDS_SHARE_CANNOT_SENDMESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_CANNOT_TWEET {
            get {
                return ResourceManager.GetString("IDS_SHARE_CANNOT_TWEET", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_COPYLINK {
            get {
                return ResourceManager.GetString("IDS_SHARE_COPYLINK", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_DISABLED_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_DISABLED_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_EMAIL {
            get {
                return ResourceManager.GetString("IDS_SHARE_EMAIL", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_FACEBOOK {
            get {
                return ResourceManager.GetString("IDS_SHARE_FACEBOOK", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_CONTENTLINK_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_CONTENTLINK_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_LINK_HTML {
            get {
                return ResourceManager.GetString("IDS_SHARE_LINK_HTML", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_LINK_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_SHARE_LINK_MESSAGE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_LINK_SMS {
            get {
                return ResourceManager.GetString("IDS_SHARE_LINK_SMS", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_LINK_SUBJECT {
            get {
                return ResourceManager.GetString("IDS_SHARE_LINK_SUBJECT", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_LINK_TWITTER {
            get {
                return ResourceManager.GetString("IDS_SHARE_LINK_TWITTER", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNC_BUTTON {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNC_BUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNC_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNC_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNC_NOMYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNC_NOMYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNC_NOMYRENMEVIK_TITLE {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNC_NOMYRENMEVIK_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNC_TITLE {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNC_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNCYET__NOTSCHED_TITLE {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNCYET__NOTSCHED_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNCYET_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNCYET_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_COLNOTSYNCYET_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_COLNOTSYNCYET_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNCYET_NOTSCHED_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNCYET_NOTSCHED_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_COLNOTSYNCYET_NOTSCHED_MSG {
            get {
                return ResourceManager.GetString("IDS_SHARE_COLNOTSYNCYET_NOTSCHED_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_NOTSYNCYET_TITLE {
            get {
                return ResourceManager.GetString("IDS_SHARE_NOTSYNCYET_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_ON_RENMEVIKTV {
            get {
                return ResourceManager.GetString("IDS_SHARE_ON_RENMEVIKTV", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_ONLINE {
            get {
                return ResourceManager.GetString("IDS_SHARE_ONLINE", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_PUBLISH_ON_RENMEVIKTV {
            get {
                return ResourceManager.GetString("IDS_SHARE_PUBLISH_ON_RENMEVIKTV", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_SHARING {
            get {
                return ResourceManager.GetString("IDS_SHARE_SHARING", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_SMS {
            get {
                return ResourceManager.GetString("IDS_SHARE_SMS", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_STILL_SHOT_TEXT {
            get {
                return ResourceManager.GetString("IDS_SHARE_STILL_SHOT_TEXT", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_SYNCNOW_BUTTON {
            get {
                return ResourceManager.GetString("IDS_SHARE_SYNCNOW_BUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_TITLE_DISABLED {
            get {
                return ResourceManager.GetString("IDS_SHARE_TITLE_DISABLED", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_TWITTER {
            get {
                return ResourceManager.GetString("IDS_SHARE_TWITTER", _resourceCulture);
            }
        }
        
        public static string IDS_SHARE_VIEW {
            get {
                return ResourceManager.GetString("IDS_SHARE_VIEW", _resourceCulture);
            }
        }
        
        public static string IDS_SHOWHELP_OPTION {
            get {
                return ResourceManager.GetString("IDS_SHOWHELP_OPTION", _resourceCulture);
            }
        }
        
        public static string IDS_SIGN_UP {
            get {
                return ResourceManager.GetString("IDS_SIGN_UP", _resourceCulture);
            }
        }
        
        public static string IDS_SIGNIN_OTHERACCOUNT {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_OTHERACCOUNT", _resourceCulture);
            }
        }
        
        public static string IDS_SIGNIN_HAVEANACCOUNT {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_HAVEANACCOUNT", _resourceCulture);
            }
        }
        
        public static string IDS_SIGNUP_BUTTON {
            get {
                return ResourceManager.GetString("IDS_SIGNUP_BUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_SMARTCLOUD_MSG {
            get {
                return ResourceManager.GetString("IDS_SMARTCLOUD_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SMARTCLOUD_TITLE {
            get {
                return ResourceManager.GetString("IDS_SMARTCLOUD_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SMARTVIEW_MSG {
            get {
                return ResourceManager.GetString("IDS_SMARTVIEW_MSG", _resourceCulture);
            }
        }
        
        public static string IDS_SMARTVIEW_TITLE {
            get {
                return ResourceManager.GetString("IDS_SMARTVIEW_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_AZ {
            get {
                return ResourceManager.GetString("IDS_SORT_AZ", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_LASTMODIFIED {
            get {
                return ResourceManager.GetString("IDS_SORT_LASTMODIFIED", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_MOSTCONTENT {
            get {
                return ResourceManager.GetString("IDS_SORT_MOSTCONTENT", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_MOSTRECENT {
            get {
                return ResourceManager.GetString("IDS_SORT_MOSTRECENT", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_MOSTVIEWED {
            get {
                return ResourceManager.GetString("IDS_SORT_MOSTVIEWED", _resourceCulture);
            }
        }
        
        public static string IDS_SORT_ZA {
            get {
                return ResourceManager.GetString("IDS_SORT_ZA", _resourceCulture);
            }
        }
        
        public static string IDS_SPACE_LEFT {
            get {
                return ResourceManager.GetString("IDS_SPACE_LEFT", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_CHANGE {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_CHANGE", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_NOTSUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_REMOTE_VIDEOS_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_REMOTE_VIDEOS_NOT_SUPPORTED", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_SAVE {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_SAVE", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_SAVED {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_SAVED", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_SAVING {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_SAVING", _resourceCulture);
            }
        }
        
        public static string IDS_SPLITSCREEN_SELECT {
            get {
                return ResourceManager.GetString("IDS_SPLITSCREEN_SELECT", _resourceCulture);
            }
        }
        
        public static string IDS_START {
            get {
                return ResourceManager.GetString("IDS_START", _resourceCulture);
            }
        }
        
        public static string IDS_FREETRIAL {
            get {
                return ResourceManager.GetString("IDS_FREETRIAL", _resourceCulture);
            }
        }
        
        public static string IDS_FREETRIALPURCHASE {
            get {
                return ResourceManager.GetString("IDS_FREETRIALPURCHASE", _resourceCulture);
            }
        }
        
        public static string IDS_FREETRIALINCL {
            get {
                return ResourceManager.GetString("IDS_FREETRIALINCL", _resourceCulture);
            }
        }
        
        public static string IDS_CANCELWHENTRIAL {
            get {
                return ResourceManager.GetString("IDS_CANCELWHENTRIAL", _resourceCulture);
            }
        }
        
        public static string IDS_SUBSCRIBENOW {
            get {
                return ResourceManager.GetString("IDS_SUBSCRIBENOW", _resourceCulture);
            }
        }
        
        public static string IDS_STORE_COLLECTION {
            get {
                return ResourceManager.GetString("IDS_STORE_COLLECTION", _resourceCulture);
            }
        }
        
        public static string IDS_SUBSCRIBETO {
            get {
                return ResourceManager.GetString("IDS_SUBSCRIBETO", _resourceCulture);
            }
        }
        
        public static string IDS_SUBSCRIPTIONS {
            get {
                return ResourceManager.GetString("IDS_SUBSCRIPTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCH_WITH_ITUNES {
            get {
                return ResourceManager.GetString("IDS_SYNCH_WITH_ITUNES", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCHRONIZE {
            get {
                return ResourceManager.GetString("IDS_SYNCHRONIZE", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_CONNECTWIFI {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_CONNECTWIFI", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_NEVER {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_NEVER", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_NOMYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_NOMYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2 {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_NOTSIGNEDIN {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_NOTSIGNEDIN", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_OUTDATED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_OUTDATED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_UNKNOWN", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_DESC_VERIFYNETWORK {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_DESC_VERIFYNETWORK", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_SYNCING {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_SYNCING", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_SYNCING2 {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_SYNCING2", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_CONNECTIONERROR {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_CONNECTIONERROR", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_LASTUPDATED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_LASTUPDATED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2 {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_NOTSIGNEDIN {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_NOTSIGNEDIN", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_OUTDATED {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_OUTDATED", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_UNKNOWN", _resourceCulture);
            }
        }
        
        public static string IDS_SYNCSTATUS_TITLE_UPTODATE {
            get {
                return ResourceManager.GetString("IDS_SYNCSTATUS_TITLE_UPTODATE", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_NO_NETWORK {
            get {
                return ResourceManager.GetString("IDS_TAGGER_NO_NETWORK", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_NO_NETWORK_DURING_PLAYBACK {
            get {
                return ResourceManager.GetString("IDS_TAGGER_NO_NETWORK_DURING_PLAYBACK", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_NO_NETWORK_SERVER_NOT_REACHED {
            get {
                return ResourceManager.GetString("IDS_TAGGER_NO_NETWORK_SERVER_NOT_REACHED", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_NO_NETWORK_WIFI_OK_NO_INTERNET {
            get {
                return ResourceManager.GetString("IDS_TAGGER_NO_NETWORK_WIFI_OK_NO_INTERNET", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_START {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_START", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TEXT1 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TEXT1", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TEXT2 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TEXT2", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TEXT3 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TEXT3", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TEXT4 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TEXT4", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TITLE1 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TITLE1", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TITLE2 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TITLE2", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TITLE3 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TITLE3", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_PROMO_TITLE4 {
            get {
                return ResourceManager.GetString("IDS_TAGGER_PROMO_TITLE4", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_REMOTE_VIDEO_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("IDS_TAGGER_REMOTE_VIDEO_FILE_NOT_FOUND", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_VIDEO_FILE_INVALID_FORMAT {
            get {
                return ResourceManager.GetString("IDS_TAGGER_VIDEO_FILE_INVALID_FORMAT", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_VIDEO_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("IDS_TAGGER_VIDEO_FILE_NOT_FOUND", _resourceCulture);
            }
        }
        
        public static string IDS_TAGGER_VIDEO_FILE_UNKNOWN_ERROR {
            get {
                return ResourceManager.GetString("IDS_TAGGER_VIDEO_FILE_UNKNOWN_ERROR", _resourceCulture);
            }
        }
        
        public static string IDS_TAP_TO_ADD_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_TAP_TO_ADD_DESCRIPTION", _resourceCulture);
            }
        }
        
        public static string IDS_TAP_TO_ADD_NAME {
            get {
                return ResourceManager.GetString("IDS_TAP_TO_ADD_NAME", _resourceCulture);
            }
        }
        
        public static string IDS_TAP_TO_EDIT {
            get {
                return ResourceManager.GetString("IDS_TAP_TO_EDIT", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_MAIL_SUB {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_MAIL_SUB", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_SENTENCE1 {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_SENTENCE1", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_SENTENCE2 {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_SENTENCE2", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_SENTENCE3 {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_SENTENCE3", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_SMS {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_SMS", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_SOCIALNETWORK {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_SOCIALNETWORK", _resourceCulture);
            }
        }
        
        public static string IDS_TELLFRIENDS_TITLE {
            get {
                return ResourceManager.GetString("IDS_TELLFRIENDS_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_COMPARE {
            get {
                return ResourceManager.GetString("IDS_TUTO_COMPARE", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_DRAWONVIDEO {
            get {
                return ResourceManager.GetString("IDS_TUTO_DRAWONVIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_FULLSCREEN {
            get {
                return ResourceManager.GetString("IDS_TUTO_FULLSCREEN", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_LEFTRIGHT {
            get {
                return ResourceManager.GetString("IDS_TUTO_LEFTRIGHT", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_PINCH {
            get {
                return ResourceManager.GetString("IDS_TUTO_PINCH", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_STILLSHOT {
            get {
                return ResourceManager.GetString("IDS_TUTO_STILLSHOT", _resourceCulture);
            }
        }
        
        public static string IDS_TUTO_UPDOWN {
            get {
                return ResourceManager.GetString("IDS_TUTO_UPDOWN", _resourceCulture);
            }
        }
        
        public static string IDS_UNABLE_TO_SHARE {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_SHARE", _resourceCulture);
            }
        }
        
        public static string IDS_UNABLE_TO_SHARE_TITLE {
            get {
                return ResourceManager.GetString("IDS_UNABLE_TO_SHARE_TITLE", _resourceCulture);
            }
        }
        
        public static string IDS_UP_TO_DATE {
            get {
                return ResourceManager.GetString("IDS_UP_TO_DATE", _resourceCulture);
            }
        }
        
        public static string IDS_UPGRADE_TO_ADD_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_UPGRADE_TO_ADD_COLLECTIONS", _resourceCulture);
            }
        }
        
        public static string IDS_UPLOAD_TO {
            get {
                return ResourceManager.GetString("IDS_UPLOAD_TO", _resourceCulture);
            }
        }
        
        public static string IDS_UPLOADING {
            get {
                return ResourceManager.GetString("IDS_UPLOADING", _resourceCulture);
            }
        }
        
        public static string IDS_VALIDITY_UNLIMITED {
            get {
                return ResourceManager.GetString("IDS_VALIDITY_UNLIMITED", _resourceCulture);
            }
        }
        
        public static string IDS_VERSION {
            get {
                return ResourceManager.GetString("IDS_VERSION", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO {
            get {
                return ResourceManager.GetString("IDS_VIDEO", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_ALREADY_OPENED {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_ALREADY_OPENED", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_FAILED {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_FAILED", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_IMPORTING {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_IMPORTING", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_SUCCESSES {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_SUCCESSES", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_IMPORTER_USE {
            get {
                return ResourceManager.GetString("IDS_VIDEO_IMPORTER_USE", _resourceCulture);
            }
        }
        
        public static string IDS_IMPORTOPTION_CAMERAROLL {
            get {
                return ResourceManager.GetString("IDS_IMPORTOPTION_CAMERAROLL", _resourceCulture);
            }
        }
        
        public static string IDS_IMPORTOPTION_NAS {
            get {
                return ResourceManager.GetString("IDS_IMPORTOPTION_NAS", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_NOT_PUBLISHED {
            get {
                return ResourceManager.GetString("IDS_VIDEO_NOT_PUBLISHED", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_TRIMMER_FAILED {
            get {
                return ResourceManager.GetString("IDS_VIDEO_TRIMMER_FAILED", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_TRIMMER_IMPORTING {
            get {
                return ResourceManager.GetString("IDS_VIDEO_TRIMMER_IMPORTING", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_TRIMMER_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_VIDEO_TRIMMER_SUCCESS", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEO_TRIMMER_USE {
            get {
                return ResourceManager.GetString("IDS_VIDEO_TRIMMER_USE", _resourceCulture);
            }
        }
        
        public static string IDS_VIDEOS {
            get {
                return ResourceManager.GetString("IDS_VIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_MSG_CANNOTEXPORT_MEDIALESS {
            get {
                return ResourceManager.GetString("IDS_WARNING_MSG_CANNOTEXPORT_MEDIALESS", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_MSG_CANNOTOPENTAGGER_LOCKED {
            get {
                return ResourceManager.GetString("IDS_WARNING_MSG_CANNOTOPENTAGGER_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED {
            get {
                return ResourceManager.GetString("IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_MSG_CANNOTMULMOVETOCOL_LOCKED {
            get {
                return ResourceManager.GetString("IDS_WARNING_MSG_CANNOTMULMOVETOCOL_LOCKED", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESS {
            get {
                return ResourceManager.GetString("IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESS", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_TITLE_CANNOTEXPORTROLL {
            get {
                return ResourceManager.GetString("IDS_WARNING_TITLE_CANNOTEXPORTROLL", _resourceCulture);
            }
        }
        
        public static string IDS_WARNING_TITLE_CANNOTOPENTAGGER {
            get {
                return ResourceManager.GetString("IDS_WARNING_TITLE_CANNOTOPENTAGGER", _resourceCulture);
            }
        }
        
        public static string IDS_WHERE_TO_KEEP {
            get {
                return ResourceManager.GetString("IDS_WHERE_TO_KEEP", _resourceCulture);
            }
        }
        
        public static string IDS_X_GROUPS {
            get {
                return ResourceManager.GetString("IDS_X_GROUPS", _resourceCulture);
            }
        }
        
        public static string IDS_X_VIDEOS {
            get {
                return ResourceManager.GetString("IDS_X_VIDEOS", _resourceCulture);
            }
        }
        
        public static string IDS_X_EVENTS {
            get {
                return ResourceManager.GetString("IDS_X_EVENTS", _resourceCulture);
            }
        }
        
        public static string IDS_X_VIDEOS_SELECTED {
            get {
                return ResourceManager.GetString("IDS_X_VIDEOS_SELECTED", _resourceCulture);
            }
        }
        
        public static string IDS_1_COLLECTIONFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_1_COLLECTION, arg0);
        }
        
        public static string IDS_1_GROUPFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_1_GROUP, arg0);
        }
        
        public static string IDS_1_VIDEOFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_1_VIDEO, arg0);
        }
        
        public static string IDS_1_EVENTFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_1_EVENT, arg0);
        }
        
        public static string IDS_1_VIEWFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_1_VIEW, arg0);
        }
        
        public static string IDS_APP_FOR_ANDROIDFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_APP_FOR_ANDROID, arg0);
        }
        
        public static string IDS_APP_FOR_IOSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_APP_FOR_IOS, arg0);
        }
        
        public static string IDS_CAMERA_NO_ACCESS_ERROR_DETAILFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CAMERA_NO_ACCESS_ERROR_DETAIL, arg0);
        }
        
        public static string IDS_CAMERAROLL_ALLOW_USEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CAMERAROLL_ALLOW_USE, arg0);
        }
        
        public static string IDS_CANNOT_EDIT_STILLSHOTFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CANNOT_EDIT_STILLSHOT, arg0);
        }
        
        public static string IDS_CHANNEL_QUOTAFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_CHANNEL_QUOTA, arg0, arg1);
        }
        
        public static string IDS_CLOUD_COLLECTIONFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CLOUD_COLLECTION, arg0);
        }
        
        public static string IDS_CLOUD_COLLECTIONSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CLOUD_COLLECTIONS, arg0);
        }
        
        public static string IDS_CONFIRM_DELETE_N_DOCUMENTSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CONFIRM_DELETE_N_DOCUMENTS, arg0);
        }
        
        public static string IDS_DELETE_CLOUD_COLLECTION_CONFIRMATIONFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_DELETE_CLOUD_COLLECTION_CONFIRMATION, arg0);
        }
        
        public static string IDS_DELETE_N_ITEMFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_DELETE_N_ITEM, arg0);
        }
        
        public static string IDS_DOWNLOAD_SUCCESSESTOFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_DOWNLOAD_SUCCESSESTO, arg0);
        }
        
        public static string IDS_DOWNLOAD_SUCCESSTOFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_DOWNLOAD_SUCCESSTO, arg0);
        }
        
        public static string IDS_IPC_CAMERAIDFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_IPC_CAMERAID, arg0);
        }
        
        public static string IDS_IPC_ENCODING_PROFILE_MESSAGEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_IPC_ENCODING_PROFILE_MESSAGE, arg0);
        }
        
        public static string IDS_IPC_FORGET_MESSAGEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_IPC_FORGET_MESSAGE, arg0);
        }
        
        public static string IDS_MATCHNAV_EVENTCOUNTFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_MATCHNAV_EVENTCOUNT, arg0, arg1);
        }
        
        public static string IDS_MICROPHONE_NO_ACCESS_ERROR_DETAILFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_MICROPHONE_NO_ACCESS_ERROR_DETAIL, arg0);
        }
        
        public static string IDS_N_ADDED_TO_FAVORITEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_N_ADDED_TO_FAVORITE, arg0);
        }
        
        public static string IDS_N_COLLECTIONSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_N_COLLECTIONS, arg0);
        }
        
        public static string IDS_N_REMOVED_FROM_FAVORITEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_N_REMOVED_FROM_FAVORITE, arg0);
        }
        
        public static string IDS_N_SUBSCRIPTIONSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_N_SUBSCRIPTIONS, arg0);
        }
        
        public static string IDS_N_VIEWSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_N_VIEWS, arg0);
        }
        
        public static string IDS_PUBLISHING_ERRORFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_PUBLISHING_ERROR, arg0);
        }
        
        public static string IDS_PUBLISHING_VIDEOFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_PUBLISHING_VIDEO, arg0);
        }
        
        public static string IDS_PUBLISHING_VIDEOSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_PUBLISHING_VIDEOS, arg0);
        }
        
        public static string IDS_RATE_ON_ITUNESFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_RATE_ON_ITUNES, arg0);
        }
        
        public static string IDS_RECORDER_UNKNOWN_ERRORFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_RECORDER_UNKNOWN_ERROR, arg0);
        }
        
        public static string IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEOFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO, arg0);
        }
        
        public static string IDS_SETTINGS_USECELLULAR_DESCFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_SETTINGS_USECELLULAR_DESC, arg0);
        }
        
        public static string IDS_SHARE_LINK_HTMLFormat(object arg0, object arg1, object arg2, object arg3, object arg4) {
            return string.Format(_resourceCulture, IDS_SHARE_LINK_HTML, arg0, arg1, arg2, arg3, arg4);
        }
        
        public static string IDS_SHARE_LINK_MESSAGEFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_SHARE_LINK_MESSAGE, arg0);
        }
        
        public static string IDS_SHARE_LINK_SMSFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_SHARE_LINK_SMS, arg0, arg1);
        }
        
        public static string IDS_SHARE_LINK_TWITTERFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_SHARE_LINK_TWITTER, arg0);
        }
        
        public static string IDS_SHARE_STILL_SHOT_TEXTFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_SHARE_STILL_SHOT_TEXT, arg0);
        }
        
        public static string IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTEDFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_SPLITSCREEN_MEDIALESS_DOCUMENTS_NOT_SUPPORTED, arg0);
        }
        
        public static string IDS_TELLFRIENDS_MAIL_SUBFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TELLFRIENDS_MAIL_SUB, arg0);
        }
        
        public static string IDS_TELLFRIENDS_SENTENCE2Format(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_TELLFRIENDS_SENTENCE2, arg0, arg1);
        }
        
        public static string IDS_TELLFRIENDS_SENTENCE3Format(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_TELLFRIENDS_SENTENCE3, arg0, arg1);
        }
        
        public static string IDS_TELLFRIENDS_SMSFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_TELLFRIENDS_SMS, arg0, arg1);
        }
        
        public static string IDS_TELLFRIENDS_SOCIALNETWORKFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TELLFRIENDS_SOCIALNETWORK, arg0);
        }
        
        public static string IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_WARNING_MSG_CANNOTOPENTAGGER_MEDIALESS, arg0);
        }
        
        public static string IDS_X_GROUPSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_X_GROUPS, arg0);
        }
        
        public static string IDS_X_VIDEOSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_X_VIDEOS, arg0);
        }
        
        public static string IDS_X_EVENTSFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_X_EVENTS, arg0);
        }
        
        public static string IDS_X_VIDEOS_SELECTEDFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_X_VIDEOS_SELECTED, arg0);
        }
    }
}
