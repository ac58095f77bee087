namespace Renmevik.Component.Media
{
	/// <summary>
	/// Marks the platform view that hosts the audio players of a composition view.
	/// </summary>
	public interface IAudioPlayerContainer
	{
	}
}
