// Stands in for Silverlight's System.Windows.Deployment: Deployment.Current.Dispatcher, the
// dispatcher of the application's UI thread (here the running WPF application's).
using System.Windows.Threading;

namespace System.Windows
{
	public partial class Deployment
	{
		private static readonly Deployment s_current = new Deployment();

		public static Deployment Current
		{
			get { return s_current; }
		}

		public Dispatcher Dispatcher
		{
			get { return Application.Current.Dispatcher; }
		}
	}
}
