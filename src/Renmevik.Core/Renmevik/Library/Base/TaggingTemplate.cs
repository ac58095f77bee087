/*
 * Describes a tagging template and copies and serializes it as XML. A template has a name,
 * description, kind, language, thumbnail, media root directory, Guid and keywords, plus an
 * optional author signature and an optional tagging panel. Each constructor and each embedded read
 * first runs InitializeMembers, which requires the element factory and resets the Uuid, kind,
 * media root directory, signature, keywords and panel. Panels come from CreateTaggingPanel, which
 * prefers a kind-aware ITaggingFactory2 and falls back to ITaggingFactory. The template adopts its
 * signature and panel through SetParent and detaches the old ones when they are replaced. Reading
 * accepts child elements in any order and skips unknown ones; the full read/write variants add
 * derived-class hooks.
 */
using System;
using System.Xml;

namespace Renmevik.Library.Base
{
    public class TaggingTemplate : IParentHood
    {
        /// <summary>
        /// Uses the default factory and the TaggingPanel kind, so a new template gets a default
        /// signature and a panel created through CreateTaggingPanel, which turns that kind into
        /// TaggingPanelModel.
        /// </summary>
        public TaggingTemplate()
            : this( DefaultFactory.Instance, TaggingTemplateKindEnum.TaggingPanel )
        {
        }

        #region public methods
        #region Properties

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

        public TaggingTemplateKindEnum Kind
        {
            get;
            set;
        }

        public AuthorSignature Signature
        {
            get
            {
                return m_signature;
            }
            set
            {
                // A signature that already has a parent is refused with
                // ERR_INSTANCE_ALREADY_OWNED, so one signature is never shared between owners.
                // Assigning null is allowed and only detaches the current signature.
                if ( ( value != null ) && ( value.Parent != null ) )
                {
                    throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED );
                }

                if ( m_signature != null )
                {
                    m_signature.SetParent( null );
                }

                m_signature = value;

                if ( m_signature != null )
                {
                    m_signature.SetParent( this );
                }
            }
        }

        /// <summary>
        /// Gets and sets Tagging panel language
        /// </summary>
        public string Language
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets Tagging panel thumbnail
        /// </summary>
        public string Thumbnail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets Tagging panel id
        /// </summary>
        public Guid Uuid
        {
            get;
            protected set;
        }

        public KeywordList Keywords
        {
            get;
            private set;
        }

        public string MediaRootDir
        {
            get;
            set;
        }

        public ITaggingPanel TaggingPanel
        {
            get;
            private set;
        }
        #endregion

        public void DeepCopyTo( TaggingTemplate target )
        {
            if ( target == null )
            {
                throw new ArgumentNullException();
            }

            // Uuid is not copied, so the target keeps its own identity.
            target.Name = this.Name;
            target.Description = this.Description;
            target.Language = this.Language;
            target.Thumbnail = this.Thumbnail;
            target.MediaRootDir = this.MediaRootDir;
            target.Kind = this.Kind;
            this.Keywords.DeepCopyTo( target.Keywords );

            // The target's signature mirrors whether the source has one. Null clears it, and the
            // setter detaches the old one. Otherwise the target's existing signature is reused, or
            // one is created from the target's own factory and parented to the target by the
            // setter.
            if ( Signature == null )
            {
                target.Signature = null;
            }
            else
            {
                if ( target.Signature == null )
                {
                    target.Signature = target.m_factory.CreateAuthorSignature();
                }

                Signature.DeepCopyTo( target.Signature );
            }

            // When the source has no panel, the target's panel is detached and dropped so the
            // target mirrors the source.
            if ( TaggingPanel == null )
            {
                if ( target.TaggingPanel != null )
                {
                    target.TaggingPanel.SetParent( null );
                    target.TaggingPanel = null;
                }
            }
            else
            {
                ITaggingPanel2 srcTaggingPanel = TaggingPanel as ITaggingPanel2;

                // A missing target panel is created with the source panel's kind when the source
                // panel implements ITaggingPanel2, and with this template's Kind otherwise.
                if ( target.TaggingPanel == null )
                {
                    if ( srcTaggingPanel != null )
                    {
                        target.CreateTaggingPanel( srcTaggingPanel.Kind );
                    }
                    else
                    {
                        target.CreateTaggingPanel( this.Kind );
                    }
                }
                else
                {
                    ITaggingPanel2 targetTaggingPanel = target.TaggingPanel as ITaggingPanel2;

                    // An existing target panel is replaced only when both panels report a kind and
                    // the kinds differ. If either panel lacks ITaggingPanel2, the existing target
                    // panel is reused as it is.
                    if ( ( targetTaggingPanel != null ) &&
                        ( srcTaggingPanel != null ) &&
                        ( targetTaggingPanel.Kind != srcTaggingPanel.Kind ) )
                    {
                        target.CreateTaggingPanel( srcTaggingPanel.Kind );
                    }
                }

                TaggingPanel.DeepCopyTo( target.TaggingPanel );
            }

            // Runs last, so derived state is copied after all base state.
            DerivedDeepCopyTo( target );
        }
        #endregion

