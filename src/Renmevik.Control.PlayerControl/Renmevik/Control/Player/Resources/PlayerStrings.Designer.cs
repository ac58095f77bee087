#pragma warning disable 1591

namespace Renmevik.Control.Player.Resources {
    
    /// <summary>
    ///   A strongly-typed ResourceBundle class strings.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.4.0.0")]
    public class PlayerStrings {
        private static global::System.Resources.ResourceManager _resourceManager;
        private static object _internalSyncObject;
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        public PlayerStrings() {
        }

        public static object InternalSyncObject {
            get {
                if (object.ReferenceEquals(_internalSyncObject, null)) {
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
                if (object.ReferenceEquals(_resourceManager, null)) {
                    global::System.Threading.Monitor.Enter(InternalSyncObject);
                    try {
                        if (object.ReferenceEquals(_resourceManager, null)) {
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("Renmevik.Control.Player.Resources.PlayerStrings", typeof(PlayerStrings).Assembly));
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property.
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
        
        public static string IDS_CmdActivateMatchNavigator {
            get {
                return ResourceManager.GetString("IDS_CmdActivateMatchNavigator", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddAnnotation {
            get {
                return ResourceManager.GetString("IDS_CmdAddAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddAnnotationSegment {
            get {
                return ResourceManager.GetString("IDS_CmdAddAnnotationSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddAttachment {
            get {
                return ResourceManager.GetString("IDS_CmdAddAttachment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddDoubleKeyword {
            get {
                return ResourceManager.GetString("IDS_CmdAddDoubleKeyword", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddFavorite {
            get {
                return ResourceManager.GetString("IDS_CmdAddFavorite", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddNormalSegment {
            get {
                return ResourceManager.GetString("IDS_CmdAddNormalSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAddSingleKeyword {
            get {
                return ResourceManager.GetString("IDS_CmdAddSingleKeyword", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAudioPause {
            get {
                return ResourceManager.GetString("IDS_CmdAudioPause", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAudioPlay {
            get {
                return ResourceManager.GetString("IDS_CmdAudioPlay", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAudioPlayFor {
            get {
                return ResourceManager.GetString("IDS_CmdAudioPlayFor", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAudioStop {
            get {
                return ResourceManager.GetString("IDS_CmdAudioStop", _resourceCulture);
            }
        }
        
        public static string IDS_CmdCancel {
            get {
                return ResourceManager.GetString("IDS_CmdCancel", _resourceCulture);
            }
        }
        
        public static string IDS_CmdClose {
            get {
                return ResourceManager.GetString("IDS_CmdClose", _resourceCulture);
            }
        }
        
        public static string IDS_CmdClosePresenterItem {
            get {
                return ResourceManager.GetString("IDS_CmdClosePresenterItem", _resourceCulture);
            }
        }
        
        public static string IDS_CmdCollapse {
            get {
                return ResourceManager.GetString("IDS_CmdCollapse", _resourceCulture);
            }
        }
        
        public static string IDS_CmdCollapseAll {
            get {
                return ResourceManager.GetString("IDS_CmdCollapseAll", _resourceCulture);
            }
        }
        
        public static string IDS_CmdCopyEmbedCode {
            get {
                return ResourceManager.GetString("IDS_CmdCopyEmbedCode", _resourceCulture);
            }
        }
        
        public static string IDS_CmdCopyLinkCode {
            get {
                return ResourceManager.GetString("IDS_CmdCopyLinkCode", _resourceCulture);
            }
        }
        
        public static string IDS_CmdRenmevikWeb {
            get {
                return ResourceManager.GetString("IDS_CmdRenmevikWeb", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeactivateMatchNavigator {
            get {
                return ResourceManager.GetString("IDS_CmdDeactivateMatchNavigator", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDelete {
            get {
                return ResourceManager.GetString("IDS_CmdDelete", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeleteAnnotation {
            get {
                return ResourceManager.GetString("IDS_CmdDeleteAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeleteAnnotationSegment {
            get {
                return ResourceManager.GetString("IDS_CmdDeleteAnnotationSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeleteDownloadFile {
            get {
                return ResourceManager.GetString("IDS_CmdDeleteDownloadFile", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeleteKeyword {
            get {
                return ResourceManager.GetString("IDS_CmdDeleteKeyword", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDeleteSegment {
            get {
                return ResourceManager.GetString("IDS_CmdDeleteSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdDownloadViaRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_CmdDownloadViaRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_CmdEdit {
            get {
                return ResourceManager.GetString("IDS_CmdEdit", _resourceCulture);
            }
        }
        
        public static string IDS_CmdEditAnnotation {
            get {
                return ResourceManager.GetString("IDS_CmdEditAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_CmdExpand {
            get {
                return ResourceManager.GetString("IDS_CmdExpand", _resourceCulture);
            }
        }

        public static string IDS_CmdExpandAll {
            get {
                return ResourceManager.GetString("IDS_CmdExpandAll", _resourceCulture);
            }
        }
        
        public static string IDS_CmdFacebook {
            get {
                return ResourceManager.GetString("IDS_CmdFacebook", _resourceCulture);
            }
        }
        
        public static string IDS_CmdFeature {
            get {
                return ResourceManager.GetString("IDS_CmdFeature", _resourceCulture);
            }
        }
        
        public static string IDS_CmdFullscreenOff {
            get {
                return ResourceManager.GetString("IDS_CmdFullscreenOff", _resourceCulture);
            }
        }
        
        public static string IDS_CmdFullscreenOn {
            get {
                return ResourceManager.GetString("IDS_CmdFullscreenOn", _resourceCulture);
            }
        }
        
        public static string IDS_CmdGotoFirstSegment {
            get {
                return ResourceManager.GetString("IDS_CmdGotoFirstSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdGotoNextSegment {
            get {
                return ResourceManager.GetString("IDS_CmdGotoNextSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdGotoPrevSegment {
            get {
                return ResourceManager.GetString("IDS_CmdGotoPrevSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdHideFullscreenMatchPanel {
            get {
                return ResourceManager.GetString("IDS_CmdHideFullscreenMatchPanel", _resourceCulture);
            }
        }
        
        public static string IDS_CmdHideMenu {
            get {
                return ResourceManager.GetString("IDS_CmdHideMenu", _resourceCulture);
            }
        }
        
        public static string IDS_CmdInsertHyperlink {
            get {
                return ResourceManager.GetString("IDS_CmdInsertHyperlink", _resourceCulture);
            }
        }
        
        public static string IDS_CmdInstallRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_CmdInstallRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_CmdLearnMoreRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_CmdLearnMoreRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_CmdLogin {
            get {
                return ResourceManager.GetString("IDS_CmdLogin", _resourceCulture);
            }
        }
        
        public static string IDS_CmdLoginEmbed {
            get {
                return ResourceManager.GetString("IDS_CmdLoginEmbed", _resourceCulture);
            }
        }
        
        public static string IDS_CmdMaximize {
            get {
                return ResourceManager.GetString("IDS_CmdMaximize", _resourceCulture);
            }
        }
        
        public static string IDS_CmdMinimize {
            get {
                return ResourceManager.GetString("IDS_CmdMinimize", _resourceCulture);
            }
        }
        
        public static string IDS_CmdMultiPlayOff {
            get {
                return ResourceManager.GetString("IDS_CmdMultiPlayOff", _resourceCulture);
            }
        }
        
        public static string IDS_CmdMultiPlayOn {
            get {
                return ResourceManager.GetString("IDS_CmdMultiPlayOn", _resourceCulture);
            }
        }
        
        public static string IDS_CmdMySpace {
            get {
                return ResourceManager.GetString("IDS_CmdMySpace", _resourceCulture);
            }
        }
        
        public static string IDS_CmdNextFrame {
            get {
                return ResourceManager.GetString("IDS_CmdNextFrame", _resourceCulture);
            }
        }
        
        public static string IDS_CmdOpen {
            get {
                return ResourceManager.GetString("IDS_CmdOpen", _resourceCulture);
            }
        }
        
        public static string IDS_CmdOpenDownloadTab {
            get {
                return ResourceManager.GetString("IDS_CmdOpenDownloadTab", _resourceCulture);
            }
        }

        public static string IDS_CmdOpenShareTab {
            get {
                return ResourceManager.GetString("IDS_CmdOpenShareTab", _resourceCulture);
            }
        }
        
        public static string IDS_CmdOpenShareView {
            get {
                return ResourceManager.GetString("IDS_CmdOpenShareView", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPause {
            get {
                return ResourceManager.GetString("IDS_CmdPause", _resourceCulture);
            }
        }

        public static string IDS_CmdPlay {
            get {
                return ResourceManager.GetString("IDS_CmdPlay", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPresentAndPlaySegment {
            get {
                return ResourceManager.GetString("IDS_CmdPresentAndPlaySegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPresentMatch {
            get {
                return ResourceManager.GetString("IDS_CmdPresentMatch", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPresentScene {
            get {
                return ResourceManager.GetString("IDS_CmdPresentScene", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPresentSegment {
            get {
                return ResourceManager.GetString("IDS_CmdPresentSegment", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPrevFrame {
            get {
                return ResourceManager.GetString("IDS_CmdPrevFrame", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPreview {
            get {
                return ResourceManager.GetString("IDS_CmdPreview", _resourceCulture);
            }
        }

        public static string IDS_CmdPrint {
            get {
                return ResourceManager.GetString("IDS_CmdPrint", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPromote {
            get {
                return ResourceManager.GetString("IDS_CmdPromote", _resourceCulture);
            }
        }
        
        public static string IDS_CmdPropEditorCancel {
            get {
                return ResourceManager.GetString("IDS_CmdPropEditorCancel", _resourceCulture);
            }
        }

        public static string IDS_CmdPropEditorSave {
            get {
                return ResourceManager.GetString("IDS_CmdPropEditorSave", _resourceCulture);
            }
        }
        
        public static string IDS_CmdRemoveFavorite {
            get {
                return ResourceManager.GetString("IDS_CmdRemoveFavorite", _resourceCulture);
            }
        }
        
        public static string IDS_CmdReplay {
            get {
                return ResourceManager.GetString("IDS_CmdReplay", _resourceCulture);
            }
        }
        
        public static string IDS_CmdSave {
            get {
                return ResourceManager.GetString("IDS_CmdSave", _resourceCulture);
            }
        }
        
        public static string IDS_CmdScrollLeft {
            get {
                return ResourceManager.GetString("IDS_CmdScrollLeft", _resourceCulture);
            }
        }
        
        public static string IDS_CmdScrollRight {
            get {
                return ResourceManager.GetString("IDS_CmdScrollRight", _resourceCulture);
            }
        }
        
        public static string IDS_CmdScrollToEnd {
            get {
                return ResourceManager.GetString("IDS_CmdScrollToEnd", _resourceCulture);
            }
        }
        
        public static string IDS_CmdScrollToNextPage {
            get {
                return ResourceManager.GetString("IDS_CmdScrollToNextPage", _resourceCulture);
            }
        }

        public static string IDS_CmdScrollToPreviousPage {
            get {
                return ResourceManager.GetString("IDS_CmdScrollToPreviousPage", _resourceCulture);
            }
        }
        
        public static string IDS_CmdScrollToStart {
            get {
                return ResourceManager.GetString("IDS_CmdScrollToStart", _resourceCulture);
            }
        }
        
        public static string IDS_CmdSendMail {
            get {
                return ResourceManager.GetString("IDS_CmdSendMail", _resourceCulture);
            }
        }

        public static string IDS_CmdSetMatchThumbnailPosition {
            get {
                return ResourceManager.GetString("IDS_CmdSetMatchThumbnailPosition", _resourceCulture);
            }
        }
        
        public static string IDS_CmdShareFacebook {
            get {
                return ResourceManager.GetString("IDS_CmdShareFacebook", _resourceCulture);
            }
        }
        
        public static string IDS_CmdShareMySpace {
            get {
                return ResourceManager.GetString("IDS_CmdShareMySpace", _resourceCulture);
            }
        }
        
        public static string IDS_CmdShareTwitter {
            get {
                return ResourceManager.GetString("IDS_CmdShareTwitter", _resourceCulture);
            }
        }
        
        public static string IDS_CmdShowFullscreenMatchPanel {
            get {
                return ResourceManager.GetString("IDS_CmdShowFullscreenMatchPanel", _resourceCulture);
            }
        }
        
        public static string IDS_CmdShowMenu {
            get {
                return ResourceManager.GetString("IDS_CmdShowMenu", _resourceCulture);
            }
        }
        
        public static string IDS_CmdStop {
            get {
                return ResourceManager.GetString("IDS_CmdStop", _resourceCulture);
            }
        }
        
        public static string IDS_CmdSubscribe {
            get {
                return ResourceManager.GetString("IDS_CmdSubscribe", _resourceCulture);
            }
        }
        
        public static string IDS_CmdTextMore {
            get {
                return ResourceManager.GetString("IDS_CmdTextMore", _resourceCulture);
            }
        }
        
        public static string IDS_CmdTwitter {
            get {
                return ResourceManager.GetString("IDS_CmdTwitter", _resourceCulture);
            }
        }
        
        public static string IDS_CmdUnfeature {
            get {
                return ResourceManager.GetString("IDS_CmdUnfeature", _resourceCulture);
            }
        }
        
        public static string IDS_CmdUnpromote {
            get {
                return ResourceManager.GetString("IDS_CmdUnpromote", _resourceCulture);
            }
        }
                        
        public static string IDS_CmdViewAnnotation {
            get {
                return ResourceManager.GetString("IDS_CmdViewAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_CmdVolumeOff {
            get {
                return ResourceManager.GetString("IDS_CmdVolumeOff", _resourceCulture);
            }
        }
        
        public static string IDS_CmdVolumeOn {
            get {
                return ResourceManager.GetString("IDS_CmdVolumeOn", _resourceCulture);
            }
        }
        
        public static string IDS_CmdZoomRangeZoomIn {
            get {
                return ResourceManager.GetString("IDS_CmdZoomRangeZoomIn", _resourceCulture);
            }
        }

        public static string IDS_CmdZoomRangeZoomOut {
            get {
                return ResourceManager.GetString("IDS_CmdZoomRangeZoomOut", _resourceCulture);
            }
        }
        
        public static string IDS_ErrMediaNotAvailable {
            get {
                return ResourceManager.GetString("IDS_ErrMediaNotAvailable", _resourceCulture);
            }
        }
        
        public static string IDS_Me {
            get {
                return ResourceManager.GetString("IDS_Me", _resourceCulture);
            }
        }
        
        public static string IDS_MsgBrowserNotSupported {
            get {
                return ResourceManager.GetString("IDS_MsgBrowserNotSupported", _resourceCulture);
            }
        }
        
        public static string IDS_MsgPleaseCloseHyperlinkEditor {
            get {
                return ResourceManager.GetString("IDS_MsgPleaseCloseHyperlinkEditor", _resourceCulture);
            }
        }
        
        public static string IDS_MsgPleaseClosePropEditor {
            get {
                return ResourceManager.GetString("IDS_MsgPleaseClosePropEditor", _resourceCulture);
            }
        }
        
        public static string IDS_MsgPleaseWait {
            get {
                return ResourceManager.GetString("IDS_MsgPleaseWait", _resourceCulture);
            }
        }

        public static string IDS_PopBlockerPreventTestEmbedCode {
            get {
                return ResourceManager.GetString("IDS_PopBlockerPreventTestEmbedCode", _resourceCulture);
            }
        }
        
        public static string IDS_TxtAdditionalComments1 {
            get {
                return ResourceManager.GetString("IDS_TxtAdditionalComments1", _resourceCulture);
            }
        }

        public static string IDS_TxtAdditionalComments2 {
            get {
                return ResourceManager.GetString("IDS_TxtAdditionalComments2", _resourceCulture);
            }
        }

        public static string IDS_TxtAdditionalComments3 {
            get {
                return ResourceManager.GetString("IDS_TxtAdditionalComments3", _resourceCulture);
            }
        }

        public static string IDS_TxtAddMarker {
            get {
                return ResourceManager.GetString("IDS_TxtAddMarker", _resourceCulture);
            }
        }

        public static string IDS_TxtAdminTools {
            get {
                return ResourceManager.GetString("IDS_TxtAdminTools", _resourceCulture);
            }
        }

        public static string IDS_TxtAllScenes {
            get {
                return ResourceManager.GetString("IDS_TxtAllScenes", _resourceCulture);
            }
        }

        public static string IDS_TxtAlreadySubscribed {
            get {
                return ResourceManager.GetString("IDS_TxtAlreadySubscribed", _resourceCulture);
            }
        }

        public static string IDS_TxtAttachmentsTitle {
            get {
                return ResourceManager.GetString("IDS_TxtAttachmentsTitle", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnAddAnnotation {
            get {
                return ResourceManager.GetString("IDS_TxtBtnAddAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnAddAttachment {
            get {
                return ResourceManager.GetString("IDS_TxtBtnAddAttachment", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnAddDoubleKeyword {
            get {
                return ResourceManager.GetString("IDS_TxtBtnAddDoubleKeyword", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnAddSingleKeyword {
            get {
                return ResourceManager.GetString("IDS_TxtBtnAddSingleKeyword", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnCancel {
            get {
                return ResourceManager.GetString("IDS_TxtBtnCancel", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnClosePresenterItem {
            get {
                return ResourceManager.GetString("IDS_TxtBtnClosePresenterItem", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnCopyEmbedCode {
            get {
                return ResourceManager.GetString("IDS_TxtBtnCopyEmbedCode", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnCopyLinkCode {
            get {
                return ResourceManager.GetString("IDS_TxtBtnCopyLinkCode", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnDeleteAnnotation {
            get {
                return ResourceManager.GetString("IDS_TxtBtnDeleteAnnotation", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnDeleteAttachment {
            get {
                return ResourceManager.GetString("IDS_TxtBtnDeleteAttachment", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnDeleteSegment {
            get {
                return ResourceManager.GetString("IDS_TxtBtnDeleteSegment", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnEditAnnotation {
            get {
                return ResourceManager.GetString("IDS_TxtBtnEditAnnotation", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnEditSegment {
            get {
                return ResourceManager.GetString("IDS_TxtBtnEditSegment", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnFeature {
            get {
                return ResourceManager.GetString("IDS_TxtBtnFeature", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnInsertHyperlink {
            get {
                return ResourceManager.GetString("IDS_TxtBtnInsertHyperlink", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnLogin {
            get {
                return ResourceManager.GetString("IDS_TxtBtnLogin", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnMenu {
            get {
                return ResourceManager.GetString("IDS_TxtBtnMenu", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnPreview {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPreview", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnPrint {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPrint", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnPromote {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPromote", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnPropEditorCancel {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPropEditorCancel", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnPropEditorSave {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPropEditorSave", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnPropEditorSaveChangesOr {
            get {
                return ResourceManager.GetString("IDS_TxtBtnPropEditorSaveChangesOr", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnSave {
            get {
                return ResourceManager.GetString("IDS_TxtBtnSave", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnSendMail {
            get {
                return ResourceManager.GetString("IDS_TxtBtnSendMail", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnSetMatchThumbnailPosition {
            get {
                return ResourceManager.GetString("IDS_TxtBtnSetMatchThumbnailPosition", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnSubscribe {
            get {
                return ResourceManager.GetString("IDS_TxtBtnSubscribe", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnUnfeature {
            get {
                return ResourceManager.GetString("IDS_TxtBtnUnfeature", _resourceCulture);
            }
        }
        
        public static string IDS_TxtBtnUnpromote {
            get {
                return ResourceManager.GetString("IDS_TxtBtnUnpromote", _resourceCulture);
            }
        }

        public static string IDS_TxtBtnViewAnnotation {
            get {
                return ResourceManager.GetString("IDS_TxtBtnViewAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_TxtCommentMarker {
            get {
                return ResourceManager.GetString("IDS_TxtCommentMarker", _resourceCulture);
            }
        }

        public static string IDS_TxtCommentNbr {
            get {
                return ResourceManager.GetString("IDS_TxtCommentNbr", _resourceCulture);
            }
        }

        public static string IDS_TxtComments {
            get {
                return ResourceManager.GetString("IDS_TxtComments", _resourceCulture);
            }
        }

        public static string IDS_TxtCommentsNbr {
            get {
                return ResourceManager.GetString("IDS_TxtCommentsNbr", _resourceCulture);
            }
        }

        public static string IDS_TxtCurrentlySingleSegment {
            get {
                return ResourceManager.GetString("IDS_TxtCurrentlySingleSegment", _resourceCulture);
            }
        }

        public static string IDS_TxtRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerInstallDesc1 {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerInstallDesc1", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerInstallDesc2 {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerInstallDesc2", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerInstallDesc3 {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerInstallDesc3", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerInstallDesc4 {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerInstallDesc4", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerInstallDesc5 {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerInstallDesc5", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerTitleDownload {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerTitleDownload", _resourceCulture);
            }
        }
        
        public static string IDS_TxtRenmevikPlayerTitleInstall {
            get {
                return ResourceManager.GetString("IDS_TxtRenmevikPlayerTitleInstall", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDetails {
            get {
                return ResourceManager.GetString("IDS_TxtDetails", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDiscard {
            get {
                return ResourceManager.GetString("IDS_TxtDiscard", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadFullVideo {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadFullVideo", _resourceCulture);
            }
        }

        public static string IDS_TxtDownloadInclude {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadInclude", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadTitle {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadTitle", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadVideoAlternative {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadVideoAlternative", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadVideoAlternativeNote {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadVideoAlternativeNote", _resourceCulture);
            }
        }
        
        public static string IDS_TxtDownloadVideoSeparately {
            get {
                return ResourceManager.GetString("IDS_TxtDownloadVideoSeparately", _resourceCulture);
            }
        }
        
        public static string IDS_TxtEditMarker {
            get {
                return ResourceManager.GetString("IDS_TxtEditMarker", _resourceCulture);
            }
        }
        
        public static string IDS_TxtError {
            get {
                return ResourceManager.GetString("IDS_TxtError", _resourceCulture);
            }
        }
        
        public static string IDS_TxtForOtherOptions {
            get {
                return ResourceManager.GetString("IDS_TxtForOtherOptions", _resourceCulture);
            }
        }
        
        public static string IDS_TxtForWindows {
            get {
                return ResourceManager.GetString("IDS_TxtForWindows", _resourceCulture);
            }
        }
        
        public static string IDS_TxtFreeRenmevikPlayer {
            get {
                return ResourceManager.GetString("IDS_TxtFreeRenmevikPlayer", _resourceCulture);
            }
        }
        
        public static string IDS_TxtFreeSample1 {
            get {
                return ResourceManager.GetString("IDS_TxtFreeSample1", _resourceCulture);
            }
        }

        public static string IDS_TxtFreeSample2 {
            get {
                return ResourceManager.GetString("IDS_TxtFreeSample2", _resourceCulture);
            }
        }
        
        public static string IDS_TxtFreeSample3 {
            get {
                return ResourceManager.GetString("IDS_TxtFreeSample3", _resourceCulture);
            }
        }
        
        public static string IDS_TxtFreeSample4 {
            get {
                return ResourceManager.GetString("IDS_TxtFreeSample4", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInCollection {
            get {
                return ResourceManager.GetString("IDS_TxtInCollection", _resourceCulture);
            }
        }

        public static string IDS_TxtInfoAdded {
            get {
                return ResourceManager.GetString("IDS_TxtInfoAdded", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoAgo {
            get {
                return ResourceManager.GetString("IDS_TxtInfoAgo", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoAnnotationCount {
            get {
                return ResourceManager.GetString("IDS_TxtInfoAnnotationCount", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoDuration {
            get {
                return ResourceManager.GetString("IDS_TxtInfoDuration", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoFeaturedBy {
            get {
                return ResourceManager.GetString("IDS_TxtInfoFeaturedBy", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoModified {
            get {
                return ResourceManager.GetString("IDS_TxtInfoModified", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoPublisher {
            get {
                return ResourceManager.GetString("IDS_TxtInfoPublisher", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInfoTakenFrom {
            get {
                return ResourceManager.GetString("IDS_TxtInfoTakenFrom", _resourceCulture);
            }
        }

        public static string IDS_TxtInfoViewCount {
            get {
                return ResourceManager.GetString("IDS_TxtInfoViewCount", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInMatch {
            get {
                return ResourceManager.GetString("IDS_TxtInMatch", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInsufficientRole {
            get {
                return ResourceManager.GetString("IDS_TxtInsufficientRole", _resourceCulture);
            }
        }
        
        public static string IDS_TxtInsufficientRole1 {
            get {
                return ResourceManager.GetString("IDS_TxtInsufficientRole1", _resourceCulture);
            }
        }

        public static string IDS_TxtKeyPositions {
            get {
                return ResourceManager.GetString("IDS_TxtKeyPositions", _resourceCulture);
            }
        }
        
        public static string IDS_TxtLearnMore {
            get {
                return ResourceManager.GetString("IDS_TxtLearnMore", _resourceCulture);
            }
        }

        public static string IDS_TxtLoginForDownloads {
            get {
                return ResourceManager.GetString("IDS_TxtLoginForDownloads", _resourceCulture);
            }
        }

        public static string IDS_TxtLoginForDownloads1 {
            get {
                return ResourceManager.GetString("IDS_TxtLoginForDownloads1", _resourceCulture);
            }
        }
        
        public static string IDS_TxtLoginPleaseWait {
            get {
                return ResourceManager.GetString("IDS_TxtLoginPleaseWait", _resourceCulture);
            }
        }

        public static string IDS_TxtMailMessage {
            get {
                return ResourceManager.GetString("IDS_TxtMailMessage", _resourceCulture);
            }
        }

        public static string IDS_TxtMailSenderEmail {
            get {
                return ResourceManager.GetString("IDS_TxtMailSenderEmail", _resourceCulture);
            }
        }

        public static string IDS_TxtMailSenderName {
            get {
                return ResourceManager.GetString("IDS_TxtMailSenderName", _resourceCulture);
            }
        }

        public static string IDS_TxtMailSendLink {
            get {
                return ResourceManager.GetString("IDS_TxtMailSendLink", _resourceCulture);
            }
        }

        public static string IDS_TxtMailSendTo {
            get {
                return ResourceManager.GetString("IDS_TxtMailSendTo", _resourceCulture);
            }
        }

        public static string IDS_TxtMailUseEmailSoftware {
            get {
                return ResourceManager.GetString("IDS_TxtMailUseEmailSoftware", _resourceCulture);
            }
        }

        public static string IDS_TxtMarkers {
            get {
                return ResourceManager.GetString("IDS_TxtMarkers", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMatchStats {
            get {
                return ResourceManager.GetString("IDS_TxtMatchStats", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMaxFileSize {
            get {
                return ResourceManager.GetString("IDS_TxtMaxFileSize", _resourceCulture);
            }
        }

        public static string IDS_TxtMenuEmbedHelp {
            get {
                return ResourceManager.GetString("IDS_TxtMenuEmbedHelp", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMenuLinkHelp {
            get {
                return ResourceManager.GetString("IDS_TxtMenuLinkHelp", _resourceCulture);
            }
        }

        public static string IDS_TxtMenuTabItemAttachments {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemAttachments", _resourceCulture);
            }
        }

        public static string IDS_TxtMenuTabItemDiscussion {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemDiscussion", _resourceCulture);
            }
        }

        public static string IDS_TxtMenuTabItemDownload {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemDownload", _resourceCulture);
            }
        }

        public static string IDS_TxtMenuTabItemEmbed {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemEmbed", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMenuTabItemInfo {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemInfo", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMenuTabItemShare {
            get {
                return ResourceManager.GetString("IDS_TxtMenuTabItemShare", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMustBeSubscribed {
            get {
                return ResourceManager.GetString("IDS_TxtMustBeSubscribed", _resourceCulture);
            }
        }
        
        public static string IDS_TxtMustBeSubscribed1 {
            get {
                return ResourceManager.GetString("IDS_TxtMustBeSubscribed1", _resourceCulture);
            }
        }

        public static string IDS_TxtNoAttachments {
            get {
                return ResourceManager.GetString("IDS_TxtNoAttachments", _resourceCulture);
            }
        }
        
        public static string IDS_TxtNoDescription {
            get {
                return ResourceManager.GetString("IDS_TxtNoDescription", _resourceCulture);
            }
        }

        public static string IDS_TxtNoDownloads {
            get {
                return ResourceManager.GetString("IDS_TxtNoDownloads", _resourceCulture);
            }
        }

        public static string IDS_TxtNoGlobalAnnotation {
            get {
                return ResourceManager.GetString("IDS_TxtNoGlobalAnnotation", _resourceCulture);
            }
        }
        
        public static string IDS_TxtNoKeywords {
            get {
                return ResourceManager.GetString("IDS_TxtNoKeywords", _resourceCulture);
            }
        }
        
        public static string IDS_TxtNoSearchResults {
            get {
                return ResourceManager.GetString("IDS_TxtNoSearchResults", _resourceCulture);
            }
        }
        
        public static string IDS_TxtNoSearchResults2 {
            get {
                return ResourceManager.GetString("IDS_TxtNoSearchResults2", _resourceCulture);
            }
        }
        
        public static string IDS_TxtNow {
            get {
                return ResourceManager.GetString("IDS_TxtNow", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPlayListEmpty {
            get {
                return ResourceManager.GetString("IDS_TxtPlayListEmpty", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPleaseDisablePopupBlockers {
            get {
                return ResourceManager.GetString("IDS_TxtPleaseDisablePopupBlockers", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPropDlgCustomOrder {
            get {
                return ResourceManager.GetString("IDS_TxtPropDlgCustomOrder", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPropDlgDescription {
            get {
                return ResourceManager.GetString("IDS_TxtPropDlgDescription", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPropDlgKeywords {
            get {
                return ResourceManager.GetString("IDS_TxtPropDlgKeywords", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPropDlgName {
            get {
                return ResourceManager.GetString("IDS_TxtPropDlgName", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPropDlgTitle {
            get {
                return ResourceManager.GetString("IDS_TxtPropDlgTitle", _resourceCulture);
            }
        }
        
        public static string IDS_TxtPublishToSocialNetworks {
            get {
                return ResourceManager.GetString("IDS_TxtPublishToSocialNetworks", _resourceCulture);
            }
        }
        
        public static string IDS_TxtReplay {
            get {
                return ResourceManager.GetString("IDS_TxtReplay", _resourceCulture);
            }
        }
        
        public static string IDS_TxtSearch {
            get {
                return ResourceManager.GetString("IDS_TxtSearch", _resourceCulture);
            }
        }
        
        public static string IDS_TxtSeatedChannelMembers {
            get {
                return ResourceManager.GetString("IDS_TxtSeatedChannelMembers", _resourceCulture);
            }
        }
        
        public static string IDS_TxtSendMailOk {
            get {
                return ResourceManager.GetString("IDS_TxtSendMailOk", _resourceCulture);
            }
        }
        
        public static string IDS_TxtSendMailPleaseWait {
            get {
                return ResourceManager.GetString("IDS_TxtSendMailPleaseWait", _resourceCulture);
            }
        }
        
        public static string IDS_TxtShareHint {
            get {
                return ResourceManager.GetString("IDS_TxtShareHint", _resourceCulture);
            }
        }
        
        public static string IDS_TxtToWriteComment {
            get {
                return ResourceManager.GetString("IDS_TxtToWriteComment", _resourceCulture);
            }
        }
        
        public static string IDS_TxtTrailerDownload {
            get {
                return ResourceManager.GetString("IDS_TxtTrailerDownload", _resourceCulture);
            }
        }

        public static string IDS_TxtTrailerOnly {
            get {
                return ResourceManager.GetString("IDS_TxtTrailerOnly", _resourceCulture);
            }
        }
        
        public static string IDS_TxtTrailerOnly2 {
            get {
                return ResourceManager.GetString("IDS_TxtTrailerOnly2", _resourceCulture);
            }
        }
        
        public static string IDS_TxtTrailerOnly3 {
            get {
                return ResourceManager.GetString("IDS_TxtTrailerOnly3", _resourceCulture);
            }
        }
        
        public static string IDS_TxtTrailerOnly4 {
            get {
                return ResourceManager.GetString("IDS_TxtTrailerOnly4", _resourceCulture);
            }
        }
        
        public static string IDS_TxtUploadError {
            get {
                return ResourceManager.GetString("IDS_TxtUploadError", _resourceCulture);
            }
        }
        
        public static string IDS_TxtUseCtrlCCtrlV {
            get {
                return ResourceManager.GetString("IDS_TxtUseCtrlCCtrlV", _resourceCulture);
            }
        }
        
        public static string IDS_TxtWaitUpload {
            get {
                return ResourceManager.GetString("IDS_TxtWaitUpload", _resourceCulture);
            }
        }
        
        public static string IDS_TxtWriteComment {
            get {
                return ResourceManager.GetString("IDS_TxtWriteComment", _resourceCulture);
            }
        }
        
        public static string IDS_VSNavScroll {
            get {
                return ResourceManager.GetString("IDS_VSNavScroll", _resourceCulture);
            }
        }
        
        public static string IDS_VSVideoPosition {
            get {
                return ResourceManager.GetString("IDS_VSVideoPosition", _resourceCulture);
            }
        }
        
        public static string IDS_VSVolume {
            get {
                return ResourceManager.GetString("IDS_VSVolume", _resourceCulture);
            }
        }
        
        public static string IDS_CmdAudioPlayForFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_CmdAudioPlayFor, arg0);
        }
        
        public static string IDS_TxtAdditionalComments1Format(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtAdditionalComments1, arg0);
        }
        
        public static string IDS_TxtCommentNbrFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtCommentNbr, arg0);
        }
        
        public static string IDS_TxtCommentsNbrFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtCommentsNbr, arg0);
        }
        
        public static string IDS_TxtDownloadIncludeFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtDownloadInclude, arg0);
        }
        
        public static string IDS_TxtInfoAddedFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInfoAdded, arg0);
        }
        
        public static string IDS_TxtInfoAgoFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInfoAgo, arg0);
        }
        
        public static string IDS_TxtInfoAnnotationCountFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInfoAnnotationCount, arg0);
        }
        
        public static string IDS_TxtInfoDurationFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInfoDuration, arg0);
        }

        public static string IDS_TxtInfoViewCountFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInfoViewCount, arg0);
        }

        public static string IDS_TxtInsufficientRoleFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtInsufficientRole, arg0);
        }
        
        public static string IDS_TxtLoginForDownloadsFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtLoginForDownloads, arg0);
        }

        public static string IDS_TxtMatchStatsFormat(object arg0, object arg1, object arg2) {
            return string.Format(_resourceCulture, IDS_TxtMatchStats, arg0, arg1, arg2);
        }
        
        public static string IDS_TxtMenuTabItemAttachmentsFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtMenuTabItemAttachments, arg0);
        }
        
        public static string IDS_TxtMenuTabItemDiscussionFormat(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtMenuTabItemDiscussion, arg0);
        }
        
        public static string IDS_TxtMustBeSubscribedFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, IDS_TxtMustBeSubscribed, arg0, arg1);
        }
        
        public static string IDS_TxtMustBeSubscribed1Format(object arg0) {
            return string.Format(_resourceCulture, IDS_TxtMustBeSubscribed1, arg0);
        }
        
        public class ResourceNames {
            
            public const string IDS_CmdActivateMatchNavigator = "IDS_CmdActivateMatchNavigator";
            
            public const string IDS_CmdAddAnnotation = "IDS_CmdAddAnnotation";
            
            public const string IDS_CmdAddAnnotationSegment = "IDS_CmdAddAnnotationSegment";
            
            public const string IDS_CmdAddAttachment = "IDS_CmdAddAttachment";
            
            public const string IDS_CmdAddDoubleKeyword = "IDS_CmdAddDoubleKeyword";
            
            public const string IDS_CmdAddFavorite = "IDS_CmdAddFavorite";
            
            public const string IDS_CmdAddNormalSegment = "IDS_CmdAddNormalSegment";
            
            public const string IDS_CmdAddSingleKeyword = "IDS_CmdAddSingleKeyword";
            
            public const string IDS_CmdAudioPause = "IDS_CmdAudioPause";
            
            public const string IDS_CmdAudioPlay = "IDS_CmdAudioPlay";
            
            public const string IDS_CmdAudioPlayFor = "IDS_CmdAudioPlayFor";
            
            public const string IDS_CmdAudioStop = "IDS_CmdAudioStop";
            
            public const string IDS_CmdCancel = "IDS_CmdCancel";
            
            public const string IDS_CmdClose = "IDS_CmdClose";
            
            public const string IDS_CmdClosePresenterItem = "IDS_CmdClosePresenterItem";
            
            public const string IDS_CmdCollapse = "IDS_CmdCollapse";
            
            public const string IDS_CmdCollapseAll = "IDS_CmdCollapseAll";
            
            public const string IDS_CmdCopyEmbedCode = "IDS_CmdCopyEmbedCode";
            
            public const string IDS_CmdCopyLinkCode = "IDS_CmdCopyLinkCode";
            
            public const string IDS_CmdRenmevikWeb = "IDS_CmdRenmevikWeb";
            
            public const string IDS_CmdDeactivateMatchNavigator = "IDS_CmdDeactivateMatchNavigator";
            
            public const string IDS_CmdDelete = "IDS_CmdDelete";
            
            public const string IDS_CmdDeleteAnnotation = "IDS_CmdDeleteAnnotation";
            
            public const string IDS_CmdDeleteAnnotationSegment = "IDS_CmdDeleteAnnotationSegment";
            
            public const string IDS_CmdDeleteDownloadFile = "IDS_CmdDeleteDownloadFile";
            
            public const string IDS_CmdDeleteKeyword = "IDS_CmdDeleteKeyword";
            
            public const string IDS_CmdDeleteSegment = "IDS_CmdDeleteSegment";
            
            public const string IDS_CmdDownloadViaRenmevikPlayer = "IDS_CmdDownloadViaRenmevikPlayer";
            
            public const string IDS_CmdEdit = "IDS_CmdEdit";
            
            public const string IDS_CmdEditAnnotation = "IDS_CmdEditAnnotation";
            
            public const string IDS_CmdExpand = "IDS_CmdExpand";
            
            public const string IDS_CmdExpandAll = "IDS_CmdExpandAll";
            
            public const string IDS_CmdFacebook = "IDS_CmdFacebook";
            
            public const string IDS_CmdFeature = "IDS_CmdFeature";
            
            public const string IDS_CmdFullscreenOff = "IDS_CmdFullscreenOff";
            
            public const string IDS_CmdFullscreenOn = "IDS_CmdFullscreenOn";
            
            public const string IDS_CmdGotoFirstSegment = "IDS_CmdGotoFirstSegment";
            
            public const string IDS_CmdGotoNextSegment = "IDS_CmdGotoNextSegment";
            
            public const string IDS_CmdGotoPrevSegment = "IDS_CmdGotoPrevSegment";
            
            public const string IDS_CmdHideFullscreenMatchPanel = "IDS_CmdHideFullscreenMatchPanel";
            
            public const string IDS_CmdHideMenu = "IDS_CmdHideMenu";
            
            public const string IDS_CmdInsertHyperlink = "IDS_CmdInsertHyperlink";
            
            public const string IDS_CmdInstallRenmevikPlayer = "IDS_CmdInstallRenmevikPlayer";
            
            public const string IDS_CmdLearnMoreRenmevikPlayer = "IDS_CmdLearnMoreRenmevikPlayer";
            
            public const string IDS_CmdLogin = "IDS_CmdLogin";
            
            public const string IDS_CmdLoginEmbed = "IDS_CmdLoginEmbed";
            
            public const string IDS_CmdMaximize = "IDS_CmdMaximize";
            
            public const string IDS_CmdMinimize = "IDS_CmdMinimize";
            
            public const string IDS_CmdMultiPlayOff = "IDS_CmdMultiPlayOff";
            
            public const string IDS_CmdMultiPlayOn = "IDS_CmdMultiPlayOn";
            
            public const string IDS_CmdMySpace = "IDS_CmdMySpace";
            
            public const string IDS_CmdNextFrame = "IDS_CmdNextFrame";
            
            public const string IDS_CmdOpen = "IDS_CmdOpen";
            
            public const string IDS_CmdOpenDownloadTab = "IDS_CmdOpenDownloadTab";
            
            public const string IDS_CmdOpenShareTab = "IDS_CmdOpenShareTab";
            
            public const string IDS_CmdOpenShareView = "IDS_CmdOpenShareView";
            
            public const string IDS_CmdPause = "IDS_CmdPause";
            
            public const string IDS_CmdPlay = "IDS_CmdPlay";
            
            public const string IDS_CmdPresentAndPlaySegment = "IDS_CmdPresentAndPlaySegment";
            
            public const string IDS_CmdPresentMatch = "IDS_CmdPresentMatch";
            
            public const string IDS_CmdPresentScene = "IDS_CmdPresentScene";
            
            public const string IDS_CmdPresentSegment = "IDS_CmdPresentSegment";
            
            public const string IDS_CmdPrevFrame = "IDS_CmdPrevFrame";
            
            public const string IDS_CmdPreview = "IDS_CmdPreview";
            
            public const string IDS_CmdPrint = "IDS_CmdPrint";
            
            public const string IDS_CmdPromote = "IDS_CmdPromote";
            
            public const string IDS_CmdPropEditorCancel = "IDS_CmdPropEditorCancel";
            
            public const string IDS_CmdPropEditorSave = "IDS_CmdPropEditorSave";
            
            public const string IDS_CmdRemoveFavorite = "IDS_CmdRemoveFavorite";
            
            public const string IDS_CmdReplay = "IDS_CmdReplay";
            
            public const string IDS_CmdSave = "IDS_CmdSave";
            
            public const string IDS_CmdScrollLeft = "IDS_CmdScrollLeft";
            
            public const string IDS_CmdScrollRight = "IDS_CmdScrollRight";
            
            public const string IDS_CmdScrollToEnd = "IDS_CmdScrollToEnd";
            
            public const string IDS_CmdScrollToNextPage = "IDS_CmdScrollToNextPage";
            
            public const string IDS_CmdScrollToPreviousPage = "IDS_CmdScrollToPreviousPage";
            
            public const string IDS_CmdScrollToStart = "IDS_CmdScrollToStart";
            
            public const string IDS_CmdSendMail = "IDS_CmdSendMail";
            
            public const string IDS_CmdSetMatchThumbnailPosition = "IDS_CmdSetMatchThumbnailPosition";
            
            public const string IDS_CmdShareFacebook = "IDS_CmdShareFacebook";
            
            public const string IDS_CmdShareMySpace = "IDS_CmdShareMySpace";
            
            public const string IDS_CmdShareTwitter = "IDS_CmdShareTwitter";
            
            public const string IDS_CmdShowFullscreenMatchPanel = "IDS_CmdShowFullscreenMatchPanel";
            
            public const string IDS_CmdShowMenu = "IDS_CmdShowMenu";
            
            public const string IDS_CmdStop = "IDS_CmdStop";
            
            public const string IDS_CmdSubscribe = "IDS_CmdSubscribe";
            
            public const string IDS_CmdTextMore = "IDS_CmdTextMore";
            
            public const string IDS_CmdTwitter = "IDS_CmdTwitter";
            
            public const string IDS_CmdUnfeature = "IDS_CmdUnfeature";
            
            public const string IDS_CmdUnpromote = "IDS_CmdUnpromote";
            
            public const string IDS_CmdViewAnnotation = "IDS_CmdViewAnnotation";
            
            public const string IDS_CmdVolumeOff = "IDS_CmdVolumeOff";
            
            public const string IDS_CmdVolumeOn = "IDS_CmdVolumeOn";
            
            public const string IDS_CmdZoomRangeZoomIn = "IDS_CmdZoomRangeZoomIn";
            
            public const string IDS_CmdZoomRangeZoomOut = "IDS_CmdZoomRangeZoomOut";
            
            public const string IDS_ErrMediaNotAvailable = "IDS_ErrMediaNotAvailable";
            
            public const string IDS_Me = "IDS_Me";
            
            public const string IDS_MsgBrowserNotSupported = "IDS_MsgBrowserNotSupported";
            
            public const string IDS_MsgPleaseCloseHyperlinkEditor = "IDS_MsgPleaseCloseHyperlinkEditor";
            
            public const string IDS_MsgPleaseClosePropEditor = "IDS_MsgPleaseClosePropEditor";
            
            public const string IDS_MsgPleaseWait = "IDS_MsgPleaseWait";
            
            public const string IDS_PopBlockerPreventTestEmbedCode = "IDS_PopBlockerPreventTestEmbedCode";
            
            public const string IDS_TxtAdditionalComments1 = "IDS_TxtAdditionalComments1";
            
            public const string IDS_TxtAdditionalComments2 = "IDS_TxtAdditionalComments2";
            
            public const string IDS_TxtAdditionalComments3 = "IDS_TxtAdditionalComments3";
            
            public const string IDS_TxtAddMarker = "IDS_TxtAddMarker";
            
            public const string IDS_TxtAdminTools = "IDS_TxtAdminTools";
            
            public const string IDS_TxtAllScenes = "IDS_TxtAllScenes";
            
            public const string IDS_TxtAlreadySubscribed = "IDS_TxtAlreadySubscribed";
            
            public const string IDS_TxtAttachmentsTitle = "IDS_TxtAttachmentsTitle";
            
            public const string IDS_TxtBtnAddAnnotation = "IDS_TxtBtnAddAnnotation";
            
            public const string IDS_TxtBtnAddAttachment = "IDS_TxtBtnAddAttachment";
            
            public const string IDS_TxtBtnAddDoubleKeyword = "IDS_TxtBtnAddDoubleKeyword";
            
            public const string IDS_TxtBtnAddSingleKeyword = "IDS_TxtBtnAddSingleKeyword";
            
            public const string IDS_TxtBtnCancel = "IDS_TxtBtnCancel";
            
            public const string IDS_TxtBtnClosePresenterItem = "IDS_TxtBtnClosePresenterItem";
            
            public const string IDS_TxtBtnCopyEmbedCode = "IDS_TxtBtnCopyEmbedCode";
            
            public const string IDS_TxtBtnCopyLinkCode = "IDS_TxtBtnCopyLinkCode";
            
            public const string IDS_TxtBtnDeleteAnnotation = "IDS_TxtBtnDeleteAnnotation";
            
            public const string IDS_TxtBtnDeleteAttachment = "IDS_TxtBtnDeleteAttachment";
            
            public const string IDS_TxtBtnDeleteSegment = "IDS_TxtBtnDeleteSegment";
            
            public const string IDS_TxtBtnEditAnnotation = "IDS_TxtBtnEditAnnotation";
            
            public const string IDS_TxtBtnEditSegment = "IDS_TxtBtnEditSegment";
            
            public const string IDS_TxtBtnFeature = "IDS_TxtBtnFeature";
            
            public const string IDS_TxtBtnInsertHyperlink = "IDS_TxtBtnInsertHyperlink";
            
            public const string IDS_TxtBtnLogin = "IDS_TxtBtnLogin";
            
            public const string IDS_TxtBtnMenu = "IDS_TxtBtnMenu";
            
            public const string IDS_TxtBtnPreview = "IDS_TxtBtnPreview";
            
            public const string IDS_TxtBtnPrint = "IDS_TxtBtnPrint";
            
            public const string IDS_TxtBtnPromote = "IDS_TxtBtnPromote";
            
            public const string IDS_TxtBtnPropEditorCancel = "IDS_TxtBtnPropEditorCancel";
            
            public const string IDS_TxtBtnPropEditorSave = "IDS_TxtBtnPropEditorSave";
            
            public const string IDS_TxtBtnPropEditorSaveChangesOr = "IDS_TxtBtnPropEditorSaveChangesOr";
            
            public const string IDS_TxtBtnSave = "IDS_TxtBtnSave";
            
            public const string IDS_TxtBtnSendMail = "IDS_TxtBtnSendMail";
            
            public const string IDS_TxtBtnSetMatchThumbnailPosition = "IDS_TxtBtnSetMatchThumbnailPosition";
            
            public const string IDS_TxtBtnSubscribe = "IDS_TxtBtnSubscribe";
            
            public const string IDS_TxtBtnUnfeature = "IDS_TxtBtnUnfeature";
            
            public const string IDS_TxtBtnUnpromote = "IDS_TxtBtnUnpromote";
            
            public const string IDS_TxtBtnViewAnnotation = "IDS_TxtBtnViewAnnotation";
            
            public const string IDS_TxtCommentMarker = "IDS_TxtCommentMarker";
            
            public const string IDS_TxtCommentNbr = "IDS_TxtCommentNbr";
            
            public const string IDS_TxtComments = "IDS_TxtComments";
            
            public const string IDS_TxtCommentsNbr = "IDS_TxtCommentsNbr";
            
            public const string IDS_TxtCurrentlySingleSegment = "IDS_TxtCurrentlySingleSegment";
            
            public const string IDS_TxtRenmevikPlayer = "IDS_TxtRenmevikPlayer";
            
            public const string IDS_TxtRenmevikPlayerInstallDesc1 = "IDS_TxtRenmevikPlayerInstallDesc1";
            
            public const string IDS_TxtRenmevikPlayerInstallDesc2 = "IDS_TxtRenmevikPlayerInstallDesc2";
            
            public const string IDS_TxtRenmevikPlayerInstallDesc3 = "IDS_TxtRenmevikPlayerInstallDesc3";
            
            public const string IDS_TxtRenmevikPlayerInstallDesc4 = "IDS_TxtRenmevikPlayerInstallDesc4";
            
            public const string IDS_TxtRenmevikPlayerInstallDesc5 = "IDS_TxtRenmevikPlayerInstallDesc5";
            
            public const string IDS_TxtRenmevikPlayerTitleDownload = "IDS_TxtRenmevikPlayerTitleDownload";
            
            public const string IDS_TxtRenmevikPlayerTitleInstall = "IDS_TxtRenmevikPlayerTitleInstall";
            
            public const string IDS_TxtDetails = "IDS_TxtDetails";
            
            public const string IDS_TxtDiscard = "IDS_TxtDiscard";
            
            public const string IDS_TxtDownloadRenmevikPlayer = "IDS_TxtDownloadRenmevikPlayer";
            
            public const string IDS_TxtDownloadFullVideo = "IDS_TxtDownloadFullVideo";
            
            public const string IDS_TxtDownloadInclude = "IDS_TxtDownloadInclude";
            
            public const string IDS_TxtDownloadTitle = "IDS_TxtDownloadTitle";
            
            public const string IDS_TxtDownloadVideoAlternative = "IDS_TxtDownloadVideoAlternative";
            
            public const string IDS_TxtDownloadVideoAlternativeNote = "IDS_TxtDownloadVideoAlternativeNote";
            
            public const string IDS_TxtDownloadVideoSeparately = "IDS_TxtDownloadVideoSeparately";
            
            public const string IDS_TxtEditMarker = "IDS_TxtEditMarker";
            
            public const string IDS_TxtError = "IDS_TxtError";
            
            public const string IDS_TxtForOtherOptions = "IDS_TxtForOtherOptions";
            
            public const string IDS_TxtForWindows = "IDS_TxtForWindows";
            
            public const string IDS_TxtFreeRenmevikPlayer = "IDS_TxtFreeRenmevikPlayer";
            
            public const string IDS_TxtFreeSample1 = "IDS_TxtFreeSample1";
            
            public const string IDS_TxtFreeSample2 = "IDS_TxtFreeSample2";
            
            public const string IDS_TxtFreeSample3 = "IDS_TxtFreeSample3";
            
            public const string IDS_TxtFreeSample4 = "IDS_TxtFreeSample4";
            
            public const string IDS_TxtInCollection = "IDS_TxtInCollection";
            
            public const string IDS_TxtInfoAdded = "IDS_TxtInfoAdded";
            
            public const string IDS_TxtInfoAgo = "IDS_TxtInfoAgo";
            
            public const string IDS_TxtInfoAnnotationCount = "IDS_TxtInfoAnnotationCount";
            
            public const string IDS_TxtInfoDuration = "IDS_TxtInfoDuration";
            
            public const string IDS_TxtInfoFeaturedBy = "IDS_TxtInfoFeaturedBy";
            
            public const string IDS_TxtInfoModified = "IDS_TxtInfoModified";
            
            public const string IDS_TxtInfoPublisher = "IDS_TxtInfoPublisher";
            
            public const string IDS_TxtInfoTakenFrom = "IDS_TxtInfoTakenFrom";
            
            public const string IDS_TxtInfoViewCount = "IDS_TxtInfoViewCount";
            
            public const string IDS_TxtInMatch = "IDS_TxtInMatch";
            
            public const string IDS_TxtInsufficientRole = "IDS_TxtInsufficientRole";
            
            public const string IDS_TxtInsufficientRole1 = "IDS_TxtInsufficientRole1";
            
            public const string IDS_TxtKeyPositions = "IDS_TxtKeyPositions";
            
            public const string IDS_TxtLearnMore = "IDS_TxtLearnMore";
            
            public const string IDS_TxtLoginForDownloads = "IDS_TxtLoginForDownloads";
            
            public const string IDS_TxtLoginForDownloads1 = "IDS_TxtLoginForDownloads1";
            
            public const string IDS_TxtLoginPleaseWait = "IDS_TxtLoginPleaseWait";
            
            public const string IDS_TxtMailMessage = "IDS_TxtMailMessage";
            
            public const string IDS_TxtMailSenderEmail = "IDS_TxtMailSenderEmail";
            
            public const string IDS_TxtMailSenderName = "IDS_TxtMailSenderName";
            
            public const string IDS_TxtMailSendLink = "IDS_TxtMailSendLink";
            
            public const string IDS_TxtMailSendTo = "IDS_TxtMailSendTo";
            
            public const string IDS_TxtMailUseEmailSoftware = "IDS_TxtMailUseEmailSoftware";
            
            public const string IDS_TxtMarkers = "IDS_TxtMarkers";
            
            public const string IDS_TxtMatchStats = "IDS_TxtMatchStats";
            
            public const string IDS_TxtMaxFileSize = "IDS_TxtMaxFileSize";
            
            public const string IDS_TxtMenuEmbedHelp = "IDS_TxtMenuEmbedHelp";
            
            public const string IDS_TxtMenuLinkHelp = "IDS_TxtMenuLinkHelp";
            
            public const string IDS_TxtMenuTabItemAttachments = "IDS_TxtMenuTabItemAttachments";
            
            public const string IDS_TxtMenuTabItemDiscussion = "IDS_TxtMenuTabItemDiscussion";
            
            public const string IDS_TxtMenuTabItemDownload = "IDS_TxtMenuTabItemDownload";
            
            public const string IDS_TxtMenuTabItemEmbed = "IDS_TxtMenuTabItemEmbed";
            
            public const string IDS_TxtMenuTabItemInfo = "IDS_TxtMenuTabItemInfo";
            
            public const string IDS_TxtMenuTabItemShare = "IDS_TxtMenuTabItemShare";
            
            public const string IDS_TxtMustBeSubscribed = "IDS_TxtMustBeSubscribed";
            
            public const string IDS_TxtMustBeSubscribed1 = "IDS_TxtMustBeSubscribed1";
            
            public const string IDS_TxtNoAttachments = "IDS_TxtNoAttachments";
            
            public const string IDS_TxtNoDescription = "IDS_TxtNoDescription";
            
            public const string IDS_TxtNoDownloads = "IDS_TxtNoDownloads";
            
            public const string IDS_TxtNoGlobalAnnotation = "IDS_TxtNoGlobalAnnotation";
            
            public const string IDS_TxtNoKeywords = "IDS_TxtNoKeywords";
            
            public const string IDS_TxtNoSearchResults = "IDS_TxtNoSearchResults";
            
            public const string IDS_TxtNoSearchResults2 = "IDS_TxtNoSearchResults2";
            
            public const string IDS_TxtNow = "IDS_TxtNow";
            
            public const string IDS_TxtPlayListEmpty = "IDS_TxtPlayListEmpty";
            
            public const string IDS_TxtPleaseDisablePopupBlockers = "IDS_TxtPleaseDisablePopupBlockers";
            
            public const string IDS_TxtPropDlgCustomOrder = "IDS_TxtPropDlgCustomOrder";
            
            public const string IDS_TxtPropDlgDescription = "IDS_TxtPropDlgDescription";
            
            public const string IDS_TxtPropDlgKeywords = "IDS_TxtPropDlgKeywords";
            
            public const string IDS_TxtPropDlgName = "IDS_TxtPropDlgName";
            
            public const string IDS_TxtPropDlgTitle = "IDS_TxtPropDlgTitle";
            
            public const string IDS_TxtPublishToSocialNetworks = "IDS_TxtPublishToSocialNetworks";
            
            public const string IDS_TxtReplay = "IDS_TxtReplay";
            
            public const string IDS_TxtSearch = "IDS_TxtSearch";
            
            public const string IDS_TxtSeatedChannelMembers = "IDS_TxtSeatedChannelMembers";
            
            public const string IDS_TxtSendMailOk = "IDS_TxtSendMailOk";
            
            public const string IDS_TxtSendMailPleaseWait = "IDS_TxtSendMailPleaseWait";
            
            public const string IDS_TxtShareHint = "IDS_TxtShareHint";
            
            public const string IDS_TxtToWriteComment = "IDS_TxtToWriteComment";
            
            public const string IDS_TxtTrailerDownload = "IDS_TxtTrailerDownload";
            
            public const string IDS_TxtTrailerOnly = "IDS_TxtTrailerOnly";
            
            public const string IDS_TxtTrailerOnly2 = "IDS_TxtTrailerOnly2";
            
            public const string IDS_TxtTrailerOnly3 = "IDS_TxtTrailerOnly3";
            
            public const string IDS_TxtTrailerOnly4 = "IDS_TxtTrailerOnly4";
            
            public const string IDS_TxtUploadError = "IDS_TxtUploadError";
            
            public const string IDS_TxtUseCtrlCCtrlV = "IDS_TxtUseCtrlCCtrlV";
            
            public const string IDS_TxtWaitUpload = "IDS_TxtWaitUpload";
            
            public const string IDS_TxtWriteComment = "IDS_TxtWriteComment";
            
            public const string IDS_VSNavScroll = "IDS_VSNavScroll";
            
            public const string IDS_VSVideoPosition = "IDS_VSVideoPosition";
            
            public const string IDS_VSVolume = "IDS_VSVolume";
        }
    }
}
