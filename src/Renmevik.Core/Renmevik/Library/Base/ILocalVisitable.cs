namespace Renmevik.Library.Base
{
    /// <summary>
    /// To 'accept' a visit to this compilation unit
    /// </summary>
    public interface ILocalVisitable
    {
        /// <summary>
        /// Dispatches this instance to the matching method on the visitor.
        /// </summary>
        void Accept(ILocalVisitor localToAssemblyVisitor);
    }
}
