/*
 * Wraps a keyword-management tree view model for display in a popup and passes its own activation
 * state on to the tree. Activate acts only when the state actually changes. A tree assigned after
 * activation is not told the current state until the next change.
 */
namespace Renmevik.ViewModel.Presenter
{
    using System;

    [Serializable]
    public class KeywordManageTreePopupViewModel : Renmevik.ViewModel.ViewModelBase, IKeywordManageTreePopupViewModel, Renmevik.ViewModel.IActivatableViewModel
    {
        IKeywordManageTreeViewModel m_keywordManageTreeViewModel;
        bool m_isActivated;

        public KeywordManageTreePopupViewModel()
        {
            m_isActivated = false;
        }

        public IKeywordManageTreeViewModel KeywordManageTreeViewModel
        {
            get
            {
                return m_keywordManageTreeViewModel;
            }
            set
            {
                m_keywordManageTreeViewModel = value;
                RaisePropertyChanged("KeywordManageTreeViewModel");
            }
        }

        public bool IsActivated
        {
            get
            {
                return m_isActivated;
            }
        }

        public void Activate(bool isActive)
        {
            if (m_isActivated != isActive)
            {
                m_isActivated = isActive;

                // The tree is cast to the activatable interface to forward the state; with no tree
                // set, only the local flag changes.
                if (m_keywordManageTreeViewModel != null)
                {
                    ((Renmevik.ViewModel.IActivatableViewModel)m_keywordManageTreeViewModel).Activate(isActive);
                }
            }
        }
    }
}
