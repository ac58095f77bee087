/*
 * Base player view model that adds an IsExpanded flag and raises a property-change notification on
 * every set.
 */
namespace Renmevik.ViewModel.Media
{
    public class PlayerViewModelBase : DisposableViewModelBase, IExpandable
    {
        bool m_isExpanded;

        public PlayerViewModelBase()
        {
        }

        public virtual bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                m_isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
    }

}
