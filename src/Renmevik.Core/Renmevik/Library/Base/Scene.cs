using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.IO;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// Default implementation of a scene for the core base library.
	/// </summary>
	public class Scene : ILocalVisitable, IOwnership, IParentHood
	{
		/// <summary>
		/// General class constructor.
		/// </summary>
		public Scene ( ) : this ( DefaultFactory.Instance )
		{
		}

		/// <summary>
		/// Deep copies the content of this scene into a target one.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="mediaMapper"></param>
		public void DeepCopyTo ( Scene target, MediaMapper mediaMapper )
		{
			if ( target == null )
			{
				throw new ArgumentNullException ( );
			}

			target.m_cueIn = m_cueIn;
			target.m_cueOut = m_cueOut;
			target.m_description = m_description;
			target.m_name = m_name;
			// The offset and timestamp use the property setters, while the reference id and parent
			// are not copied: the target keeps its own identity and ownership.
			target.SynchTimeOffset = SynchTimeOffset;
			target.StartRecTimestampUTC = StartRecTimestampUTC;

			// Copy audio comments
			if ( AudioComments == null )
			{
				target.AudioComments = null;
			}
			else
			{
				if ( target.AudioComments == null )
				{
					target.AudioComments = target.m_factory.CreateAudioCommentList ( );
				}
				AudioComments.DeepCopyTo ( target.AudioComments );
			}

			// Copy keywords
			if ( Keywords == null )
			{
				target.Keywords = null;
			}
			else
			{
				if ( target.Keywords == null )
				{
					target.Keywords = target.m_factory.CreateKeywordList ( );
				}
				Keywords.DeepCopyTo ( target.Keywords );
			}

			// Copy text comments
			if ( TextComments == null )
			{
				target.TextComments = null;
			}
			else
			{
				if ( target.TextComments == null )
				{
					target.TextComments = target.m_factory.CreateTextualAnnotationList ( );
				}
				TextComments.DeepCopyTo ( target.TextComments );
			}

			// Copy signature
			if ( Signature == null )
			{
				target.Signature = null;
			}
			else
			{
				if ( target.Signature == null )
				{
					target.Signature = target.m_factory.CreateAuthorSignature ( );
				}
				Signature.DeepCopyTo ( target.Signature );
			}

			// Copy device tracks
			m_deviceTracks.DeepCopyTo ( target.m_deviceTracks, mediaMapper );

			// Copy device track properties
			m_deviceTrackProperties.DeepCopyTo ( target.m_deviceTrackProperties );

			// Forward derived copy
			DerivedDeepCopyTo ( target );
		}

		/// <summary>
		/// XML namespace used by the element.
		/// </summary>
		private const string NAMESPACE = @"http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

		/// <summary>
		/// XML element from which the scene is serialized.
		/// </summary>
		internal const string TOP_ELEMENT_NAME = "s";

		/// <summary>
		/// XML type name of the scene element.
		/// </summary>
		internal const string XSD_TYPE_NAME = "s";

		/// <summary>
		/// XML element for the name property.
		/// </summary>
		private const string NAME_PROP_ELEMENT_NAME = "na";

		/// <summary>
		/// XML element for the cue-in property.
		/// </summary>
		private const string CUEIN_PROP_ELEMENT_NAME = "ci";

		/// <summary>
		/// XML element for the cue-out property.
		/// </summary>
		private const string CUEOUT_PROP_ELEMENT_NAME = "co";

		/// <summary>
		/// XML element for the thumbnail property.
		/// </summary>
		private const string THUMBNAIL_PROP_ELEMENT_NAME = "th";

		/// <summary>
		/// XML element for the media index property.
		/// </summary>
		private const string MEDIAINDEX_PROP_ELEMENT_NAME = "me";

		/// <summary>
		/// XML element for the keyword list property.
		/// </summary>
		private const string KEYWORDS_PROP_ELEMENT_NAME = "kw";

		/// <summary>
		/// XML element for the description property.
		/// </summary>
		private const string DESCRIPTION_PROP_ELEMENT_NAME = "de";

		/// <summary>
		/// XML element for the scene reference id.
		/// </summary>
		private const string REFERENCEID_PROP_ELEMENT_NAME = "ri";

		/// <summary>
		/// XML element for the superimposition drawing property.
		/// </summary>
		private const string DRAWING_PROP_ELEMENT_NAME = "dr";

		/// <summary>
		/// XML element for the audio comment list property.
		/// </summary>
		private const string AUDIOCOMMENT_PROP_ELEMENT_NAME = "ac";

		/// <summary>
		/// XML element for the text comment list property.
		/// </summary>
		private const string ANNOTATION_PROP_ELEM_NAME = "an";

		/// <summary>
		/// XML element for the author signature property.
		/// </summary>
		private const string AUTHOR_SIGNATURE_PROP_ELEM_NAME = "as";

		/// <summary>
		/// XML element for the property page property.
		/// </summary>
		private const string PROPERTY_PAGE_PROP_ELEM_NAME = "pp";

		/// <summary>
		/// XML element for the device track list.
		/// </summary>
		private const string DEVICETRACK_LIST_ELEMENT_NAME = "dt";

		/// <summary>
		/// XML element for the start rec time.
		/// </summary>
		private const string STARTRECTIME_ELEMENT_NAME = "st";

		/// <summary>
		/// XML element for the synch offset.
		/// </summary>
		private const string SYNCHOFFSET_ELEMENT_NAME = "so";

		/// <summary>
		/// XML element for the device track properties.
		/// </summary>
		private const string DEVICETRACKPROPERTIES_ELEMENT_NAME = "tp";

		/// <summary>
		/// Old media index attribute name.
		/// </summary>
		private const string BACKWARD_ATTRIBUTE_NAME = "old";

		/// <summary>
		/// Old media index attribute value true.
		/// </summary>
		private const string BACKWARD_ATTRIBUTE_VALUE_TRUE = "1";

		/// <summary>
		/// Represents deep core schema - must be synchronized with LocalSchema.
		/// </summary>
		internal const string LOCAL_SCHEMA_CORE = @"<xs:complexType name='s'><xs:sequence><xs:element name='na' nillable='true' type='xs:string' /><xs:element name='ri' type='xs:int' /><xs:element name='ci' type='xs:long' /><xs:element name='co' type='xs:long' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element name='me' type='xs:int' /><xs:element name='de' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='kw' nillable='true' type='tns:kl' /><xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' /><xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' /></xs:sequence></xs:complexType>";

		/// <summary>
		/// Represents a standalone schema.
		/// </summary>
		private const string LOCAL_SCHEMA = @"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='kl'><xs:sequence><xs:element name='k' minOccurs='0' maxOccurs='unbounded' type='tns:k' nillable='true'/></xs:sequence></xs:complexType><xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='s'><xs:sequence><xs:element name='na' nillable='true' type='xs:string' /><xs:element name='ri' type='xs:int' /><xs:element name='ci' type='xs:long' /><xs:element name='co' type='xs:long' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element name='me' type='xs:int' /><xs:element name='de' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='kw' nillable='true' type='tns:kl' /><xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' /><xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' /></xs:sequence></xs:complexType>"
					+ "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:s' />"
					+ "</xs:schema>";

		/// <summary>
		/// Cue-in
		/// </summary>
		private long m_cueIn = 0;

		/// <summary>
		/// Cue-out
		/// </summary>
		private long m_cueOut = 0;

		/// <summary>
		/// Audio comment list.
		/// </summary>
		private AudioCommentList m_audioCommentList = null;

		/// <summary>
		/// Text comment list.
		/// </summary>
		private TextualAnnotationList m_textualComments = null;

		/// <summary>
		/// Author signature.
		/// </summary>
		private AuthorSignature m_signature = null;

		/// <summary>
		/// Keyword list.
		/// </summary>
		private KeywordList m_keywords = null;

		/// <summary>
		/// Device tracks.
		/// </summary>
		private DeviceTrackList m_deviceTracks = null;

		/// <summary>
		/// Device track properties.
		/// </summary>
		private DeviceTrackProperties m_deviceTrackProperties = null;

		/// <summary>
		/// Element factory.
		/// </summary>
		private IElementFactory m_factory = null;

		/// <summary>
		/// Parent of this scene.
		/// </summary>
		private IParentHood m_parent = null;

		/// <summary>
		/// Reference id.
		/// </summary>
		private int m_referenceId = 0;

		/// <summary>
		/// Scene name.
		/// </summary>
		private string m_name = String.Empty;

		/// <summary>
		/// Description.
		/// </summary>
		private string m_description = String.Empty;

		/// <summary>
		/// Specialized constructor.
		/// </summary>
		/// <param name="factory">Element factory used to create all child elements.</param>
		protected internal Scene ( IElementFactory factory )
		{
			// Check for factory
			if ( factory == null )
			{
				throw new ArgumentNullException ( );
			}

			// Store factory
			m_factory = factory;

			// Initialize members
			InitializeMembers ( );
		}

		#region Modifications
		/// <summary>
		/// Scene name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Unique id (might be 0 if not yet generated).
		/// </summary>
		public int ReferenceId
		{
			get
			{
				return m_referenceId;
			}
			protected set
			{
				m_referenceId = value;
			}
		}

		/// <summary>
		/// Scene start time in milliseconds.
		/// </summary>
		public long CueIn
		{
			get
			{
				return m_cueIn;
			}
			set
			{
				m_cueIn = value;
			}
		}

		/// <summary>
		/// Captured thumbnail.
		/// </summary>
		public string Thumbnail
		{
			get
			{
				// Only track properties at index 0 back the legacy thumbnail and drawing.
				DeviceTrackProperty item = m_deviceTrackProperties.FindTrackIndex ( 0 );
				if ( item != null )
				{
					return item.Thumbnail;
				}
				return String.Empty;
			}
			set
			{
				InternalSetLegacyThumbnail ( value );
			}
		}

		/// <summary>
		/// Scene media index.
		/// </summary>
		public int MediaIndex
		{
			get
			{
				return GetMediaIndexBackwardCompatibilityMethod ( );
			}
			set
			{
				SetMediaIndexTheBackwardCompatibilityWay ( value );
			}
		}

		/// <summary>
		/// Returns the first media in media list.
		/// </summary>
		public Media FirstLinkedMedia
		{
			get
			{
				// Null when there is no track, or when the first track has no media entries.
				if ( m_deviceTracks.Count == 0 || m_deviceTracks [ 0 ].MediaList.Count == 0 )
				{
					return null;
				}
				return m_deviceTracks [ 0 ].MediaList [ 0 ].Media;
			}
		}

		/// <summary>
		/// Scene media.
		/// </summary>
		public Media Media
		{
			get
			{
				return FirstLinkedMedia;
			}
			set
			{
				m_deviceTracks.SetMediaToLegacyTrack ( value );
			}
		}

		/// <summary>
		/// Scene device tracks.
		/// </summary>
		public DeviceTrackList DeviceTracks
		{
			get
			{
				return m_deviceTracks;
			}
		}

		/// <summary>
		/// Keyword list.
		/// </summary>
		public KeywordList Keywords
		{
			get
			{
				return m_keywords;
			}
			set
			{
				// Assigning an instance owned by another parent throws. The previous list is
				// released, so it can be given to another owner.
				if ( value != null )
				{
					if ( value.Parent != null )
					{
						throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED );
					}

					value.SetParent ( this );
				}
				if ( m_keywords != null )
				{
					m_keywords.SetParent ( null );
				}
				m_keywords = value;
			}
		}

		/// <summary>
		/// Scene description.
		/// </summary>
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				// Null is rejected so the description always serializes as a string. Name has no
				// such check.
				if ( value == null )
				{
					throw new ArgumentNullException ( );
				}

				m_description = value;
			}
		}

		/// <summary>
		/// Scene cue-out.
		/// </summary>
		public long CueOut
		{
			get
			{
				return m_cueOut;
			}
			set
			{
				m_cueOut = value;
			}
		}

		/// <summary>
		/// Scene drawing.
		/// </summary>
		public Drawing Drawing
		{
			get
			{
				DeviceTrackProperty item = m_deviceTrackProperties.FindTrackIndex ( 0 );
				if ( item != null )
				{
					return item.Drawing;
				}
				return null;
			}
			set
			{
				DeviceTrackProperty item = m_deviceTrackProperties.FindOrCreateLegacyItem ( );
				item.Drawing = value;
			}
		}

        /// <summary>
        /// Deprecated accessor to the overlay data of the first track.
        /// Use device track accessor instead.
        /// </summary>
		public GraphicDataOverlay DataOverlay
		{
			get
			{
			    if (m_deviceTracks.Count == 0)
			    {
			        return null;
			    }
			    return m_deviceTracks[0].DataOverlay;
			}
            set
            {
                // Unlike the getter, which returns null when there are no tracks, the setter
                // creates a legacy track if needed.
                var firstTrack = m_deviceTracks?.GetOrCreateLegacyTrack();
                firstTrack.DataOverlay = value;
            }
        }

        /// <summary>
        /// Audio comment list.
        /// </summary>
        public AudioCommentList AudioComments
		{
			get
			{
				return m_audioCommentList;
			}
			// The old list is detached before the new value is checked, so if the value is already
			// owned the call throws and leaves AudioComments null. The other list setters check
			// ownership first and leave the previous value intact.
			set
			{
				if ( m_audioCommentList != null )
				{
					m_audioCommentList.SetParent ( null );
				}
				m_audioCommentList = null;

				if ( value != null )
				{
					if ( value.Parent != null )
					{
						throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED );
					}
					value.SetParent ( this );
					m_audioCommentList = value;
				}
			}
		}

		/// <summary>
		/// Textual comment list.
		/// </summary>
		public TextualAnnotationList TextComments
		{
			get
			{
				return m_textualComments;
			}
			set
			{
				if ( value != null )
				{
					if ( value.Parent != null )
					{
						throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED );
					}
				}
				if ( m_textualComments != null )
				{
					m_textualComments.SetParent ( null );
				}
				m_textualComments = value;
				if ( m_textualComments != null )
				{
					m_textualComments.SetParent ( this );
				}
			}
		}

		/// <summary>
		/// Author signature.
		/// </summary>
		public AuthorSignature Signature
		{
			get
			{
				return m_signature;
			}
			set
			{
				if ( value != null )
				{
					if ( value.Parent != null )
					{
						throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED );
					}
				}
				if ( m_signature != null )
				{
					m_signature.SetParent ( null );
				}
				m_signature = value;
				if ( m_signature != null )
				{
					m_signature.SetParent ( this );
				}
			}
		}

		/// <summary>
		/// Postponed scene creation time.
		/// </summary>
		public DateTime StartRecTimestampUTC { get; set; }

		/// <summary>
		/// Synch offset with the very first video track.
		/// </summary>
		public TimeSpan SynchTimeOffset { get; set; }

		/// <summary>
		/// Device track properties.
		/// </summary>
		public DeviceTrackProperties DeviceTrackProperties
		{
			get
			{
				return m_deviceTrackProperties;
			}
		}
		#endregion // Modifications

		#region Initialization
		/// <summary>
		/// Initializes members to default values.
		/// </summary>
		private void InitializeMembers ( )
		{
			// Check for a factory availability
			if ( m_factory == null )
			{
				throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET );
			}

			// Initializes members
			m_keywords = null;
			m_description = String.Empty;
			m_audioCommentList = null;
			m_textualComments = null;
			m_signature = null;
			m_referenceId = 0;
			SynchTimeOffset = TimeSpan.Zero;
			StartRecTimestampUTC = DateTime.MinValue;

			// Check whether instance are already created so that sub elements are re-used
			// Moreover the parent attachment can be kept, clearing media track instead
			// of detaching and reattaching the object
			if ( m_deviceTracks == null )
			{
				m_deviceTracks = m_factory.CreateDeviceTrackList ( );
				m_deviceTracks.SetParent ( this );
			}
			else
			{
				m_deviceTracks.Clear ( );
			}

			if ( m_deviceTrackProperties == null )
			{
				m_deviceTrackProperties = m_factory.CreateDeviceTrackProperties ( );
				m_deviceTrackProperties.SetParent ( this );
			}
			else
			{
				m_deviceTrackProperties.Clear ( );
			}
		}

		/// <summary>
		/// Stores the thumbnail into the legacy device track property.
		/// </summary>
		/// <param name="thumbnail">Thumbnail to store.</param>
		private void InternalSetLegacyThumbnail ( string thumbnail )
		{
			DeviceTrackProperty item = m_deviceTrackProperties.FindOrCreateLegacyItem ( );
			item.Thumbnail = thumbnail;
		}
		#endregion // Initialization

		#region Ownership
        /// <summary>
        /// Returns null unless the parent chain is exactly scene list, then document.
        /// </summary>
        private MediaList FindLinkedMediaListIfAny()
        {
			// Check for owner scene list
			SceneList sceneList = Parent as SceneList;
			if ( sceneList == null )
			{
				return null;
			}
			
			// Check for owner document
			Document document = sceneList.Parent as Document;
			if ( document == null )
			{
				return null;
			}

			return document.Medias;
		}

		private void SetMediaIndexTheBackwardCompatibilityWay ( int value )
        {
			// -1 means "no media": it empties the first track's media list, but leaves the track
			// itself in place.
			if ( value == -1 )
			{
				// Clear media list
				if ( m_deviceTracks.Count != 0 )
				{
					m_deviceTracks [ 0 ].MediaList.Clear ( );
				}
				return;
			}
		
			// Check for owner document
			MediaList medias = FindLinkedMediaListIfAny ( );
			// The index is resolved against the owner document's media list, so this throws for a
			// scene that is not attached to a document through a scene list.
			if ( medias == null || value < 0 || value >= medias.Count )
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_FIND_MEDIA);
            }

            // Ensure media devicetrack have a valid one
            if (m_deviceTracks.Count == 0)
            {
                m_deviceTracks.Add ( m_factory.CreateDeviceTrack ( ) );
            }

            // Ensure minimal media track structure is ready to be filled
            if (m_deviceTracks[0].MediaList.Count == 0)
            {
                m_deviceTracks[0].MediaList.Add ( m_factory.CreateTrimmedMedia ( ) );
            }

			// Replace media
			m_deviceTracks [ 0 ].MediaList [ 0 ].Media = medias [ value ];
		}

		private int GetMediaIndexBackwardCompatibilityMethod ( )
		{
			// Returns -1 when no media is linked, when the scene has no owner document, or
			// (through IndexOf) when the linked media is not in that document's list.
			if ( m_deviceTracks.Count == 0 
				|| m_deviceTracks [ 0 ].MediaList.Count == 0
				|| m_deviceTracks [ 0 ].MediaList [ 0 ].Media == null )
			{
				return -1;
			}

			// Check for owner document
			MediaList medias = FindLinkedMediaListIfAny ( );
			if ( medias == null )
			{
				return -1;
			}

			// Deduct index from sibling medias
			return medias.IndexOf ( m_deviceTracks [ 0 ].MediaList [ 0 ].Media );
        }

		/// <summary>
		/// Sets the parent of this scene.
		/// </summary>
		/// <param name="parent">The parent of this scene.</param>
		public void SetParent(IParentHood parent)
		{
			// A scene can be attached only while it is detached. Moving it to another parent
			// requires SetParent(null) first.
			if ( parent != null && m_parent != null )
			{
				throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL );
			}
			// Detaching clears the reference id and tells tracks and audio comments that they no
			// longer belong to a document. Detaching a scene that is already detached does
			// nothing.
			if ( parent == null )
			{
				if ( m_parent == null )
				{
					return;
				}

				m_parent = parent;
				m_referenceId = 0;
				m_deviceTracks.PropagateChangeReferenceIds ( null );
				if ( m_audioCommentList != null )
				{
					m_audioCommentList.PropagateChangeReferenceIds ( null );
				}
			}
			else
			{
				// Check device track consistency for the new document owner
				Document document = parent.Parent as Document;
				if ( m_deviceTracks.CheckConsistency ( document ) == false )
				{
					throw new LibraryCoreBaseException ( LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_NOT_LINKED );
				}

				// Get new parent
				m_parent = parent;
				
				if ( document != null )
				{
					// Each attach to a document issues a new id, and the previous id is discarded.
					m_referenceId = document.GenerateNewId ( );
					m_deviceTracks.PropagateChangeReferenceIds ( document );
					if ( m_audioCommentList != null )
					{
						m_audioCommentList.PropagateChangeReferenceIds ( document );
					}
				}
				else
				{
					m_referenceId = 0;
				}
			}
		}
		#endregion // Ownership

		#region Serialization
		/// <summary>
		/// Generate schema for the local element.
		/// </summary>
		/// <returns>The generated schema definition.</returns>
		public static XmlQualifiedName GetSchema ( XmlSchemaSet schemaSet )
		{
			// Create standalone schema
			XmlSchema localSchema = XmlSchema.Read ( new StringReader( LOCAL_SCHEMA ), null );

			// Feed global schema set
			schemaSet.XmlResolver = new XmlUrlResolver ( );
			// Adding the same schema twice to one set may conflict, so call this once per schema
			// set.
			schemaSet.Add ( localSchema );

			// Return type name
			return new XmlQualifiedName ( XSD_TYPE_NAME, NAMESPACE );
		}

		/// <summary>
		/// Writes members of instance into serial stream.
		/// </summary>
		/// <param name="writer">Target XML serialization stream.</param>
		public void WriteXml(XmlWriter writer)
		{
			// Write completing element
			writer.WriteStartElement ( TOP_ELEMENT_NAME );

			// Forward write to standard API
			WriteXmlAsEmbedded ( writer );

			// Write closing element
			writer.WriteEndElement ( );
		}

		/// <summary>
		/// Not yet implemented API.
		/// </summary>
		/// <returns>Throws NotImplementedException.</returns>
		public XmlSchema GetSchema ( )
		{
			// The instance GetSchema throws. The static GetSchema(XmlSchemaSet) provides the
			// schema instead.
			throw new NotImplementedException ( "IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead." );
		}

		/// <summary>
		/// Reads members of instance from serial stream.
		/// </summary>
		/// <param name="xmlReader">Source XML serialization stream.</param>
		public void ReadXml ( XmlReader xmlReader )
		{
			// Check for scene top element
			if ( xmlReader.IsStartElement ( TOP_ELEMENT_NAME ) == false )
			{
				throw new XmlException ( String.Format ( "Expected element missing: {0} element expected", TOP_ELEMENT_NAME ) );
			}

			// Forward read to standard API
			xmlReader.ReadStartElement ( TOP_ELEMENT_NAME );
			ReadXmlAsEmbedded ( xmlReader );
			xmlReader.ReadEndElement ( );
		}
		#endregion // Serialization

		#region Embedded serialization
		/// <summary>
		/// Writes members of instance into serial stream.
		/// </summary>
		/// <param name="writer">Target XML serialization stream.</param>
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			ExtendedWriteXmlAsEmbedded ( writer, false );
		}

		/// <summary>
		/// Writes members of instance into serial stream.
		/// This extended version exposes a flag to write extended content.
		/// </summary>
		/// <param name="writer">Target XML serialization stream.</param>
		/// <param name="fullSave">Write partial or full state of this instance.</param>
		public void ExtendedWriteXmlAsEmbedded ( XmlWriter writer, bool fullSave )
		{
			// Write name
			writer.WriteElementString ( NAME_PROP_ELEMENT_NAME, m_name );

			// Write reference Id
			writer.WriteStartElement ( REFERENCEID_PROP_ELEMENT_NAME );
			writer.WriteValue ( m_referenceId );
			writer.WriteEndElement ( );

			// Legacy media index
			writer.WriteStartElement ( MEDIAINDEX_PROP_ELEMENT_NAME );
			writer.WriteAttributeString ( BACKWARD_ATTRIBUTE_NAME, BACKWARD_ATTRIBUTE_VALUE_TRUE );
			writer.WriteValue ( GetMediaIndexBackwardCompatibilityMethod ( ) );
			writer.WriteEndElement ( );

			writer.WriteStartElement ( DEVICETRACKPROPERTIES_ELEMENT_NAME );
			m_deviceTrackProperties.ExtendedWriteXmlAsEmbedded ( writer, fullSave );
			writer.WriteEndElement ( );

			// Legacy thumbnail is now transparent
			writer.WriteElementString ( THUMBNAIL_PROP_ELEMENT_NAME, Thumbnail );

			// Write start
			writer.WriteStartElement ( CUEIN_PROP_ELEMENT_NAME );
			writer.WriteValue ( m_cueIn );
			writer.WriteEndElement ( );

			// Write stop
			writer.WriteStartElement ( CUEOUT_PROP_ELEMENT_NAME );
			writer.WriteValue ( m_cueOut );
			writer.WriteEndElement ( );

			// Scene description
			writer.WriteElementString ( DESCRIPTION_PROP_ELEMENT_NAME, m_description );

			// Write synch time offset
			if ( SynchTimeOffset != TimeSpan.Zero )
			{
				writer.WriteStartElement ( SYNCHOFFSET_ELEMENT_NAME );
				writer.WriteValue ( SynchTimeOffset.Ticks );
				writer.WriteEndElement ( );
			}

			// Write start rec timestamp
			if ( StartRecTimestampUTC != DateTime.MinValue )
			{
				writer.WriteStartElement ( STARTRECTIME_ELEMENT_NAME );
				writer.WriteValue ( StartRecTimestampUTC );
				writer.WriteEndElement ( );
			}

			// Write device track list
			writer.WriteStartElement ( DEVICETRACK_LIST_ELEMENT_NAME );
			m_deviceTracks.WriteXmlAsEmbedded ( writer );
			writer.WriteFullEndElement ( );

			// Write keyword list
			if ( m_keywords != null )
			{
				writer.WriteStartElement ( KEYWORDS_PROP_ELEMENT_NAME );
				m_keywords.WriteXmlAsEmbedded ( writer );
				writer.WriteEndElement ( );
			}

			// Write drawing
			Drawing drawing = this.Drawing;
			if ( drawing != null )
			{
				writer.WriteStartElement ( DRAWING_PROP_ELEMENT_NAME );
				drawing.ExtendedWriteXmlAsEmbedded ( writer, fullSave );
				writer.WriteEndElement ( );
			}
			
			// Write audio comments
			if ( m_audioCommentList != null )
			{
				writer.WriteStartElement ( AUDIOCOMMENT_PROP_ELEMENT_NAME );
				m_audioCommentList.ExtendedWriteXmlAsEmbedded ( writer, fullSave );
				writer.WriteEndElement ( );
			}
			
			// Write text annotation comments
			if ( m_textualComments != null )
			{
				writer.WriteStartElement ( ANNOTATION_PROP_ELEM_NAME );
				m_textualComments.ExtendedWriteXmlAsEmbedded ( writer, fullSave );
				writer.WriteEndElement ( );
			}

			// Write author signature
			if ( m_signature != null )
			{
				writer.WriteStartElement ( AUTHOR_SIGNATURE_PROP_ELEM_NAME );
				m_signature.ExtendedWriteXmlAsEmbedded ( writer, fullSave );
				writer.WriteEndElement ( );
			}

			// Write extended content
			if ( fullSave == true )
			{
				// Derived content is written last and only on a full save. A matching
				// ExtendedReadXmlAsEmbedded call with fullRead set is needed to read it back.
				DerivedWriteXmlAsEmbedded ( writer );
			}

		}

		/// <summary>
		/// Reads members of instance from serial stream.
		/// </summary>
		/// <param name="xmlReader">Source XML serialization stream.</param>
		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			ExtendedReadXmlAsEmbedded ( xmlReader, false );
		}

		/// <summary>
		/// Reads members of instance from serial stream.
		/// This extended version exposes a flag to read extended content.
		/// </summary>
		/// <param name="xmlReader">Source XML serialization stream.</param>
		/// <param name="fullRead">When true, instance state will be fully restored by reading derived states - false otherwise.</param>
		public void ExtendedReadXmlAsEmbedded ( XmlReader xmlReader, bool fullRead )
		{
			// Initialize to default values
			InitializeMembers ( );

			// Checks if the deprecated thumbnail and drawing must be skipped
			bool readingOldThumbnail = false;

			// Read attributes and children
			while ( true )
			{
				if ( xmlReader.IsStartElement ( NAME_PROP_ELEMENT_NAME ) == true )
				{
					m_name = xmlReader.ReadElementContentAsString ( );
					continue;
				}
				if ( xmlReader.IsStartElement ( REFERENCEID_PROP_ELEMENT_NAME ) == true )
				{
					xmlReader.ReadStartElement ( REFERENCEID_PROP_ELEMENT_NAME );
                    m_referenceId = xmlReader.ReadContentAsInt();
					xmlReader.ReadEndElement ( );
					continue;
				}

				// Process compatibility thumbnail
				if ( xmlReader.IsStartElement ( THUMBNAIL_PROP_ELEMENT_NAME ) == true )
				{
					if ( readingOldThumbnail == true )
					{
						xmlReader.Skip ( );
						continue;
					}
					string thumbnail = xmlReader.ReadElementContentAsString ( );
					if ( thumbnail != String.Empty )
					{
						InternalSetLegacyThumbnail ( thumbnail );
					}
					continue;
				}

				// Process start time
				if ( xmlReader.IsStartElement ( CUEIN_PROP_ELEMENT_NAME ) == true )
				{
					xmlReader.ReadStartElement ( CUEIN_PROP_ELEMENT_NAME );
					m_cueIn = xmlReader.ReadContentAsLong ( );
					xmlReader.ReadEndElement ( );
					continue;
				}

				// Process stop time
				if ( xmlReader.IsStartElement ( CUEOUT_PROP_ELEMENT_NAME ) == true )
				{
					xmlReader.ReadStartElement ( CUEOUT_PROP_ELEMENT_NAME );
					m_cueOut = xmlReader.ReadContentAsLong ( );
					xmlReader.ReadEndElement ( );
					continue;
				}

				// Process scene creation epoch
				if ( xmlReader.IsStartElement ( STARTRECTIME_ELEMENT_NAME ) == true )
				{
					xmlReader.ReadStartElement ( );
					StartRecTimestampUTC = xmlReader.ReadContentAsDateTime ( );
					xmlReader.ReadEndElement ( );
					continue;
				}
			
				// Process synch offset
				if ( xmlReader.IsStartElement ( SYNCHOFFSET_ELEMENT_NAME ) == true )
				{
					SynchTimeOffset = new TimeSpan ( xmlReader.ReadElementContentAsLong ( ) );
					continue;
				}

				// Detect legacy media index
				if ( xmlReader.IsStartElement ( MEDIAINDEX_PROP_ELEMENT_NAME ) == true )
				{
					// New version has an attribute - media index element will hold device track number
					if ( xmlReader.GetAttribute ( BACKWARD_ATTRIBUTE_NAME ) == null )
					{
						// Old version - deserialize media index
						xmlReader.ReadStartElement ( );
						SetMediaIndexTheBackwardCompatibilityWay ( xmlReader.ReadContentAsInt ( ) );
						xmlReader.ReadEndElement ( );
					}
					else
					{
						// Skip track number - not used
						xmlReader.Skip ( );
					}
					continue;
				}

				// Process keywords
				if ( xmlReader.IsStartElement ( KEYWORDS_PROP_ELEMENT_NAME ) == true )
				{
					// Check for not empty element - empty elements have to much work for nothing...
					bool isEmpty = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement ( KEYWORDS_PROP_ELEMENT_NAME );

					if ( isEmpty == false )
					{
						// Create and deserialize keyword list
						m_keywords = m_factory.CreateKeywordList( );
						m_keywords.SetParent ( this );
						m_keywords.ReadXmlAsEmbedded ( xmlReader );

						// Read closing element
						xmlReader.ReadEndElement ( );
					}
					continue;
				}

				// Process drawing
				if ( xmlReader.IsStartElement ( DRAWING_PROP_ELEMENT_NAME ) == true )
                {
					if ( readingOldThumbnail == true )
					{
						xmlReader.Skip ( );
						continue;
					}
					// Check for not empty element - empty elements have to much work for nothing...
					bool isEmpty = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement ( DRAWING_PROP_ELEMENT_NAME );

					if ( isEmpty == false )
					{
						// Make sure legacy track is in
						DeviceTrackProperty property = m_deviceTrackProperties.FindOrCreateLegacyItem ( );

						// Create and deserialize drawing
						Drawing drawing = m_factory.CreateDrawing ( );
						property.Drawing = drawing;
						drawing.ExtendedReadXmlAsEmbedded ( xmlReader, fullRead );

						// Read closing element
						xmlReader.ReadEndElement ( );
					}
					continue;
				}


				// Process audio comment list
				if ( xmlReader.IsStartElement ( AUDIOCOMMENT_PROP_ELEMENT_NAME ) == true )
				{
				    // Check for not empty element - empty elements have to much work for nothing...
				    bool isEmpty = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement ( AUDIOCOMMENT_PROP_ELEMENT_NAME );

					if ( isEmpty == false )
					{
						// Create and deserialize audio comment list
						m_audioCommentList = m_factory.CreateAudioCommentList ( );
						m_audioCommentList.SetParent ( this );
						m_audioCommentList.ExtendedReadXmlAsEmbedded ( xmlReader, fullRead );

						// Read closing content
						xmlReader.ReadEndElement ( );
					}
					continue;
				}

				// Process description
				if ( xmlReader.IsStartElement ( DESCRIPTION_PROP_ELEMENT_NAME ) == true )
				{
					m_description = xmlReader.ReadElementContentAsString ( );
					continue;
				}

				// Process annotation comments
				if ( xmlReader.IsStartElement ( ANNOTATION_PROP_ELEM_NAME ) == true )
				{
					// An empty element still yields an empty list, but has no content or closing
					// element to read.
					bool isEmpty = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement ( );

					m_textualComments = m_factory.CreateTextualAnnotationList ( );
					m_textualComments.SetParent ( this );
					if ( isEmpty == false )
					{
						m_textualComments.ExtendedReadXmlAsEmbedded ( xmlReader, fullRead );

						// Read closing content
						xmlReader.ReadEndElement ( );
					}
					continue;
				}

				// Process new device tracks
				if ( xmlReader.IsStartElement ( DEVICETRACK_LIST_ELEMENT_NAME ) == true )
				{
					xmlReader.ReadStartElement ( );
					m_deviceTracks.ReadXmlAsEmbedded ( xmlReader );

					// Read closing content
					xmlReader.ReadEndElement ( );
					continue;
				}

				// Process author signature
				if ( xmlReader.IsStartElement ( AUTHOR_SIGNATURE_PROP_ELEM_NAME ) == true )
				{
					xmlReader.ReadStartElement ( );

					m_signature = m_factory.CreateAuthorSignature ( );
					m_signature.SetParent ( this );
					m_signature.ExtendedReadXmlAsEmbedded ( xmlReader, fullRead );

					// Read closing content
					xmlReader.ReadEndElement ( );
					continue;
				}

				// Ignore scene property page
				if ( xmlReader.IsStartElement ( PROPERTY_PAGE_PROP_ELEM_NAME ) == true )
				{
					xmlReader.Skip ( );
					continue;
				}

				// New device track
				if ( xmlReader.IsStartElement ( DEVICETRACKPROPERTIES_ELEMENT_NAME ) == true )
				{
					// Remember not to read old style
					readingOldThumbnail = true;

					// Deserialize new track properties
					bool isEmpty = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement ( DEVICETRACKPROPERTIES_ELEMENT_NAME );
					if ( isEmpty == false )
					{
						m_deviceTrackProperties.ExtendedReadXmlAsEmbedded ( xmlReader, fullRead );
						xmlReader.ReadEndElement ( );
					}
					continue;
				}

				// Process extended
				if ( fullRead == true )
				{
					if ( DerivedReadXmlAsEmbedded ( xmlReader ) == true )
					{
						continue;
					}
				}

				// End loop if element cannot be handled anywhere
				if ( xmlReader.IsStartElement ( ) == false )
				{
					break;
				}

				// Skip element
				xmlReader.Skip ( );
			}

			// Generate now ref id
			if ( m_referenceId == 0 && m_parent != null )
			{
				Document document = m_parent.Parent as Document;
				if ( document != null )
				{
					m_referenceId = document.GenerateNewId ( );
				}
			}
		}
		#endregion // Embedded serialization

		#region Visiting
		/// <summary>
		/// Accepts a visitor.
		/// </summary>
		/// <param name="localToAssemblyVisitor">The visitor to accept.</param>
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// The scene is visited first, then track properties, audio comments, device tracks and
			// derived content. Keywords, text comments and the signature are not visited.
			localToAssemblyVisitor.VisitScene ( this );
			m_deviceTrackProperties.Accept ( localToAssemblyVisitor );
			if ( m_audioCommentList != null )
			{
				m_audioCommentList.Accept ( localToAssemblyVisitor );
			}
			if ( m_deviceTracks != null )
			{
				m_deviceTracks.Accept ( localToAssemblyVisitor );
			}
			DerivedAccept ( localToAssemblyVisitor );
		}
		
		/// <summary>
		/// Parent accessor.
		/// </summary>
		/// <value>Parent hood instance</value>
		public IParentHood Parent
		{
			get
			{
				return m_parent;
			}
		}
		#endregion // Visiting

		#region Protected methods
		/// <summary>
		/// Protected element factory accessor.
		/// </summary>
		protected IElementFactory ElementFactory
		{
			get
			{
				return m_factory;
			}
		}
		
		/// <summary>
		/// Accepts a derived visitor.
		/// </summary>
		/// <param name="localToAssemblyVisitor">The derived visitor to accept.</param>
		protected virtual void DerivedAccept ( ILocalVisitor localToAssemblyVisitor )
		{
		}

		/// <summary>
		/// Deep copies continues by copying the content of derived class as well.
		/// </summary>
		/// <param name="target">Where scene content should be deep copied.</param>
		protected virtual void DerivedDeepCopyTo ( Scene target )
		{
		}

		/// <summary>
		/// Reads members of instance from serial stream using derived methods.
		/// </summary>
		/// <param name="xmlReader">Source XML serialization stream.</param>
		protected virtual bool DerivedReadXmlAsEmbedded ( XmlReader xmlReader )
		{
			// Nothing, return false
			return false;
		}

		/// <summary>
		/// Writes members of instance into serial stream using derived methods.
		/// </summary>
		/// <param name="writer">Target XML serialization stream.</param>
		protected virtual void DerivedWriteXmlAsEmbedded ( XmlWriter writer )
		{
			// Nothing
		}
		#endregion // Protected methods

		/// <summary>
		/// Walks the scene and its nested elements in a fixed order, either recording their
		/// reference ids into the queue or restoring them from it. A Dequeue on an empty queue
		/// throws InvalidOperationException, so the restoring pass needs a queue filled from a
		/// scene with the same structure.
		/// </summary>
		internal void ReconcileReferenceIdsForDC ( ref Queue<int> input, bool generate )
		{
			// Reconcile scene ids
			if ( generate == true )
			{
				input.Enqueue ( ReferenceId );
			}
			else
			{
				m_referenceId = input.Dequeue ( );
			}

			// Check for nested elements
			if ( m_audioCommentList != null )
			{
				m_audioCommentList.ReconcileReferenceIdsForDC ( ref input, generate );
			}
			if ( m_deviceTracks != null )
			{
				m_deviceTracks.ReconcileReferenceIdsForDC ( ref input, generate );
			}
		}
	}
}
