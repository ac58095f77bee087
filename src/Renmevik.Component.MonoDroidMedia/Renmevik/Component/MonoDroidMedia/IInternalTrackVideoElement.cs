using System;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// A video element that plays one track of a two-track composition; the composition reads its
    /// positioning mode and jog direction to keep the tracks in step.
    /// </summary>
    public interface IInternalTrackVideoElement : IVideoElement, IInternalVideoElementEvents
    {
        PositioningMode PositioningMode { get; }

        int LastJoggingDir { get; }

        int GetLimitedSteppableFrames(int nFrames);

        event EventHandler PositioningModeChanged;
    }
}
