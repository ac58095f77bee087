namespace Renmevik.Library
{
    /// <summary>
    /// Base interface describing one object which is determined by a document object AND a string reference.
    /// In this document only applies to scenes and segments.
    /// </summary>
    public interface IReferencable
    {
        /// <summary>
        /// Obtain a reference object to this object
        /// </summary>
        Base.DCPReference GetDCPReference();
    }
}
