// Stand-in for MicroFlow's activity node (the MicroFlow package is not served here): creates its
// activity each time it runs, sets the bound inputs, runs it, hands the result to the variables
// bound to it and goes on to the node it is connected to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace MicroFlow
{
    public sealed partial class ActivityNode<TActivity> : FlowNode where TActivity : Activity, new()
    {
        private readonly Dictionary<string, Action<TActivity>> m_bindings = new Dictionary<string, Action<TActivity>>();
        private readonly List<Action<object>> m_resultHandlers = new List<Action<object>>();
        private FlowNode m_next;

        internal ActivityNode(string name)
            : base(name)
        {
        }

        public PropertyBinding<TActivity, TProperty> Bind<TProperty>(Expression<Func<TActivity, TProperty>> property)
        {
            var member = property.Body as MemberExpression;
            var propertyInfo = member != null ? member.Member as PropertyInfo : null;
            if (propertyInfo == null)
            {
                throw new ArgumentException("The expression must name a property of the activity.", "property");
            }

            return new PropertyBinding<TActivity, TProperty>(propertyInfo, setter => m_bindings[propertyInfo.Name] = setter);
        }

        public void ConnectTo(FlowNode node)
        {
            m_next = node;
        }

        internal void AddResultHandler(Action<object> handler)
        {
            m_resultHandlers.Add(handler);
        }

        internal override async Task<FlowNode> Execute(Exception fault)
        {
            var unbound = typeof(TActivity).GetProperties()
                .Where(p => p.IsDefined(typeof(RequiredAttribute), true) && !m_bindings.ContainsKey(p.Name))
                .Select(p => p.Name)
                .ToArray();
            if (unbound.Length > 0)
            {
                throw new InvalidOperationException(string.Format("Activity '{0}': required input not bound: {1}.", Name, string.Join(", ", unbound)));
            }

            var activity = new TActivity();
            foreach (var binding in m_bindings.Values)
            {
                binding(activity);
            }

            var faultHandler = activity as IFaultHandlerActivity;
            if (faultHandler != null)
            {
                faultHandler.Exception = fault;
            }

            var result = await activity.Run().ConfigureAwait(false);
            foreach (var handler in m_resultHandlers)
            {
                handler(result);
            }

            return m_next;
        }
    }
}
