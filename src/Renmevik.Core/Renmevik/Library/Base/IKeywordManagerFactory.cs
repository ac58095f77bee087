namespace Renmevik.Library.Base
{
    /// <summary>
    /// Central object to get/build the restricted classes used in the K.M.
    /// </summary>
    public interface IKeywordManagerFactory
    {
        /// <summary>
        /// Creates a new <see cref="KeywordManager"/>
        /// </summary>
        /// <returns>The created instance</returns>
        KeywordManager CreateKeywordManager();
        /// <summary>
        /// Creates a new <see cref="KMKeyword"/>
        /// </summary>
        /// <returns>The created instance</returns>
        KMKeyword CreateKMKeyword();
        /// <summary>
        /// Creates a new <see cref="KMKeywordList"/>
        /// </summary>
        /// <returns>The created instance</returns>
        KMKeywordList CreateKMKeywordList();
    }
}
