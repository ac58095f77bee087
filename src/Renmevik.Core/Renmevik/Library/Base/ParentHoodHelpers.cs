namespace Renmevik.Library.Base
{
	using System;

    /// <summary>
    /// Give some static helpers to use with parenthood interfaces.
    /// </summary>
    public static class ParentHoodHelpers
    {
        /// <summary>
        /// Given a child, retrieve the document previously specified.
        /// </summary>
        /// <param name="child">Child wanting to know the document</param>
        /// <returns>The owning document</returns>
        public static Document FindOwningDocument(IParentHood child)
        {
            if(child == null)
            {
                return null;
            }

            IParentHood curItem = child;
            // The child itself is never tested; the search starts at its parent, so a Document
            // passed in yields an enclosing Document or null, never itself.
            while(curItem.Parent != null)
            {
                // Object found
                Document retValue = curItem.Parent as Document;
                if(retValue != null)
                {
                    return retValue;
                }

                // Shift to parent
                curItem = curItem.Parent;
            }
            // Reached a root without meeting a Document.
            return null;
        }

        /// <summary>
        /// Transfer the ownership of an item
        /// </summary>
        /// <param name="owner">New owner</param>
        /// <param name="oldItem">Previous owner</param>
        /// <param name="newItem">Item to transfer to new owner</param>
        internal static void TransferParent(IOwnership owner, IOwnership oldItem, IOwnership newItem)
        {
            // Check forbidden
            if ((newItem != null) && (newItem.Parent != null))
            {
                // Thrown before anything changes, so a refused transfer leaves the old item still
                // attached.
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
            }

            // Unset old one
            if (oldItem != null)
            {
                // A null oldItem only attaches and a null newItem only detaches.
                oldItem.SetParent(null);
            }
            
            // Set new one
            if (newItem != null)
            {
                newItem.SetParent(owner);
            }
        }

        /// <summary>
        /// Find the reference ID generation managed object starting from an item
        /// </summary>
        /// <param name="item">Item from which to look.</param>
        /// <returns>The managed object or null if not found</returns>
        internal static IReferenceIdGenerator FindReferenceIdGenerator(IParentHood item)
        {
            IParentHood itemHolder = item;
            while (itemHolder != null)
            {
                // Unlike FindOwningDocument, the starting item is tested before its parents, so an
                // item that is a generator returns itself.
                IReferenceIdGenerator tmpItem = itemHolder as IReferenceIdGenerator;
                if (tmpItem != null)
                {
                    return tmpItem;
                }

                itemHolder = itemHolder.Parent;
            }
            return null;
        }
    }
}
