using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// Change the scroll direction of the mouse wheel
    /// </summary>
    public class MouseWheelController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scrollViewer">The scrolling viewer to which the wheel will be attached</param>
        public MouseWheelController(ScrollViewer scrollViewer)
            : this(scrollViewer, 0.2)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scrollViewer">The scrolling viewer to which the wheel will be attached</param>
        /// <param name="factor">How fast will the scrolling viewer scroll to the opposite direction</param>
        public MouseWheelController(ScrollViewer scrollViewer, double factor)
        {
            // Wheel delta is multiplied by this factor; a usual notch of 120 with 0.2 scrolls 24
            // pixels.
            m_factor = factor;

            // The static map lets each control be wired only once across all instances; later
            // controllers for the same control attach no handlers.
            if (scrollViewer != null && !g_mouseWheelClientMap.ContainsKey(scrollViewer))
            {
                m_scrollViewer = scrollViewer;
                m_scrollViewer.MouseWheel += new MouseWheelEventHandler(m_scrollViewer_MouseWheel);

                // handledEventsToo is true so these still run after the inner tree has marked the
                // click handled.
                m_scrollViewer.AddHandler(ScrollViewer.MouseLeftButtonDownEvent, new MouseButtonEventHandler(m_scrollViewer_MouseLeftButtonDown), true);
                m_scrollViewer.AddHandler(ScrollViewer.MouseLeftButtonUpEvent, new MouseButtonEventHandler(m_scrollViewer_MouseLeftButtonUp), true);

                // The map holds a strong reference, so registered controls stay referenced for the
                // life of the process.
                g_mouseWheelClientMap[m_scrollViewer] = true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listBox">The listobx viewer to which the wheel will be attached</param>
        public MouseWheelController(ListBox listBox)
            : this(listBox, 0.02)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listBox">The listobx viewer to which the wheel will be attached</param>
        /// <param name="factor">How fast will the viewer scroll to the opposite direction</param>
        public MouseWheelController(ListBox listBox, double factor)
        {
            m_factor = factor;

            if (listBox != null && !g_mouseWheelClientMap.ContainsKey(listBox))
            {
                listBox.MouseWheel += new MouseWheelEventHandler(listBox_MouseWheel);
                g_mouseWheelClientMap[listBox] = true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="textBox">The Textbox controler to which the wheel will be attached</param>
        public MouseWheelController(TextBox textBox)
            : this(textBox, 0.1)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="textBox">The Textbox viewer to which the wheel will be attached</param>
        /// <param name="factor">How fast will the viewer scroll to the opposite direction</param>
        public MouseWheelController(TextBox textBox, double factor)
        {
            m_factor = factor;

            if (textBox != null && !g_mouseWheelClientMap.ContainsKey(textBox))
            {
                textBox.MouseWheel += new MouseWheelEventHandler(textBox_MouseWheel);
                g_mouseWheelClientMap[textBox] = true;
            }
        }

        private ScrollViewer m_scrollViewer = null;
        private double m_factor;
        private static Dictionary<System.Windows.Controls.Control, bool> g_mouseWheelClientMap = new Dictionary<System.Windows.Controls.Control, bool>();

        /// <summary>
        /// Do the scroll side that opposite to the default
        /// </summary>
        /// <param name="e"></param>
        private void DoScroll(MouseWheelEventArgs e)
        {
            // Offset minus delta: a positive wheel delta moves the content up.
            if (m_scrollViewer != null)
                m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset - e.Delta * m_factor);
            // Marked handled in every case, even with no ScrollViewer found, so the default wheel
            // scrolling never runs as well.
            e.Handled = true;
        }

        void m_scrollViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Normally, the tree element handles the scrolling when the mouse is clicked.
            // However, we need to override this so that we can enable drag-drop.
            DFItemsControl.MouseLeftButtonDownFromChild(m_scrollViewer, e);
        }

        void m_scrollViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Normally, the treeview also handles mouse left button up.
            // However, we have to process this so that we can enable drag-drop in
            // the tree view.
            DFItemsControl.MouseLeftButtonUpFromChild(m_scrollViewer, e);
        }

        void m_scrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            DoScroll(e);
        }

        void listBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The inner ScrollViewer is looked up lazily on the first wheel event, when the
            // template has been applied, and then cached.
            if (m_scrollViewer == null)
                m_scrollViewer = DFVisualUtilities.FindChild<ScrollViewer>(sender as System.Windows.DependencyObject);

            DoScroll(e);
        }

        void textBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_scrollViewer == null)
                m_scrollViewer = DFVisualUtilities.FindChild<ScrollViewer>(sender as System.Windows.DependencyObject);

            DoScroll(e);
        }
    }
}
