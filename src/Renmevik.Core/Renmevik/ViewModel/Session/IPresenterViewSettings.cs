/*
 * Read-only presenter layout settings: which panels exist, their sizes, placement of the match
 * panel, and automatic sizing and showing flags.
 */
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public interface IPresenterViewSettings : ISettings
	{
		bool HasPlayer { get; }
		bool HasOrganizer { get; }

		int VideoWidth { get; }
		int VideoHeight { get; }
		int ControlsHeight { get; }
		int NavigatorHeight { get; }
		int MatchPanelHeight { get; }
		int MatchNavigatorWidth { get; }
		int PlaylistWidth { get; }

		bool MatchPanelBelow { get; }
		bool AutoSize { get; }
		bool AutoShowMenu { get; }
		bool AutoShowMatchNavigator { get; }
	}
}
