/*
 * Delegate type for handlers receiving a sender and an activation-creation exception.
 */
using System;

namespace Renmevik.Model.Session
{
    public delegate void CreateActivationErrorHandler(object sender, Exception exception);
}
