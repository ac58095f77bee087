/*
 * Core transport contract for a video player: read-only state and positions in video, composer and
 * field terms, durations, buffering and download progress, capability checks, and play, pause,
 * stop, stepping and seeking commands that take positioning and rounding modes.
 */
using Renmevik.Math;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	#region IVideoPlayerTransportBasic

	public interface IVideoPlayerTransportBasic
	{
		TransportState	TransportState			{ get; }
		TransportState	LastPlayPauseState		{ get; }
		PreviewSource	PreviewSource		    { get; }

		long			VideoPosition			{ get; }
		long			ComposerPosition		{ get; }
		long			ComposerFieldPosition	{ get; }
		long            SmartVideoPosition      { get; }    // SmartVideoPosition returns ComposerPosition or SpecialPosition depending on IsIntegrationMode

		long			VideoDuration			{ get; }
		long			CompositionDuration		{ get; }

		double			PlaybackRate			{ get; set; }

		bool            HasPendingVideoPosition { get; }
		double			BufferingProgress		{ get; }
		double			DownloadProgress		{ get; }

		bool            IsReady                 { get; }

		bool	        CanPlay                 { get; }
		bool	        CanPause                { get; }
		bool	        CanTogglePlayPause     { get; }

		bool            CanStop                 { get; }

		/// <summary>
		/// CanStepFrames takes the same frame count as StepFrames, so it can be checked with the
		/// value that is about to be passed.
		/// </summary>
		bool            CanStepFrames(int nFrames);

		void            Play();
		/// <summary>
		/// PlayTo takes a composer position, while Stop(long) and SetVideoPosition take video
		/// positions, the same two scales that ComposerPosition and VideoPosition report.
		/// </summary>
		void			PlayTo(long composerPosition);

		void            Pause();
		void            TogglePlayPause();

		void            Stop();
		void            Stop(long videoPosition);

		void            StepFrames(int nFrames, PositioningMode positioningMode);

		bool            SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode, PositioningMode positioningMode, VideoPositionRoundingMode vprm);
		long            RoundVideoPosition(long videoPosition, VideoPositionRoundingMode vprm);
		long			GetFieldIndex(long videoPosition, VideoPositionRoundingMode vprm);
	}
	#endregion
}
