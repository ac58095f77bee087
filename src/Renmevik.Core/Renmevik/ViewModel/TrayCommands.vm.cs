/*
 * Provides the Tray's two commands for adding and removing presenter items. Each is a static
 * property that builds its RoutedCommand on first read and caches it in a private static field.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;


namespace Renmevik.ViewModel
{
	/// <summary>
	/// this class contains all the routed commands for the Tray
	/// </summary>
	public class TrayCommands
	{
        #region AddPresenterItem Command
        private static RoutedCommand m_AddPresenterItemCommand;
        public static RoutedCommand AddPresenterItemCommand
        {
            get
            {
                if (TrayCommands.m_AddPresenterItemCommand == null)
                {
                    // Named AddPresenterItem with owner type TrayCommands. Once stored, this
                    // instance is what every later read of the property returns.
                    TrayCommands.m_AddPresenterItemCommand = new RoutedCommand("AddPresenterItem", typeof(TrayCommands));
                }
                return TrayCommands.m_AddPresenterItemCommand;
            }
        }
        #endregion
        #region RemovePresenterItem Command
        private static RoutedCommand m_RemovePresenterItemCommand;
        public static RoutedCommand RemovePresenterItemCommand
        {
            get
            {
                if (TrayCommands.m_RemovePresenterItemCommand == null)
                {
                    // Built the same way as the add command, under the name RemovePresenterItem.
                    TrayCommands.m_RemovePresenterItemCommand = new RoutedCommand("RemovePresenterItem", typeof(TrayCommands));
                }
                return TrayCommands.m_RemovePresenterItemCommand;
            }
        }
        #endregion
	}

}
