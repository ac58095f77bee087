/*
 * Event arguments for audio events; the derived type carries the exception.
 */
using System;

namespace Renmevik.Component.Media
{
    public class AudioEventArgs : EventArgs
    {
    }

    public class AudioExceptionEventArgs : AudioEventArgs
    {
        public Exception ErrorException { get; set; }
    }
}
