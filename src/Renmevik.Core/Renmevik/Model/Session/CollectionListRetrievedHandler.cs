/*
 * Delegate type for handlers receiving a PoolCollectionInfo sequence, with no sender argument.
 */
using System.Collections.Generic;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.Session
{
    public delegate void CollectionListRetrievedHandler(IEnumerable<PoolCollectionInfo> collectionInfoList);
}
