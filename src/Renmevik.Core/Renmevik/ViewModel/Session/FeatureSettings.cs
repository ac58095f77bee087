/*
 * Holds one flag, fixed at construction, saying whether sharing is activated, and exposes it
 * read-only through ISettings and IFeatureSettings.
 */
namespace Renmevik.ViewModel.Session
{
    public class FeatureSettings : Renmevik.ViewModel.ISettings,
                                    Renmevik.ViewModel.Session.IFeatureSettings
	{
		
		public FeatureSettings(System.Boolean isSharingActivated)
        {
            m_isSharingActivated = isSharingActivated;
        }

        public System.Boolean IsSharingActivated
	    {
		    get { return m_isSharingActivated; }
	    }

        #region Privates

        private System.Boolean m_isSharingActivated;

        #endregion
    }
}
