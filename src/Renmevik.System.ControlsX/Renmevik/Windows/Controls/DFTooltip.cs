using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// The one tooltip the DF controls share. A control points it at itself with SetTarget and
    /// forwards its mouse moves and leaves; the tooltip opens at the pointer, below it by the
    /// target's vertical offset, once the pointer rests, and closes on leave or click (Hide).
    /// </summary>
    public class DFTooltip : Popup
    {
        private static DFTooltip s_globalTooltip;

        public static DFTooltip GlobalTooltip
        {
            get
            {
                if (s_globalTooltip == null)
                    s_globalTooltip = new DFTooltip();
                return s_globalTooltip;
            }
        }

        private TextBlock m_textBlock;
        private DispatcherTimer m_showTimer;
        private string m_text;
        private double m_verticalOffset;
        private Point m_mousePosition;

        public DFTooltip()
        {
            m_textBlock = new TextBlock();
            m_textBlock.TextWrapping = TextWrapping.Wrap;
            m_textBlock.MaxWidth = 300;
            m_textBlock.Margin = new Thickness(4, 2, 4, 2);

            Border border = new Border();
            border.Background = SystemColors.InfoBrush;
            border.BorderBrush = Brushes.Gray;
            border.BorderThickness = new Thickness(1);
            border.Child = m_textBlock;
            border.IsHitTestVisible = false;

            Child = border;
            Placement = PlacementMode.Relative;

            m_showTimer = new DispatcherTimer();
            m_showTimer.Interval = TimeSpan.FromMilliseconds(500);
            m_showTimer.Tick += m_showTimer_Tick;
        }

        /// <summary>
        /// A new target or text closes the tooltip shown for the previous one.
        /// </summary>
        public void SetTarget(UIElement target, string text, double verticalOffset)
        {
            if (target != PlacementTarget || text != m_text)
                Hide();

            PlacementTarget = target;
            m_text = text;
            m_verticalOffset = verticalOffset;
            m_textBlock.Text = text;
        }

        /// <summary>
        /// Restarts the wait while the pointer moves; an empty text shows nothing.
        /// </summary>
        public void DoMouseMove(object sender, MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(m_text) || PlacementTarget == null)
                return;

            m_mousePosition = e.GetPosition(PlacementTarget);
            if (!IsOpen)
            {
                m_showTimer.Stop();
                m_showTimer.Start();
            }
        }

        public void DoMouseLeave(object sender, MouseEventArgs e)
        {
            Hide();
        }

        public void Hide()
        {
            m_showTimer.Stop();
            IsOpen = false;
        }

        private void m_showTimer_Tick(object sender, EventArgs e)
        {
            m_showTimer.Stop();
            HorizontalOffset = m_mousePosition.X;
            VerticalOffset = m_mousePosition.Y + 20 + m_verticalOffset;
            IsOpen = true;
        }
    }
}
