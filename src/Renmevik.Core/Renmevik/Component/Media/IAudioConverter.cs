namespace Renmevik.Component.Media
{
	/// <summary>
	/// A converter of audio documents (the platform factory creates it; conversion jobs drive it).
	/// </summary>
	public interface IAudioConverter : IMediaConverter
	{
	}
}
