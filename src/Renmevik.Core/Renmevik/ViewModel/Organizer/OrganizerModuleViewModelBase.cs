namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// The layout of a remote organizer's module (navigation, playlists): small until the
    /// organizer displays it large; every layout can be displayed. The module also keeps whether
    /// the organizer shows it; each module adds what its activation does.
    /// </summary>
    public abstract class OrganizerModuleViewModelBase : ViewModelBase
    {
        private OrganizerModuleLayoutEnum m_organizerModuleLayout = OrganizerModuleLayoutEnum.Small;
        private bool m_isActivated;

        public bool IsActivated { get { return m_isActivated; } }

        public virtual void Activate(bool isActivated)
        {
            m_isActivated = isActivated;
            RaisePropertyChanged("IsActivated");
        }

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
