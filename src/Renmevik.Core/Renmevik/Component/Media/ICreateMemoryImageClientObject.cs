namespace Renmevik.Component.Media
{
	/// <summary>
	/// The caller's object handed back with the result of CreateMemoryImageAsync.
	/// </summary>
	public interface ICreateMemoryImageClientObject
	{
	}
}
