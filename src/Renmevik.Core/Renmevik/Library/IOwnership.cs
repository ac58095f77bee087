/*
 * Adds a parent setter to IParentHood, usable only inside this assembly.
 */
namespace Renmevik.Library
{
    internal interface IOwnership : IParentHood
    {
        void SetParent(IParentHood parent);
    }
}
