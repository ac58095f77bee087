// Stands in for Silverlight's System.Windows.Interop.Content: the plug-in's content area,
// reached through Application.Host.Content.
namespace System.Windows.Interop
{
	public partial class Content
	{
		private bool m_isFullScreen;

		/// <summary>
		/// Whether the content fills the screen; kept in a field, FullScreenChanged raised when it
		/// changes.
		/// </summary>
		public bool IsFullScreen
		{
			get { return m_isFullScreen; }
			set
			{
				if (m_isFullScreen != value)
				{
					m_isFullScreen = value;
					FullScreenChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler FullScreenChanged;

		/// <summary>
		/// No browser zooms the content here: 1.
		/// </summary>
		public double ZoomFactor
		{
			get { return 1.0; }
		}

		/// <summary>
		/// The content's size: the primary screen in full screen, else the main window's.
		/// </summary>
		public double ActualWidth
		{
			get { return m_isFullScreen ? SystemParameters.PrimaryScreenWidth : (Application.Current?.MainWindow?.ActualWidth ?? 0.0); }
		}

		public double ActualHeight
		{
			get { return m_isFullScreen ? SystemParameters.PrimaryScreenHeight : (Application.Current?.MainWindow?.ActualHeight ?? 0.0); }
		}
	}
}
