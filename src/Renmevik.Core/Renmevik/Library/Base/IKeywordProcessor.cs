namespace Renmevik.Library.Base
{
    /// <summary>
    /// Interface to apply different commands and setup default K.M. values independend of any persistence technique used
    /// </summary>
    public interface IKeywordProcessor
    {
        /// <summary>
        /// Renames an existing keyword statement.
        /// The length of the array for 'oldPathPrefix' must match the length of 'newPathPrefix'
        /// </summary>
        /// <param name="oldPathPrefix">The path prefix, which should be renamed.</param>
        /// <param name="newPathPrefix">The path prefix, which should replace the old one</param>
        /// <returns>-1 on error with invalid parameters; >= 0 otherwise: counting all performed renaming</returns>
        int RenamePrefix(Keyword oldPathPrefix, Keyword newPathPrefix);


        /// <summary>
        /// Adds keyword in the tree.
        /// </summary>
        /// <param name="value">The keyword in fully qualified form (as a path), where the last in the path is the keyword to add</param>
        /// <returns>&lt; 0 on error; 0 when the path exists already; &gt; 0 when a new subpath was added</returns>
        int Add(Keyword value);

        /// <summary>
        /// Removes a node(s) from the tree
        /// </summary>
        /// <param name="keywordPath">The full keyword (path) to delete</param>
        /// <returns>Number of nodes affected or &lt; 0 on error</returns>
        int DeleteSingle(Keyword keywordPath);

        /// <summary>
        /// Deletes an entire subtree
        /// </summary>
        /// <param name="prefix">keyword(path) below which everything will be removed.</param>
        /// <returns>&lt; 0 means an error happend, otherwise the number of nodes affected.</returns>
        int DeleteWithPrefix(Keyword prefix);
    }
}
