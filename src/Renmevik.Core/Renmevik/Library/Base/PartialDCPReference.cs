/*
 * Declares a reference type that has no state and only a parameterless constructor.
 */
namespace Renmevik.Library.Base
{
    public class PartialDCPReference
    {
        public PartialDCPReference()
        {
        }
    }
}
