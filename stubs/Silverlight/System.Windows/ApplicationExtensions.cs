// Stands in for the Silverlight members of System.Windows.Application that WPF's Application
// lacks: IsRunningOutOfBrowser, Host and RootVisual.
using System.Windows.Interop;

namespace System.Windows
{
	public static partial class ApplicationExtensions
	{
		private static readonly SilverlightHost s_host = new SilverlightHost();
		private static UIElement s_rootVisual;

		extension(Application application)
		{
			/// <summary>
			/// The program runs in no browser plug-in here, and as no installed out-of-browser
			/// application either: false.
			/// </summary>
			public bool IsRunningOutOfBrowser
			{
				get { return false; }
			}

			/// <summary>
			/// The one host of the (one) running application.
			/// </summary>
			public SilverlightHost Host
			{
				get { return s_host; }
			}

			/// <summary>
			/// The application's main visual, as the application sets it (the main window until
			/// then). Setting it shows it as the content of the main window, opened at the first
			/// set when the application has none.
			/// </summary>
			public UIElement RootVisual
			{
				get { return s_rootVisual ?? application.MainWindow; }
				set
				{
					s_rootVisual = value;
					if (application.MainWindow == null)
					{
						application.MainWindow = new Window();
						application.MainWindow.Show();
					}
					application.MainWindow.Content = value;
				}
			}
		}
	}
}
