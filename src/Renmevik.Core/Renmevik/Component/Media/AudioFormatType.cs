/*
 * Audio codec kinds that an audio encoding profile reports through its AudioFormatType property.
 */
namespace Renmevik.Component.Media
{
	public enum AudioFormatType
	{
		LinearPCM,
		AAC,
		MPEGLayer1,
		G711,
		G726,
		Others,
		UnknownType, Mp4
	}
}
