/*
 * Recording profiles; Medium is explicitly zero, so it is the enum's default value.
 */
namespace Renmevik.ViewModel.Session
{
	public enum RecordingProfileEnum
	{
		Medium = 0,
		iFrame,
		High,
		HighSpeed,
		iFrameHigh,
		Custom
	}
}
