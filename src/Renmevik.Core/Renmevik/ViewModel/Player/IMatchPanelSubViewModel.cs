namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// A tab of the match panel: the panel expands the tab it shows and collapses the one it
	/// leaves, and passes the tab's context-save requests on to the player.
	/// </summary>
	public interface IMatchPanelSubViewModel : IExpandable
	{
		event ContextSaveHandler ContextSaveRequested;
	}
}
