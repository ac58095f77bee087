/*
 * Pairs an image-completion handler with a caller-supplied state object so both travel together as
 * one value; either can be replaced after construction.
 */
namespace Renmevik.Component.MediaCore
{
	public class GetImageCallbackObject
	{
		private Component.Media.GetImageCompletedHandler m_getImageCompletedHandler;
		/// <summary>
		/// Opaque to this class: stored and returned as given, never inspected.
		/// </summary>
		private object m_userState;

		public GetImageCallbackObject(Component.Media.GetImageCompletedHandler getImageCompletedHandler, object userState)
		{
			m_getImageCompletedHandler = getImageCompletedHandler;
			m_userState = userState;
		}

		public Component.Media.GetImageCompletedHandler GetImageCompletedHandler
		{
			get { return m_getImageCompletedHandler; }
			set { m_getImageCompletedHandler = value; }
		}

		public object UserState
		{
			get { return m_userState; }
			set { m_userState = value; }
		}
	}
}
