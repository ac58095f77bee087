namespace Renmevik.Component.Media
{
	/// <summary>
	/// Platform encoding options handed to a converter with its conversion document.
	/// </summary>
	public interface IEncodingOptions
	{
	}
}
