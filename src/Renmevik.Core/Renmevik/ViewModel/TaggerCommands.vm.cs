/*
 * Holds the Tagger's commands for editing scenes and items. Each is a static property that creates
 * its RoutedCommand on first read and caches it in a matching private static field. Later reads
 * return the cached instance, so every handler and every trigger that reads, say,
 * DeleteSceneCommand shares one object. Unlike the property names, the name strings handed to the
 * constructor drop the Command suffix, so AddSceneCommand is built with the name AddScene.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;


namespace Renmevik.ViewModel
{
	/// <summary>
	/// this class contains all the routed commands for the Tagger
	/// </summary>
	public class TaggerCommands
	{
        ///Scene commands-----------------------------------------
        #region AddScene Command
        private static RoutedCommand m_AddSceneCommand;
        /// <summary>
        /// Reads m_AddSceneCommand, which is declared just above and left null until this getter
        /// first assigns it.
        /// </summary>
        public static RoutedCommand AddSceneCommand
        {
            get
            {
                if (TaggerCommands.m_AddSceneCommand == null)
                {
                    TaggerCommands.m_AddSceneCommand = new RoutedCommand("AddScene", typeof(TaggerCommands));
                }
                return TaggerCommands.m_AddSceneCommand;
            }
        }
        #endregion
        #region DeleteScene Command
        private static RoutedCommand m_DeleteSceneCommand;
        public static RoutedCommand DeleteSceneCommand
        {
            get
            {
                if (TaggerCommands.m_DeleteSceneCommand == null)
                {
                    TaggerCommands.m_DeleteSceneCommand = new RoutedCommand("DeleteScene", typeof(TaggerCommands));
                }
                return TaggerCommands.m_DeleteSceneCommand;
            }
        }
        #endregion
        #region MoveSceneUp Command
        private static RoutedCommand m_MoveSceneUpCommand;
        /// <summary>
        /// MoveSceneUp and MoveSceneDown are two separate commands, each lazily created and cached
        /// in its own field.
        /// </summary>
        public static RoutedCommand MoveSceneUpCommand
        {
            get
            {
                if (TaggerCommands.m_MoveSceneUpCommand == null)
                {
                    TaggerCommands.m_MoveSceneUpCommand = new RoutedCommand("MoveSceneUp", typeof(TaggerCommands));
                }
                return TaggerCommands.m_MoveSceneUpCommand;
            }
        }
        #endregion
        #region MoveSceneDown Command
        private static RoutedCommand m_MoveSceneDownCommand;
        public static RoutedCommand MoveSceneDownCommand
        {
            get
            {
                if (TaggerCommands.m_MoveSceneDownCommand == null)
                {
                    TaggerCommands.m_MoveSceneDownCommand = new RoutedCommand("MoveSceneDown", typeof(TaggerCommands));
                }
                return TaggerCommands.m_MoveSceneDownCommand;
            }
        }
        #endregion
        #region PresenteScene Command
        private static RoutedCommand m_PresenteSceneCommand;
        public static RoutedCommand PresenteSceneCommand
        {
            get
            {
                if (TaggerCommands.m_PresenteSceneCommand == null)
                {
                    // The name string is PresenteScene, spelled the same way as the property and
                    // the field.
                    TaggerCommands.m_PresenteSceneCommand = new RoutedCommand("PresenteScene", typeof(TaggerCommands));
                }
                return TaggerCommands.m_PresenteSceneCommand;
            }
        }
        #endregion

		#region SetMatchThumbnail Command
		private static RoutedCommand m_SetMatchThumbnailCommand;
		public static RoutedCommand SetMatchThumbnailCommand
		{
			get
			{
				if (TaggerCommands.m_SetMatchThumbnailCommand == null)
				{
					// The owner type passed is TaggerCommands, the same for all commands in this
					// class.
					TaggerCommands.m_SetMatchThumbnailCommand = new RoutedCommand("SetMatchThumbnail", typeof(TaggerCommands));
				}
				return TaggerCommands.m_SetMatchThumbnailCommand;
			}
		}
		#endregion

		#region DeleteCurrentItem Command
		private static RoutedCommand m_DeleteCurrentItemCommand;
		public static RoutedCommand DeleteCurrentItemCommand
		{
			get
			{
				if (TaggerCommands.m_DeleteCurrentItemCommand == null)
				{
					// The field is private and nothing in the class resets it, so this branch runs
					// at most once and the same instance is returned from then on.
					TaggerCommands.m_DeleteCurrentItemCommand = new RoutedCommand("DeleteCurrentItem", typeof(TaggerCommands));
				}
				return TaggerCommands.m_DeleteCurrentItemCommand;
			}
		}
		#endregion
	}
}
