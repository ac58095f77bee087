using System;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Extra per-node state that is attached to and detached from a node. Node is the node it is
    /// currently attached to.
    /// </summary>
    public interface INodeExtension : ICloneable
    {
	    /// <summary>
	    /// AttachTo and DetachFrom should be called in pairs so that Node stays consistent.
	    /// </summary>
	    void AttachTo(INode node);
	    void DetachFrom(INode node);

	    /// <summary>
	    /// Do not change this pointer
	    /// </summary>
	    INode Node { get; }
	}
}
