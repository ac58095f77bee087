/*
 * Picks the view model to attach to a presenter item by testing its interfaces in a fixed order
 * and returning a new instance for the first match. Match and segment items get a Web or Local
 * variant according to their presenter context. An item that implements several tested interfaces
 * gets the view model of the earliest test, and an item matching none gets null.
 */
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class PresenterItemViewModelFactory : IPresenterItemExtensionFactory
    {
        #region IPresenterItemExtensionFactory
        public IAggregatedObject CreateExtension(IPresenterItem presenterItem)
        {
            // Local\Web match
            if (presenterItem is IPresenterItemMatch)
            {
                // Casting the Web arm to the shared interface gives both arms of the conditional
                // operator one common type, which it needs when the two classes differ.
                return presenterItem.PresenterContext.IsWeb ? (IPresenterItemMatchViewModel)new WebPIMatchViewModel() : new LocalPIMatchViewModel();
            }
            // Scene
            if (presenterItem is IPresenterItemScene)
            {
                return new PISceneViewModel();
            }
            // Local\Web segment
            if (presenterItem is IPresenterItemSegment)
            {
                return presenterItem.PresenterContext.IsWeb ? (IPresenterItemSegmentViewModel)new WebPISegmentViewModel() : new LocalPISegmentViewModel();
            }
            // Playlist
            if (presenterItem is ISmartPlaylist)
            {
                return new PISmartPlaylistViewModel();
            }
            if (presenterItem is IPlaylistSection)
            {
                return new PIPlaylistSectionViewModel();
            }
            if (presenterItem is IPlaylistSector)
            {
                return new PIPlaylistSectorViewModel();
            }
            // Channel
            if (presenterItem is IPresenterItemChannel)
            {
                return new PIChannelViewModel();
            }
            // Collection
            if (presenterItem is IPresenterItemCollection)
            {
                return new PICollectionViewModel();
            }

            // AudioComment and FreezedFrame do not have view model

            // Default
            return null;
        }
        #endregion
    }
}
