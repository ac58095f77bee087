using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// This is the root DCP entity representing a media collection.
    /// It contains the different medias, scenes, segments....
    /// </summary>
    [XmlSchemaProvider("GetSchema")]
    public class Document : ILocalVisitable, IParentHood, IXmlSerializable, IReferenceIdGenerator, IMediaLocatorIndexer
    {
        #region Constants and fields

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const string TOP_ELEMENT_NAME = "ma";
        internal const string XSD_TYPE_NAME = "ma";
        private const string NAME_PROP_ELEM_NAME = "na";
        private const string THUMBNAIL_PROP_ELEM_NAME = "th";
        private const string THUMBNAIL_POSITION_PROP_ELEM_NAME = "tp";
        private const string THUMBNAIL_SCENEINDEX_PROP_ELEM_NAME = "ti";
        private const string DATE_PROP_ELEM_NAME = "da";
        private const string MODIFIED_DATE_PROP_ELEM_NAME = "md";
        private const string IDGENERATOR_PROP_ELEM_NAME = "ig";
        private const string FOREIGNID_PROP_ELEM_NAME = "fi";
        private const string MEDIAS_PROP_ELEM_NAME = "me";
        private const string SCENES_PROP_ELEM_NAME = "sc";
        private const string KEYWORDS_PROP_ELEM_NAME = "ke";
        private const string SEGMENTS_PROP_ELEM_NAME = "se";
        private const string COMMENT_PROP_ELEM_NAME = "co";
        private const string PERSFORM_PROP_ELEM_NAME = "pe";
        private const string PERSFORM_PROP_TYPE_NAME = "pet";
        private const string PERSFORM_LENGTH_ATTR_NAME = "l";
        private const string ATTFILELIST_PROP_ELEM_NAME = "at";
        private const string OVERALSIZE_PROP_ELEM_NAME = "os";
        private const string AUDIOCOMMENTS_PROP_ELEM_NAME = "ac";
        private const string DRAWING_PROP_ELEM_NAME = "dr";
        private const string DATA_OVERLAY_PROP_ELEM_NAME = "do";
        private const string ROOTMEDIADIR_PROP_ELEM_NAME = "rm";
        private const string TRAILER_PROP_ELEM_NAME = "tr";
        private const string ANNOTATION_PROP_ELEM_NAME = "an";
        private const string AUTHOR_SIGNATURE_PROP_ELEM_NAME = "as";
        private const string DOC_PPT_PROP_ELEM_NAME = "mppt";
        private const string SCENE_PPT_PROP_ELEM_NAME = "sppt";
        private const string SEGMENT_PPT_PROP_ELEM_NAME = "gppt";
        private const string MARKER_PPT_PROP_ELEM_NAME = "kppt";
        private const string DOC_PP_PROP_ELEM_NAME = "mpp";
        private const string DOCUUID_PROP_ELEM_NAME = "uid";
        private const string KIND_ELEM_NAME = "ki";
        private const string TAGGING_TEMP_REF_ELEM_NAME = "tt";
        private const int XML_B64_END_OF_BYTE_ARRAY = 10;

        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='ma'><xs:sequence><xs:element name='na' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='uid' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element name='da' type='xs:dateTime' /><xs:element name='md' type='xs:dateTime' /><xs:element name='ig' type='xs:int' /><xs:element name='fi' type='xs:long' /><xs:element name='os' type='xs:long' /><xs:element name='ke' nillable='true' type='tns:kl' /><xs:element name='me' nillable='true' type='tns:ml' /><xs:element name='sc' nillable='true' type='tns:sl' /><xs:element name='se' nillable='true' type='tns:sl' /><xs:element minOccurs='0' name='co' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='at' nillable='true' type='tns:fl' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' /><xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='rm' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='tr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' /><xs:element minOccurs='0' name='tt' nillable='true' type='xs:string' /></xs:sequence></xs:complexType>";

        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='k'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='e' type='xs:string' nillable='true'/></xs:sequence></xs:complexType><xs:complexType name='kl'><xs:sequence><xs:element name='k' minOccurs='0' maxOccurs='unbounded' type='tns:k' nillable='true'/></xs:sequence></xs:complexType><xs:complexType name='mi'><xs:sequence><xs:element minOccurs='0' name='ur' nillable='true' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pd' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='of' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='lo' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='m'><xs:complexContent mixed='false'><xs:extension base='tns:mi'><xs:sequence><xs:element minOccurs='0' name='k' nillable='true' type='tns:kl'/><xs:element minOccurs='0' name='mp' nillable='true' type='tns:mp'/></xs:sequence></xs:extension></xs:complexContent></xs:complexType><xs:complexType name='mp'><xs:sequence><xs:element name='d' type='xs:long' /><xs:element name='w' type='xs:int' /><xs:element name='h' type='xs:int' /><xs:element name='f' type='xs:long' /><xs:element name='r' type='xs:double' /><xs:element name='fn' type='xs:int' /><xs:element name='fd' type='xs:int' /><xs:element name='ft' type='xs:int' /></xs:sequence></xs:complexType><xs:complexType name='ml'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='m' nillable='true' type='tns:m' /></xs:sequence></xs:complexType><xs:complexType name='s'><xs:sequence><xs:element name='na' nillable='true' type='xs:string' /><xs:element name='ri' type='xs:int' /><xs:element name='ci' type='xs:long' /><xs:element name='co' type='xs:long' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element name='me' type='xs:int' /><xs:element name='de' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='kw' nillable='true' type='tns:kl' /><xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' /><xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' /></xs:sequence></xs:complexType><xs:complexType name='sl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='s' nillable='true' type='tns:s' /></xs:sequence></xs:complexType><xs:complexType name='fi'><xs:sequence><xs:element name='du' nillable='true' type='xs:string' /><xs:element name='on' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='fl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='f' nillable='true' type='tns:fi' /></xs:sequence></xs:complexType><xs:complexType name='AudioCommentList'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='c' nillable='true' type='tns:AudioComment' /></xs:sequence></xs:complexType><xs:complexType name='AudioComment'><xs:sequence><xs:element name='n' nillable='true' type='xs:string' /><xs:element name='u' nillable='true' type='xs:string' /><xs:element name='r' type='xs:int' /></xs:sequence></xs:complexType><xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='an'><xs:sequence><xs:element name='t' type='xs:string' /><xs:element name='c' type='xs:string' /><xs:element name='n' type='xs:integer' /><xs:element name='s' nillable='true' type='tns:as' /></xs:sequence></xs:complexType><xs:complexType name='tal'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='a' nillable='true' type='tns:an' /></xs:sequence></xs:complexType><xs:complexType name='as'><xs:sequence><xs:element name='i' nillable='true' type='xs:long' /><xs:element name='n' minOccurs='0' nillable='true' type='xs:string' /><xs:element name='c' type='xs:dateTime' /><xs:element name='m' minOccurs='0' type='xs:dateTime' /></xs:sequence></xs:complexType><xs:complexType name='ma'><xs:sequence><xs:element name='na' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='uid' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element name='da' type='xs:dateTime' /><xs:element name='md' type='xs:dateTime' /><xs:element name='ig' type='xs:int' /><xs:element name='fi' type='xs:long' /><xs:element name='os' type='xs:long' /><xs:element name='ke' nillable='true' type='tns:kl' /><xs:element name='me' nillable='true' type='tns:ml' /><xs:element name='sc' nillable='true' type='tns:sl' /><xs:element name='se' nillable='true' type='tns:sl' /><xs:element minOccurs='0' name='co' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='at' nillable='true' type='tns:fl' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' /><xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='rm' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='tr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' /><xs:element minOccurs='0' name='tt' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:element name='ma' nillable='true' type='tns:ma' /></xs:schema>";

        private KeywordList m_keywords;
        private SceneList m_sceneList;
        private SegmentList m_segmentList;
        private MediaList m_mediaList;
        private FileDescriptionList m_attachedFileList;
        private AudioCommentList m_audioComments;
        private Drawing m_drawing;
        private GraphicDataOverlay m_dataOverlay;
        private string m_rootMediaDir;
        private string m_trailer;
        private DateTime m_modifiedDate;
        private TextualAnnotationList m_textualComments;
        private AuthorSignature m_signature;
        private DCPReference m_taggingTemplateReference;
        private byte[] m_persistedForm;
        private string m_name;
        private string m_thumbnailUrl;
        private long m_thumbnailPosition;
        private int m_thumbnailSceneIndex;
        private DateTime m_date;
        private long m_sizeInBytes;
        private long m_cbsId;
        private Guid m_docUuid;
        private int m_localIdGenerator;
        private readonly IElementFactory m_factory;

        #endregion

        #region Constructors

		/// <summary>
        /// Constructor of this class, using the default factory.
        /// </summary>
        public Document()
            : this(DefaultFactory.Instance)
		{
		}

		/// <summary>
		/// Create a deep copy of this document and copy it into the object 
		/// specified by the target parameter.
		/// Throws a LibraryCoreBaseException if an error occurs.
		/// </summary>
		/// <param name="target">Target document. Cannot be null</param>
		public void DeepCopyTo(Document target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}

			// Copy media parameters
            target.Kind = Kind;

			// The scalar members are assigned directly. String fields are immutable, and the
			// tagging template reference is shared with the source rather than copied.
			target.m_cbsId = m_cbsId;

			target.m_commentDescription = m_commentDescription;

			target.m_date = m_date;

			target.m_localIdGenerator = m_localIdGenerator;

			target.m_name = m_name;

			target.m_rootMediaDir = m_rootMediaDir;

			target.m_sizeInBytes = m_sizeInBytes;

			target.m_thumbnailUrl = m_thumbnailUrl;

			target.m_thumbnailPosition = m_thumbnailPosition;

			target.m_thumbnailSceneIndex = m_thumbnailSceneIndex;

			target.m_trailer = m_trailer;

            target.m_modifiedDate = m_modifiedDate;

            // This copies the reference itself, so source and target point at the same
            // DCPReference instance.
            target.m_taggingTemplateReference = m_taggingTemplateReference;

			// Copy the lists
			//
			// Keywords

			m_keywords.DeepCopyTo(target.m_keywords);

			// Media
			MediaMapper mediaMapper = m_mediaList.DeepCopyTo(target.m_mediaList);

			// Scene
			m_sceneList.DeepCopyTo(target.m_sceneList, mediaMapper);
			// Segment
			m_segmentList.DeepCopyTo(target.m_segmentList);
			// Attached files
			if (AttachedFileList == null)
			{
				// A null source list clears the target's list through the property setter, which
				// releases the old list's parent link.
				target.AttachedFileList = null;
			}
			else
			{
				// The target's existing list is reused when there is one. Otherwise a fresh list
				// is created by the target's factory, so its concrete type follows the target and
				// not the source.
				if (target.AttachedFileList == null)
				{
					target.AttachedFileList = target.m_factory.CreateFileDescriptionItemList();
				}
				AttachedFileList.DeepCopyTo(target.AttachedFileList);
			}

			// Audio comments
			if (AudioComments == null)
			{
				target.AudioComments = null;
			}
			else
			{
				if (target.AudioComments == null)
				{
					target.AudioComments = target.m_factory.CreateAudioCommentList();
				}
				AudioComments.DeepCopyTo(target.AudioComments);
			}

			// Drawing
			if (Drawing == null)
			{
				target.Drawing = null;
			}
			else
			{
				if (target.Drawing == null)
				{
					target.Drawing = target.m_factory.CreateDrawing();
				}
				Drawing.DeepCopyTo(target.Drawing);
			}

			// Data overlay
			if (DataOverlay == null)
			{
				target.DataOverlay = null;
			}
			else
			{
				if (target.DataOverlay == null)
				{
					target.DataOverlay = target.m_factory.CreateGraphicDataOverlay();
				}
				DataOverlay.DeepCopyTo(target.DataOverlay);
			}

			// Text
			if (TextComments == null)
			{
				target.TextComments = null;
			}
			else
			{
				if (target.TextComments == null)
				{
					target.TextComments = target.m_factory.CreateTextualAnnotationList();
				}
				TextComments.DeepCopyTo(target.TextComments);
			}

			// signature
			if (Signature == null)
			{
				target.Signature = null;
			}
			else
			{
				if (target.Signature == null)
				{
					target.Signature = target.m_factory.CreateAuthorSignature();
				}
				Signature.DeepCopyTo(target.Signature);
			}

			// Make sure that all items marked for disposal will not be 
			// by the ReconcileReferenceIdsFor[Document] functions

			// ... first save the diposal queue
			Queue<int> oldDisposeQ = new Queue<int>();
			// Flushes this document's pending disposal ids into oldDisposeQ, so that the same
			// queue can be handed to the target. The target then reconciles its copied scenes,
			// segments and audio comments against these ids and does not dispose of them.
			ReconcileReferenceIdsForDC(ref oldDisposeQ, true /* flush disposal para*/);

			// ... do the calls
			target.ReconcileReferenceIdsForDC(ref oldDisposeQ, false /* flush disposal para*/);

			// The reconcile pass on the target can advance its id generator. Restoring the source
			// value afterwards makes ids generated later in either document continue from the same
			// point.
			target.m_localIdGenerator = m_localIdGenerator;

			// Copy the derived members
			DerivedDeepCopyTo(target);
		}
        #endregion

        #region Public members
        /// <summary>
        /// Enumeration of possible values for the Kind property
        /// </summary>
        public enum KindEnum
		{
            /// <summary>
            /// Any other media collection
            /// </summary>
            Document = 0,

            /// <summary>
            /// A composition document
            /// </summary>
            Composition = 1,

            /// <summary>
            /// A notebook document
            /// </summary>
            Notebook = 2,
        };

		/// <summary>
		/// Property:
		/// Set and get the name of the document.
		/// Name cannot be null.
		/// </summary>
        public string Name
		{	
			get{		
				return m_name;
			}
			set{		
				m_name = value;
			}
		}


        /// <summary>
        /// Property:
        /// Returns the UUID given at construction time or the one read from
        /// the DCM
        /// </summary>
        public Guid Uuid
        { 
            get{
                return m_docUuid;
            }

            protected set {
                m_docUuid = value;
            }
        }

        /// <summary>
        /// Set and get the kind of document that it is
        /// </summary>
        public KindEnum Kind
        { 
            get;
            set;
        }

        /// <summary>
        /// Property:
        /// Set and get the thumnail of the document.
        /// It represent the url of an image.
        /// Thumbnail cannot be null.
        /// </summary>
        public string Thumbnail
		{
			get{
				return m_thumbnailUrl;
			}
			set
			{
				// An empty string is allowed; only null is rejected.
				if(value == null)
				{
					throw new ArgumentNullException("Thumbnail cannot be null");
				}
				m_thumbnailUrl = value;
			}
		}


        /// <summary>
        /// Property:
        /// Set and get the position of the biniary picture representing the document
        /// in the media.
        /// </summary>
        public long ThumbnailPosition
        {
            get{
                return m_thumbnailPosition;
            }
            set
            {
                m_thumbnailPosition = value;
            }
        }


        /// <summary>
        /// Propetry:
        /// Set and get the index of the scene where the key frame to use as a thumbmail is 
        /// located
        /// </summary>
        public int ThumbnailSceneIndex
        {
            get
            {
                return m_thumbnailSceneIndex;
            }
            set
            {
                m_thumbnailSceneIndex = value;
            }
        }


        /// <summary>
        /// Property:
        /// Set and get the trailer. It can be null.
        /// </summary>
        public string Trailer
		{
			get{
				return m_trailer;
			}
			set{
				m_trailer = value;
			}
		}
        

		/// <summary>
		/// Property:
		/// Set and get the commentDescription that can have a description of the 
		/// document.
		/// It can be null.
		/// </summary>
        public string CommentDescription
		{	
			get{		
				return m_commentDescription;
			}
			set{		
				m_commentDescription = value;
			}
		}

        /// <summary>
        /// Returns or sets the creation date of the document.
        /// If the document is signed, getting/setting the date will 
        /// get and set the signature creation date
        /// </summary>
        public DateTime Date
        {
            get
            {
                // While a signature is attached, the creation date comes from the signature and
                // the m_date field is only kept as a shadow copy.
                if (m_signature != null)
                {
                    return m_signature.CreationDate;
                }
                return this.m_date;
            }
            set
            {
                if (m_signature != null)
                {
                    // Both the signature and the shadow field are written, so the field is still
                    // current if the signature is later removed.
                    m_signature.CreationDate = value;
                }

                this.m_date = value;
            }
        }


        /// <summary>
        /// Get or sets the document modification date
        /// If the document is signed, getting/setting the date will 
        /// get and set the signature modified date
        /// </summary>
        public DateTime ModifiedDate
        {
            get
            {
                if (m_signature != null)
                {
                    return m_signature.ModifiedDate;
                }
                return this.m_modifiedDate;
            }
            set
            {
                if (m_signature != null)
                {
                    m_signature.ModifiedDate = value;
                }

                this.m_modifiedDate = value;
            }
        }


        /// <summary>
        /// Property: get\set for the perstisted DCM. 
        /// If this proeprty is not null, the document was read from
        /// some persistence.
        /// </summary>
        public byte[] PersistedForm
        {
            get
            {
                return m_persistedForm;
            }
            set
            {
                m_persistedForm = value;
            }
        }

		/// <summary>
		/// Property
		/// Gets the list of keywords contained in this document.
		/// </summary>
        public KeywordList Keywords
		{
			get{
				return m_keywords;
			}
		}


		/// <summary>
		/// Property:
		/// Gets the medias attached to this documents
		/// The list returned is a read/write list.
		/// </summary>
        public MediaList Medias
		{
			get{
				return m_mediaList;
			}
		}


		/// <summary>
		/// Property:
		/// Gets the scenes attached to this documents
		/// The list returned is a read/write list.
		/// </summary>
        public SceneList Scenes
		{
			get{
				return m_sceneList;
			}
		}


		/// <summary>
		/// Property:
		/// Gets the segments attached to this documents
		/// The list returned is a read/write list.
		/// </summary>
        public SegmentList Segments
		{
			get{
				return m_segmentList;
			}
		}


		/// <summary>
		/// Property:
		/// Set and get the file list attached to this documents
		/// Attached file list can be null or empty. A null value remove the attached file list.
		/// </summary>
        public FileDescriptionList AttachedFileList
		{
			get {
				return m_attachedFileList;
			}
			set{
				if(value != null)
				{
					// The new value is checked and parented before the old list is released, so an
					// owned value is rejected without any change. Assigning the list that is
					// already set releases its own parent link, because the old list and the new
					// value are the same object.
					if(value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}

				if(m_attachedFileList != null)
				{
					m_attachedFileList.SetParent(null);
				}
				m_attachedFileList = value;
			}
		}

        /// <summary>
        /// Property:
        /// Get or set the overall size of the medias in the document
        /// The value has to be >= 0.
        /// </summary>
        public Int64 OveralMediaSizeInBytes
		{
			get{
				return m_sizeInBytes;
			}
			set{
				// Zero is allowed; only negative values are rejected.
				if(value < 0)
				{
					throw new ArgumentException("OveralMediaSizeinBytes cannot be < 0");
				}
				m_sizeInBytes = value;
			}
		}


		/// <summary>
		/// Property:
		/// Set and get the audio comments applied to this document
		/// the value can be null but cannot have a owner already.
		/// </summary>
        public AudioCommentList AudioComments
		{
			get{
				return m_audioComments;
			}			
			set
			{
				// The old list is detached before the new value is checked. If the new value
				// already has an owner, the exception is thrown and the document is left with no
				// audio comments.
				if (m_audioComments != null)
				{
					m_audioComments.SetParent(null);
				}

				m_audioComments = null;

				if (value != null)
				{
					if (value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
					m_audioComments = value;
				}
			}
		}


		/// <summary>
		/// Property:
		/// Set and get the drawing applied to the current document.
		/// The value can be null.
		/// </summary>
        public Drawing Drawing
		{
			get{
				return m_drawing;
			}
			set
			{
				if(value != null)
				{
					if(value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}
				if(m_drawing != null)
				{
					m_drawing.SetParent(null);
				}

				m_drawing = value;
			}
		}

		/// <summary>
		/// Property:
		/// Set and get the graphic data overlay applied to the document.
		/// The value can be null.
		/// </summary>
        public GraphicDataOverlay DataOverlay
		{
			get{
				return m_dataOverlay;
			}
			set
			{
				if(value != null)
				{
					if(value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}
				if(m_dataOverlay != null)
				{
					m_dataOverlay.SetParent(null);
				}

				m_dataOverlay = value;
			}
		}


		/// <summary>
		/// Property:
		/// Set and get the root media dir of a document.
		/// </summary>
        public string MediaRootDir
		{
			get{
				return m_rootMediaDir;
			}
			set
			{
				m_rootMediaDir = value;
			}
		}

        /// <summary>
        /// Property:
        /// Set and return the text annotations
        /// </summary>
        public TextualAnnotationList TextComments
        {
            get
            {
                return m_textualComments;
            }
            set{
                // The nested if has no braces. The throw runs only when the value is non-null and
                // already has a parent.
                if(value != null )
    				if(value.Parent != null)
    				{
    					throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
    				}

                if (m_textualComments != null)
                {
                    m_textualComments.SetParent(null);
                }

                m_textualComments = value;

                if (m_textualComments != null)
                {
                    m_textualComments.SetParent(this);
                }
                
            }
        }

        /// <summary>
        /// Property:
        /// Get and set the author signature associated with this document.
        /// The value can be 'null'
        /// </summary>
        public AuthorSignature Signature
        {
            get
            {
                return m_signature;
            }
            set
            {
                // The ownership check runs before anything changes, so a rejected value leaves the
                // current signature in place.
                if (value != null && value.Parent != null)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                }

                // Before the old signature is detached, its dates are copied into the local
                // fields. This keeps Date and ModifiedDate returning the same values after the
                // signature is gone.
                if (m_signature != null)
                {
                    m_signature.SetParent(null);

                    // since this documents signature sould track the DCP signature info
                    m_modifiedDate = m_signature.ModifiedDate;
                    m_date = m_signature.CreationDate;
                }

                // A new signature takes over Date and ModifiedDate at once. Its own dates are not
                // synchronised from the document.
                m_signature = value;

                if (m_signature != null)
                {
                    m_signature.SetParent(this);
                }
            }
        }


        /// <summary>
        /// If this document is tagging, this property returns an XML 
        /// reference to the Tagging Template used by this document
        /// </summary>
        public DCPReference TaggingTemplateReference
        {
            get
            {
                return m_taggingTemplateReference;
            }
            set
            {
                // Null is accepted and clears the reference. Any other value must identify a
                // tagging template.
                if (value != null && !value.IsTaggingTemplate)
                {
                    throw new ArgumentException("Provided Parameter is not a valid Tagging template reference");                    
                }
                m_taggingTemplateReference = value;
            }
        }


        /// <summary>
        /// Returns the media instance that has the index 'index'.
        /// Returns null if the index is out of bound.
        /// </summary>
        /// <param name="index">Media index</param>
        /// <returns>Media</returns>
        public Media LocateMediaByIndex(int index)
        {
            // Out-of-range indexes, including negative ones, return null and do not throw.
            if (index < 0 || index >= Medias.Count)
            {
                return null;
            }
            return Medias[index];
        }


        /// <summary>
        /// Returns the index of the provided Media instance in the medias.
        /// Returns -1 if the instance can't be found.
        /// </summary>
        /// <param name="instance">Media instance</param>
        /// <returns>Media index</returns>
        public int FindIndexOfMedia(Media instance)
        {
            return Medias.IndexOf(instance);
        }
        #endregion

        #region Protected members
        /// <summary>
        /// m_commentDescription is set to null again by InitializeMembers, which the constructor
        /// calls, so this initial empty value is overwritten.
        /// </summary>
        private string m_commentDescription = string.Empty;

        /// <summary>
        /// Only derived classes can construct this base class directly
        /// </summary>
        /// <param name="factory">
        /// Factory used to generate concrete Media entities.
        /// It cannot be null.
        /// </param>
        protected internal Document(IElementFactory factory)
        {
            // The factory is required because it creates every list and nested entity that the
            // document owns.
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
            InitializeMembers();
        }

        protected Int64 CBSId
        {
            get{
                return m_cbsId;
            }
            set{
                m_cbsId = value;
            }
        }


        #region Internal Id Generator

        /// <summary>
        /// Get for the current value of the IDRef generator
        /// </summary>
        /// <returns>
        /// Returns the current cur value of the id generator
        /// </returns>
        protected int GetLocalIdReferenceGenerator()
        {
            return m_localIdGenerator;
        }

        /// <summary>
        /// Allows the current value of the id generator to 
        /// be set. Only used to insures the generator does not 
        /// overlap with external generators
        /// </summary>
        /// <param name="value">
        /// A new ad-hoc value to set. 
        /// Must not be higher than the guaranted next value
        /// </param>
        ///<param name="withCheck">
        /// Checking the provided value is not supported; must be false
        /// </param>
        protected void SetLocalIdReferenceGeneratorValue(int value, bool withCheck)
        {
            // The checked mode always throws. Callers have to pass false and keep the value
            // consistent themselves.
            if (withCheck)
            {
                throw new NotImplementedException("SetLocalIdReferenceGeneratorValue is not implemented when withCheck = true");
            }

            m_localIdGenerator = value;            
        }

        #endregion

        /// <summary>
        /// Accept function to allow derived member visit to trigger
        /// some new behavior at visit time.
        /// </summary>
        /// <param name="localToAssemblyVisitor">
        /// Visitor called to visit this concrete instance type.
        /// </param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// The scenes, segments and media are visited before the document itself, and the
			// optional nested entities after it. Derived classes are visited last.
			m_sceneList.Accept(localToAssemblyVisitor);
			m_segmentList.Accept(localToAssemblyVisitor);
			m_mediaList.Accept(localToAssemblyVisitor);                
            localToAssemblyVisitor.VisitDocument(this);

			// Visit nested entities.
			if (m_attachedFileList != null)
			{
				m_attachedFileList.Accept(localToAssemblyVisitor);
			}

			if (m_audioComments != null)
			{
				m_audioComments.Accept(localToAssemblyVisitor);
			}

			if (m_drawing != null)
			{
				m_drawing.Accept(localToAssemblyVisitor);
			}

			if (m_dataOverlay != null)
			{
				m_dataOverlay.Accept(localToAssemblyVisitor);
			}

			DerivedAccept(localToAssemblyVisitor);
		}

        /// <summary>
        /// Patter for viisitor acceptence
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
		protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
		{
		}

        /// <summary>
        /// Allow derived class to deep-copy ther cofnets
        /// </summary>
        /// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(Document target)
		{
		}


        /// <summary>
        /// Provides a static schema for XML serialization where a XML schema 
        /// type is declared for this entity.
        /// </summary>  
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
            // A new schema is parsed on each call and added to the set the caller supplies. The
            // returned name refers to the "ma" type declared in that schema.
            StringReader reader = new StringReader(LOCAL_SCHEMA);

            XmlSchema schema = XmlSchema.Read(reader, null);

            schemaSet.XmlResolver = new XmlUrlResolver();

            schemaSet.Add(schema);


			return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
		}
        #endregion

        #region IXmlSerializable Members public methods

        /// <summary>
        /// Virtual function to allow different Write* function to provide
        /// different XML style tagging.
        /// </summary>
        /// <param name="writer">
        /// Writer to serialize our instance values.
        /// </param>
		public void WriteXml(XmlWriter writer)
		{
			// The "ma" wrapper is written here, so WriteXmlAsEmbedded must be used when the caller
			// provides its own enclosing element.
			writer.WriteStartElement(TOP_ELEMENT_NAME);
			WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}


        /// <summary>
        /// Not supported: use the static GetSchema(XmlSchemaSet) instead.
        /// </summary>
        /// <returns></returns>
		public XmlSchema GetSchema()
		{
			throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
		}


        /// <summary>
        /// Virtual function to allow different Read* function to provide
        /// different XML deserialization algorithm.
        /// </summary>
        /// <param name="xmlReader">
        /// Reader containing the serialized instance values.
        /// </param>
		public void ReadXml(XmlReader xmlReader)
		{
			// isRootNode is true when the reader is positioned on some wrapper element rather than
			// on "ma". That wrapper is entered first, and it is closed again at the end of the
			// method.
			bool isRootNode = !xmlReader.IsStartElement(TOP_ELEMENT_NAME);

			if (isRootNode)
			{
				string name = xmlReader.LocalName;
				// This consumes the wrapper's start tag so that the "ma" element can be checked
				// next.
				xmlReader.ReadStartElement();
			}

			if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}

			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

			ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();

			if (isRootNode)
			{
				// This closes the wrapper that was entered above, which leaves the reader after
				// the whole construct.
				xmlReader.ReadEndElement();
			}

		}



        /// <summary>
        /// Wtire the XML representation of this instance to a given XMLWriter as a
        /// child element without any top XML side element
        /// </summary>
        /// <param name="writer">
        /// Writer to serialize our instance values.
        /// </param>
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
            // Call the internal method and provide the argument to
            // tell the behavior we are doing a very low level serialization
            // to create a Core document
            InternalWriteXmlAsEmbedded(writer, false);
		}


        /// <summary>
        /// Read the XML representation of this instance from an XmlReader as an
        /// embedded element not surrounded by any XML definition.
        /// </summary>
        /// <param name="xmlReader">
        /// Reader containing the serialized instance values.
        /// </param>
		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
            // Call the internal method and provide the argument to
            // tell the behavior we are doing a very low level deserialization
            // to create a Core document
            InternalReadXmlAsEmbedded(xmlReader, false);
		}

        #endregion

        #region IParentHood Members

        /// <summary>
        /// Returns the actual parent of this object. In this case it returns null, since this object is detached
        /// from the DCP Library. 
        /// </summary>
        public IParentHood Parent
        {
            // The document is always the root of the parent chain, which is why it reports no
            // parent.
            get { return null; }
        }

        #endregion


        #region IReferenceIdGenerator

        /// <summary>
        /// Provides access to the library's ID generator
        /// </summary>
        /// <returns></returns>
        public int GenerateNewId()
        {
            // This returns the current value and then increments it. On a fresh document the first
            // id is 1 and the next is 2. There is no overflow check.
            return m_localIdGenerator++;
        }

        #endregion

        #region protected & Derived Members
        // Write XML

        /// <summary>
        /// Allows a derived class to read
        /// it's own data without hooking the rest
        /// of our infrastructure so we can get all 
        /// the extra syntactic sugar provided
        /// </summary>
        /// <param name="xmlReader">
        /// The XML Reader from where to read derived data
        /// </param>

        protected void FullReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // A full read also gives derived classes a chance to read elements that the base class
            // does not recognise.
            InternalReadXmlAsEmbedded(xmlReader, true);
        }


        /// <summary>
        /// Allows a derived class to write
        /// it's own data without hooking the rest
        /// of our infrastructure so we can get all 
        /// the extra syntactic sugar provided
        /// </summary>
        /// <param name="writer">
        /// The XML wriiter where to write derived data
        /// </param>
        protected void FullWriteXmlAsEmbedded(XmlWriter writer)
        {
            InternalWriteXmlAsEmbedded(writer, true);
        }

        /// <summary>
        /// Allow derived class to implement XML read methods
        /// </summary>
        /// <param name="xmlReader"></param>
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            return false;
        }


        /// <summary>
        /// Allow derived class to implement XML write methods
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }

        #endregion

		#region Private members

        /// <summary>
        /// Creates or clears the lists and resets all members to their default values
        /// </summary>
        private void InitializeMembers()
        {
            // m_factory is readonly and is checked in the constructor. This guard protects against
            // calls that happen before it has been assigned.
            if (m_factory == null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET);
            }

            // On the first call the lists are created and parented. Later calls, for example from
            // each read, clear the lists in place, so references that callers already hold stay
            // valid.
            if (m_keywords == null)
            {
                m_keywords = m_factory.CreateKeywordList();
                m_keywords.SetParent(this);
            }
            else
            {
                m_keywords.Clear();
            }

            if (m_sceneList == null)
            {
                m_sceneList = m_factory.CreateSceneList();
                m_sceneList.SetParent(this);
            }
            else
            {
                m_sceneList.Clear();
            }

            if (m_segmentList == null)
            {
                m_segmentList = m_factory.CreateSegmentList();
                m_segmentList.SetParent(this);
            }
            else
            {
                m_segmentList.Clear();
            }

            if (m_mediaList == null)
            {
                m_mediaList = m_factory.CreateMediaList();
                m_mediaList.SetParent(this);
            }
            else
            {
                m_mediaList.Clear();
            }

            m_name = string.Empty;
            m_date = DateTime.UtcNow;
            m_modifiedDate = m_date;
            m_thumbnailUrl = string.Empty;
            m_thumbnailSceneIndex = 0;
            m_thumbnailPosition = 0;
            m_persistedForm = null;
            m_commentDescription = null;
            m_attachedFileList = null;
            m_audioComments = null;
            m_textualComments = null;
            m_drawing = null;
            m_dataOverlay = null;
            m_rootMediaDir = null;
            m_trailer = null;
            m_sizeInBytes = 0;
            // The id generator starts at 1, which leaves 0 free as the "not read" marker used in
            // InternalReadXmlAsEmbedded.
            m_localIdGenerator = 1;
            m_cbsId = 0;
            m_signature = null;
            // Each reset creates a new UUID, so a read with no "uid" element gives the document a
            // fresh identity.
            m_docUuid = Guid.NewGuid();
            m_taggingTemplateReference = null;
            Kind = KindEnum.Document;
        }

        /// <summary>
        /// Function to recursively reconcile the disposal list and generational
        /// membership of the document and all its children that can create an element
        /// </summary>
        private void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            // Only audio comments, scenes and segments take part in reconciling reference ids. The
            // audio comment list is optional and is skipped when it is null.
            if (m_audioComments != null)
            {
                m_audioComments.ReconcileReferenceIdsForDC(ref input, generate);
            }

            m_sceneList.ReconcileReferenceIdsForDC(ref input, generate);
            m_segmentList.ReconcileReferenceIdsForDC(ref input, generate);
        }

        /// <summary>
        /// Internal read function to allow the same set of high-level operation to occur for either a top level Core read
        /// or via a general read used when opening Libraries from persistence or Clipboard-CBS
        /// </summary>
        /// <param name="xmlReader">Reader containing the serialized instance values</param>
        /// <param name="fullRead">True if we want to do a full read, including List service elements</param>
        private void InternalReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Every read starts from default state, so members whose elements are absent keep
            // their defaults and not values left over from an earlier read. The UUID is also
            // regenerated here, and only a "uid" element that parses replaces it.
            InitializeMembers();
            // idSave stays 0 unless an "ig" element is read. A stored generator value of 0 is
            // therefore treated the same as a missing one.
            int idSave = 0;
            while (true)
            {
                if (xmlReader.IsStartElement(NAME_PROP_ELEM_NAME))
                {
                    m_name = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(DOCUUID_PROP_ELEM_NAME))
                {
                    // If the text is not a valid GUID, TryParse sets m_docUuid to Guid.Empty and
                    // does not throw.
                    Guid.TryParse(xmlReader.ReadElementContentAsString(), out m_docUuid);
                }
                else if (xmlReader.IsStartElement(THUMBNAIL_PROP_ELEM_NAME))
                {
                    m_thumbnailUrl = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(THUMBNAIL_SCENEINDEX_PROP_ELEM_NAME))
                {
                    m_thumbnailSceneIndex = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(THUMBNAIL_POSITION_PROP_ELEM_NAME))
                {
                    m_thumbnailPosition = xmlReader.ReadElementContentAsLong();
                }
                else if (xmlReader.IsStartElement(KIND_ELEM_NAME))
                {
                    // The integer is cast without a range check, so a value such as 5 produces a
                    // KindEnum value with no named member.
                    Kind = (KindEnum)(xmlReader.ReadElementContentAsInt());
                }
                else if (xmlReader.IsStartElement(DATE_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(DATE_PROP_ELEM_NAME);
                    m_date = xmlReader.ReadContentAsDateTime();

                    // Make sure the modified date is the same as the created date when 
                    // we read this instance back since any subsequent read of 
                    // modifiedDate will override it
                    m_modifiedDate = m_date;
                    // A "da" element that comes after "md" overwrites the modified date. This
                    // works only because the writer always emits "da" before "md".
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(MODIFIED_DATE_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(MODIFIED_DATE_PROP_ELEM_NAME);
                    m_modifiedDate = xmlReader.ReadContentAsDateTime();
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(IDGENERATOR_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(IDGENERATOR_PROP_ELEM_NAME);
                    m_localIdGenerator = xmlReader.ReadContentAsInt();
                    // Nested readers for the lists can call GenerateNewId while they load. The
                    // value saved here is restored after the loop, so those calls do not leave the
                    // generator changed.
                    idSave = m_localIdGenerator;
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(FOREIGNID_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(FOREIGNID_PROP_ELEM_NAME);
                    m_cbsId = xmlReader.ReadContentAsLong();
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(MEDIAS_PROP_ELEM_NAME))
                {
                    // IsEmptyElement has to be captured before ReadStartElement, because the
                    // reader moves past the element after that call. An empty element such as
                    // <me/> has no end tag, so the end tag is not read for it.
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(MEDIAS_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_mediaList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(SCENES_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(SCENES_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_sceneList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(KEYWORDS_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(KEYWORDS_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_keywords.ReadXmlAsEmbedded(xmlReader);
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(SEGMENTS_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(SEGMENTS_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_segmentList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(COMMENT_PROP_ELEM_NAME))
                {
                    m_commentDescription = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(PERSFORM_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;
                    int length = 0;

                    if (!isEmptyElement)
                    {
                        // If the "l" attribute is missing or not a number, length becomes 0. The
                        // element is then accepted, but the persisted form stays null.
                        Int32.TryParse(xmlReader.GetAttribute(PERSFORM_LENGTH_ATTR_NAME), out length);
                    }

                    // A negative length is rejected before the element is entered.
                    if (length < 0)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_BAD_B64_FORMAT);
                    }

                    xmlReader.ReadStartElement(PERSFORM_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        if (length != 0)
                        {
                            int num = 0;
                            int ofs = 0;
                            // The buffer is capped at 4096 bytes, so a large declared length does
                            // not allocate it all at once. For example, a length of 10000 is read
                            // as 4096, 4096 and 1808 bytes.
                            byte[] chunk = new byte[System.Math.Min(length, 4096)];
                            MemoryStream stream = new MemoryStream();

                            while (ofs < length)
                            {
                                // The read never asks for more than the bytes still declared, so
                                // no more than length bytes are taken into the stream.
                                num = xmlReader.ReadContentAsBase64(chunk, 0, System.Math.Min(chunk.Length, length - ofs));
                                // Returning 0 before the declared length is reached means the
                                // base64 content is shorter than the "l" attribute says.
                                if (num == 0)
                                {
                                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_BAD_B64_FORMAT);
                                }
                                stream.Write(chunk, 0, num);
                                ofs += num;
                            }
                            byte[] value = stream.ToArray();
                            // this is a little odd, but when we read b64, the 
                            // actual XML implementation will signal us at the 
                            // end of the data with a 1 shot !!!
                            byte[] scrap = new byte[XML_B64_END_OF_BYTE_ARRAY];
                            // When all the data has been consumed, this extra read has to return
                            // 0. Any further bytes mean the content is longer than the declared
                            // length.
                            num = xmlReader.ReadContentAsBase64(scrap,0, XML_B64_END_OF_BYTE_ARRAY);
                            if (num != 0)
                            {
                                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_BAD_B64_FORMAT);
                            }
                            m_persistedForm = value;
                        }
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(ATTFILELIST_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(ATTFILELIST_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        // The list is created only when the element has content. An empty <at/>
                        // leaves the list null, just as if the element were missing.
                        m_attachedFileList = m_factory.CreateFileDescriptionItemList();
                        m_attachedFileList.SetParent(this);

                        m_attachedFileList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(AUDIOCOMMENTS_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(AUDIOCOMMENTS_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_audioComments = m_factory.CreateAudioCommentList();
                        m_audioComments.SetParent(this);

                        m_audioComments.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(DRAWING_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(DRAWING_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_drawing = m_factory.CreateDrawing();
                        m_drawing.SetParent(this);

                        m_drawing.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(DATA_OVERLAY_PROP_ELEM_NAME))
                {
                    bool isEmptyElement = xmlReader.IsEmptyElement;

                    xmlReader.ReadStartElement(DATA_OVERLAY_PROP_ELEM_NAME);

                    if (!isEmptyElement)
                    {
                        m_dataOverlay = m_factory.CreateGraphicDataOverlay();
                        m_dataOverlay.SetParent(this);

                        m_dataOverlay.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(OVERALSIZE_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(OVERALSIZE_PROP_ELEM_NAME);
                    m_sizeInBytes = xmlReader.ReadContentAsLong();
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(ROOTMEDIADIR_PROP_ELEM_NAME))
                {
                    m_rootMediaDir = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(TRAILER_PROP_ELEM_NAME))
                {
                    m_trailer = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(ANNOTATION_PROP_ELEM_NAME))
                {
                    // The list is created even for a self-closing element, so an empty list
                    // comes back as an empty list. The "as" element below is read without an
                    // empty-element check.
                    bool isEmptyElement = xmlReader.IsEmptyElement;
                    xmlReader.ReadStartElement();
                    m_textualComments = m_factory.CreateTextualAnnotationList();
                    m_textualComments.SetParent(this);

                    if (!isEmptyElement)
                    {
                        m_textualComments.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement();
                    m_signature = m_factory.CreateAuthorSignature();
                    m_signature.SetParent(this);
                    m_signature.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(TAGGING_TEMP_REF_ELEM_NAME))
                {
                    // This constructor is used directly and not through the
                    // TaggingTemplateReference setter, so the IsTaggingTemplate check is not
                    // applied on read.
                    m_taggingTemplateReference = new DCPReference(xmlReader.ReadElementContentAsString());
                }
                else if (xmlReader.IsStartElement(DOC_PPT_PROP_ELEM_NAME))
                {
                    // noop for now
                    xmlReader.Skip();
                }
                else if (xmlReader.IsStartElement(SCENE_PPT_PROP_ELEM_NAME))
                {
                    // noop for now
                    xmlReader.Skip();
                }
                else if (xmlReader.IsStartElement(SEGMENT_PPT_PROP_ELEM_NAME))
                {
                    // noop for now
                    xmlReader.Skip();
                }
                else if (xmlReader.IsStartElement(MARKER_PPT_PROP_ELEM_NAME))
                {
                    // noop for now
                    xmlReader.Skip();
                }
                else if (xmlReader.IsStartElement(DOC_PP_PROP_ELEM_NAME))
                {
                    // noop for now
                    xmlReader.Skip();
                }
                else
                {
                    // Allow the derived document read of their own properties
                    if (fullRead)
                    {
                        // A derived reader that returns true has consumed its element, and the
                        // loop starts again on the next node without skipping anything.
                        if (DerivedReadXmlAsEmbedded(xmlReader))
                        {
                            continue;
                        }
                    }
                    // IsStartElement moves past whitespace and stops on the next content node.
                    // When that node is the container's end tag, the loop ends and leaves that tag
                    // for the caller to read.
                    if (!xmlReader.IsStartElement())      // If our container has ended, bail
                        break;

                    // Unknown elements are skipped completely, including their subtree. Newer or
                    // foreign content is therefore ignored rather than rejected.
                    xmlReader.Skip();
                }
            }
            // This restores the saved generator value over any increments made by the nested list
            // reads.
            if (idSave != 0)
            {
                m_localIdGenerator = idSave;
            }
        }

        /// <summary>
        /// Internal method for serializing a document to XML
        /// </summary>
        /// <param name="writer">XML Writer to serialize our instance values</param>
        /// <param name="fullSave">True if we want to do a full writer, including List service elements</param>
        private void InternalWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {

            writer.WriteElementString(NAME_PROP_ELEM_NAME, m_name);
            // The "N" format writes 32 hex digits without hyphens, and Guid.TryParse accepts that
            // form when the value is read back.
            writer.WriteElementString(DOCUUID_PROP_ELEM_NAME, m_docUuid.ToString("N"));
            writer.WriteElementString(THUMBNAIL_PROP_ELEM_NAME, m_thumbnailUrl);
            writer.WriteStartElement(THUMBNAIL_SCENEINDEX_PROP_ELEM_NAME);
            writer.WriteValue(m_thumbnailSceneIndex);
            writer.WriteEndElement();

            writer.WriteStartElement(THUMBNAIL_POSITION_PROP_ELEM_NAME);
            writer.WriteValue(m_thumbnailPosition);
            writer.WriteEndElement();

            // "da" has to be written before "md" because reading "da" resets the modified date.
            // The reverse order would lose the stored modified date.
            writer.WriteStartElement(DATE_PROP_ELEM_NAME);
            // The raw fields are written here and not the Date and ModifiedDate properties. A
            // signed document's own dates are therefore saved instead of the signature's dates.
            writer.WriteValue(m_date);
            writer.WriteEndElement();

            writer.WriteStartElement(MODIFIED_DATE_PROP_ELEM_NAME);
            writer.WriteValue(m_modifiedDate);
            writer.WriteEndElement();

            writer.WriteStartElement(KIND_ELEM_NAME);
            writer.WriteValue((Int32)Kind);
            writer.WriteEndElement();

            writer.WriteStartElement(IDGENERATOR_PROP_ELEM_NAME);
            writer.WriteValue(m_localIdGenerator);
            writer.WriteEndElement();

            writer.WriteStartElement(FOREIGNID_PROP_ELEM_NAME);
            writer.WriteValue(m_cbsId);
            writer.WriteEndElement();

            writer.WriteStartElement(OVERALSIZE_PROP_ELEM_NAME);
            writer.WriteValue(m_sizeInBytes);
            writer.WriteEndElement();

            // The keyword, media, scene and segment elements are always written, even when the
            // lists are empty, because the schema requires them.
            writer.WriteStartElement(KEYWORDS_PROP_ELEM_NAME);
            m_keywords.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(MEDIAS_PROP_ELEM_NAME);
            m_mediaList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
            writer.WriteEndElement();

            writer.WriteStartElement(SCENES_PROP_ELEM_NAME);
            m_sceneList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
            writer.WriteEndElement();

            writer.WriteStartElement(SEGMENTS_PROP_ELEM_NAME);
            m_segmentList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
            writer.WriteEndElement();

            // A null comment and an empty comment both leave out "co", so an empty comment comes
            // back as null after a round trip.
            if (!string.IsNullOrEmpty(m_commentDescription))
            {
                writer.WriteElementString(COMMENT_PROP_ELEM_NAME, m_commentDescription);
            }

            if (m_attachedFileList != null)
            {
                writer.WriteStartElement(ATTFILELIST_PROP_ELEM_NAME);
                m_attachedFileList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_audioComments != null)
            {
                writer.WriteStartElement(AUDIOCOMMENTS_PROP_ELEM_NAME);
                m_audioComments.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_drawing != null)
            {
                writer.WriteStartElement(DRAWING_PROP_ELEM_NAME);
                m_drawing.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_dataOverlay != null)
            {
                writer.WriteStartElement(DATA_OVERLAY_PROP_ELEM_NAME);
                m_dataOverlay.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_rootMediaDir != null)
            {
                writer.WriteElementString(ROOTMEDIADIR_PROP_ELEM_NAME, m_rootMediaDir);
            }

            if (m_trailer != null)
            {
                writer.WriteElementString(TRAILER_PROP_ELEM_NAME, m_trailer);
            }

            if (m_textualComments != null)
            {
                writer.WriteStartElement(ANNOTATION_PROP_ELEM_NAME);
                m_textualComments.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_signature != null)
            {
                writer.WriteStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME);
                m_signature.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_taggingTemplateReference != null)
            {
                writer.WriteElementString(TAGGING_TEMP_REF_ELEM_NAME, m_taggingTemplateReference.ToPathStringForm());
            }
            // since derived derived member might write data that needs a fully application aware
            // context in order to reconstruct itself, we need to limit the emitting
            // of derived contribution to only full save operation, not partial serializations (e.g Clipboard-CBS)

            if (fullSave)
            {
                DerivedWriteXmlAsEmbedded(writer);
            }
        }


		#endregion
    }
}
