/*
 * A typed visitor; the contravariant T lets a base-type visitor serve derived types.
 */
namespace Renmevik.Model.Drawing
{
    public interface IVisitor<in T> : IVisitor
    {
        void Visit(T visitable);
    }
}
