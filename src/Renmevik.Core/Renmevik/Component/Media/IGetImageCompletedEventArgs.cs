namespace Renmevik.Component.Media
{
	/// <summary>
	/// Result of an asynchronous image request of an image composer.
	/// </summary>
	public interface IGetImageCompletedEventArgs
	{
	}
}
