using System;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
    /// <summary>
    /// Raised by MediaComposer once all its threads have ended: cancelled by the user, failed
    /// with error, or neither (the file is complete).
    /// </summary>
    public delegate void MediaComposerFinishedEvent(MediaComposer sender, bool isCancelled, Exception error);
}
