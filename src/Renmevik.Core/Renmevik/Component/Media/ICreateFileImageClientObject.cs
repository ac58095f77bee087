namespace Renmevik.Component.Media
{
	/// <summary>
	/// The caller's object handed back with the result of CreateFileImageAsync.
	/// </summary>
	public interface ICreateFileImageClientObject
	{
	}
}
