using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Extended class for representing Remote Gallery match data
    /// </summary>
    public class RGMatchExtended : MatchBasic
    {
        private KeywordList m_keywordList;

        /// <summary>
        /// Creates a new instance of the RGMatchExtended class with default values
        /// </summary>
        public RGMatchExtended()
            : base(DefaultFactory.Instance)
        {
            // Default empty values
            m_keywordList = Factory.CreateKeywordList();
            SceneCount = 0;
            SegmentCount = 0;
            this.OverallMediaSizeInBytes = 0;
        }

        /// <summary>
        /// URL to the thumbnail available on remote server, not locally
        /// </summary>
        public string ThumbnailRemote { get; set; }

        /// <summary>
        /// Keyword list of all keywords in the document
        /// </summary>
        public Base.KeywordList Keywords
        {
            get
            {
                return m_keywordList;
            }
        }

        /// <summary>
        /// Number of scenes within the document
        /// </summary>
        public int SceneCount { get; set; }

        /// <summary>
        /// Number of segments within the document
        /// </summary>
        public int SegmentCount { get; set; }

        /// <summary>
        /// Helper method for RGMatchExtended::CopyTo()
        /// </summary>
        protected override void DerivedDeepCopyTo(MatchBasic target)
        {
            // A target of another MatchBasic type is left untouched by this step.
            RGMatchExtended dest = target as RGMatchExtended;
            if (dest == null)
            {
                return;
            }

            // Keywords are copied into the target's own list instance. That list has no setter, so
            // the target keeps its object and only its contents change.
            m_keywordList.DeepCopyTo(dest.m_keywordList);
            dest.SceneCount = this.SceneCount;
            dest.SegmentCount = this.SegmentCount;
            dest.OverallMediaSizeInBytes = this.OverallMediaSizeInBytes;
            dest.ThumbnailRemote = this.ThumbnailRemote;
        }
    }
}
