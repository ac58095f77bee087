// Stand-in for MicroFlow's FlowBuilder (the MicroFlow package is not served here): creates the
// nodes and variables of a flow and names its initial node and its default fault and
// cancellation handlers.
namespace MicroFlow
{
    public sealed partial class FlowBuilder
    {
        internal FlowBuilder()
        {
        }

        internal FlowNode InitialNode { get; private set; }

        internal FlowNode DefaultFaultHandler { get; private set; }

        internal FlowNode DefaultCancellationHandler { get; private set; }

        public ActivityNode<TActivity> Activity<TActivity>(string name) where TActivity : Activity, new()
        {
            return new ActivityNode<TActivity>(name);
        }

        public ActivityNode<TActivity> FaultHandler<TActivity>(string name) where TActivity : Activity, IFaultHandlerActivity, new()
        {
            return new ActivityNode<TActivity>(name);
        }

        public ConditionNode Condition(string name)
        {
            return new ConditionNode(name);
        }

        public Variable<T> Variable<T>(T initialValue)
        {
            return new Variable<T>(initialValue);
        }

        public FlowBuilder WithInitialNode(FlowNode node)
        {
            InitialNode = node;
            return this;
        }

        public FlowBuilder WithDefaultFaultHandler<TActivity>(ActivityNode<TActivity> node) where TActivity : Activity, IFaultHandlerActivity, new()
        {
            DefaultFaultHandler = node;
            return this;
        }

        public FlowBuilder WithDefaultCancellationHandler<TActivity>(ActivityNode<TActivity> node) where TActivity : Activity, new()
        {
            DefaultCancellationHandler = node;
            return this;
        }
    }
}
