// Stands in for Silverlight's System.Windows.CheckAndDownloadUpdateCompletedEventArgs: the
// outcome of Application.CheckAndDownloadUpdateAsync.
namespace System.Windows
{
	public partial class CheckAndDownloadUpdateCompletedEventArgs : EventArgs
	{
		public CheckAndDownloadUpdateCompletedEventArgs(bool updateAvailable, Exception error)
		{
			UpdateAvailable = updateAvailable;
			Error = error;
		}

		public bool UpdateAvailable { get; private set; }

		public Exception Error { get; private set; }
	}
}
