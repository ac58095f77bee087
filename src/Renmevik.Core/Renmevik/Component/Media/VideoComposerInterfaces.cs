/*
 * Video playback contracts: IVideoComposer combines transport, play range, settings, capabilities,
 * audio, events, fullscreen and document locking with its own drawing-document, timeline and
 * frame-rate members; IVideoComposition describes a multi-video layout with per-video media,
 * timing, view box managers and drawing groups; IVideoPlayer handles connection, presenter
 * documents, section view configuration and rendering. The other interfaces split out those
 * facets, which IVideoPlayerInterfaceProvider exposes one by one. The event interfaces are
 * layered: player events include control events, which include element events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	#region IDocumentLocking

	public interface IDocumentLocking
	{
		void LockDocument(Model.Drawing.IObjectBase obj);
		void UnlockDocument(Model.Drawing.IObjectBase obj);
	}

	#endregion

	#region IVideoComposer

	/// <summary>
	/// IVideoPlayerEvents already inherits IVideoControlEvents and IVideoElementEvents; C# merges
	/// the repeated bases, so each event is implemented once.
	/// </summary>
	public interface IVideoComposer :
		IDisposable,
		IVideoPlayerTransportBasic,
		IVideoPlayRange,
		IVideoPlayerSettings,
		IVideoPlayerCapabilities,
		IAudioPlayback,
		IVideoPlayerEvents,
		IVideoControlEvents,
		IVideoElementEvents,
        IVideoElementFullscreen,
        IDocumentLocking
	{
		#region Document

		void SetDrawingDocument(Model.Drawing.IDocument drawingDocument);

		#endregion

		#region Time

		void UpdateTimeline(bool isShiftingTimelineObjects); // updated by a drawing container, an editor or recorded media
		void UpdateTimelineObjectFlags();

		#endregion

		#region Transport

		void SetVirtualComposerPosition(Int64 composerPosition);

		#endregion

		#region Other

		void RepaintVideo();

        void PreloadMedia(MediaDescriptor mediaDescriptor);

		#endregion

		#region Frame rate

		/// <summary>
		/// Settable here, while IVideoComposition.FrameRate is read-only.
		/// </summary>
		FrameRate FrameRate { get; set; }

		#endregion

		/// <summary>
		/// Looks up a download manager by string id, whereas IVideoPlayer does so by section.
		/// </summary>
		IProgressiveDownloadManager GetProgressiveDownloadManager(string id);

		#region Events

		event SectionBoundaryCrossedHandler SectionBoundaryCrossed;
		event TimelineObjectChangedHandler TimelineObjectChanged;

		#endregion
	}

	#endregion

	#region IVideoComposition

	/// <summary>
	/// ICloneable.Clone returns object, so a clone must be cast back to IVideoComposition.
	/// </summary>
	public interface IVideoComposition : IDisposable, ICloneable
	{
        Model.Presenter.IPresenterItemDocument Document { get; }

		int VideoCount { get; }
		Int64 Duration { get; }
		FrameRate FrameRate { get; }

		StretchMode StretchModeForInitialZoom { get; set; }

        /// <summary>
        /// Videos are addressed by index; VideoCount and IsVideoSet let callers check a slot before
        /// reading it through GetTime or GetMediaProperties.
        /// </summary>
        void SetVideo(int videoIndex, string mediaPath, MediaProperties mediaProperties, Int64 syncOffset);

		IViewBoxManager ViewBoxManager { get; }

		IViewBoxManager GetViewBoxManager(int videoIndex);

		void SetViewPort(Math.Rect2 viewPort);

		double GetInitialZoom(int videoIndex);

		Model.Drawing.IGroup GetDrawingGroup(int videoIndex);

		bool IsVideoSet(int videoIndex);

		void SetTime(int videoIndex, Int64 start, Int64 end, Int64 cueIn, Int64 cueOut, Int64 minOverlapDuration);

		/// <summary>
		/// The out parameters oblige any implementation to assign all four before returning, so
		/// callers need not initialize them, unlike the ref getters of IVideoPlayRange.
		/// </summary>
		void GetTime(int videoIndex, out Int64 start, out Int64 end, out Int64 cueIn, out Int64 cueOut);

        MediaProperties GetMediaProperties(int videoIndex);

		void RegisterViewBoxManagerEvents();
		void UnregisterViewBoxManagerEvents();
	}

	#endregion

	#region IVideoPlayer

	public interface IVideoPlayer : IDocumentLocking
	{
		#region Connection

		void Connect();
		void Disconnect();
		bool IsConnected { get; }

		#endregion

		void Reset();

        void SetDocument(Model.Presenter.IPresenterItemDocument document);
        /// <summary>
        /// Takes the same document type as SetDocument; a handler of PreloadNextDocumentSuggested
        /// can call it ahead of switching documents.
        /// </summary>
        void PreloadDocument(Model.Presenter.IPresenterItemDocument document);

		#region Section View Configuration

		void SetViewConfiguration(int sectionIndex, ViewConfiguration viewConfiguration);
		int GetEnabledViewIndex(Model.Presenter.IPresenterItemSection section);

		#endregion

		#region Rendering

		/// <summary>
		/// Returns the drawing for one sector and view index; GetEnabledViewIndex supplies a view
		/// index for a section.
		/// </summary>
		Model.Drawing.IDocument GetCompositionDrawingDocument(Model.Presenter.IPresenterItemSector sector, int viewIndex);

		void RepaintVideo();

		#endregion

		#region ProgressiveDownloadManager

		IProgressiveDownloadManager GetProgressiveDownloadManager(Model.Presenter.IPresenterItemSection section);

		#endregion
	}

	#endregion

	#region IVideoPlayerEvents

    /// <summary>
    /// IVideoControlEvents already inherits IVideoElementEvents, so listing it again adds no
    /// members.
    /// </summary>
    public interface IVideoPlayerEvents : IVideoControlEvents, IVideoElementEvents
	{
		event VideoEventHandler             SectionCountChanged;
		event VideoEventHandler             SectionDurationChanged;
		event VideoEventHandler             CurrentSectionChanged;
		event VideoEventHandler             CurrentSectorChanged;

		event VideoEventHandler				VolumeChanged;

		event VideoEventHandler				PreloadNextDocumentSuggested;
	}

	#endregion

	#region IVideoElementEvents

    public interface IVideoElementEvents
    {
        event VideoEventHandler MediaReady;
        event VideoEventHandler MediaOpened;
        event VideoExceptionEventHandler MediaFailed;
        event VideoEventHandler TransportStateChanged;
        event VideoEventHandler BufferingProgressChanged;
        event VideoEventHandler DownloadProgressChanged;
    }

	#endregion

	#region IVideoElementFullscreen

	public interface IVideoElementFullscreen
	{
        bool IsVideoElementFullscreen { get; }

		event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;
	}

	#endregion

	#region IVideoControlEvents

	public interface IVideoControlEvents : IVideoElementEvents
	{
		event VideoEventHandler TimelineChanged;
		event VideoEventHandler VideoPositionChanged;
		event VideoEventHandler VideoDurationChanged;

		event VideoEventHandler InvalidVideoPositionRequested;
		event VideoEventHandler PendingVideoPositionReached;

		event VideoEventHandler PlayToVideoPositionReached;

		event VideoEventHandler SectionCueOutReached;
	}

	#endregion

	#region IVideoPlayerCapabilities

	public interface IVideoPlayerCapabilities
	{
		bool SupportsInPlacePlayback { get; }
		bool SupportsExactPositioning { get; }
		bool SupportsImmediatePositioning { get; }
		int NativeSteppingVideoPositionDelayMS { get; }

		Int64 SectionExtension { get; }

		// section end extension used when we play a sector smaller than this
		// SectionExtension must be higher than MinSectorIntervalForPlaying
		Int64 MinSectorIntervalForPlaying { get; }

		Int64 PlayToOffset { get; }

		bool HasRealCompositionTimeline { get; }
        VideoRenderingTechnology VideoRenderingTechnology { get; }
	}

	#endregion

	#region IVideoPlayRange

	public interface IVideoPlayRange
	{
		void SetPlayRange(Int64 start, Int64 end);
		/// <summary>
		/// A ref argument must be assigned before the call, and an implementation may leave it
		/// unchanged, so pass meaningful starting values.
		/// </summary>
		void GetPlayRange(ref Int64 start, ref Int64 end);
		bool IsPlayRangeValid { get; }
		void ResetPlayRange();

		void SetSteppingRange(Int64 start, Int64 end);
		void GetSteppingRange(ref Int64 start, ref Int64 end);
		bool IsSteppingRangeValid { get; }
		void ResetSteppingRange();

		/// <summary>
		/// Settable position that the SmartVideoPosition comment in IVideoPlayerTransportBasic
		/// names as the alternative to ComposerPosition.
		/// </summary>
		Int64 SpecialPosition { get;set; }
	}

	#endregion

	#region IVideoPlayerSettings

	public interface IVideoPlayerSettings
	{
		PlayMode PlayMode { get; set; }
		void SetPlayerPoolSettings(PreviewSource previewSource);
	}

	#endregion
}
