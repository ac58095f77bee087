using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Class to get a virtual item's children
    /// </summary>
    public class RemotePIHelper : IPIHelperInternal
    {
        #region IPIHelperInternal Members

        /// <summary>
        /// Find the specified presenter item
        /// </summary>
        /// <param name="contentReference">the specified presenter item content reference to find</param>
        /// <param name="item">presenter item to explore</param>
        /// <returns></returns>
        public IPresenterItem FindPresenterItem(DCPReference contentReference, IPresenterItem item)
        {
            // The reference is normalised once and passed down unchanged, so each recursive call
            // repeats the same conversion on it.
            contentReference = PIHelper.GetTreeItemContentReference(contentReference);
            if (item.ContentReference == contentReference)
            {
                return item;
            }
            else
            {
                int childcount = item.GetChildCount();

                for (int i = 0; i < childcount; i++)
                {
                    IPresenterItem child = item.GetChild(i);

                    // Only the first child whose reference equals or contains the target is
                    // searched; a miss there returns null without trying later siblings.
                    if (child.ContentReference.IsEqualOrParentOf(contentReference))
                    {
                        return FindPresenterItem(contentReference, child);
                    }

                }
                // Null when no child lies on the path to the reference.
                return null;

            }
        }

        #endregion
    }
}
