// Stand-in for MicroFlow's condition node (the MicroFlow package is not served here): evaluates its
// condition when reached and goes to the true or the false node; an unconnected branch ends the flow.
using System;
using System.Threading.Tasks;

namespace MicroFlow
{
    public sealed partial class ConditionNode : FlowNode
    {
        private Func<bool> m_condition;
        private FlowNode m_whenTrue;
        private FlowNode m_whenFalse;

        internal ConditionNode(string name)
            : base(name)
        {
        }

        public ConditionNode WithCondition(Func<bool> condition)
        {
            m_condition = condition;
            return this;
        }

        public ConditionNode ConnectTrueTo(FlowNode node)
        {
            m_whenTrue = node;
            return this;
        }

        public ConditionNode ConnectFalseTo(FlowNode node)
        {
            m_whenFalse = node;
            return this;
        }

        internal override Task<FlowNode> Execute(Exception fault)
        {
            if (m_condition == null)
            {
                throw new InvalidOperationException(string.Format("Condition '{0}' has no condition.", Name));
            }

            return Task.FromResult(m_condition() ? m_whenTrue : m_whenFalse);
        }
    }
}
