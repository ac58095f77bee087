namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A group whose children follow each other on the timeline with no gap.
	/// </summary>
	public interface ISectionGroup : IGroup
	{
	}
}
