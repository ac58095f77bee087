// Stands in for the events of Silverlight's System.Windows.Application that WPF's Application
// lacks (UnhandledException, CheckAndDownloadUpdateCompleted): extension members cannot be events,
// so the application's extension property hands out this list of handlers, which takes
// "+=" and "-=" as an event does (the property is set back to the same list).
namespace System.Windows
{
	public sealed partial class ApplicationEvent<TEventArgs> where TEventArgs : EventArgs
	{
		private EventHandler<TEventArgs> m_handlers;

		public static ApplicationEvent<TEventArgs> operator +(ApplicationEvent<TEventArgs> applicationEvent, EventHandler<TEventArgs> handler)
		{
			applicationEvent.m_handlers += handler;
			return applicationEvent;
		}

		public static ApplicationEvent<TEventArgs> operator -(ApplicationEvent<TEventArgs> applicationEvent, EventHandler<TEventArgs> handler)
		{
			applicationEvent.m_handlers -= handler;
			return applicationEvent;
		}

		internal void Raise(object sender, TEventArgs e)
		{
			m_handlers?.Invoke(sender, e);
		}
	}
}
