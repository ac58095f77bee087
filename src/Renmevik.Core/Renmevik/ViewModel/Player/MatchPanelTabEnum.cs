namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The tabs of the match panel, valued as the panel's TabIndex; None marks no pending tab.
	/// </summary>
	public enum MatchPanelTabEnum
	{
		None = -1,
		PresenterItemInfo = 0,
		PresenterItemInfoEdit = 1,
		Comments = 2,
		Downloads = 3,
		Attachments = 4,
		Embed = 5
	}
}
