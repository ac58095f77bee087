// Stands in for Silverlight's System.Windows.Interop.Content: the plug-in's content area,
// reached through Application.Host.Content.
namespace System.Windows.Interop
{
	public class Content
	{
		private bool m_isFullScreen;

		/// <summary>
		/// Whether the content fills the screen; kept in a field.
		/// </summary>
		public bool IsFullScreen
		{
			get { return m_isFullScreen; }
			set { m_isFullScreen = value; }
		}
	}
}
