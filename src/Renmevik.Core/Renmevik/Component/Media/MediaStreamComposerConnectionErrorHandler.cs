/*
 * Declares a callback that passes a buffer sink together with the exception it reports.
 */
using System;

namespace Renmevik.Component.Media
{
    public delegate void MediaStreamComposerConnectionErrorHandler(IMediaBufferSink sender, Exception ex);
}
