/*
 * Defines four data-contract classes for scene and segment content. Each is split into a basic
 * part (cue points, paths, identifiers, dates) and an extended part (keyword and audio comment
 * lists, drawing data, signature). Each class holds an IElementFactoryWeb used to create or clone
 * child objects; the public constructor passes DefaultFactory.Instance to a protected internal
 * constructor, which stores it and then runs InitializeMembers. The factory field is not a data
 * member, so each OnDeserializing handler reassigns DefaultFactory.Instance and reinitializes
 * members before the serializer fills in the data members. DeepCopyTo copies each class's own
 * state and then calls a virtual DerivedDeepCopyTo hook for subclasses.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Runtime.Serialization;

    #region SceneBasic

    /// <summary>
    /// Basic scene data layered on ContentBase: cue points, media and preview paths, and media
    /// properties. Cloning uses the stored factory.
    /// </summary>
    [DataContract]
    public class SceneBasic : ContentBase, IDeepCloneable
    {
        // see xml serialization
        #region Member Variables
        private IElementFactoryWeb m_factory;
        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Chains to the factory constructor, so a scene built this way has DefaultFactory.Instance
        /// as its factory.
        /// </summary>
        public SceneBasic()
            : this(DefaultFactory.Instance)
        {
        }
        #endregion Constructor

        #region Properties
        [DataMember]
        public long CueIn
        {
            get;
            set;
        }

        [DataMember]
        public long CueOut
        {
            get;
            set;
        }

        [DataMember]
        public string MediaPath
        {
            get;
            set;
        }

        [DataMember]
        public string PreviewPath
        {
            get;
            set;
        }

        [DataMember]
        public string PDPreviewPath
        {
            get;
            set;
        }

        [DataMember]
        public MediaProperties MediaProperties
        {
            get;
            set;
        }
        #endregion Properties

        #region Public Functions
        /// <summary>
        /// Copies ContentBase state, then this class's fields, then subclass state, in that order,
        /// so the hook sees a target whose base fields are already filled. A null target throws
        /// ArgumentNullException before anything is copied.
        /// </summary>
        public void DeepCopyTo(SceneBasic target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("target argument in DeepCopyTo");
            }

            base.DeepCopyTo(target);

            target.CueIn = this.CueIn;
            target.CueOut = this.CueOut;
            target.MediaPath = this.MediaPath;
            target.PreviewPath = this.PreviewPath;
            target.PDPreviewPath = this.PDPreviewPath;
            // Strings and longs are assigned directly, but MediaProperties is cloned through the
            // factory, so the target does not share it.
            target.MediaProperties = SpecificCloner.DeepClone(this.MediaProperties, m_factory);

            this.DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Delegates the whole clone to SpecificCloner with this scene's factory rather than
        /// building the copy here.
        /// </summary>
        public object DeepClone()
        {
            return SpecificCloner.DeepClone(this, m_factory);
        }
        #endregion Public Functions

        #region Protected Functions
        /// <summary>
        /// InitializeMembers checks the factory after the field is assigned, so passing null ends
        /// in LibraryCoreBaseException with ERR_FACTORY_NOT_SET rather than ArgumentNullException.
        /// </summary>
        protected internal SceneBasic(IElementFactoryWeb factory)
        {
            m_factory = factory;
            this.InitializeMembers();
        }
        #endregion Protected Functions

        #region Serialization Functions
        /// <summary>
        /// The data contract serializer does not run constructors, so without this the factory
        /// would be null after deserialization and DeepCopyTo/DeepClone would pass null to
        /// SpecificCloner.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // because it wasn't serialized
            m_factory = DefaultFactory.Instance;
            this.InitializeMembers();
        }
        #endregion Serialization Functions

        #region Private Functions
        /// <summary>
        /// Runs the ContentBase initialization first, then rejects a missing factory.
        /// </summary>
        private void InitializeMembers()
        {
            base.InitializeMembers();

            if (m_factory == null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET);
            }
        }


        #endregion Private Functions

        /// <summary>
        /// Empty override point called at the end of DeepCopyTo; subclasses copy their extra fields
        /// here.
        /// </summary>
        protected virtual void DerivedDeepCopyTo(SceneBasic target)
        {
        }
    }
    #endregion

    #region SceneExtended

    /// <summary>
    /// Extended scene data: keyword and audio comment lists plus two serialized XML payloads held
    /// as UTF-8 byte arrays.
    /// </summary>
    [DataContract]
    public class SceneExtended : IDeepCloneable
    {
        #region Member Variables
        private IElementFactoryWeb m_factory;

        private KeywordList m_keywordList;
        private AudioCommentList m_audioCommentList;
        #endregion Member Variables

        #region Constructor
        public SceneExtended()
            : this(DefaultFactory.Instance)
        {
        }
        #endregion Constructor

        #region Properties
        [DataMember]
        public KeywordList KeywordList
        {
            get
            {
                return m_keywordList;
            }

            set
            {
                // A null assignment is replaced with a new KeywordList built directly, not through
                // the factory.
                m_keywordList = (value != null) ? value : new KeywordList();
            }
        }

        [DataMember]
        public AudioCommentList AudioCommentList
        {
            get
            {
                return m_audioCommentList;
            }

            set
            {
                // Same rule as KeywordList: null becomes a new, empty AudioCommentList.
                m_audioCommentList = (value != null) ? value : new AudioCommentList();
            }
        }

        /// <summary>
        /// Checks for null before Count, so an empty or missing list both give false.
        /// </summary>
        public bool HasAudioComment
        {
            get
            {
                return (m_audioCommentList != null) && (m_audioCommentList.Count > 0);
            }
        }

        /// <summary>
        /// Gets a value containing serialized tracks and medias as XML UTF8 encoded.
        /// </summary>
        [DataMember]
        public byte[] TracksAndMediasAsXmlUTF8
        {
            get;

            set;
        }

        /// <summary>
        /// Gets a value contianing serialized document as XML UTF8 encoded.
        /// </summary>
        [DataMember]
        public byte[] DrawingDocumentMainViewAsXmlUTF8
        {
            get;

            set;
        }
        #endregion Properties

        #region Protected Functions
        /// <summary>
        /// Stores the factory before InitializeMembers, which needs it to create the lists; a null
        /// factory throws LibraryCoreBaseException.
        /// </summary>
        protected internal SceneExtended(IElementFactoryWeb factory)
        {
            m_factory = factory;
            this.InitializeMembers();
        }

        private void InitializeMembers()
        {
            if (m_factory == null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET);
            }

            // When a list already exists it is emptied instead of replaced, so the same list
            // object is kept and only its contents are dropped.
            if (m_keywordList == null)
            {
                m_keywordList = m_factory.CreateKeywordList();
            }
            else
            {
                m_keywordList.Clear();
            }

            if (m_audioCommentList == null)
            {
                m_audioCommentList = m_factory.CreateAudioCommentList();
            }
            else
            {
                m_audioCommentList.Clear();
            }
        }
        #endregion Protected Functions

        #region DeepClone
        /// <summary>
        /// The lists on the target are replaced by fresh clones from SpecificCloner, not filled in
        /// place, so any list object the target held before is detached.
        /// </summary>
        public void DeepCopyTo(SceneExtended target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("DeepCopyTo(SceneExtended)");
            }

            // deep copy
            target.m_keywordList = SpecificCloner.DeepClone(this.m_keywordList, m_factory);
            target.m_audioCommentList = SpecificCloner.DeepClone(this.m_audioCommentList, m_factory);
            
            // The null-conditional keeps a null payload null; otherwise Clone gives the target its
            // own array, so editing its bytes does not change this instance.
            target.DrawingDocumentMainViewAsXmlUTF8 = (byte[])this.DrawingDocumentMainViewAsXmlUTF8?.Clone();
            target.TracksAndMediasAsXmlUTF8 = (byte[])this.TracksAndMediasAsXmlUTF8?.Clone();

            this.DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Delegates to SpecificCloner with this scene's factory, as SceneBasic does.
        /// </summary>
        public object DeepClone()
        {
            return SpecificCloner.DeepClone(this, m_factory);
        }
        #endregion DeepClone

        #region Serialization Functions
        /// <summary>
        /// The factory is restored first because InitializeMembers throws without it and uses it to
        /// create both lists.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // because it wasn't serialized
            m_factory = DefaultFactory.Instance;
            this.InitializeMembers();
        }
        #endregion Serialization Functions

        protected virtual void DerivedDeepCopyTo(SceneExtended target)
        {
        }
    }
    #endregion

    #region SegmentBasic

    /// <summary>
    /// Basic segment data on ContentBase: cue points, owning scene and document ids, segment type,
    /// counts, dates and a color.
    /// </summary>
    [DataContract]
    public class SegmentBasic : ContentBase, IDeepCloneable
    {

        #region Member Variables
        

        /// <summary>
        /// Exposed to subclasses through the Factory property and used by DeepClone to create the
        /// copy target.
        /// </summary>
        private IElementFactoryWeb m_factory;

        // Don't serialize this
        private SegmentTypeEnum m_segmentType;
        #endregion Member Variables

        #region Constructor
        public SegmentBasic()
            : this(DefaultFactory.Instance)
        {
        }
        #endregion Constructor

        #region Properties
        [DataMember]
        public long CueIn
        {
            get;
            set;
        }

        [DataMember]
        public long CueOut
        {
            get;
            set;
        }

        [DataMember]
        public long SceneId
        {
            get;
            set;
        }

        [DataMember]
        public long DocumentId
        {
            get;
            set;
        }

        /// <summary>
        /// Not a data member itself; its value travels through SegmentTypeAsInt.
        /// </summary>
        public SegmentTypeEnum SegmentType
        {
            get
            {
                return m_segmentType;
            }

            set
            {
                m_segmentType = value;
            }
        }

        // Store the Enum as int for serialization
        [DataMember]
        public int SegmentTypeAsInt
        {
            // Example: Normal is written as 0 and Annotation as 1, since the enum uses default
            // numbering.
            get
            {
                return (int)m_segmentType;
            }

            set
            {
                // Reading back casts the stored int straight to SegmentTypeEnum, so 1 becomes
                // Annotation.
                m_segmentType = (SegmentTypeEnum)value;
            }
        }

        [DataMember]
        public int AnnotationCount
        {
            get;
            set;
        }

        [DataMember]
        public DateTime CreationDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTime ModifiedDate
        {
            get;
            set;
        }
        
        [DataMember]
        public int ViewCount
        {
            get;
            set;
        }

        [DataMember]
        public string Color
        {
            get;
            set;
        }
        #endregion Properties

        #region Public Functions
        /// <summary>
        /// Copies ContentBase state first, then every property of this class, then subclass state.
        /// All fields here are values or strings, so plain assignment gives an independent copy.
        /// </summary>
        public void DeepCopyTo(SegmentBasic target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("DeepCopyTo(SegmentBasic)");
            }

            // we just call base.DeepCopyTo()
            base.DeepCopyTo(target);

            target.CueIn = this.CueIn;
            target.CueOut = this.CueOut;
            target.SceneId = this.SceneId;
            target.SegmentType = this.SegmentType;
            target.AnnotationCount = this.AnnotationCount;
            target.DocumentId = this.DocumentId;
            target.CreationDate = this.CreationDate;
            target.ModifiedDate = this.ModifiedDate;
            target.ViewCount = this.ViewCount;
            target.Color = this.Color;

            this.DerivedDeepCopyTo(target);
        }

        public object DeepClone()
        {
            // The factory chooses the concrete type of the clone, so a factory that returns a
            // subclass gets its extra fields copied through DerivedDeepCopyTo.
            SegmentBasic target = m_factory.CreateSegmentBasic();
            this.DeepCopyTo(target);
            return target;
        }

        #endregion Public Functions

        #region Serialization Functions
        /// <summary>
        /// Resets every field to its defaults before the serializer writes the data members, so a
        /// member missing from the stream keeps the default from InitializeMembers.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // because it wasn't serialized
            m_factory = DefaultFactory.Instance;
            this.InitializeMembers();
        }
        #endregion Serialization Functions

        #region Protected Functions
        /// <summary>
        /// Unlike the scene classes, a null factory is rejected here with ArgumentNullException
        /// before any field is set.
        /// </summary>
        protected internal SegmentBasic(IElementFactoryWeb factory)
        {
            if (factory == null)
            {
                throw new System.ArgumentNullException("factory argument in SegmentBasic ctor");
            }

            m_factory = factory;
            this.InitializeMembers();
        }

        protected IElementFactoryWeb Factory
        {
            get
            {
                return m_factory;
            }
        }
        #endregion Protected Functions

        #region Private Functions
        #endregion Private Functions

        protected virtual void DerivedDeepCopyTo(SegmentBasic target)
        {
        }

        /// <summary>
        /// Public, so callers can reset a segment; it also runs the ContentBase initialization.
        /// </summary>
        public void InitializeMembers()
        {
            base.InitializeMembers();
            this.CueIn = 0;
            this.CueOut = 0;
            this.AnnotationCount = 0;
            this.SegmentType = SegmentTypeEnum.Normal;
            this.SceneId = 0;
            this.DocumentId = 0;
            this.CreationDate = DateTime.UtcNow;
            // Copied from CreationDate rather than read from the clock again, so both dates hold
            // the same instant.
            this.ModifiedDate = this.CreationDate;
            this.ViewCount = 0;
            this.Color = null;
        }

        public enum SegmentTypeEnum
        {
            Normal,
            Annotation
        }
    }

    #endregion

    #region SegmentExtended
    /// <summary>
    /// Extended segment data: keywords, audio comments, a drawing URL and an author signature, each
    /// kept non-null by its setter.
    /// </summary>
    [DataContract]
    public class SegmentExtended : IDeepCloneable
    {
        #region Member Variables
        private IElementFactoryWeb m_factory;

        private KeywordList m_keywordList;
        private AudioCommentList m_audioCommentList;
        private string m_drawingUrl;
        private AuthorSignature m_authorSignature;
        #endregion Member Variables

        #region Constructor
        public SegmentExtended()
            : this(DefaultFactory.Instance)
        {
        }
        #endregion Constructor

        #region Properties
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
                // Lazily builds a plain KeywordList if the field is null, so the getter never
                // returns null.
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
                    // A null assignment is replaced by a list from the factory, which differs from
                    // the getter's fallback.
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
                // Reads Count without a null check; this relies on InitializeMembers and the
                // setter keeping the list non-null.
                return m_audioCommentList.Count != 0;
            }
        }

        public bool HasDrawing
        {
            get
            {
                // An empty string, which is what DrawingUrl stores for null, counts as having no
                // drawing.
                return !string.IsNullOrEmpty(m_drawingUrl);
            }
        }

        /// <summary>
        /// Store here the URL of drawings of format FMV, FAR, etc. The drawings belong to this segment. This is NOT the URL
        /// of a drawing annotation
        /// </summary>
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
                    // Keeps the signature non-null so DeepCopyTo can copy into it.
                    m_authorSignature = m_factory.CreateAuthorSignature();
                }
            }
        }
        #endregion Properties
        #region Protected Functions
        /// <summary>
        /// Rejects a null factory before InitializeMembers, which calls it three times.
        /// </summary>
        protected internal SegmentExtended(IElementFactoryWeb factory)
        {
            if (factory == null)
            {
                throw new System.ArgumentNullException();
            }

            m_factory = factory;
            this.InitializeMembers();
        }

        /// <summary>
        /// Creates fresh children from the factory on every call; it does not check the factory,
        /// relying on the constructor and Deserializing to have set one.
        /// </summary>
        private void InitializeMembers()
        {
            m_keywordList = m_factory.CreateKeywordList();
            m_audioCommentList = m_factory.CreateAudioCommentList();
            m_authorSignature = m_factory.CreateAuthorSignature();
            m_drawingUrl = string.Empty;
            this.Id = 0;
        }

        public void DeepCopyTo(SegmentExtended target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("target parameter in SegmentExtended.DeepCopyTo()");
            }

            // Copies into the target's existing children rather than replacing them, so the
            // target's lists and signature must already exist, as they do after construction.
            m_keywordList.DeepCopyTo(target.m_keywordList);
            m_audioCommentList.DeepCopyTo(target.m_audioCommentList);
            m_authorSignature.DeepCopyTo(target.m_authorSignature);
            target.m_drawingUrl = m_drawingUrl;
            target.Id = this.Id;

            this.DerivedDeepCopyTo(target);
        }

        public object DeepClone()
        {
            // The factory creates the target, whose InitializeMembers supplies the children
            // DeepCopyTo fills.
            SegmentExtended target = m_factory.CreateSegmentExtended();
            this.DeepCopyTo(target);
            return target;
        }
        #endregion Protected Functions

        #region Serialization Functions
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // because it wasn't serialized
            m_factory = DefaultFactory.Instance;
            // Restores the factory and rebuilds the children before data members are applied, so
            // children missing from the stream are still non-null.
            this.InitializeMembers();
        }
        #endregion Serialization Functions

        /// <summary>
        /// Empty hook called last in DeepCopyTo for subclass fields.
        /// </summary>
        protected virtual void DerivedDeepCopyTo(SegmentExtended target)
        {
        }
    }
    #endregion
}
