/*
 * Builds "dcpl" addresses for a hierarchy of pool, collection, match, scene and segment under one
 * fixed host. Each factory appends a letter-prefixed id to its parent's path and passes the
 * string, its kind and its depth to DCPUri.
 */
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
	public class DCPUriBuilder
	{
		public DCPUriBuilder()
		{
		}

        /// <summary>
        /// Every factory puts this host into its address.
        /// </summary>
        public const string DEFAULT_CBS_HOST = "www.renmevik.com"; 
        
        /// <summary>
        /// Ids are not checked, so a negative id such as -5 yields "p-5".
        /// </summary>
        public static DCPUri CreateContentPoolUri(long contentPoolId)
        {
            // The last argument is the depth of the address: 1 for a pool, growing by one per
            // level.
            return new DCPUri(
                string.Format("{0}://{1}/p{2}", "dcpl", DEFAULT_CBS_HOST, contentPoolId),
                DCPUri.KindEnum.ContentPool,
                1);
        }

        public static DCPUri CreateCollectionUri(long poolId, long collectionId)
        {
            return new DCPUri(
                string.Format("{0}://{1}/p{2}/c{3}", "dcpl", DEFAULT_CBS_HOST,
                    poolId, collectionId),
                DCPUri.KindEnum.Collection,
                2);
        }
        
        public static DCPUri CreateMatchUri(long poolId, long collectionId, long matchId)
        {
            return new DCPUri(
                string.Format("{0}://{1}/p{2}/c{3}/m{4}", "dcpl", DEFAULT_CBS_HOST,
                    poolId, collectionId, matchId), 
                DCPUri.KindEnum.Match, 3);
        }

        public static DCPUri CreateSceneUri(long poolId, long collectionId, long matchId, 
                                                long sceneId)
        {
            return new DCPUri(string.Format("{0}://{1}/p{2}/c{3}/m{4}/s{5}", "dcpl",
                DEFAULT_CBS_HOST, poolId, collectionId, matchId, sceneId), 
                DCPUri.KindEnum.Scene, 4);
        }

        public static DCPUri CreateSegmentUri(long poolId, long collectionId, long matchId, 
                                            long sceneId, long segmentId)
        {
            // Segments use the letter g, which keeps them apart from the s of scenes.
            return new DCPUri(string.Format("{0}://{1}/p{2}/c{3}/m{4}/s{5}/g{6}", "dcpl", 
                DEFAULT_CBS_HOST, poolId, collectionId, matchId, sceneId, segmentId), 
                DCPUri.KindEnum.Segment, 5);
        }
	}
}
