/*
 * Gives a channel entry hover and press feedback by swapping the background of m_layoutRoot on the
 * mouse events wired in the constructor. Entering saves the current background and shows a darker
 * grey. Leaving puts the saved brush back. A left-button press shows a lighter grey and sets a
 * flag that stops leaving from restoring the saved brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Renmevik.Control.Presenter
{
    public partial class ChannelSelectionChannelControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Set by a left-button press; while it is true, MouseLeave keeps the pressed grey in
        /// place.
        /// </summary>
        private bool m_buttonDown;
        private Brush m_brush;
        #endregion

        public ChannelSelectionChannelControl()
        {
            InitializeComponent();
            MouseEnter += ChannelSelectionChannelControl_MouseEnter;
            MouseLeave += ChannelSelectionChannelControl_MouseLeave;

            MouseLeftButtonDown += ChannelSelectionChannelControl_MouseLeftButtonDown;
            MouseLeftButtonUp += ChannelSelectionChannelControl_MouseLeftButtonUp;
        }

        private void ChannelSelectionChannelControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_buttonDown = true;
            m_layoutRoot.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 160, 160, 160));
        }

        private void ChannelSelectionChannelControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        #region Private Methods
        void ChannelSelectionChannelControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            if (!m_buttonDown)
                m_layoutRoot.Background = m_brush;
        }

        void ChannelSelectionChannelControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Saved before recolouring so that MouseLeave can put the original brush back.
            m_brush = m_layoutRoot.Background;
            m_layoutRoot.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 127, 127, 127));
        }
        #endregion
    }
}
