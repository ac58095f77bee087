namespace Renmevik.Library
{
    /// <summary>
    /// Library entity visitable interface.
    /// </summary>
    public interface ILibraryEntityVisitable
    {
        /// <summary>
        /// Accept visitor 'visitor'.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        void Accept(ILibraryEntityVisitor visitor);        
    }
}
