/*
 * Lets a tab item pass arrow keys on instead of acting on them: the change callback of the
 * IgnoreKeys dependency property copies each new value into m_ignoreKeys, and OnKeyDown reads that
 * field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Renmevik.Windows.Controls
{
    public partial class DFTabItem : TabItem
    {
        #region - IgnoreKeys -

        public bool IgnoreKeys
        {
            get { return (bool) GetValue(IgnoreKeysProperty); }
            set { SetValue(IgnoreKeysProperty, value); }
        }

        /// <summary>
        /// The metadata gives no default, so the property starts as false and keys are handled
        /// normally.
        /// </summary>
        public static readonly DependencyProperty IgnoreKeysProperty =
            DependencyProperty.Register("IgnoreKeys", typeof (bool), typeof (DFTabItem), new PropertyMetadata(IgnoreKeysPropertyChanged));

        /// <summary>
        /// The type check skips any object that is not a DFTabItem.
        /// </summary>
        public static void IgnoreKeysPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var r = d as DFTabItem;
            if (r != null)
                r.IgnoreKeys_private = (Boolean) e.NewValue;
        }
        
        protected bool IgnoreKeys_private { set { m_ignoreKeys = value; } }
        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_ignoreKeys)
            {
                switch (e.Key)
                {
                    // Arrow keys skip base.OnKeyDown and leave the event unhandled, so it keeps
                    // bubbling to ancestors.
                    case Key.Left:
                    case Key.Right:
                    case Key.Up:
                    case Key.Down:
                        e.Handled = false;
                        return;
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
    }
}
