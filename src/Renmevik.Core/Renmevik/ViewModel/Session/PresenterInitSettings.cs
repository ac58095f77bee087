/*
 * Carries the values a presenter starts from: the content reference to open, the default mode,
 * whether the application context updated the init parameters, and the player context. All four
 * are set once in the constructor and only read afterwards, since every property has a getter and
 * no setter.
 */
namespace Renmevik.ViewModel.Session
{
    using Renmevik.Library.Common;
    using Renmevik.Library.Base;

    public class PresenterInitSettings : Renmevik.ViewModel.ISettings,
                                         Renmevik.ViewModel.Session.IPresenterInitSettings
    {
        /// <summary>
        /// Arguments are stored as given with no null or range checks, so InitContentReference and
        /// PlayerContext return null whenever null was passed in.
        /// </summary>
        public PresenterInitSettings(Renmevik.Library.Base.DCPReference initContentReference,
                                     Renmevik.Library.Common.ApplicationMode defaultPresenterMode,
                                     System.Boolean initParamsUpdatedByApplicationContext,
                                     Renmevik.Library.Common.IPlayerContext playerContext)
        {
            m_initContentReference = initContentReference;
            m_defaultPresenterMode = defaultPresenterMode;
            m_initParamsUpdatedByApplicationContext = initParamsUpdatedByApplicationContext;
            m_playerContext = playerContext;
        }

        public Renmevik.Library.Base.DCPReference InitContentReference 
	    { 
		    get { return m_initContentReference; }
	    }

        public Renmevik.Library.Common.ApplicationMode DefaultPresenterMode 
	    { 
		    get { return m_defaultPresenterMode; }
	    }
        
        /// <summary>
        /// Only reports the flag passed to the constructor; nothing in this class sets or changes
        /// it.
        /// </summary>
        public System.Boolean InitParamsUpdatedByApplicationContext 
	    { 
		    get { return m_initParamsUpdatedByApplicationContext; }
	    }

        public Renmevik.Library.Common.IPlayerContext PlayerContext
        {
            get { return m_playerContext; }
        }

        #region Privates

        private Renmevik.Library.Base.DCPReference m_initContentReference;
        private Renmevik.Library.Common.ApplicationMode m_defaultPresenterMode;
        private System.Boolean m_initParamsUpdatedByApplicationContext;
        private Renmevik.Library.Common.IPlayerContext m_playerContext;

        #endregion
    }
}
