/*
 * Wraps one UserInfo, fixed at construction, and adds a selection flag that raises a change
 * notification named IsSelected; disposal adds nothing beyond the base class.
 */
namespace Renmevik.ViewModel.Session
{
    using Renmevik.ViewModel;
    using Renmevik.ViewModel.Session;

    using Renmevik.DCPSecurity.Base;

    public class SeatedMemberViewModel : Renmevik.ViewModel.DisposableViewModelBase, Renmevik.ViewModel.Session.ISeatedMemberViewModel
    {
        public SeatedMemberViewModel(UserInfo userInfo)
        {
            m_userInfo = userInfo;
        }

        protected override void DisposeDerived()
        {
            base.DisposeDerived();
        }

        #region Public properties

        public Renmevik.DCPSecurity.Base.UserInfo UserInfo
        {
            get
            {
                return m_userInfo;
            }
        }

        public System.Boolean IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                // Notifies on every set, including when the value does not change.
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        #endregion

        #region Privates

        private Renmevik.DCPSecurity.Base.UserInfo m_userInfo;
        private System.Boolean m_isSelected;

        #endregion
    }
}
