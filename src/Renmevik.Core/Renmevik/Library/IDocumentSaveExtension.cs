namespace Renmevik.Library
{
    /// <summary>
    /// Documents save extension interface: this interface contains the save and load methods
    /// that, given a filepath, will deserialize a document object back from file.
    /// </summary>
    public interface IDocumentSaveExtension
    {
        /// <summary>
        /// Saves the document to file.
        /// </summary>
        /// <param name="filePath">File path.</param>
        void SaveToFile( string filePath );

        /// <summary>
        /// Loads the document from file, overwriting any filled-in field previously serialized by a previous ctor.
        /// </summary>
        /// <param name="filePath">File path.</param>
        void LoadFromFile( string filePath );	
    }
}
