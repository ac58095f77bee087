/*
 * Holds the tag wizard's single command, CreateEventCommand. It is created on first read with the
 * name CreateEvent and owner type TaggingCommands, then cached in a private static field so every
 * later read returns that same instance.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;


namespace Renmevik.ViewModel
{
	/// <summary>
	/// this class contains all the Tag wizard routed commands
	/// </summary>
	public class TaggingCommands
	{
        #region Create Command
        private static RoutedCommand m_CreateEventCommand;
        public static RoutedCommand CreateEventCommand
        {
            get
            {
                if (TaggingCommands.m_CreateEventCommand == null)
                {
                    TaggingCommands.m_CreateEventCommand = new RoutedCommand("CreateEvent", typeof(TaggingCommands));
                }
                return TaggingCommands.m_CreateEventCommand;
            }
        }
        #endregion
	}

}
