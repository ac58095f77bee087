using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// What an organizer view model is initialised with.
    /// </summary>
    public class OrganizerInitParams
    {
        public IPresenterContext PresenterContext { get; set; }

        public ISettingsManager SettingsManager { get; set; }
    }
}
