/*
 * A single factory method that produces an extension for the node it is given.
 */
namespace Renmevik.Model.Drawing
{
    public interface INodeExtensionFactory
    {
	    INodeExtension CreateExtension(INode node);
	}
}
