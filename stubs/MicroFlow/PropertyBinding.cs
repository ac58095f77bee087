// Stand-in for MicroFlow's input binding (the MicroFlow package is not served here): binds one
// input property of an activity node to a value given when the flow is built.
using System;
using System.Reflection;

namespace MicroFlow
{
    public sealed partial class PropertyBinding<TActivity, TProperty> where TActivity : Activity, new()
    {
        private readonly PropertyInfo m_property;
        private readonly Action<Action<TActivity>> m_register;

        internal PropertyBinding(PropertyInfo property, Action<Action<TActivity>> register)
        {
            m_property = property;
            m_register = register;
        }

        public void To(TProperty value)
        {
            m_register(activity => m_property.SetValue(activity, value, null));
        }
    }
}
