/*
 * Supplies new integer ids through one method, visible only inside this assembly.
 */
namespace Renmevik.Library.Base
{
    internal interface IReferenceIdGenerator
    {
        int GenerateNewId();
    }
}
