namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// The layout of a remote organizer's module (navigation, playlists): small until the
    /// organizer displays it large; every layout can be displayed.
    /// </summary>
    public abstract class OrganizerModuleViewModelBase : ViewModelBase
    {
        private OrganizerModuleLayoutEnum m_organizerModuleLayout = OrganizerModuleLayoutEnum.Small;

        public OrganizerModuleLayoutEnum OrganizerModuleLayout { get { return m_organizerModuleLayout; } }
        public bool IsOrganizerModuleLayoutLarge { get { return m_organizerModuleLayout == OrganizerModuleLayoutEnum.Large; } }
        public bool IsOrganizerModuleLayoutSmall { get { return m_organizerModuleLayout == OrganizerModuleLayoutEnum.Small; } }

        public bool CanDisplayOrganizerModuleLayout(OrganizerModuleLayoutEnum organizerModuleLayout)
        {
            return true;
        }

        public void DisplayOrganizerModuleLayout(OrganizerModuleLayoutEnum organizerModuleLayout)
        {
            m_organizerModuleLayout = organizerModuleLayout;
            RaisePropertyChanged("OrganizerModuleLayout");
            RaisePropertyChanged("IsOrganizerModuleLayoutLarge");
            RaisePropertyChanged("IsOrganizerModuleLayoutSmall");
        }
    }
}
