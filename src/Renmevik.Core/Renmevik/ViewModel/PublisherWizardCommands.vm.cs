using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;


namespace Renmevik.ViewModel
{
	/// <summary>
	/// This class contains all the publisher wizard routed commands.
	/// Used to display lists and to publish using the publisher wizard
	/// </summary>
	public class PublisherWizardCommands
	{
		#region Publish
		/// <summary>
		/// Stays null until the first read of PublishCommand; the getter below creates it once and
		/// then reuses it.
		/// </summary>
		private static RoutedCommand m_publishCommand;
		/// <summary>
		/// Views and handlers must share this one instance, so always go through this getter rather
		/// than creating another command with the same name.
		/// </summary>
		public static RoutedCommand PublishCommand
		{
			get
			{
				// Creating the command lazily means only commands that are actually read get
				// built. After the first call, every later call returns the same object.
				if (PublisherWizardCommands.m_publishCommand == null)
				{
					// The name passed in matches the property name, including the "Command"
					// suffix. The owner type is this class.
					PublisherWizardCommands.m_publishCommand = new RoutedCommand("PublishCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_publishCommand;
			}
		}
		#endregion
		#region Display channel list command
		//
		// Summary:
		//     This is the channel list display command.
		private static RoutedCommand m_displayChannelListCommand;
		//
		// Summary:
		//     Gets the channel list display command.
		public static RoutedCommand DisplayChannelListCommand
		{
			get
			{
				// Same lazy pattern as PublishCommand: created on first read, then the stored
				// instance is returned every time.
				if (PublisherWizardCommands.m_displayChannelListCommand == null)
				{
					// The name string repeats the property name. Renaming the property does not
					// change this string, so keep the two in step by hand.
					PublisherWizardCommands.m_displayChannelListCommand = new RoutedCommand("DisplayChannelListCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_displayChannelListCommand;
			}
		}
		#endregion

		#region Display collection list command
		//
		// Summary:
		//     This is the collection list display command.
		private static RoutedCommand m_displayCollectionListCommand;
		//
		// Summary:
		//     Gets the collection list display command.
		public static RoutedCommand DisplayCollectionListCommand
		{
			get
			{
				// Created on first read only. Later calls return the same instance that bindings
				// already refer to.
				if (PublisherWizardCommands.m_displayCollectionListCommand == null)
				{
					PublisherWizardCommands.m_displayCollectionListCommand = new RoutedCommand("DisplayCollectionListCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_displayCollectionListCommand;
			}
		}
		#endregion

		#region Display login command
		//
		// Summary:
		//     This is the login display command.
		private static RoutedCommand m_displayLoginCommand;
		//
		// Summary:
		//     Gets the login display command.
		public static RoutedCommand DisplayLoginCommand
		{
			get
			{
				// Lazily created like the other wizard commands, so there is a single login
				// command for the whole application.
				if (PublisherWizardCommands.m_displayLoginCommand == null)
				{
					PublisherWizardCommands.m_displayLoginCommand = new RoutedCommand("DisplayLoginCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_displayLoginCommand;
			}
		}
		#endregion

		#region Hide channel or collection list command
		//
		// Summary:
		//     This is the channel or collection list hide command.
		private static RoutedCommand m_hideChannelOrCollectionListCommand;
		//
		// Summary:
		//     Gets the channel or collection list hide command.
		public static RoutedCommand HideChannelOrCollectionListCommand
		{
			get
			{
				// One command serves both lists, so whoever handles it decides which list is open
				// and hides that one.
				if (PublisherWizardCommands.m_hideChannelOrCollectionListCommand == null)
				{
					PublisherWizardCommands.m_hideChannelOrCollectionListCommand = new RoutedCommand("HideChannelOrCollectionListCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_hideChannelOrCollectionListCommand;
			}
		}
		#endregion

		#region Display Upload Destination View command
		//
		// Summary:
		//     This is the upload destination view display command.
		private static RoutedCommand m_displayUploadDestinationViewCommand;
		//
		// Summary:
		//     Gets the upload destination view display command.
		public static RoutedCommand DisplayUploadDestinationViewCommand
		{
			get
			{
				// Lazily created on first read and reused afterwards, like the rest of this class.
				if (PublisherWizardCommands.m_displayUploadDestinationViewCommand == null)
				{
					PublisherWizardCommands.m_displayUploadDestinationViewCommand = new RoutedCommand("DisplayUploadDestinationViewCommand", typeof(PublisherWizardCommands));
				}
				return PublisherWizardCommands.m_displayUploadDestinationViewCommand;
			}
		}
		#endregion
	}
}
