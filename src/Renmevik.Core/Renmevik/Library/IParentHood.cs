namespace Renmevik.Library
{
    /// <summary>
    /// Retrieval of the parent instance
    /// </summary>
    public interface IParentHood
    {
        /// <summary>
        /// Parent instance of this element.
        /// </summary>
        IParentHood Parent { get; }
    }
}
