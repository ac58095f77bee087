/*
 * Defines a shape node that carries an audio clip: a reference id, animated position and size, an
 * audio URL, a state for recording and playback, a temporary group, and an event that passes the
 * node itself when an action is triggered.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public enum AudioAnnotationNodeState
    {
        Unrecorded,
        Recording,
        Paused,
        Playing,
    }

    public delegate void AudioAnnotationActionTriggeredHandler(IAudioAnnotationNode audioCommentNode);

    public interface IAudioAnnotationNode : IShape
    {
        event AudioAnnotationActionTriggeredHandler ActionTriggered;

        int ReferenceId { get; set; }
        IData<Vector2> Position { get; set; }
        IData<Vector2> Size { get; set; }
        Uri AudioUrl { get; set; }
        AudioAnnotationNodeState State { get; set; }
        IGroup TempGroup { get; set; }
    }
}
