// Stands in for the Silverlight members of System.Windows.Application that WPF's Application
// lacks, beside ApplicationExtensions: HasElevatedPermissions, UnhandledException (raised from
// WPF's DispatcherUnhandledException), CheckAndDownloadUpdateAsync and its Completed event.
namespace System.Windows
{
	public static partial class ApplicationUpdateExtensions
	{
		private static ApplicationEvent<ApplicationUnhandledExceptionEventArgs> s_unhandledException;
		private static readonly ApplicationEvent<CheckAndDownloadUpdateCompletedEventArgs> s_checkAndDownloadUpdateCompleted = new ApplicationEvent<CheckAndDownloadUpdateCompletedEventArgs>();

		extension(Application application)
		{
			/// <summary>
			/// A desktop program runs with the user's full rights: true.
			/// </summary>
			public bool HasElevatedPermissions
			{
				get { return true; }
			}

			/// <summary>
			/// An exception that no code caught on the application's dispatcher; a handler that sets
			/// Handled keeps the application running.
			/// </summary>
			public ApplicationEvent<ApplicationUnhandledExceptionEventArgs> UnhandledException
			{
				get
				{
					if (s_unhandledException == null)
					{
						s_unhandledException = new ApplicationEvent<ApplicationUnhandledExceptionEventArgs>();
						application.DispatcherUnhandledException += (sender, e) =>
						{
							ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(e.Exception, e.Handled);
							s_unhandledException.Raise(application, args);
							e.Handled = args.Handled;
						};
					}
					return s_unhandledException;
				}
				set { }
			}

			public ApplicationEvent<CheckAndDownloadUpdateCompletedEventArgs> CheckAndDownloadUpdateCompleted
			{
				get { return s_checkAndDownloadUpdateCompleted; }
				set { }
			}

			/// <summary>
			/// There is no server the installed application came from here: the check completes,
			/// on the dispatcher, with no update and no error.
			/// </summary>
			public void CheckAndDownloadUpdateAsync()
			{
				application.Dispatcher.BeginInvoke(new Action(() =>
					s_checkAndDownloadUpdateCompleted.Raise(application, new CheckAndDownloadUpdateCompletedEventArgs(false, null))));
			}
		}
	}
}
