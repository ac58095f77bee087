namespace Renmevik.Library.Base
{
    /// <summary>
    /// Interface to read and update the K.M.
    /// </summary>
    public interface IKeywordManagerUpdater
    {
        /// <summary>
        /// Reads the K.M. from local/persistent storage
        /// </summary>
        /// <param name="dynamicFill">whether the read mechanism should fill the location specific fields of the K.M. or not</param>
        /// <returns>the K.M. instance</returns>
        KeywordManager GetFromPersistence(bool dynamicFill);

        /// <summary>
        /// Updates the persistent storage for the (now) new state of the K.M., starting with the K.M.'s root
        /// </summary>
        /// <param name="newValue">the new K.M. value to update the persistent storage with</param>
        /// <param name="dynamicUpdate">whether the write mechanism is applying the changes to itself or if it just uses the given state</param>
        /// <returns>the resulting K.M.</returns>
        KeywordManager UpdatePersistence(KeywordManager newValue, bool dynamicUpdate);
    }
}
