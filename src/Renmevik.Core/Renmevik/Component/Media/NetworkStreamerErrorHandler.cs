/*
 * Declares a callback that reports an exception together with the object that sent it.
 */
using System;

namespace Renmevik.Component.Media
{
    public delegate void NetworkStreamerReportErrorHandler(object sender, Exception ex);
}
