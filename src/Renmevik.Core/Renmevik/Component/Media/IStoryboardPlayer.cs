namespace Renmevik.Component.Media
{
	/// <summary>
	/// The storyboard player a storyboard player interface provider gives access to.
	/// </summary>
	public interface IStoryboardPlayer
	{
	}
}
