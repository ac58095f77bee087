/*
 * Holds a match's keyword list and author signature, both created by an element factory. The
 * setters swap a null value for a new, empty instance from that factory. The deserialization hook
 * sets the factory and both members before any member is assigned. DeepCopyTo and DeepClone then
 * rely on these members existing.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The extended information of a match as the web service returns it: its keywords and its
    /// author signature. Neither is null after construction or deserialization.
    /// </summary>
    [DataContract]
    public class MatchExtended : IDeepCloneable
    {
        /// <summary>
        /// Uses the shared default factory. The protected constructor lets a derived or internal
        /// caller supply another factory.
        /// </summary>
        public MatchExtended()
            : this(DefaultFactory.Instance)
        {
        }

        [DataMember]
        public KeywordList KeywordList
        {
            get
            {
                return m_keywordList;
            }
            internal set
            {
                m_keywordList = value;
                // Replacing null here keeps DeepCopyTo from dereferencing a missing list on this
                // object or on a copy target.
                if (m_keywordList == null)
                {
                    m_keywordList = m_factory.CreateKeywordList();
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

        /// <summary>
        /// A null factory is rejected because the members, the setters and DeepClone all use it.
        /// </summary>
        protected internal MatchExtended(IElementFactoryWeb factory)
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
            m_authorSignature = m_factory.CreateAuthorSignature();
        }

        public void DeepCopyTo(MatchExtended target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target parameter in MatchExtended.DeepCopyTo()");
            }
            // Copies into the target's existing members instead of handing it these instances, so
            // the two objects share no state afterwards.
            m_keywordList.DeepCopyTo(target.m_keywordList);
            m_authorSignature.DeepCopyTo(target.m_authorSignature);
        }

        public object DeepClone()
        {
            return SpecificCloner.DeepClone(this, m_factory);
        }

        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
        }

        private IElementFactoryWeb m_factory;
        private KeywordList m_keywordList;
        private AuthorSignature m_authorSignature;
    }
}
