/*
 * Supplies seven System.Windows.Input RoutedCommand objects for a desktop presenter: collapse all,
 * expand all, refresh, toggle expansion, toggle selection, clear search and change view mode.
 * Every property follows one pattern: read the private static field and, if it is still null,
 * create the command with a name and this class as owner. The property then returns the field, so
 * the same object is handed out after the first read.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// We cannot create static RoutedCommands directly in Renmevik.WinX 
    /// because it is a dependency of Renmevik.System.WinX, so the lazy instantiation is required
    /// </summary>
    public class DesktopPresenterCommands
    {
        private static RoutedCommand m_CollapseAllCommand;
        public static RoutedCommand CollapseAllCommand
        {
            get
            {
                // The RoutedCommand constructor in System.Windows.Input rejects a null or empty
                // name and a null owner type, so both arguments here must stay non-empty and
                // non-null.
                if (m_CollapseAllCommand == null)
                    m_CollapseAllCommand = new RoutedCommand("CollapseAll", typeof (DesktopPresenterCommands));
                return m_CollapseAllCommand;
            }
        }

        private static RoutedCommand m_ExpandAllCommand;
        public static RoutedCommand ExpandAllCommand
        {
            get
            {
                if (m_ExpandAllCommand == null)
                    m_ExpandAllCommand = new RoutedCommand("ExpandAll", typeof (DesktopPresenterCommands));
                return m_ExpandAllCommand;
            }
        }

        private static RoutedCommand m_RefreshCommand;
        public static RoutedCommand RefreshCommand
        {
            get
            {
                if (m_RefreshCommand == null)
                    m_RefreshCommand = new RoutedCommand("Refresh", typeof(DesktopPresenterCommands));
                return m_RefreshCommand;
            }
        }

        private static RoutedCommand m_ToggleExpandCommand;
        /// <summary>
        /// ToggleExpand is a separate object from CollapseAll and ExpandAll, and those two are
        /// separate from each other, so code that compares the command in use by reference must
        /// check each one on its own.
        /// </summary>
        public static RoutedCommand ToggleExpandCommand
        {
            get
            {
                if (m_ToggleExpandCommand == null)
                    m_ToggleExpandCommand = new RoutedCommand("ToggleExpand", typeof(DesktopPresenterCommands));
                return m_ToggleExpandCommand;
            }
        }

        private static RoutedCommand m_ToggleSelectionCommand;
        /// <summary>
        /// Toggling selection and toggling expansion are kept in different fields, so reading one
        /// property never creates the other command.
        /// </summary>
        public static RoutedCommand ToggleSelectionCommand
        {
            get
            {
                if (m_ToggleSelectionCommand == null)
                    m_ToggleSelectionCommand = new RoutedCommand("ToggleSelection", typeof(DesktopPresenterCommands));
                return m_ToggleSelectionCommand;
            }
        }

        private static RoutedCommand m_ClearSearchCommand;
        public static RoutedCommand ClearSearchCommand
        {
            get
            {
                if (m_ClearSearchCommand == null)
                    m_ClearSearchCommand = new RoutedCommand("ClearSearch", typeof(DesktopPresenterCommands));
                return m_ClearSearchCommand;
            }
        }

        private static RoutedCommand m_ChangeViewModeCommand;
        /// <summary>
        /// The view mode command is built with only a name and an owner type, so the command object
        /// itself holds no mode value.
        /// </summary>
        public static RoutedCommand ChangeViewModeCommand
        {
            get
            {
                if (m_ChangeViewModeCommand == null)
                    m_ChangeViewModeCommand = new RoutedCommand("ChangeViewMode", typeof(DesktopPresenterCommands));
                return m_ChangeViewModeCommand;
            }
        }
    }
}
