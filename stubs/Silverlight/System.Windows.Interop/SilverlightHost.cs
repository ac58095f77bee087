// Stands in for Silverlight's System.Windows.Interop.SilverlightHost: the plug-in that hosts the
// application, reached through Application.Host.
namespace System.Windows.Interop
{
	public class SilverlightHost
	{
		private readonly Content m_content = new Content();

		public Content Content
		{
			get { return m_content; }
		}
	}
}
