/*
 * Holds three flyout menu commands (show, hide and toggle), built with the RoutedCommand type from
 * Renmevik.Windows.Input. Each public static getter checks its private static field and, on the
 * first read, creates the command with a name and this class as owner. Later reads return that
 * stored object, so callers across the program share one instance per command.
 */
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel
{
    public class ApplicationCommands
    {
        // RoutedCommands are singleton by Application, i.e. they are constant.
        private static RoutedCommand m_ShowFlyoutMenuCommand;
        public static RoutedCommand ShowFlyoutMenuCommand
        {
            get
            {
                if (m_ShowFlyoutMenuCommand == null)
                    m_ShowFlyoutMenuCommand = new RoutedCommand("ShowFlyoutMenu", typeof (ApplicationCommands));
                return m_ShowFlyoutMenuCommand;
            }
        }

        private static RoutedCommand m_HideFlyoutMenuCommand;
        public static RoutedCommand HideFlyoutMenuCommand
        {
            get
            {
                if (m_HideFlyoutMenuCommand == null)
                    m_HideFlyoutMenuCommand = new RoutedCommand("HideFlyoutMenu", typeof (ApplicationCommands));
                return m_HideFlyoutMenuCommand;
            }
        }

        /// <summary>
        /// The toggle command is its own object, separate from show and hide, so a reference
        /// comparison against either of them will not match it.
        /// </summary>
        private static RoutedCommand m_ToggleFlyoutMenuCommand;
        public static RoutedCommand ToggleFlyoutMenuCommand
        {
            get
            {
                if (m_ToggleFlyoutMenuCommand == null)
                    m_ToggleFlyoutMenuCommand = new RoutedCommand("ToggleFlyoutMenu", typeof(ApplicationCommands));
                return m_ToggleFlyoutMenuCommand;
            }
        }
    }
}
