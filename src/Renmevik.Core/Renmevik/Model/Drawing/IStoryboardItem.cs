namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A section that can be placed in a storyboard.
	/// </summary>
	public interface IStoryboardItem : ISectionNode
	{
	}
}
