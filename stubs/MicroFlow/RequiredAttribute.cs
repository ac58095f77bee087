// Stand-in for MicroFlow's [Required] (the MicroFlow package is not served here): an activity
// input that the flow must bind; a node whose required input is unbound faults when it runs.
using System;

namespace MicroFlow
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed partial class RequiredAttribute : Attribute
    {
    }
}
