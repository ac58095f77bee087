/*
 * Supplies a long time value for any node it is given.
 */
namespace Renmevik.Model.Drawing
{
    public interface INodeTimeProvider
    {
        long GetNodeTime(INode node);
    }
}
