/*
 * Re-raises a chosen collection, together with its activity, as the CollectionSelected event; it
 * does nothing when no handler is attached.
 */
using AndroidX.Fragment.App;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCapture
{
    public class OrganizerCollListDownloadToDialogProxy
    {
        public event CollectionSelectedHandler CollectionSelected;

        public void DoCollectionSelected(FragmentActivity activity, IPresenterItemCollection result)
        {
            if (CollectionSelected != null)
                CollectionSelected(activity, result);
        }
    }
}
