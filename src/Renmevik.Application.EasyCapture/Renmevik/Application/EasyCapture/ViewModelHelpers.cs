/*
 * Collects the match's parent channel name and id, which default to empty and -1 when the
 * collection or channel is missing. It also reads the channel id of the scheduler's subscription.
 * The value returned is false for every input.
 */
using Renmevik.Library.Synchronization;
#region Using Statements

using Renmevik.ViewModel.Presenter;

#endregion

namespace Renmevik.Application.EasyCapture
{
    public static class ViewModelHelpers
    {
        public static bool IsMatchInLocalLibrary(IPresenterItemMatchViewModel doc)
        {
            string myRenmevikRoomName = string.Empty;
            long myRenmevikRoomId = -1;

            // doc and doc.Match are dereferenced without a check. Only the parent collection and
            // channel may be null.
            if (doc.Match.ParentCollection != null && doc.Match.ParentCollection.ParentChannel != null)
            {
                myRenmevikRoomName  = doc.Match.ParentCollection.ParentChannel.Name;
                myRenmevikRoomId    = doc.Match.ParentCollection.ParentChannel.Id;
            }

            long myRenmevikId       = SynchronizationScheduler.Instance.myRenmevikSubscription.ChannelId;
            bool result             = false;
            return result;
        }
    }
}
