/*
 * Contract pairing a RaiseError entry point with an ErrorRaised event of PresenterErrorHandler
 * type.
 */
using System;

namespace Renmevik.Model.Session
{
    public interface IErrorManager
    {
        void RaiseError(
            object sender,
            Exception ex
            );
        event PresenterErrorHandler ErrorRaised;
    }
}
