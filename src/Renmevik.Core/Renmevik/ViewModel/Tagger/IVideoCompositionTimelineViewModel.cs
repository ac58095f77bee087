/*
 * Exposes the composition start, end and play range as long positions. It reads each track's start
 * and end, and shifts a track start either by a frame delta or to a new absolute position.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoCompositionTimelineViewModel
	{
		long Start
		{
			get;
		}
		long End
		{
			get;
		}
		long PlayRangeStart
		{
			get;
		}
		long PlayRangeEnd
		{
			get;
		}
		long GetTrackStart(int trackIndex);
		long GetTrackEnd(int trackIndex);
		void ModifyTrackStart(int trackIndex, int deltaFrames);
		void ModifyTrackStart(int trackIndex, long newStart);
	}
}
