using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Class holding additional metadata attached to the segment
    /// </summary>
    [DataContract]
    public class MDSegmentExtended
    {
        /// <summary>
        /// Always set to DefaultFactory.Instance by the constructor. DataContractSerializer skips
        /// constructors, so a deserialized instance leaves this null.
        /// </summary>
        private IElementFactoryWeb m_factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="MDSegmentExtended"/> class.
        /// </summary>
        public MDSegmentExtended()
        {
            // The factory has to be set before InitializeMembers, because that method creates the
            // keyword list through it.
            m_factory = DefaultFactory.Instance; 
            InitializeMembers();
        }

        /// <summary>
        /// List of metadata keywords associated with this segment
        /// </summary>
        private KeywordList m_keywordList;

        /// <summary>
        /// List of metadata keywords associated with this segment
        /// </summary>
        [DataMember]
        public KeywordList KeywordList
        {
            get { return m_keywordList; }
            // A null value is replaced by a new empty KeywordList, so the list seen through this
            // property is never null after a set.
            internal set
            {
                m_keywordList = value;
                if (value == null)
                {
                    m_keywordList = new KeywordList();
                }
            }
        }

        /// <summary>
        /// Path to the preview (thumb nail) associated with the given segment
        /// </summary>
        private string m_previewPath;

        /// <summary>
        /// Path to the preview (thumb nail) associated with the given segment
        /// </summary>
        [DataMember]
        public string PreviewPath
        {
            get
            {
                return m_previewPath;
            }
            internal set
            {
                m_previewPath = value;
            }
        }

        /// <summary>
        /// URL of the drawings associated with this segment
        /// </summary>
        private System.String m_drawingUrl;
        /// <summary>
        /// URL of the drawings associated with this segment
        /// </summary>
        [DataMember(Order = 0)]
        public System.String DrawingUrl
        {
            get
            {
                return m_drawingUrl;
            }
            // A null value is stored as String.Empty.
            set
            {
                m_drawingUrl = value;
                if (m_drawingUrl == null)
                {
                    m_drawingUrl = String.Empty;
                }

            }
        }

        /// <summary>
        /// Audio comments associated with this segment
        /// </summary>
        [DataMember]
        public AudioCommentList AudioCommentList { get; set; }

        /// <summary>
        /// Note that m_drawingUrl is not initialized here, so it stays null until DrawingUrl is
        /// set.
        /// </summary>
        private void InitializeMembers()
        {
            m_keywordList = m_factory.CreateKeywordList();
            m_previewPath = string.Empty;
        }

        /// <summary>
        /// Copies the keywords and the preview path only. DrawingUrl and the factory are not
        /// copied.
        /// </summary>
        public void DeepCopyTo(MDSegmentExtended target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("target parameter in SegmentExtended.DeepCopyTo()");
            }

            // The keywords are copied into the target's existing list, so the target's
            // m_keywordList must be non-null.
            m_keywordList.DeepCopyTo(target.m_keywordList);

            target.m_previewPath = m_previewPath;
        }
    }
}
