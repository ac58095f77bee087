namespace Renmevik.Library.Base
{
    /// <summary>
    /// Helper class that should only be used by the Library Classes
    /// Provides accessors to protected members that implements the IParentHood interface
    /// or attempt to resolve other parameters.
    /// </summary>
    public static class ParentHoodHelpers
    {
        /// <summary>
        /// Attempts to find an object implementing IReferenceIdGenerator by going through this and all
        /// the IParentHood parents.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        internal static IReferenceIdGenerator FindReferenceIdGenerator(IParentHood item)
        {
            // A null item gives null, the same result as a chain with no generator.
            if (item == null)
            {
                return null;
            }

            // The item itself is checked before any of its parents, so an item that is its own
            // generator returns itself.
            IParentHood currentItem = item;
            do
            {
                IReferenceIdGenerator idGen = currentItem as IReferenceIdGenerator;
                if (idGen != null)
                {
                    return idGen;
                }

                // Walks up the Parent chain until it reaches null. A chain where a parent leads
                // back to an earlier item would loop forever.
                currentItem = currentItem.Parent;
            } while (currentItem != null);

            return null;
        }
    }
}
