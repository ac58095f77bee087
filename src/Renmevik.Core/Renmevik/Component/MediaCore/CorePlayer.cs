/*
 * Declares the contracts of the media core. ICorePlayer combines transport, range, settings,
 * event, locking and visual-object factory interfaces with engine control and timeline-object
 * management. The visual-object interfaces form a hierarchy that IDrawingDevice draws.
 * IDrawingDevice exposes paired Begin/End and Push/Pop calls, most of them keyed by the group
 * visual object they apply to. Timeline objects place media on a Start/End range and are built by
 * ITimelineObjectFactory from media descriptors. The platform interfaces report capability flags
 * and limits and create players, converters and drawing devices.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Component.Media;
using VideoOrientationEnum = Renmevik.Component.Media.VideoOrientationEnum;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Handlers return a bool to whoever raises them; IGenericVideoTimelineObject exposes an event
    /// of this type, passing itself and a video position.
    /// </summary>
    public delegate bool CheckPlayToVideoPositionReachedCallback(IGenericVideoTimelineObject genericVideoTimelineObject, long videoPosition);

    /// <summary>
    /// Inactive is the first member, so it has the value 0 and is what default(ConsumerState) and
    /// an unset field of this type hold.
    /// </summary>
    public enum ConsumerState
    {
        Inactive,
        Buffering,
        Running
    }

    /// <summary>
    /// A narrow view of the player: IGenericTimelineObject.Update receives this type rather than
    /// ICorePlayer, so timeline objects see only basic transport plus this one setter.
    /// </summary>
    public interface ICorePlayerInternal : IVideoPlayerTransportBasic
    {
        void SetLastPlayPauseState(TransportState state);
    }

    /// <summary>
    /// The player is also an IVisualObjectFactory, so visual objects can be created straight from
    /// it without a separate factory.
    /// </summary>
    public interface ICorePlayer : IDisposable, IVideoPlayerTransportBasic, IVideoPlayRange, IVideoPlayerSettings, IVideoPlayerCapabilities, IAudioPlayback, IVideoPlayerEvents, IVideoControlEvents, IVideoElementEvents, IVideoElementFullscreen, IDocumentLocking, IVisualObjectFactory
    {
        /// <summary>
        /// The callback's FillBuffer receives the player's drawing device and a time and returns a
        /// bool.
        /// </summary>
        void SetFillBufferCallback(IFillBufferCallback fillBufferCallback);
        event SectionBoundaryCrossedHandler SectionBoundaryCrossed;
        event TimelineObjectChangedHandler TimelineObjectChanged;
        /// <summary>
        /// Exposed as a List, so callers get a mutable collection; AddTimelineObject and
        /// RemoveTimelineObject are also offered as methods.
        /// </summary>
        List<ITimelineObject> TimelineObjects { get; }
        FrameRate FrameRate { get; set; }
        #region
        IDrawingDevice DrawingDevice { get; }
        bool HasTimedRenderLoop { get; }
        bool IsEngineRunning { get; }
        void StartEngine();
        void StopEngine();
        void StopEngine2();
        #endregion
        void Reset();
        /// <summary>
        /// All three document methods take the drawing document; only the update variant adds a
        /// flag telling whether timeline objects are being shifted.
        /// </summary>
        void CreateTimelineObjects(Renmevik.Model.Drawing.IDocument drawingDocument);
        void UpdateTimelineObjects(Renmevik.Model.Drawing.IDocument drawingDocument, bool isShiftingTimelineObjects);
        void UpdateTimelineObjectFlags(Renmevik.Model.Drawing.IDocument drawingDocument);
        void AddTimelineObject(ITimelineObject timelineObject);
        void RemoveTimelineObject(ITimelineObject timelineObject);
        void SetVirtualComposerPosition(long composerPosition);
        void RepaintVideo();
        void PreloadMedia(MediaDescriptor mediaDescriptor);
        IPlatformVideoCapabilities PlatformVideoCapabilities { get; }
        IProgressiveDownloadManager GetProgressiveDownloadManager(string id);
    }

    /// <summary>
    /// Update receives an int identifier, and UpdateId reads an int back; ZOrder is a plain int
    /// with no range stated.
    /// </summary>
    public interface IVisualObject : IDisposable
    {
        string Id { get; set; }
        int ZOrder { get; set; }
        int UpdateId { get; }

        void Update(int updateId);
    }

    public interface IGroupVisualObject : IVisualObject
    {
    }

    public interface IShapeVisualObject : IVisualObject
    {
    }

    public interface ITextVisualObject : IVisualObject
    {
    }

    /// <summary>
    /// Adds read-only access to the edited text and two flags for the start and end of editing.
    /// </summary>
    public interface IEditableTextVisualObject : ITextVisualObject, IVisualObject
    {
        string EditedText { get; }
        bool HasEditingStarted { get; }
        bool HasEditingEnded { get; }
    }

    public interface IImageVisualObject : IVisualObject
    {
    }

    public interface IVideoVisualObject : IVisualObject
    {
        /// <summary>
        /// Uses the VideoOrientationEnum alias, whereas the factory and
        /// IDrawingDevice.DrawLiveVideo take the separate VideoOrientation type.
        /// </summary>
        VideoOrientationEnum VideoOrientation { get; set; }
    }

    /// <summary>
    /// Because it derives from IGroupVisualObject, a composition can serve as a parent in
    /// AddVisualObjectToParent and be passed to every group-taking call on IDrawingDevice.
    /// </summary>
    public interface IVideoCompositionVisualObject : IGroupVisualObject
    {
        IVideoElementComposition VideoElementComposition { get; }
        IVideoCompositionTimelineObject VideoCompositionTimelineObject { get; }
    }

    /// <summary>
    /// A track links back to its parent composition visual and to the composition element, so it
    /// can reach both without a separate lookup.
    /// </summary>
    public interface IVideoTrackVisualObject : IVideoVisualObject
    {
        IVideoCompositionVisualObject ParentVideoCompositionVisualObject { get; }
        IVideoElementComposition VideoElementComposition { get; }
    }

    public interface ILiveVideoVisualObject : IVisualObject
    {
    }

    /// <summary>
    /// Images are created from a path, video visuals from timeline objects, and live video from a
    /// capture device path plus a VideoOrientation.
    /// </summary>
    public interface IVisualObjectFactory
    {
        IGroupVisualObject CreateGroupVisualObject();
        IShapeVisualObject CreateShapeVisualObject();
        ITextVisualObject CreateTextVisualObject();
        IImageVisualObject CreateImageVisualObject(string path);
        IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject);
        IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject);
        ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation);
    }

    public interface IDrawingDevice : IDisposable
    {
        /// <summary>
        /// The root of the visual tree is always a group, so children are attached through
        /// AddVisualObjectToParent.
        /// </summary>
        IGroupVisualObject RootVisualObject
        {
            get;
        }

        void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent);
        void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent);
        bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent);

        /// <summary>
        /// Only BeginDrawing returns a bool; EndDrawing and the other Begin/End pairs return
        /// nothing.
        /// </summary>
        bool BeginDrawing();
        void EndDrawing();
        /// <summary>
        /// PushTransform takes the matrix, but PopTransform takes only the group, so the pop side
        /// carries no matrix argument.
        /// </summary>
        void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform);
        void PopTransform(IGroupVisualObject groupVisualObject);
        void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox);
        void PopClipping(IGroupVisualObject groupVisualObject);
        void BeginDrawGroup(IGroupVisualObject groupVisualObject);
        void EndDrawGroup(IGroupVisualObject groupVisualObject);
        /// <summary>
        /// Takes a start and end as longs plus a destination rectangle; EndDrawVideoComposition
        /// takes only the composition visual.
        /// </summary>
        void BeginDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject, long start, long end, Rect2 destRect);
        void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject);
        void DrawImage(IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect);
        /// <summary>
        /// Unlike the other draw calls, DrawVideo returns a bool and takes a position in addition
        /// to the start and end range.
        /// </summary>
        bool DrawVideo(IVideoVisualObject videoVisualObject, long start, long end, long position, Rect2 srcRect, Rect2 destRect);
        void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect, VideoOrientation orientation);
        void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, LineAttribute lineAttribute);
        void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, LineAttribute lineAttribute, FillAttribute fillAttribute);
        void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY, LineAttribute lineAttribute, FillAttribute fillAttribute);
        void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle, double endAngle, LineAttribute lineAttribute, FillAttribute fillAttribute);
        void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points, LineAttribute lineAttribute, FillAttribute fillAttribute, bool close);
        void DrawText(ITextVisualObject textVisualObject, String text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable);
        /// <summary>
        /// Takes exactly the same arguments as DrawText and returns a TextRectDescriptor, so a
        /// caller can measure and then draw with identical values.
        /// </summary>
        TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, String text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable);
        void HideVisualObject(IVisualObject visualObject);
    }

    /// <summary>
    /// Combines drawing with visual-object creation and adds GetImage;
    /// IPlatformVideoComponentFactory.CreateImageDrawingDevice returns this type.
    /// </summary>
    public interface IImageDrawingDevice : IDrawingDevice, IVisualObjectFactory
    {
        void SetViewBoxManager(IViewBoxManager viewBoxManager);
        IImage GetImage();
    }

    public interface IFillBufferCallback
    {
        bool FillBuffer(IDrawingDevice drawingDevice, long time);
    }

    public interface IVideoElement : IDisposable, IVideoElementEvents
    {
        void Play();
        void Pause();
        /// <summary>
        /// Steps by a long count of fields, whereas IGenericVideoTimelineObject.StepFrames takes an
        /// int count of frames.
        /// </summary>
        void StepFields(long nFields, PositioningMode positioningMode);
        void SetPosition(long position, PositioningMode positioningMode);

        bool SupportsNativeStepping { get; }
        bool SupportsPreloading { get; }
        bool IsSingleton { get; }
        int MaxConnectedCount { get; }
        int MaxIncompleteCount { get; }
        /// <summary>
        /// IsSingleton, the two Max counts, CorrectionForPositioning and both Supports flags also
        /// appear on IPlatformVideoCapabilities, so both the element and the platform can be asked
        /// for them.
        /// </summary>
        long CorrectionForPositioning { get; }
        bool HasVariableDuration { get; }

        MediaPathList Source { get; set; }
        bool IsVisible { get; set; }
        bool AutoPlay { get; }
        TransportState TransportState { get; }
        long Position { get; }
        long Duration { get; }
        double Volume { get; set; }

        /// <summary>
        /// The four progress members are read-only; the three double values are given no stated
        /// range.
        /// </summary>
        double DownloadProgress { get;  }
        double DownloadProgressOffset { get;  }
        double BufferingProgress { get; }
        long BufferingTime { get; }

        double PlaybackRate { get; set; }
        FrameRate FrameRate { get; set; }
    }

    /// <summary>
    /// Does not derive from IVideoElement; SetSource sets the source, position and positioning mode
    /// in one call, where IVideoElement uses the Source property and SetPosition separately.
    /// </summary>
    public interface IVideoElement2
    {
        void SetSource(MediaPathList mediaPathList, long position, PositioningMode positioningMode);
    }

    /// <summary>
    /// BeginFrame and EndFrame bracket a frame, and EndFrame returns a bool; track range and
    /// rectangle are addressed by a media id string and also return a bool.
    /// </summary>
    public interface IVideoElementComposition
    {
        void BeginFrame();
        bool EndFrame();
        void SetCompositionRange(long compositionStart, long compositionEnd);
        void SetCompositionRect(Rect2 renderViewPort, Rect2 renderViewBox, Rect2 compositionRect, Matrix3 currentCumulativeTransform);
        bool SetTrackRange(string mediaId, long trackStart, long trackEnd);
        bool SetTrackRect(string mediaId, Rect2 trackRect, Rect2 clipRect, Matrix3 currentCumulativeTransform);
    }

    /// <summary>
    /// Start and End are longs with setters; Activate and Deactivate take no arguments here, while
    /// IGenericVideoTimelineObject adds overloads that take arguments.
    /// </summary>
    public interface ITimelineObject : IDisposable
    {
        string Id { get; set; }

        long Start { get; set; }
        long End { get; set; }

        bool IsActive { get; }
        bool IsEnabled { get; set; }
        bool RequiresInitialActivation { get; }
        long TimelinePosition { get; }

        void Activate();
        void Deactivate();

        /// <summary>
        /// Exposes an object for callers to lock on when they use the timeline object.
        /// </summary>
        object LockObject { get; }
    }

    public delegate void MediaRecorderStateChangedHandler(IMediaRecorder sender, RecorderState oldState, RecorderState newState);
    /// <summary>
    /// Carries the first sample timestamp and the recorded duration together with an Exception
    /// argument.
    /// </summary>
    public delegate void RecordingStoppedHandler(IMediaRecorder sender, long firstSampleTimestamp, long recordedDuration, Exception exception);

    public interface IMediaRecorder : IDisposable
    {
        event MediaRecorderStateChangedHandler StateChanged;
        event RecordingStoppedHandler RecordingStopped;

        ICaptureDocument CaptureDocument { get; }
        IRecordingDocument RecordingDocument { get; }

        void StartRecord(IRecordingDocument recordingDocument);
        /// <summary>
        /// stopImmediately defaults to false, so StopRecord() with no argument passes false.
        /// </summary>
        void StopRecord(bool stopImmediately = false);

        /// <summary>
        /// CanPauseRecord is a separate flag beside PauseRecord and ResumeRecord, so callers can
        /// check it before pausing.
        /// </summary>
        bool CanPauseRecord { get; }
        void PauseRecord();
        void ResumeRecord();

        RecorderState State { get; }
        long RecordedDuration { get; }
    }

    public interface IVideoRecorder : IMediaRecorder
    {
        IClock MasterClock { get; }
    }

    public interface IVideoTimelineObject : ITimelineObject
    {
        IMediaDescriptor MediaDescriptor { get; }
    }

    public interface ITimelineObjectAudio
    {
        /// <summary>
        /// Both properties are write-only, so a caller can set volume and mute but cannot read them
        /// back through this interface.
        /// </summary>
        double Volume { set; }
        bool IsMute { set; }
    }

    /// <summary>
    /// Init receives the track's visual object; ParentVideoCompositionTimelineObject has a setter,
    /// so the parent link can be assigned from outside.
    /// </summary>
    public interface IVideoTrackTimelineObject : IVideoTimelineObject
    {
        void Init(IVideoTrackVisualObject videoTrackVisualObject);
        bool IsInitialized { get; }
        IVideoCompositionTimelineObject ParentVideoCompositionTimelineObject { get; set; }

        IVideoTrackVisualObject VideoTrackVisualObject { get; }
    }

    public interface IGenericTimelineObject
    {
        void Update(ICorePlayerInternal corePlayerInternal);
    }

    /// <summary>
    /// Children are reached through ChildCount and GetChild(int) and are added or removed one at a
    /// time as video track timeline objects.
    /// </summary>
    public interface IVideoCompositionTimelineObject : ITimelineObject
    { 
        IVideoCompositionVisualObject VideoCompositionVisualObject { get; }

        int ChildCount { get; }
        void AddChild(IVideoTrackTimelineObject timelineObject);
        void RemoveChild(IVideoTrackTimelineObject timelineObject);
        IVideoTrackTimelineObject GetChild(int index);
    }

    public interface IGenericVideoTimelineObject : IVideoTimelineObject, IVideoElementFullscreen, IVideoControlEvents, IVideoElementEvents, IGenericTimelineObject
    {
        void Init(IVideoElement videoElement, IVisualObject visualObject);
        IVideoElement VideoElement { get; }
        bool IsInitialized { get; }
        bool IsComplete { get; }
        bool IsConnected { get; }
        bool IsMediaReadyButNotOpenedYet { get; }
        void PauseIfNoPendingPlay();
        void PreloadIfRequired();
        /// <summary>
        /// Adds a position, a play flag and a rounding mode to ITimelineObject's parameterless
        /// Activate; the Deactivate overload adds disconnect and seek-to-end flags.
        /// </summary>
        void Activate(long position, bool bPlay, VideoPositionRoundingMode vprm);
        void Deactivate(bool bDisconnect, bool bSeekToEnd);
        /// <summary>
        /// Takes a shift and returns a long.
        /// </summary>
        long UpdateDuration(long shift);

        bool HasMedia { get; }
        TransportState TransportState { get; }
        TransportState LastPlayPauseState { get; }
        long VideoPosition { get; }
        long SmartVideoPosition { get; }
        long VideoDuration { get; }
        VideoOrientationEnum VideoOrientation { get; }
        double PlaybackRate { get; set; }
        bool HasPendingVideoPosition { get; }
        double BufferingProgress { get; }
        double DownloadProgress { get; }
        IProgressiveDownloadManager ProgressiveDownloadManager { get; }

        void Play();
        void ForcePlay();
        void Pause();
        void TogglePlayPause();
        void Stop(long playRangeStart);
        void StepFrames(int nFrames, PositioningMode positioningMode);
        /// <summary>
        /// SetVideoPosition reports its result as a bool; RoundVideoPosition and GetFieldIndex take
        /// the same VideoPositionRoundingMode.
        /// </summary>
        bool SetVideoPosition(long videoPosition, PositioningMode positioningMode, VideoPositionRoundingMode vprm);

        long RoundVideoPosition(long videoPosition, VideoPositionRoundingMode vprm);
        long GetFieldIndex(long videoPosition, VideoPositionRoundingMode vprm);

        event CheckPlayToVideoPositionReachedCallback CheckPlayToVideoPositionReached;
    }

    public interface IInternalVideoElementEvents
    {
        event VideoEventHandler VideoPositionChanged;
        event VideoEventHandler EndOfStreamReached;
    }

    /// <summary>
    /// Read-only flags and limits reported by the platform; every member is a bool, int or long
    /// getter.
    /// </summary>
    public interface IPlatformVideoCapabilities
    {
        bool RequiresInitialPlay { get; }
        bool SupportsInPlacePlayback { get; }
        bool SupportsMediaReady { get; }
        bool SupportsExactPositioning { get; }
        bool SupportsNativeStepping { get; }
        bool SupportsPreloading { get; }
        bool SupportsAdvancedProgressiveDownload { get; }
        bool SupportsPreviewImage { get; }
        bool IsSingleton { get; }
        int MaxConnectedCount { get; }
        int MaxIncompleteCount { get; }
        long CorrectionForPositioning { get; }
        bool MustSeekToEnd { get; }
        bool MustStepAfterPause { get; }
        int NativeSteppingVideoPositionDelayMS { get; }
        long VideoTruncation { get; }
        long CueOutReachedOffset { get; }
        int UpdateToFillBufferRatio { get; }
    }

    public interface IPlatformBasicVideoComponentFactory
    {
        ICorePlayer CreateCorePlayer(ICompositionView compositionView);
        ITimelineObjectFactory CreateTimelineObjectFactory();
        IAudioElement CreateAudioElement(ICompositionView compositionView);
    }

    /// <summary>
    /// Extends the basic factory with converters, property retrieval, stream composition from a
    /// capture device, a media buffer device and image drawing.
    /// </summary>
    public interface IPlatformVideoComponentFactory : IPlatformBasicVideoComponentFactory
    {
        IImageDrawingDevice CreateImageDrawingDevice();
        IImageCreator CreateImageCreator();
        IImageConverter CreateImageConverter();
        IVideoConverter CreateVideoConverter();
		IAudioConverter CreateAudioConverter();
        IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator();
        IMediaPropertiesRetriever CreateMediaPropertiesRetriever();
        IMediaStreamComposer CreateMediaStreamComposer(ICaptureDevice captureDevice);
        IMediaBufferDevice CreateMediaBufferDevice();
    }

    public interface ITimelineObjectFactory : IDisposable
    {
        /// <summary>
        /// The video method takes IMediaDescriptor, the composition method
        /// CompositionMediaDescriptor and the track method MediaDescriptor; the live-video method
        /// takes no id.
        /// </summary>
        IVideoTimelineObject CreateVideoTimelineObject(string id, IMediaDescriptor mediaDescriptor, PreviewSource previewSource);
        IVideoCompositionTimelineObject CreateVideoCompositionTimelineObject(string id, CompositionMediaDescriptor compositionMediaDescriptor, PreviewSource previewSource);
        IVideoTrackTimelineObject CreateVideoTrackTimelineObject(string id, MediaDescriptor mediaDescriptor, PreviewSource previewSource);
        ILiveVideoTimelineObject CreateLiveVideoTimelineObject(string captureDevicePath, VideoOrientation orientation);
    }
}
