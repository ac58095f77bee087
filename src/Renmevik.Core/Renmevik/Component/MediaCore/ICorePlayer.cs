/*
 * Combines the transport, range, settings, capability, audio, event and document-locking contracts
 * into one player interface, adding access to the timeline object list and document lock and
 * unlock calls.
 */
using System;
using System.Collections.Generic;

using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public interface ICorePlayer : IDisposable, IVideoPlayerTransportBasic, IVideoPlayRange, IVideoPlayerSettings, IVideoPlayerCapabilities, IAudioPlayback, IVideoPlayerEvents, IVideoControlEvents, IVideoElementEvents, IVideoElementFullscreen, IDocumentLocking
    {
        System.Collections.Generic.List<ITimelineObject> TimelineObjects { get; }

        void LockDocument(Renmevik.Model.Drawing.IObjectBase obj);
        void UnlockDocument(Renmevik.Model.Drawing.IObjectBase obj);
    }
}
