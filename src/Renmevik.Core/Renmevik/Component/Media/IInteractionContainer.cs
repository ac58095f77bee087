namespace Renmevik.Component.Media
{
	/// <summary>
	/// Marks the platform view that receives the user interaction of a composition view.
	/// </summary>
	public interface IInteractionContainer
	{
	}
}