        #region file format constants
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        private const string TOP_ELEMENT_NAME = "tt";
        // properties
        private const string NAME_ELEMENT_NAME = "na";
        private const string DESCRIPTION_ELEMENT_NAME = "de";
        private const string KIND_ELEMENT_NAME = "ki";
        private const string LOGO_URL_ELEMENT_NAME = "lo";
        private const string LANGUAGE_ELEMENT_NAME = "la";
        private const string UUID_ELEMENT_NAME = "id";
        private const string MEDIA_ROOT_DIR_ELEMENT_NAME = "rm";
        /// <summary>
        /// Matches AuthorSignature's own top-element name, but here this class writes the wrapper
        /// itself and the signature writes only its embedded child elements inside it.
        /// </summary>
        private const string AUTHOR_SIGNATURE_PROP_ELEM_NAME = "as";
        private const string TAGGING_PANEL_ELEMENT_NAME = "tp";
        private const string TAGGING_PANEL_KIND_ATTR_NAME = "k"; // for TaggingPanelKindEnum
        private const string KEYWORDS_ELEMENT_NAME = "kw";
        #endregion

        // Serialization pattern 1
        public void ReadXml( XmlReader xmlReader )
        {
            // The reader must be positioned on the "tt" element, otherwise XmlException is thrown.
            if ( !xmlReader.IsStartElement( TOP_ELEMENT_NAME ) )
            {
                throw new XmlException( string.Format( "Expected element missing: {0} element expected", TOP_ELEMENT_NAME ) );
            }
            xmlReader.ReadStartElement( TOP_ELEMENT_NAME );

            ReadXmlAsEmbedded( xmlReader );
           
            xmlReader.ReadEndElement();
        }

        public void WriteXml( XmlWriter writer )
        {
            // Uses the non-full embedded write, so derived hooks are not called; derived classes
            // call FullWriteXmlAsEmbedded to include their data.
            writer.WriteStartElement( TOP_ELEMENT_NAME );

            WriteXmlAsEmbedded( writer );
            
            writer.WriteEndElement();
        }

