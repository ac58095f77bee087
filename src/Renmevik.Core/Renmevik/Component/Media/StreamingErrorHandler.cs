/*
 * Declares a callback that passes a buffer sink and the exception it reports.
 */
using System;

namespace Renmevik.Component.Media
{
    public delegate void StreamingErrorHandler(IMediaBufferSink sender, Exception ex);
}
