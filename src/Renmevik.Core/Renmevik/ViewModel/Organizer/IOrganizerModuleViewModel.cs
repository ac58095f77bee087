using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Organizer
{
    // Interface of the view model of a module in the organizer
    public interface IOrganizerModuleViewModel : IActivatableViewModel
    {
        // The organizer layout that is initially supposed to be used in the module
        OrganizerModuleLayoutEnum OrganizerModuleLayout { get; }

        // The organizer layout the organizer is in
        bool IsOrganizerModuleLayoutLarge { get; }
        /// <summary>
        /// Small and large are read separately so bindings need no converter.
        /// </summary>
        bool IsOrganizerModuleLayoutSmall { get; }

        // Methods
        void Init(OrganizerInitParams organizerInitParams);
        /// <summary>
        /// Callers are expected to check CanDisplayOrganizerModuleLayout first, since a module may
        /// not support every layout.
        /// </summary>
        void DisplayOrganizerModuleLayout(OrganizerModuleLayoutEnum organizerModuleLayout);
        bool CanDisplayOrganizerModuleLayout(OrganizerModuleLayoutEnum organizerModuleLayout);
    }
}
