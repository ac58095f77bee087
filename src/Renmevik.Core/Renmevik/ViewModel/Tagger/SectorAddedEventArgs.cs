/*
 * Sector event data that adds a remote tagging-session flag to the two indexes the base class
 * stores.
 */
namespace Renmevik.ViewModel.Tagger
{
    public class SectorAddedEventArgs : SectorEventArgs
    {
        public SectorAddedEventArgs (int index, int filteredIndex, bool isTaggingSessionRemoteEvent) 
            : base (index, filteredIndex)
        {
            IsTaggingSessionRemoteEvent = isTaggingSessionRemoteEvent;
        }


        public bool IsTaggingSessionRemoteEvent { get; set; }
    }
}