        #region IParentHood implementation
        public IParentHood Parent
        {
            get
            {
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Full variants pass true, which enables the derived hooks and also passes the full flag
        /// on to the signature.
        /// </summary>
        protected void FullReadXmlAsEmbedded( XmlReader xmlReader )
        {
            InternalReadXmlAsEmbedded( xmlReader, true );
        }

        protected void FullWriteXmlAsEmbedded( XmlWriter writer )
        {
            InternalWriteXmlAsEmbedded( writer, true );
        }

        protected virtual void DerivedDeepCopyTo( TaggingTemplate target )
        {
            // To implement in derived classes
        }

        /// <summary>
        /// An override must return true only after it has consumed an element; otherwise the read
        /// loop repeats on the same node forever.
        /// </summary>
        protected virtual bool DerivedReadXmlAsEmbedded( XmlReader xmlReader )
        {
            // to implement in derived classes
            return false;
        }

        protected virtual void DerivedWriteXmlAsEmbedded( XmlWriter writer )
        {
            // to implement in derived classes
        }

        /// <summary>
        /// A factory is required because the signature, keywords and panel all come from it. This
        /// constructor creates a default signature and a panel.
        /// </summary>
        protected internal TaggingTemplate( IElementFactory factory, TaggingTemplateKindEnum kind )
        {
            if ( factory == null )
            {
                throw new ArgumentNullException();
            }

            m_factory = factory;
            InitializeMembers( kind, true, true );
        }

        internal void WriteXmlAsEmbedded( XmlWriter writer )
        {
            InternalWriteXmlAsEmbedded( writer, false );
        }

        internal void ReadXmlAsEmbedded( XmlReader reader )
        {
            InternalReadXmlAsEmbedded( reader, false );
        }

        /// <summary>
        /// Shared reset for construction and reading. The flags decide whether a signature and a
        /// panel are created, so reading can start with neither.
        /// </summary>
        private void InitializeMembers( TaggingTemplateKindEnum kind, bool withDefaultSignature, bool createTaggingPanel )
        {
            if ( m_factory == null )
            {
                throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET );
            }

            // Every call assigns a new Guid, so XML without an "id" element reads back with a
            // fresh random Uuid.
            this.Uuid = System.Guid.NewGuid();
            this.MediaRootDir = null;
            this.Kind = kind;

            if ( withDefaultSignature )
            {
                m_signature = m_factory.CreateAuthorSignature();
                m_signature.SetParent( this );
            }
            else
            {
                m_signature = null;
            }

            //
            // initialize list of keywords
            //
            if ( Keywords == null )
            {
                Keywords = m_factory.CreateKeywordList();
                Keywords.SetParent( this );
            }
            else
            {
                Keywords.Clear();
            }

            // The old panel is detached before it is dropped, so it no longer reports this
            // template as its parent.
            if ( TaggingPanel != null )
            {
                TaggingPanel.SetParent( null );
                TaggingPanel = null;
            }

            if ( createTaggingPanel )
            {
                this.CreateTaggingPanel( this.Kind );
            }
        }

        private void InternalReadXmlAsEmbedded( XmlReader reader, bool fullRead )
        {
            // Resets with no signature, no panel and kind TaggingPanel, so a signature or panel
            // exists after the read only if the XML contains one. Name, description, language and
            // thumbnail are not reset, so any that are missing from the XML keep their earlier
            // values.
            InitializeMembers( TaggingTemplateKindEnum.TaggingPanel, false, false );

            while ( true )
            {
                if ( reader.IsStartElement( NAME_ELEMENT_NAME ) )
                {
                    Name = reader.ReadElementContentAsString();
                }
                else if ( reader.IsStartElement( DESCRIPTION_ELEMENT_NAME ) )
                {
                    Description = reader.ReadElementContentAsString();
                }
                else if ( reader.IsStartElement( LOGO_URL_ELEMENT_NAME ) )
                {
                    Thumbnail = reader.ReadElementContentAsString();
                }
                else if ( reader.IsStartElement( LANGUAGE_ELEMENT_NAME ) )
                {
                    Language = reader.ReadElementContentAsString();
                }
                else if ( reader.IsStartElement( KIND_ELEMENT_NAME ) )
                {
                    // The integer is cast directly, so whatever number is read becomes the enum
                    // value with that number.
                    Kind = (TaggingTemplateKindEnum) reader.ReadElementContentAsInt();
                }
                else if ( reader.IsStartElement( UUID_ELEMENT_NAME ) )
                {
                    // The Guid constructor accepts the 32-digit "N" form the writer produces;
                    // malformed text throws FormatException.
                    this.Uuid = new Guid( reader.ReadElementContentAsString() );
                }
                else if ( reader.IsStartElement( TAGGING_PANEL_ELEMENT_NAME ) )
                {
                    // The kind attribute defaults to TaggingPanelModel when it is missing or is
                    // not an integer; for example, k="abc" fails TryParse and keeps the model
                    // kind.
                    TaggingTemplateKindEnum kind = TaggingTemplateKindEnum.TaggingPanelModel;
                    string strKind = reader.GetAttribute( TAGGING_PANEL_KIND_ATTR_NAME );
                    if ( !string.IsNullOrEmpty( strKind ) )
                    {
                        int intKind = 0;

                        if ( int.TryParse( strKind, out intKind ) )
                        {
                            kind = (TaggingTemplateKindEnum) intKind;
                        }
                    }

                    // The attribute has to be read before this call, because afterwards the reader
                    // is positioned on the element's content.
                    reader.ReadStartElement();

                    CreateTaggingPanel( kind );

                    if ( TaggingPanel != null )
                    {
                        TaggingPanel.ReadXml( reader );
                    }
                    else
                    {
                        // Without a panel from the factory, the panel's XML is skipped so that
                        // ReadEndElement still meets the closing "tp" tag.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
                else if ( reader.IsStartElement( KEYWORDS_ELEMENT_NAME ) )
                {
                    // The same empty-element check as elsewhere: an empty "kw" has no end tag to
                    // consume.
                    bool emptyElement = reader.IsEmptyElement;
                    reader.ReadStartElement( KEYWORDS_ELEMENT_NAME );

                    if ( !emptyElement )
                    {
                        Keywords.ReadXmlAsEmbedded( reader );
                        reader.ReadEndElement();
                    }
                }
                else if ( reader.IsStartElement( MEDIA_ROOT_DIR_ELEMENT_NAME ) )
                {
                    this.MediaRootDir = reader.ReadElementContentAsString();
                }
                else if ( reader.IsStartElement( AUTHOR_SIGNATURE_PROP_ELEM_NAME ) )
                {
                    reader.ReadStartElement();

                    // Each "as" element produces a new signature that replaces any earlier one.
                    // Derived signature data is read only when fullRead is true.
                    m_signature = m_factory.CreateAuthorSignature();
                    m_signature.SetParent( this );
                    m_signature.ExtendedReadXmlAsEmbedded( reader, fullRead );

                    reader.ReadEndElement();
                }
                else
                {
                    if ( fullRead &&
                        DerivedReadXmlAsEmbedded( reader ) )
                    {
                        continue;
                    }

                    if ( reader.IsStartElement() )
                    {
                        reader.Skip();
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        private void InternalWriteXmlAsEmbedded( XmlWriter writer, bool fullSave )
        {
            // Name, description, thumbnail and language are always written; a null string becomes
            // an empty element and reads back as an empty string.
            writer.WriteElementString( NAME_ELEMENT_NAME, Name );
            writer.WriteElementString( DESCRIPTION_ELEMENT_NAME, Description );

            writer.WriteStartElement( KIND_ELEMENT_NAME );
            writer.WriteValue( (int) Kind );
            writer.WriteEndElement();
            writer.WriteElementString( LOGO_URL_ELEMENT_NAME, Thumbnail );
            writer.WriteElementString( LANGUAGE_ELEMENT_NAME, Language );
            // The "N" format gives 32 hex digits without hyphens, which the reader's Guid
            // constructor parses back.
            writer.WriteElementString( UUID_ELEMENT_NAME, this.Uuid.ToString( "N" ) );

            // The keywords element is always written, even when empty; the reader handles the
            // empty form.
            writer.WriteStartElement( KEYWORDS_ELEMENT_NAME );
            this.Keywords.WriteXmlAsEmbedded( writer );
            writer.WriteEndElement();

            // Omitted when null or empty. Reading resets it to null, so an empty value comes back
            // as null.
            if ( !string.IsNullOrEmpty( this.MediaRootDir ) )
            {
                writer.WriteElementString( MEDIA_ROOT_DIR_ELEMENT_NAME, this.MediaRootDir );
            }

            if ( m_signature != null )
            {
                writer.WriteStartElement( AUTHOR_SIGNATURE_PROP_ELEM_NAME );
                m_signature.ExtendedWriteXmlAsEmbedded( writer, fullSave );
                writer.WriteEndElement();
            }

            if ( this.TaggingPanel != null )
            {
                writer.WriteStartElement( TAGGING_PANEL_ELEMENT_NAME );

                // A panel that does not implement ITaggingPanel2 is labelled TaggingPanelModel,
                // the same default the reader applies when the attribute is missing.
                TaggingTemplateKindEnum taggingPanelKind = TaggingTemplateKindEnum.TaggingPanelModel;
                ITaggingPanel2 taggingPanel2 = TaggingPanel as ITaggingPanel2;
                if ( taggingPanel2 != null )
                {
                    taggingPanelKind = taggingPanel2.Kind;
                }
                writer.WriteAttributeString( TAGGING_PANEL_KIND_ATTR_NAME, ( (int) taggingPanelKind ).ToString() );

                // The panel writes its own XML inside "tp", and the reader hands that content back
                // to the panel's ReadXml.
                TaggingPanel.WriteXml( writer );

                writer.WriteEndElement();
            }

            if ( fullSave )
            {
                DerivedWriteXmlAsEmbedded( writer );
            }
        }

        protected void CreateTaggingPanel( TaggingTemplateKindEnum kind )
        {
            // Any current panel is detached first, so after this call the template owns at most
            // the newly created panel.
            if ( this.TaggingPanel != null )
            {
                this.TaggingPanel.SetParent( null );
                this.TaggingPanel = null;
            }

            // The generic TaggingPanel kind is never passed to a factory; it always becomes
            // TaggingPanelModel.
            if ( kind == TaggingTemplateKindEnum.TaggingPanel )
            {
                kind = TaggingTemplateKindEnum.TaggingPanelModel;
            }

            // A factory with only ITaggingFactory ignores the kind. A factory with neither
            // interface leaves the template without a panel.
            ITaggingFactory2 taggingFactory2 = m_factory as ITaggingFactory2;
            if ( taggingFactory2 == null )
            {
                ITaggingFactory taggingFactory = m_factory as ITaggingFactory;
                if ( taggingFactory != null )
                {
                    this.TaggingPanel = taggingFactory.CreateTaggingPanel();
                    if ( this.TaggingPanel != null )
                    {
                        this.TaggingPanel.SetParent( this );
                    }
                }

                return;
            }

            this.TaggingPanel = taggingFactory2.CreateTaggingPanel( kind );
            if ( this.TaggingPanel != null )
            {
                this.TaggingPanel.SetParent( this );
            }
        }
       
        /// <summary>
        /// The constructor's InitializeMembers replaces this initial null with a default signature.
        /// </summary>
        private AuthorSignature m_signature = null;
        private readonly IElementFactory m_factory;
    }
}
