/*
 * Bundles a segment's keyword list, audio comments, author signature, drawing URL and Id, with the
 * parts built by an IElementFactoryWeb. The constructor and OnDeserializing both run
 * InitializeMembers, so each part starts non-null, and the internal setters turn a null assignment
 * into a fresh factory-made part. DeepCopyTo copies each part into the target's existing objects
 * and then calls the DerivedDeepCopyTo hook; DeepClone first makes the target through the factory.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Xml.Schema;
    using System.Runtime.Serialization;

    [DataContract]
    public class SegmentExtended : IDeepCloneable
    {
        public SegmentExtended()
            : this(DefaultFactory.Instance)
        {
        }

        [DataMember]
        public long Id
        {
            get;
            set;
        }

        [DataMember]
        public KeywordList KeywordList
        {
            get
            {
                // If the field is null, the getter makes a plain new KeywordList rather than one
                // from the factory.
                if (m_keywordList == null)
                {
                    m_keywordList = new KeywordList();
                }

                return m_keywordList;
            }

            internal set
            {
                m_keywordList = value;
                if (value == null)
                {
                    m_keywordList = m_factory.CreateKeywordList();
                }
            }
        }

        [DataMember]
        public AudioCommentList AudioCommentList
        {
            get
            {
                return m_audioCommentList;
            }
            internal set
            {
                m_audioCommentList = value;
                if (m_audioCommentList == null)
                {
                    m_audioCommentList = m_factory.CreateAudioCommentList();
                }
            }
        }

        public bool HasAudioComment
        {
            get
            {
                // Relies on the list being non-null, which the constructor, the deserialization
                // hook and the setter keep.
                return m_audioCommentList.Count != 0;
            }
        }

        public bool HasDrawing
        {
            get
            {
                return !string.IsNullOrEmpty(m_drawingUrl);
            }
        }

        [DataMember]
        public string DrawingUrl
        {
            get
            {
                return m_drawingUrl;
            }
            set
            {
                m_drawingUrl = value;
                // Null is stored as an empty string, so HasDrawing only needs the empty check.
                if (m_drawingUrl == null)
                {
                    m_drawingUrl = string.Empty;
                }
            }
        }

        [DataMember]
        public AuthorSignature Signature
        {
            get
            {
                return m_authorSignature;
            }
            internal set
            {
                m_authorSignature = value;
                if (m_authorSignature == null)
                {
                    m_authorSignature = m_factory.CreateAuthorSignature();
                }
            }
        }

        protected internal SegmentExtended(IElementFactoryWeb factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
            InitializeMembers();
        }

        private void InitializeMembers()
        {
            m_keywordList = m_factory.CreateKeywordList();
            m_audioCommentList = m_factory.CreateAudioCommentList();
            m_authorSignature = m_factory.CreateAuthorSignature();
            m_drawingUrl = string.Empty;
            Id = 0L;
        }

        public void DeepCopyTo(SegmentExtended target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target parameter in SegmentExtended.DeepCopyTo()");
            }
            // Copies into the part objects the target's constructor created, rather than assigning
            // this segment's objects to the target.
            m_keywordList.DeepCopyTo(target.m_keywordList);
            m_audioCommentList.DeepCopyTo(target.m_audioCommentList);
            m_authorSignature.DeepCopyTo(target.m_authorSignature);
            target.m_drawingUrl = m_drawingUrl;
            target.Id = Id;
            // Runs last, so an override sees the base fields already copied.
            DerivedDeepCopyTo(target);
        }

        public object DeepClone()
        {
            SegmentExtended segmentExtended = m_factory.CreateSegmentExtended();
            DeepCopyTo(segmentExtended);
            return segmentExtended;
        }

        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
        }
        protected virtual void DerivedDeepCopyTo(SegmentExtended target) { }

        private IElementFactoryWeb m_factory;
        private KeywordList m_keywordList;
        private AudioCommentList m_audioCommentList;
        private string m_drawingUrl;
        private AuthorSignature m_authorSignature;
    }
}
