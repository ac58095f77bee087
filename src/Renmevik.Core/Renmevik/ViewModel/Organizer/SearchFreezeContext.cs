using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// The freeze context a running search holds: the retrieval of the presenter item list.
    /// </summary>
    public static class SearchFreezeContext
    {
        public const int Search = (int)FreezeContext.MatchListRetrievingFreezeContext;
    }
}
