/*
 * Provides four composer commands as System.Windows.Input RoutedCommand objects. Each is created
 * on the first read of its static property and kept in a private static field for later reads. No
 * command exists until something reads its property, so nothing is built when the class loads.
 * Every command is registered with this class as its owner type.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// We cannot create static RoutedCommands directly in Renmevik.WinX 
    /// because it is a dependency of Renmevik.System.WinX, so the lazy instantiation is required
    /// </summary>
    public class ComposerCommands
    {
        private static RoutedCommand m_OpenComposerCommand;
        public static RoutedCommand OpenComposerCommand
        {
            get
            {
                // A null field means no read has happened yet; the first read creates the command
                // and stores it, so later reads return that stored object rather than a new one.
                if (m_OpenComposerCommand == null)
                    m_OpenComposerCommand = new RoutedCommand("OpenComposer", typeof (ComposerCommands));
                return m_OpenComposerCommand;
            }
        }

        private static RoutedCommand m_CreateNewStoryboardCommand;
        public static RoutedCommand CreateNewStoryboardCommand
        {
            get
            {
                if (m_CreateNewStoryboardCommand == null)
                    m_CreateNewStoryboardCommand = new RoutedCommand("CreateNewStoryboard", typeof(ComposerCommands));
                return m_CreateNewStoryboardCommand;
            }
        }

        private static RoutedCommand m_AddNewStoryboardItemCommand;
        public static RoutedCommand AddNewStoryboardItemCommand
        {
            get
            {
                if (m_AddNewStoryboardItemCommand == null)
                    m_AddNewStoryboardItemCommand = new RoutedCommand("AddNewStoryboardItem", typeof(ComposerCommands));
                return m_AddNewStoryboardItemCommand;
            }
        }

        private static RoutedCommand m_CloseComposerCommand;
        /// <summary>
        /// Opening and closing the composer are two distinct command objects with distinct names,
        /// each filled only on its own first read.
        /// </summary>
        public static RoutedCommand CloseComposerCommand
        {
            get
            {
                if (m_CloseComposerCommand == null)
                    m_CloseComposerCommand = new RoutedCommand("CloseComposer", typeof(ComposerCommands));
                return m_CloseComposerCommand;
            }
        }
    }
}
