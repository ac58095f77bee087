using System;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Forwards an event to a handler with its target, which the proxy holds by a weak reference so
	/// the event source does not keep the target alive; the target is null once it is collected.
	/// </summary>
	public class EventProxy<TTarget, TEventArgs> where TTarget : class
	{
		private readonly WeakReference m_target;

		public EventProxy(TTarget target)
		{
			m_target = new WeakReference(target);
		}

		public Action<TTarget, object, TEventArgs> Handle { get; set; }

		public void HandleEvent(object sender, TEventArgs e)
		{
			if (Handle != null)
				Handle(m_target.Target as TTarget, sender, e);
		}
	}
}
