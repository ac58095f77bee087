/*
 * Supplies the routed commands for controlling a publishing job (resume, suspend, cancel) and for
 * publishing, importing and choosing channels, collections and accounts. Each command is created
 * on first access and then reused, so every view and view model that reads a property gets the
 * same instance to bind against.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Each property follows one pattern: a static backing field stays null until the getter first
	/// runs, then holds a RoutedCommand named after the property and owned by this type. Because
	/// routed command bindings match by instance, handlers added elsewhere only fire if they were
	/// registered with the instance returned here.
	/// </summary>
	public class PublisherCommands
	{
		#region Publishing
		private static RoutedCommand m_ResumePublishCommand;
		private static RoutedCommand m_SuspendPublishCommand;
		private static RoutedCommand m_CancelPublishCommand;
						
		public static RoutedCommand ResumePublishCommand
		{
			get
			{
				if (m_ResumePublishCommand == null)
				{
					// The name string and owner type identify the command to WPF; keep the string
					// equal to the property name so the commands stay distinguishable.
					m_ResumePublishCommand = new RoutedCommand("ResumePublishCommand", typeof(PublisherCommands));
				}
				return m_ResumePublishCommand;
			}
		}

		public static RoutedCommand SuspendPublishCommand
		{
			get
			{
				if (m_SuspendPublishCommand == null)
				{
					m_SuspendPublishCommand = new RoutedCommand("SuspendPublishCommand", typeof(PublisherCommands));
				}
				return m_SuspendPublishCommand;
			}
		}

		public static RoutedCommand CancelPublishCommand
		{
			get
			{
				if (m_CancelPublishCommand == null)
				{
					m_CancelPublishCommand = new RoutedCommand("CancelPublishCommand", typeof(PublisherCommands));
				}
				return m_CancelPublishCommand;
			}
		}
		#endregion
		
		#region DocumentImport
		private static RoutedCommand m_PublishDocumentCommand;
		 private static RoutedCommand m_ImportDocumentCommand;
		 private static RoutedCommand m_SelectChannelCommand;
		 private static RoutedCommand m_SelectCollectionCommand;
		 private static RoutedCommand m_CreateAccountCommand;
		 
		/// <summary>
		/// Publishing and import commands are only declared here; this type attaches no handlers to
		/// any of them.
		/// </summary>
		public static RoutedCommand PublishDocumentCommand
		{
			get
			{
				if (m_PublishDocumentCommand == null)
				{
					m_PublishDocumentCommand = new RoutedCommand("PublishDocumentCommand", typeof(PublisherCommands));
				}
				return m_PublishDocumentCommand;
			}
		}
		 
		public static RoutedCommand ImportDocumentCommand
		{
			get
			{
				if (m_ImportDocumentCommand == null)
				{
					m_ImportDocumentCommand = new RoutedCommand("ImportDocumentCommand", typeof(PublisherCommands));
				}
				return m_ImportDocumentCommand;
			}
		}
		
		public static RoutedCommand SelectChannelCommand
		{
			get
			{
				if (m_SelectChannelCommand == null)
				{
					m_SelectChannelCommand = new RoutedCommand("SelectChannelCommand", typeof(PublisherCommands));
				}
				return m_SelectChannelCommand;
			}
		}
		
		public static RoutedCommand SelectCollectionCommand
		{
			get
			{
				if (m_SelectCollectionCommand == null)
				{
					m_SelectCollectionCommand = new RoutedCommand("SelectCollectionCommand", typeof(PublisherCommands));
				}
				return m_SelectCollectionCommand;
			}
		}
		public static RoutedCommand CreateAccountCommand
		{
			get
			{
				if (m_CreateAccountCommand == null)
				{
					m_CreateAccountCommand = new RoutedCommand("CreateAccountCommand", typeof(PublisherCommands));
				}
				return m_CreateAccountCommand;
			}
		}
		
		private static RoutedCommand m_CreateCollectionCommand;
		public static RoutedCommand CreateCollectionCommand
		{
			get
			{
				if (m_CreateCollectionCommand == null)
				{
					m_CreateCollectionCommand = new RoutedCommand("CreateCollectionCommand", typeof(PublisherCommands));
				}
				return m_CreateCollectionCommand;
			}
		}
        #endregion
        /// <summary>
        /// The personal access and channel commands follow the same lazy pattern but sit outside
        /// both regions.
        /// </summary>
        private static RoutedCommand m_CreatePersonalAccessCommand;
        public static RoutedCommand CreatePersonalAccessCommand
        {
            get
            {
                if (m_CreatePersonalAccessCommand == null)
                {
                    m_CreatePersonalAccessCommand = new RoutedCommand("CreatePersonalAccessCommand", typeof(PublisherCommands));
                }
                return m_CreatePersonalAccessCommand;
            }
        }


        private static RoutedCommand m_CreatePersonalChannelCommand;
        public static RoutedCommand CreatePersonalChannelCommand
        {
            get
            {
                if (m_CreatePersonalChannelCommand == null)
                {
                    m_CreatePersonalChannelCommand = new RoutedCommand("CreatePersonalChannelCommand", typeof(PublisherCommands));
                }
                return m_CreatePersonalChannelCommand;
            }
        }
    }
}
