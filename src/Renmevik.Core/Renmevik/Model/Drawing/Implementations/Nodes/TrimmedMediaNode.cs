/*
 * Declares an internal class with no members in the node implementations namespace.
 */
namespace Renmevik.Model.Drawing.Implementations.Nodes
{
    class TrimmedMediaNode
    {
    }
}
