/*
 * Bindable wrapper that stores a value of type T behind an expand flag: the stored value is kept
 * at all times, but Item reads it back only while expanded and gives default(T) while collapsed.
 */
using Renmevik.Common;

namespace Renmevik.ViewModel
{
    public class ExpandableItem<T> : BindableObject, IExpandableItem<T>
    {
        #region members

        private T m_item;
        private bool m_isExpanded;

        #endregion

        #region IExpandableItem<T> members

        public bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                m_isExpanded = value;
                RaisePropertyChanged("IsExpanded");
                // Item's visible value depends on the flag, so bindings to Item are told to read
                // it again each time the flag is set.
                RaisePropertyChanged("Item");
            }
        }

        public T Item
        {
            get
            {
                if (m_isExpanded)
                {
                    return m_item;
                }
                return default(T);
            }
            set
            {
                m_item = value;
                RaisePropertyChanged("Item");
            }
        }

        #endregion
    }
}
