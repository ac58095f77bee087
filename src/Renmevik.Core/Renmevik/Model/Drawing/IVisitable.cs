/*
 * The visitor pattern's entry point, where an object accepts a visitor.
 */
namespace Renmevik.Model.Drawing
{
    public interface IVisitable
    {
        void Accept(IVisitor visitor);
    }
}
