/*
 * Delegate type for handlers told of failed account creation, with status and exception.
 */
using System;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void AccountCreationFailedHandler(
        object sender,
        CreateAccountOperationStatusEnum creationStatus,
        Exception exception
        );
}
