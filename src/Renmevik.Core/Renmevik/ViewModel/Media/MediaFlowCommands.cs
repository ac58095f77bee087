/*
 * Four static routed commands that start, stop, toggle or cancel a media flow. Each command sits
 * in a private static field that its getter fills only while the field is null. Command bindings,
 * and the controls or code that raise a command, read it through the same static property, so they
 * all get one shared command object. Each command is named after its own property, and
 * MediaFlowCommands is given as its owner type.
 */
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel.Media
{
	/// <summary>
	/// The routed commands of a media flow (a live recording or a live stream): start, stop,
	/// toggle and cancel. Each is built on first read, then the same object is returned.
	/// </summary>
    public class MediaFlowCommands
	{
        /// <summary>
        /// Null until StartFlowCommand is first read. The other three fields work the same way,
        /// each with its own name string.
        /// </summary>
        private static RoutedCommand m_StartFlowCommand;
        public static RoutedCommand StartFlowCommand
        {
            get
            {
                if (MediaFlowCommands.m_StartFlowCommand == null)
                {
                    MediaFlowCommands.m_StartFlowCommand = new RoutedCommand("StartFlowCommand", typeof(MediaFlowCommands));
                }
                return MediaFlowCommands.m_StartFlowCommand;
            }
        }

        private static RoutedCommand m_StopFlowCommand;
        public static RoutedCommand StopFlowCommand
        {
            get
            {
                if (MediaFlowCommands.m_StopFlowCommand == null)
                {
                    MediaFlowCommands.m_StopFlowCommand = new RoutedCommand("StopFlowCommand", typeof(MediaFlowCommands));
                }
                return MediaFlowCommands.m_StopFlowCommand;
            }
        }

        private static RoutedCommand m_ToggleFlowCommand;
        public static RoutedCommand ToggleFlowCommand
        {
            get
            {
                if (MediaFlowCommands.m_ToggleFlowCommand == null)
                {
                    MediaFlowCommands.m_ToggleFlowCommand = new RoutedCommand("ToggleFlowCommand", typeof(MediaFlowCommands));
                }
                return MediaFlowCommands.m_ToggleFlowCommand;
            }
        }

        /// <summary>
        /// Cancel is a separate command from stop, so a view can bind the two to different
        /// handlers.
        /// </summary>
        private static RoutedCommand m_CancelFlowCommand;
        public static RoutedCommand CancelFlowCommand
        {
            get
            {
                if (MediaFlowCommands.m_CancelFlowCommand == null)
                {
                    MediaFlowCommands.m_CancelFlowCommand = new RoutedCommand("CancelFlowCommand", typeof(MediaFlowCommands));
                }
                return MediaFlowCommands.m_CancelFlowCommand;
            }
        }
	}
}
