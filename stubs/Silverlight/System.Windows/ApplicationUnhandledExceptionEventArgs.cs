// Stands in for Silverlight's System.Windows.ApplicationUnhandledExceptionEventArgs: the
// exception no code caught, and whether the application's handler dealt with it.
namespace System.Windows
{
	public partial class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
		public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject, bool handled)
		{
			ExceptionObject = exceptionObject;
			Handled = handled;
		}

		public Exception ExceptionObject { get; set; }

		public bool Handled { get; set; }
	}
}
