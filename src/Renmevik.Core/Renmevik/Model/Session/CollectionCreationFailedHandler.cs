/*
 * Delegate type for handlers receiving a sender, a creation status and an exception.
 */
using System;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void CollectionCreationFailedHandler(object sender, CreateCollectionOperationStatusEnum status, Exception exception);
}
