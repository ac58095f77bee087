/*
 * Holds the presenter's layout choices: which parts are present, pixel sizes of the video and the
 * panels around it, and flags for auto sizing and for panels shown by default. Every value is
 * passed to the constructor and exposed through a getter with no setter, so a changed layout needs
 * a new instance.
 */
namespace Renmevik.ViewModel.Session
{
    public class PresenterViewSettings : Renmevik.ViewModel.ISettings,
                                         Renmevik.ViewModel.Session.IPresenterViewSettings
    {
        /// <summary>
        /// The thirteen parameters are positional and come in runs of same-typed ints and bools, so
        /// two swapped arguments still compile; keep the order used here when building an instance.
        /// No value is checked, so zero or negative sizes pass straight through.
        /// </summary>
        public PresenterViewSettings(System.Boolean hasPlayer,
                                     System.Boolean hasOrganizer,
                                     System.Int32 videoWidth,
                                     System.Int32 videoHeight,
                                     System.Int32 controlsHeight,
                                     System.Int32 navigatorHeight,
                                     System.Int32 matchPanelHeight,
                                     System.Int32 matchNavigatorWidth,
                                     System.Int32 playListWidth,
                                     System.Boolean matchPanelBelow,
                                     System.Boolean autoSize,
                                     System.Boolean autoShowMenu,
                                     System.Boolean autoShowMatchNavigator)
        {
            m_hasPlayer = hasPlayer;
            m_hasOrganizer = hasOrganizer;
            m_videoWidth = videoWidth;
            m_videoHeight = videoHeight;
            m_controlsHeight = controlsHeight;
            m_navigatorHeight = navigatorHeight;
            m_matchPanelHeight = matchPanelHeight;
            m_matchNavigatorWidth = matchNavigatorWidth;
            m_playListWidth = playListWidth;
            m_matchPanelBelow = matchPanelBelow;
            m_autoSize = autoSize;
            m_autoShowMenu = autoShowMenu;
            m_autoShowMatchNavigator = autoShowMatchNavigator;
        }

        public System.Boolean HasPlayer
	    {
		    get { return m_hasPlayer; }
	    }
        
        public System.Boolean HasOrganizer
	    {
		    get { return m_hasOrganizer; }
	    }
        
        /// <summary>
        /// Width and height are kept as separate values; no aspect ratio is enforced between them.
        /// </summary>
        public System.Int32 VideoWidth
	    {
		    get { return m_videoWidth; }
	    }
        
        public System.Int32 VideoHeight
	    {
		    get { return m_videoHeight; }
	    }
        
        public System.Int32 ControlsHeight
	    {
		    get { return m_controlsHeight; }
	    }
        
        public System.Int32 NavigatorHeight
	    {
		    get { return m_navigatorHeight; }
	    }
        
        public System.Int32 MatchPanelHeight
	    {
		    get { return m_matchPanelHeight; }
	    }
        
        public System.Int32 MatchNavigatorWidth
	    {
		    get { return m_matchNavigatorWidth; }
	    }
        
        /// <summary>
        /// The property is spelled PlaylistWidth while its field and constructor argument use
        /// playListWidth; all three refer to the same value.
        /// </summary>
        public System.Int32 PlaylistWidth
	    {
		    get { return m_playListWidth; }
	    }
        
        public System.Boolean MatchPanelBelow
	    {
		    get { return m_matchPanelBelow; }
	    }
        
        public System.Boolean AutoSize
	    {
		    get { return m_autoSize; }
	    }
        
        public System.Boolean AutoShowMenu
	    {
		    get { return m_autoShowMenu; }
	    }

        public System.Boolean AutoShowMatchNavigator
	    {
		    get { return m_autoShowMatchNavigator; }
	    }

        #region Privates

        /// <summary>
        /// The two presence flags are independent; any combination of true and false is accepted.
        /// </summary>
        private System.Boolean m_hasPlayer;
        private System.Boolean m_hasOrganizer;
        private System.Int32 m_videoWidth;
        private System.Int32 m_videoHeight;

        /// <summary>
        /// Stored as given, like the other sizes; this class does no arithmetic combining the
        /// heights and widths.
        /// </summary>
        private System.Int32 m_controlsHeight;

        // pixel height of the navigator component
        private System.Int32 m_navigatorHeight;

        private System.Int32 m_matchPanelHeight;

        private System.Int32 m_matchNavigatorWidth;

        // pixel width of the playlist panel
        private System.Int32 m_playListWidth;


        // matches panel below the tag panel
        private System.Boolean m_matchPanelBelow;

        /// <summary>
        /// Only stored and returned here; how auto sizing uses the video and panel sizes is up to
        /// whoever reads these settings.
        /// </summary>
        private System.Boolean m_autoSize;

        // if true, main window menu is visible
        private System.Boolean m_autoShowMenu;

        // if true, the match navigator panel should be visible by default
        private System.Boolean m_autoShowMatchNavigator;

        #endregion
    }
}
