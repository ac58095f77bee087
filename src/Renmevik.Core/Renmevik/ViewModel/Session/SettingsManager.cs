/*
 * Acts as one holder for the session's settings objects, one property per kind of settings, each a
 * plain getter and setter over a backing field. Nothing is created in the constructor, so every
 * property is null until some caller assigns it, and readers must handle that. Setters raise no
 * change notifications and do no checks, so assigning replaces the instance silently and null is
 * accepted.
 */
namespace Renmevik.ViewModel.Session
{
    using Renmevik.ViewModel.Session;
    
    public class SettingsManager : Renmevik.ViewModel.Session.ISettingsManager
    {
        public SettingsManager()
        {
        }

        public Renmevik.ViewModel.Session.IPresenterInitSettings PresenterInitSettings 
	    {
		    get { return m_presenterInitSettings; }
		    set { m_presenterInitSettings = value; }
	    }
        
        public Renmevik.ViewModel.Session.IPresenterViewSettings PresenterViewSettings 
	    {
		    get { return m_presenterViewSettings; }
		    set { m_presenterViewSettings = value; }
	    }
        
        /// <summary>
        /// Any IBrowsingViewSettings fits, such as BrowsingViewSettings, which takes its paging
        /// values in its constructor and offers no way to change them afterwards.
        /// </summary>
        public Renmevik.ViewModel.Session.IBrowsingViewSettings BrowsingViewSettings 
	    {
		    get { return m_browsingViewSettings; }
		    set { m_browsingViewSettings = value; }
	    }
        
        /// <summary>
        /// Typed only as the general ISettings, like TaggerSettings, DrawingSettings and
        /// AutoCompletionSettings, so any object implementing ISettings can be stored here.
        /// </summary>
        public Renmevik.ViewModel.ISettings PlaybackSettings 
	    {
		    get { return m_playbackSettings; }
		    set { m_playbackSettings = value; }
	    }
        
        public Renmevik.ViewModel.Session.IFeatureSettings FeatureSettings 
	    {
		    get { return m_featureSettings; }
		    set { m_featureSettings = value; }
	    }

        public Renmevik.ViewModel.Session.IEasyCaptureSettings EasyCaptureSettings
        {
            get { return m_easyCaptureSettings; }
            set { m_easyCaptureSettings = value; }
        }
        public Renmevik.ViewModel.ISettings TaggerSettings
        {
            get { return m_taggerSettings; }
            set { m_taggerSettings = value; }
        }

        /// <summary>
        /// RenmevikPlayerSettings in this namespace implements IRenmevikPlayerSettings but not
        /// ISettings, unlike the other settings classes.
        /// </summary>
        public Renmevik.ViewModel.Session.IRenmevikPlayerSettings RenmevikPlayerSettings
        {
            get { return m_renmevikPlayerSettings; }
            set { m_renmevikPlayerSettings = value; }
        }

        public Renmevik.ViewModel.ISettings DrawingSettings
        {
            get { return m_drawingSettings; }
            set { m_drawingSettings = value; }
        }

        public Renmevik.ViewModel.ISettings AutoCompletionSettings
        {
            get { return m_autoCompletionSettings; }
            set { m_autoCompletionSettings = value; }
        }

        /// <summary>
        /// Uses ILoginSettings from the ViewModel namespace rather than a Session interface.
        /// </summary>
        public Renmevik.ViewModel.ILoginSettings LoginSettings
        {
            get { return m_loginSettings; }
            set { m_loginSettings = value; }
        }

        #region privates

        private Renmevik.ViewModel.Session.IPresenterInitSettings m_presenterInitSettings;
        private Renmevik.ViewModel.Session.IPresenterViewSettings m_presenterViewSettings;
        private Renmevik.ViewModel.Session.IBrowsingViewSettings m_browsingViewSettings;
        private Renmevik.ViewModel.ISettings m_playbackSettings;
        private Renmevik.ViewModel.Session.IFeatureSettings m_featureSettings;
        private Renmevik.ViewModel.Session.IEasyCaptureSettings m_easyCaptureSettings;
        private Renmevik.ViewModel.Session.IRenmevikPlayerSettings m_renmevikPlayerSettings;

        private Renmevik.ViewModel.ISettings m_taggerSettings;
        private Renmevik.ViewModel.ISettings m_drawingSettings;
        private Renmevik.ViewModel.ISettings m_autoCompletionSettings;
        private Renmevik.ViewModel.ILoginSettings m_loginSettings;
        

        #endregion
    }
}
