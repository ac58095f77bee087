// Stands in for Android.Runtime.GeneratedEnumAttribute (Mono.Android): marks a parameter whose
// Java int the binding turned into an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute
    {
    }
}
