/*
 * A tab item that, while IgnoreKeys is true (the default), keeps the four arrow keys away from the
 * base TabItem key handling and leaves them unhandled, so they keep routing to containing
 * elements. All other keys, and every key when IgnoreKeys is false, go to the base handler.
 */
using System.Windows;
using System.Windows.Input;

namespace Renmevik.Windows.Controls
{
    public class DFTabItem : System.Windows.Controls.TabItem
    {
        #region IgnoreKeys 

        /// <summary>
        /// The property default is true, matching this field, and its callback runs on change, so
        /// reading IgnoreKeys agrees with the behaviour.
        /// </summary>
        private bool m_ignoreKeys = true;

        public bool IgnoreKeys
        {
            get { return (bool)GetValue(IgnoreKeysProperty); }
            set { SetValue(IgnoreKeysProperty, value); }
        }

        public static void IgnoreKeysPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItem item = d as DFTabItem;
            if (item != null)
                item.IgnoreKeys_private = (bool)e.NewValue;
        }

        protected bool IgnoreKeys_private
        {
            set { m_ignoreKeys = value; }
        }
        #endregion // IgnoreKeys

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_ignoreKeys)
            {
                switch (e.Key)
                {
                    case Key.Up:
                    case Key.Down:
                    case Key.Left:
                    case Key.Right:
                        // Handled is set to false and base is skipped, so an ancestor can still
                        // act on the arrow key.
                        e.Handled = false;
                        break;
                    default:
                        base.OnKeyDown(e);
                        break;
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// The registered default of true matches the field initializer, so the cached flag and the
        /// property agree before any change.
        /// </summary>
        public static readonly DependencyProperty IgnoreKeysProperty =
            DependencyProperty.Register("IgnoreKeys", typeof(bool), typeof(DFTabItem), new PropertyMetadata(true, new PropertyChangedCallback(IgnoreKeysPropertyChanged)));
    }
}
