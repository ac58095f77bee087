namespace Renmevik.Component.Media
{
	/// <summary>
	/// Marks the platform view (a WPF Grid, an Android layout) that hosts the composed video of a
	/// composition view.
	/// </summary>
	public interface ICompositionContainer
	{
	}
}
