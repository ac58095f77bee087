// Stand-in for MicroFlow's flow nodes (the MicroFlow package is not served here): a named step of
// the graph a FlowBuilder wires; running it gives the node to go to next (null ends the flow).
using System;
using System.Threading.Tasks;

namespace MicroFlow
{
    public abstract partial class FlowNode
    {
        internal FlowNode(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <param name="fault">The exception that led the flow here; null unless a node faulted.</param>
        internal abstract Task<FlowNode> Execute(Exception fault);
    }
}
