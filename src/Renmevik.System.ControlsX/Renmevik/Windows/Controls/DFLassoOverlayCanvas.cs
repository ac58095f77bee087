/*
 * Keeps one loaded canvas reachable through the static Instance property. Loaded registers the
 * canvas and throws if one is already registered, and Unloaded clears the registration. Reading
 * Instance while no canvas is registered throws NotSupportedException, so callers must wait until
 * a canvas has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Windows.Controls
{
	public class DFLassoOverlayCanvas : Canvas
	{
		private static DFLassoOverlayCanvas m_instance;

		public static DFLassoOverlayCanvas Instance
		{
			get
			{
				if (m_instance == null)
				{
					throw new System.NotSupportedException("LassoOverlayCanvas instance shouldn't be null");
				}

				return m_instance;
			}
		}

		public DFLassoOverlayCanvas()
		{
			Loaded += DFLassoOverlayCanvas_Loaded;
			Unloaded += DFLassoOverlayCanvas_Unloaded;
		}

		void DFLassoOverlayCanvas_Unloaded(object sender, RoutedEventArgs e)
		{
			if (sender is DFLassoOverlayCanvas)
			{
				if (m_instance != null)
				{
					m_instance = null;
				}
			}
		}

		void DFLassoOverlayCanvas_Loaded(object sender, RoutedEventArgs e)
		{
			DFLassoOverlayCanvas instance = sender as DFLassoOverlayCanvas;
			if (instance != null)
			{
				if (m_instance != null)
				{
					throw new System.NotSupportedException("LassoOverlayCanvas instance should be instanciated only once");
				}
				m_instance = instance;
			}
		}
	}
}
