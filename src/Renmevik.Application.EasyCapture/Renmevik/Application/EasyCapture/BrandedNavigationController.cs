namespace Renmevik.Application.EasyCapture
{
    using Renmevik.Application.EasyCaptureBase;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.ViewModel.Organizer;
    using Renmevik.ViewModel.Session;


    /// <summary>
    /// Concrete implementation of <see cref="RemoteNavigationControllerBase"/> for branded version.
    /// </summary>
    public class BrandedNavigationController : BrandedNavigationControllerBase
    {
        #region Private member variables

        /// <summary>
        /// The <see cref="IEasyCaptureSettings"/> instance which contains the application settings.
        /// </summary>
        private IEasyCaptureSettings m_easyCaptureSettings;
        /// <summary>
        /// Last selected channel Id.
        /// </summary>
        private long m_lastChannelSelection = -1;        

        #endregion

        #region Constructors

        /// <summary>
        /// Settings must be non-null, since the constructor reads the default channel from it at
        /// once.
        /// </summary>
        public BrandedNavigationController(ProductInfo productInfo, IRemoteOrganizerViewModel organizerViewModel, IApplicationNavigation applicationController, IEasyCaptureSettings settings)
            : base(productInfo, organizerViewModel, applicationController)
        {
            // Set the user settings to provide quick access to the settings
            m_easyCaptureSettings = settings;

            // At intialization time, get the channel ID to propose 
            // to let the choice to go to the root for the application and is initialized according to the last 
            // channel selected 
            this.ChannelId = m_easyCaptureSettings.DefaultBrandedChannel;
        }
        #endregion

        #region Public member variables
        public override long ChannelId
        {
            get
            {
                return base.ChannelId;
            }
            set
            {
                base.ChannelId = value;

                // When the user selects a new channel, insert it in the history
                LastChannelSelection = value;
            }
        }

        #endregion
        public long LastChannelSelection
        {
            get
            {
                return m_lastChannelSelection;
            }
            private set
            {
                // -1 means no channel has been chosen yet; any assigned value replaces it.
                m_lastChannelSelection = value;

                // Sync to settings
                m_easyCaptureSettings.DefaultBrandedChannel = value;
            }
        }
    }
}
