/*
 * Abstract style chooser per item and container; the default SelectStyle returns null.
 */
using System.Windows;

namespace Renmevik.Windows.Controls
{
    public abstract class DFStyleSelector : DependencyObject
    {
        public virtual Style SelectStyle(object item, DependencyObject container)
        {
            return null;
        }
    }
}
