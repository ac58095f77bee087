using System;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Tags read by the ISS code generator.
    /// </summary>
    public enum IEMTag
    {
        /// <summary>
        /// The class is imported as it is: no ISS code is generated for it.
        /// </summary>
        ISSImportClass
    }

    /// <summary>
    /// Marks a class for the ISS code generator; it has no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ISSImportAttribute : Attribute
    {
        public ISSImportAttribute(IEMTag tag)
        {
        }
    }
}
