/*
 * Exposes the recorder's commands as static properties. Each property is backed by a private
 * static field that stays null until its getter first runs. The getter then builds a RoutedCommand
 * from a name string and the owning type RecorderCommands, stores it, and returns that same
 * instance on every later read. This way code that attaches a handler and code that raises the
 * command both refer to one object per command. No order of calls is required, since whichever
 * caller reads a property first creates its command.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel
{
	/// <summary>
	/// This class contains all the recorder routed commands.
    /// Used to record videos inside the Presenter framework.
	/// </summary>
    public class RecorderCommands
	{
		#region Start recording
        /// <summary>
        /// Null until StartRecordCommand is first read, and nothing else in the class writes it.
        /// </summary>
        private static RoutedCommand m_StartRecordCommand;
        public static RoutedCommand StartRecordCommand
        {
            get
            {
                if (RecorderCommands.m_StartRecordCommand == null)
                {
                    // The name passed here matches the property name exactly, as it does for every
                    // command in this class.
                    RecorderCommands.m_StartRecordCommand = new RoutedCommand("StartRecordCommand", typeof(RecorderCommands));
                }
                return RecorderCommands.m_StartRecordCommand;
            }
        }
		#endregion

		#region Stop recording
        private static RoutedCommand m_StopRecordCommand;
        public static RoutedCommand StopRecordCommand
        {
            get
            {
                if (RecorderCommands.m_StopRecordCommand == null)
                {
                    RecorderCommands.m_StopRecordCommand = new RoutedCommand("StopRecordCommand", typeof(RecorderCommands));
                }
                return RecorderCommands.m_StopRecordCommand;
            }
        }
		#endregion

		#region Toggle recording
        private static RoutedCommand m_ToggleRecordCommand;
        public static RoutedCommand ToggleRecordCommand
        {
            get
            {
                if (RecorderCommands.m_ToggleRecordCommand == null)
                {
                    // Toggle is a command of its own, separate from the start and stop commands,
                    // with its own lazily created instance.
                    RecorderCommands.m_ToggleRecordCommand = new RoutedCommand("ToggleRecordCommand", typeof(RecorderCommands));
                }
                return RecorderCommands.m_ToggleRecordCommand;
            }
        }
		#endregion

		#region Cancel record
        private static RoutedCommand m_CancelRecordCommand;
        public static RoutedCommand CancelRecordCommand
        {
            get
            {
                if (RecorderCommands.m_CancelRecordCommand == null)
                {
                    RecorderCommands.m_CancelRecordCommand = new RoutedCommand("CancelRecordCommand", typeof(RecorderCommands));
                }
                return RecorderCommands.m_CancelRecordCommand;
            }
        }
		#endregion


		#region Switch camera
		private static RoutedCommand m_SwitchCameraCommand;
		public static RoutedCommand SwitchCameraCommand
				{
					get
			{
				if (RecorderCommands.m_SwitchCameraCommand == null)
				{
					RecorderCommands.m_SwitchCameraCommand = new RoutedCommand("SwitchCameraCommand", typeof(RecorderCommands));
				}
				return RecorderCommands.m_SwitchCameraCommand;
			}
		}
		#endregion
	}
}
