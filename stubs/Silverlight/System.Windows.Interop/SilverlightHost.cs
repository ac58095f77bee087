// Stands in for Silverlight's System.Windows.Interop.SilverlightHost: the plug-in that hosts the
// application, reached through Application.Host.
namespace System.Windows.Interop
{
	public partial class SilverlightHost
	{
		private readonly Content m_content = new Content();

		public Content Content
		{
			get { return m_content; }
		}

		/// <summary>
		/// The browser's bookmark changed (back, forward). No browser raises it here.
		/// </summary>
		public event EventHandler<NavigationStateChangedEventArgs> NavigationStateChanged;
	}
}
