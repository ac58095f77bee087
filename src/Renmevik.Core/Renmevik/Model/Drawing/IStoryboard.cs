namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A section group of storyboard items.
	/// </summary>
	public interface IStoryboard : ISectionGroup
	{
	}
}
