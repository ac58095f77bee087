using Renmevik.Common;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Creates the organizer view model that suits a presenter context: the remote organizer for
    /// the context of the platform (IsWeb), the local organizer for the local library's. The caller
    /// initialises it with the same parameters, which hold the presenter context only (the
    /// web presenter's OrganizerViewModel also needs the browsing view settings of a settings
    /// manager).
    /// </summary>
    public static class OrganizerViewModelFactory
    {
        public static IOrganizerViewModelBase CreateOrganizerViewModel(OrganizerInitParams organizerInitParams)
        {
            Guard.ArgumentNull("organizerInitParams", organizerInitParams);
            Guard.ArgumentNull("organizerInitParams.PresenterContext", organizerInitParams.PresenterContext);

            if (organizerInitParams.PresenterContext.IsWeb)
            {
                return new RemoteOrganizerViewModel();
            }
            return new LocalOrganizerViewModel();
        }
    }
}
