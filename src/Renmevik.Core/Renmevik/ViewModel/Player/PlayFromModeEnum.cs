namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Where a shared link starts playing.
	/// </summary>
	public enum PlayFromModeEnum
	{
		FromBeginning,
		FromCurrentPosition
	}
}
