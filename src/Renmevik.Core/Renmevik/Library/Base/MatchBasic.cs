using System;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// MatchBasic
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class MatchBasic : ContentBase, IDeepCloneable
    {
        #region constructors
        /// <summary>
        /// Empty ctor with default factory
        /// </summary>
        public MatchBasic()
            : this(DefaultFactory.Instance)
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Multilingual reference
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ContentPoolId { get; set; }

        /// <summary>
        /// The parent CollectionId
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CollectionId { get; set; }

        /// <summary>
        /// The content date
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime Date { get; set; }

        /// <summary>
        /// The date of the last modification.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// The trailer url
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Trailer { get; set; }

        /// <summary>
        /// The overall duration (in milliseconds)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OverallVideoDuration { get; set; }

        /// <summary>
        /// The overall ViewCount
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalViewCount { get; set; }

        /// <summary>
        /// The CustomOrder index, -1 if none defined
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CustomOrderIndex { get; set; }

        /// <summary>
        /// The annotation count
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AnnotationCount { get; set; }

        /// <summary>
        /// The attachment count
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AttachmentCount { get; set; }

        /// <summary>
        /// The overall size of the media (in bytes)
        /// </summary>
        public long OverallMediaSizeInBytes { get; set; }

        /// <summary>
        /// The factory that creates this match's elements
        /// </summary>
        protected IElementFactoryWeb Factory
        {
            get { return m_factory; }
        }

        /// <summary>
        /// Does the match has been modified since its creation?
        /// </summary>
        public bool HasBeenModifiedSinceCreation
        {
            get
            {
                // The comparison is strict, so a ModifiedDate equal to Date counts as unmodified.
                return this.ModifiedDate > this.Date;
            }
        }

        /// <summary>
        /// Does the match has a trailer?
        /// </summary>
        public bool HasTrailer
        {
            // A null trailer and an empty trailer both mean there is no trailer.
            get { return !string.IsNullOrEmpty(this.Trailer); }
        }
        #endregion properties

        #region public methods
        /// <summary>
        /// creates a DCPReference from the ContentPoolId, collectionId and the id
        /// </summary>
        public DCPReference CreateDCPReference()
        {
            // The reference takes the pool, collection and content ids in that order.
            return new DCPReference(ContentPoolId, CollectionId, Id);
        }
        #endregion public methods

        #region interface IDeepCloneable impl
        /// <summary>
        /// Deep copies the source object members to the target object
        /// </summary>
        public void DeepCopyTo(MatchBasic target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target parameter in MatchBasic.DeepCopyTo");
            }
            base.DeepCopyTo(target);
            target.ContentPoolId = this.ContentPoolId;
            target.CollectionId = this.CollectionId;
            target.Date = this.Date;
            target.ModifiedDate = this.ModifiedDate;
            target.Trailer = this.Trailer;
            target.OverallVideoDuration = this.OverallVideoDuration;
            target.TotalViewCount = this.TotalViewCount;
            target.CustomOrderIndex = this.CustomOrderIndex;
            target.AnnotationCount = this.AnnotationCount;
            target.AttachmentCount = this.AttachmentCount;
            // This runs after all MatchBasic fields are copied, so members of a derived class are
            // copied last.
            this.DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// DeepClone implementation
        /// </summary>
        public object DeepClone()
        {
            // Cloning goes through SpecificCloner with this instance's factory rather than through
            // a plain constructor call.
            return SpecificCloner.DeepClone(this, m_factory);
        }
        #endregion interface IDeepCloneable impl

        /// <summary>
        /// Derived classes copy their own members here; it runs last in DeepCopyTo.
        /// </summary>
        protected virtual void DerivedDeepCopyTo(MatchBasic target)
        {
        }

        #region constructors/memberFactory
        /// <summary>
        /// We need to set the factory after Deserialization if undefined.
        /// Value's default constructor does not use this as the value type of the Factory is IElementFactoryWeb,
        /// which contradicts with the IElementFactory
        /// In addition, don't check the factory to be null, because if it's called from the default ctor,
        /// we don't want to run into the 'null' check again.
        /// </summary>
        /// <param name="sc"></param>
        [System.Runtime.Serialization.OnDeserializing()]
        public void Deserializing(System.Runtime.Serialization.StreamingContext sc)
        {
            // DataContractSerializer does not run constructors, so the factory and member defaults
            // must be set here, before serialized values are assigned over them.
            m_factory = DefaultFactory.Instance;
            this.InitializeMembers();
        }

        /// <summary>
        /// Main constructor
        /// </summary>
        public MatchBasic(IElementFactoryWeb factory)
        {
            m_factory = factory;
        }
        #endregion constructors/memberFactory

        private IElementFactoryWeb m_factory;
    }
}
