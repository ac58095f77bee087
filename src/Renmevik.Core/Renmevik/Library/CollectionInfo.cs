namespace Renmevik.Library
{
    /// <summary>
    /// Defines information about a collection of documents.
    /// </summary>
    public class CollectionInfo
    {
        /// <summary>
        /// Id of the collection in a database (local database, not remote)
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the collection
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Number of documents linked to the collection
        /// </summary>
        public int DocumentCount { get; set; }

        /// <summary>
        /// Id of the collection in the remote database
        /// </summary>
        public long RemoteDbId { get; set; }
    }
}
