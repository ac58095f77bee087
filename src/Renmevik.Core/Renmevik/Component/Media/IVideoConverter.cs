namespace Renmevik.Component.Media
{
	/// <summary>
	/// A converter of video documents (the platform factory creates it; conversion jobs drive it).
	/// </summary>
	public interface IVideoConverter : IMediaConverter
	{
	}
}
