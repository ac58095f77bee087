using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// This class defines states of a tagger activity that logically belongs
    /// to the activity. This includes being able to synchronize playback
    /// with the reel, etc...
    /// </summary>
    public class TaggerActivityState
    {
        /// <summary>
        /// long.MinValue marks that no video position has been recorded yet.
        /// </summary>
        public long                 VideoPosition = long.MinValue;

        /// <summary>
        /// Section, sector and mode start unset (null or the enum default) until the activity
        /// assigns them.
        /// </summary>
        public IPresenterItemSection    Section;
        public IPresenterItemSector     SpecialSector;
        public TaggerMode               TaggerMode;
    }
}
