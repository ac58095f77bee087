namespace Renmevik.Library.Base
{
    /// <summary>
    /// Holds one playlist entry: descriptive text, an author account id, a DCPReference link,
    /// thumbnails and cue-in/cue-out positions, plus the owner set through SetParent. The
    /// properties are plain auto-properties with no validation, so nothing here makes CueIn come
    /// before CueOut. Parent returns whatever was set last.
    /// </summary>
    public class StaticPlaylistItem : IOwnership, IParentHood
    {
        #region IOwnership Members

        public void SetParent( IParentHood parent )
        {
            m_parent = parent;
        }

        #endregion

        #region Corespondent Properties
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public int AuthorAccountId
        {
            get;
            set;
        }

        public DCPReference Link
        {
            get;
            set;
        }

        public string Thumbnail
        {
            get;
            set;
        }

        public string ThumbnailHighDef
        {
            get;
            set;
        }

        public long CueIn
        {
            get;
            set;
        }

        public long CueOut
        {
            get;
            set;
        }
        #endregion

        #region IParentHood Members

        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }

        #endregion

        private IParentHood m_parent;
    }
}
