using System.Windows;

namespace Renmevik.Component.Media
{
	// This wrapper class simplifies information handling for monitor switching in fullscreen.
	public interface IMonitorInfo
	{
		string Description { get; }
		string DevicePath { get; }
		/// <summary>
		/// Monitor bounds as a WPF Rect, used to place the fullscreen window on the chosen screen.
		/// </summary>
		Rect RectMonitor { get; }
		bool IsPrimaryDevice { get; }
	}
}
