/*
 * Bindable holder for one value of type T; unlike ExpandableItem it has no expand flag, so Item
 * returns whatever was last set and raises a change on each assignment.
 */
using Renmevik.Common;

namespace Renmevik.ViewModel
{
    public class SimpleExpandableItem<T> : BindableObject, ISimpleExpandableItem<T>
    {
        #region members

        private T m_item;

        #endregion

        #region ISimpleExpandableItem<T> members

        public T Item
        {
            get { return m_item; }
            set
            {
                m_item = value;
                RaisePropertyChanged("Item");
            }
        }

        #endregion
    }
}
