/*
 * Delegate type for handlers receiving a sender and a CreateCollectionResult.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void CollectionCreationCompletedHandler(object sender, CreateCollectionResult creationResult);
}
