#region

using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

#endregion

namespace Renmevik.ViewModel.Organizer
{
	/// <summary>
	/// View model that represents the logic of the organizer.
	/// Includes video listing and searching of the session context.
	/// </summary>
	public class OrganizerViewModel : RemoteOrganizerViewModel
	{
		/// <summary>
		/// Initializes a new instance of the OrganizerViewModel class.
		/// </summary>
		public OrganizerViewModel()
		{
		}

        public override IRemoteBrowsingViewModel CreateBrowsingViewModel(OrganizerInitParams organizerInitParams)
        {
            // The browsing view shares the organizer's presenter context, query manager, item
            // counter and session with this view model. Its settings come from the init params.
            var browsingViewModel = new BrowsingViewModel(m_presenterContext, m_queryManager, m_presenterItemCounterViewModel, m_organizerSessionViewModel, organizerInitParams.SettingsManager.BrowsingViewSettings);
            // Init runs before the view model is returned, so callers get it ready for use.
            browsingViewModel.Init();

            return browsingViewModel;
        }
	}
}
