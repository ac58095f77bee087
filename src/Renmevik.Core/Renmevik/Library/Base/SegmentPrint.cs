/*
 * Extends SegmentBasic with a drawing URL and a keyword list, built through an IElementFactoryWeb
 * kept in this class. InitializeMembers hides the base one, runs it first and then resets these
 * two fields; the constructor and the OnDeserializing hook both call it.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class SegmentPrint : SegmentBasic
    {
        public SegmentPrint()
            : this(DefaultFactory.Instance)
        {
        }

        [DataMember]
        public string DrawingUrl
        {
            get
            {
                return m_drawingURL;
            }
            set
            {
                m_drawingURL = value;
                if (m_drawingURL == null)
                {
                    m_drawingURL = string.Empty;
                }
            }
        }

        [DataMember]
        public KeywordList KeywordList
        {
            get
            {
                // Falls back to a plain new KeywordList if the field is still null.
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


        public void DeepCopyTo(SegmentPrint target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target in SegmentPrint.DeepCopyTo()");
            }
            // This class's fields are copied first, then base.DeepCopyTo copies the SegmentBasic
            // part.
            target.DrawingUrl = DrawingUrl;
            this.KeywordList.DeepCopyTo(target.KeywordList);
            base.DeepCopyTo(target);
        }

        public object DeepClone()
        {
            SegmentPrint clone = m_factory.CreateSegmentPrint();
            DeepCopyTo(clone);
            return clone;
        }

        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // Constructors are not run during data contract deserialization, so the factory and
            // defaults are set here before values arrive.
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
        }

        protected internal SegmentPrint(IElementFactoryWeb factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory argument in SegmentPrint ctor");
            }
            m_factory = factory;
            InitializeMembers();
        }

        /// <summary>
        /// Declared with new, so it runs only when called through a SegmentPrint reference; a call
        /// through SegmentBasic reaches the base version alone.
        /// </summary>
        public new void InitializeMembers()
        {
            base.InitializeMembers();
            DrawingUrl = string.Empty;
            this.KeywordList = m_factory.CreateKeywordList();
        }

        private IElementFactoryWeb m_factory;
        private string m_drawingURL;
        private KeywordList m_keywordList;
    }
}
