using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Renmevik.Library.Base
{
    /// <summary>
    /// This class allows media to be correctly synchronised when different online sources have offsets. This may include offsetting different views of a competitive
    /// event or it may mean that the client wants to attatch meaning to a time from the start of the event. 
    /// Legacy DCP's are loaded with the offset set to zero. By default the DeviceTrack is initialized to contain an empty MediaList. 
    /// </summary>
    public class DeviceTrack : IOwnership, IParentHood
    {
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const string TOP_ELEMENT_NAME = "dt";
        /// <summary>
        /// The XSD type name and the top element name are both 'dt'.
        /// </summary>
        internal const string XSD_TYPE_NAME = "dt";

        internal const string TRACKID_ELEMENT_NAME = "ti";
        internal const string LABEL_ELEMENT_NAME = "la";
        internal const string REFID_ELEMENT_NAME = "ri";
        /// <summary>
        /// The current and deprecated sync offset elements share the name 'so'.
        /// </summary>
        internal const string SYNCHOFFSET_ELEMENT_NAME = "so";
        internal const string MEDIALIST_ELEMENT_NAME = "ml";
        internal const string EXTENSION_ELEMENT_NAME = "et";
        internal const string KIND_ATTRIBUTE_NAME = "k";

        private IElementFactory m_factory;

        #region Member variables
        private IParentHood m_parent;
        private int m_referenceId; //required to link it to elements in an output

        /// <summary>
        /// 1.9.9.9 extension, an extension mechanism for low-level access on top of DCP PVML format.
        /// </summary>
        private IDeviceTrackExtension m_extension;

        // Graphic data overlay support
        private GraphicDataOverlay m_dataOverlay;
        private const string DATA_OVERLAY_PROP_ELEM_NAME = "do";

        // Deprecated members:
        internal const string DEPRECATED_SYNCHOFFSET_ELEMENT_NAME = "so";
        #endregion

        #region Constructors
        
        /// <summary>
        /// Create a new device track. If the client is creating a brand new device track then use this constructor as the device track
        /// will be intialized with an empty medialist.
        /// </summary>
        public DeviceTrack()
            : this(DefaultFactory.Instance, Guid.Empty)
        {
        }

        #endregion      
        #region properties
        /// <summary>
        /// The Kind of the extension to this DeviceTrack. If the Kind is Guid.Empty,
        /// then no extension will be written
        /// </summary>
        public Guid Kind
        {
            get
            {
                // With no extension the kind is Guid.Empty, which also means no extension element
                // is written.
                if (m_extension != null) return m_extension.Kind;
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets and sets the track id of the <see cref="DeviceTrack"/>. Up to client to ensure consistency with their media.
        /// </summary>
        public Int32 TrackId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the label of the <see cref="DeviceTrack"/>.
        /// </summary>
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Generated id to link device tracks to physical media media-locators. Unsigned with explicit 0 meaning no parent or not tracked id generator.
        /// </summary>
        public int ReferenceId
        {
            // Zero means no parent or no generator was found; a non-zero id is kept when the track
            // is reparented.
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
        /// Gets and sets the synchronisation offset of the <see cref="DeviceTrack"/>.
        /// </summary>
        public TimeSpan SynchOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the <see cref="TrimmedMediaList"/> of the <see cref="DeviceTrack"/> and sets its parent to the <see cref="DeviceTrack"/>.
        /// </summary>
        public TrimmedMediaList MediaList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets and sets the extension mechanism of the <see cref="DeviceTrack"/>.
        /// Extensions are defined to allow the library core to define interaction with external low-level elements.
        /// </summary>
        public IDeviceTrackExtension Extension
        {
            get
            {
                return m_extension;
            }

            private set
            {
                m_extension = value;
            }
        }

        /// <summary>
        /// Optional <see cref="GraphicDataOverlay"/> that represents the properties of overlayed visualization of geometric or raster data-types on top of video.
        /// </summary>
        public GraphicDataOverlay DataOverlay
        {
            get
            {
                return m_dataOverlay;
            }
            // Rejects an overlay that already has an owner. The previous overlay is released
            // before the new one is stored, and setting the same instance again throws, because it
            // is already owned by this track.
            set
            {
                // OWnership semantics + set the parent to null to denote that we do not own the old object anymore
                if (value != null)
                {
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                    value.SetParent(this);
                }

                if (m_dataOverlay != null)
                {
                    m_dataOverlay.SetParent(null);
                }

                m_dataOverlay = value;
            }
        }
        #endregion
      
        #region deep copy

        /// <summary>
        /// Copies contents of this to target, using the mediaMapper to convert <see cref="Media"/> types
        /// </summary>
        /// <param name="target">The target to be copied to which should be empty.</param>
        /// <param name="mediaMapper"> The media mapper which is used to convert <see cref="Media"/> types.</param>
        /// <remarks>The same mediaMapper should be used on all tracks, as the mapping needs to be consistent.</remarks>
        public void DeepCopyTo(DeviceTrack target, MediaMapper mediaMapper)
        {
            // The reference id is not copied; the caller assigns it.
            target.TrackId = this.TrackId;
            target.Label = this.Label;
            target.SynchOffset = this.SynchOffset;
            // The same mediaMapper must be used for every track so that media mappings stay
            // consistent across the copy.
            this.MediaList.DeepCopyTo(target.MediaList, mediaMapper);

            // The ref id for this item is set by the calling class
            
            // Take care of extension
            if (this.Extension == null)
            {
                if (target.Extension != null)
                {
                    // The target must have previously been used and left with an 
                    // extension that it does not have now.
                    target.Extension.SetParent(null);
                    target.Extension = null;
                }
            }
            else
            {
                // Any old target extension is released and replaced, even when it has the same
                // kind, so no state from earlier use survives the copy.
                if (target.Extension != null)
                {
                    // Clean up old extensions
                    target.Extension.SetParent(null);
                }

                // the kind of the target must have previously been used with
                // a different extension type. Create a new one.
                target.Extension = target.m_factory.CreateDeviceTrackExtension(this.Kind);
                if (target.Extension != null)
                {
                    // The new extension is parented before its contents are copied in.
                    target.Extension.SetParent(target);
                    this.Extension.DeepCopyTo(target.Extension);
                }
            }

            // Take care of data overlays
            if (this.DataOverlay == null)
            {
                // Goes through the setter, which releases the old overlay's parent.
                target.DataOverlay = null;
            }
            else
            {
                if (target.DataOverlay == null)
                {
                    // The target's existing overlay is reused when present; only a missing one is
                    // created.
                    target.DataOverlay = target.m_factory.CreateGraphicDataOverlay();
                }
                this.DataOverlay.DeepCopyTo(target.DataOverlay);
            }
        }
        #endregion

        #region ILocalVisitable implementation
        /// <summary>
        /// Visits the data overlay, if any.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            if ((m_dataOverlay != null) & (localToAssemblyVisitor != null))
            {
                localToAssemblyVisitor.VisitGraphicDataOverlay(m_dataOverlay);
            }
        }
        #endregion

        #region internal functions
        /// <summary>
        /// A null generator sets this track and all of its media list to id zero. The data overlay
        /// keeps its ids.
        /// </summary>
        internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
        {
            if (idGenerator == null)
            {
                m_referenceId = 0;
            }
            else
            {
                m_referenceId = idGenerator.GenerateNewId();
            }

            this.MediaList.PropagateChangeReferenceIds(idGenerator);

            // Device track does not propagate to the DataOverlay
        }


        #region media linkage checks
        /// <summary>
        /// A null indexer counts as consistent; this happens whenever the new parent is not an
        /// IMediaLocatorIndexer.
        /// </summary>
        internal bool CheckConsistency(IMediaLocatorIndexer mediaIndexer)
        {
            // never happens at the device track level because the parent is not known at this point
            if (mediaIndexer == null)
                return true;

            return this.MediaList.CheckConsistency(mediaIndexer);
        }


        #endregion media linkage checks
        #endregion internal functions
        #region IOwnership Members
        /// <summary>
        /// Sets the parentHood of this device track
        /// </summary>
        /// <param name="parent">
        /// The parent of this device track (Device Track List will have ownership).
        /// If parent is not null, the device track will automatically be assigned a new reference id (if it has not already been assigned)
        /// </param>
        /// <exception cref="LibraryCoreBaseException">
        /// An exception with <see cref="LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL"/> if a parent is set while a parent already exists.
        /// An exception with <see cref="LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_NOT_LINKED"/> if its media is not found in the parent during initial set parent calls.
        /// </exception>
        public void SetParent(IParentHood parent)
        {
            // Reparenting directly is rejected; the track must be detached with null first.
            if (parent != null && m_parent != null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL);
            }

            if (parent == null)
            {
                // Detaching a track that has no parent does nothing and leaves its ids untouched.
                if (m_parent == null)
                {
                    return;
                }
                m_parent = parent;
                m_referenceId = 0;
                // Detaching also resets every reference id in the media list.
                this.PropagateChangeReferenceIds(null);
                return;
            }
            else
            {
                // The id generator is looked up on the topmost ancestor, not on the direct parent.
                IParentHood rootParent = parent;
                while (rootParent.Parent != null)
                {
                    rootParent = rootParent.Parent;
                }

                // Consistency is checked before m_parent is set, so a failed check leaves the
                // track without a parent.
                if (!this.CheckConsistency(parent as IMediaLocatorIndexer)) // This should never happen for a Device Track.
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_NOT_LINKED);
                }

                m_parent = parent;

                // An id that is already non-zero, for example one read from XML, is kept.
                if (m_referenceId == 0)
                {
                    // If the root is not an IReferenceIdGenerator, the id stays zero.
                    CreateReferenceId(rootParent as IReferenceIdGenerator);
                }
            }
        }

        /// <summary>
        /// The parent of this device track, or null if it has none.
        /// </summary>
        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }
        #endregion

        #region XmlSerializable
        /// <summary>
        /// Hand coded write to XmlWriter member of IXmlserializable.
        /// Base of serialization of itself and derrived classes of this.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(DeviceTrack.TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }
        #endregion

        #region Internal read/write as opposed to IXmlSerializable read/to
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            writer.WriteElementString(DeviceTrack.LABEL_ELEMENT_NAME, Label);

            writer.WriteStartElement(DeviceTrack.REFID_ELEMENT_NAME);
            writer.WriteValue(m_referenceId);
            writer.WriteEndElement();

            writer.WriteStartElement(DeviceTrack.TRACKID_ELEMENT_NAME);
            writer.WriteValue(TrackId);
            writer.WriteEndElement();

            // A zero offset is omitted. The reader defaults it to zero, so it round-trips, and
            // legacy data without the element loads with offset zero.
            if (SynchOffset != TimeSpan.Zero)
            {
                writer.WriteStartElement(DeviceTrack.SYNCHOFFSET_ELEMENT_NAME);
                // Stored as ticks of 100 ns each; for example, an offset of 1.5 s is written as
                // 15000000.
                writer.WriteValue(SynchOffset.Ticks);
                writer.WriteEndElement();
            }

            writer.WriteStartElement(DeviceTrack.MEDIALIST_ELEMENT_NAME);
            this.MediaList.WriteXmlAsEmbedded(writer);
            // WriteFullEndElement writes an explicit end tag even for an empty list. The reader's
            // ReadStartElement and ReadEndElement pair expects that.
            writer.WriteFullEndElement();

            // An extension with an empty kind is not written, since the reader rejects an empty
            // kind.
            if (m_extension != null && m_extension.Kind != Guid.Empty)
            {
                writer.WriteStartElement(DeviceTrack.EXTENSION_ELEMENT_NAME);
                // Format "N" gives 32 hex digits with no hyphens. The reader parses the kind with
                // the same format.
                writer.WriteAttributeString(KIND_ATTRIBUTE_NAME, Kind.ToString("N"));
                m_extension.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (m_dataOverlay != null)
            {
                writer.WriteStartElement(DATA_OVERLAY_PROP_ELEM_NAME);
                m_dataOverlay.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Resets all members first, so values missing from the XML fall back to their defaults: an
        /// empty label, zero ids and zero offset.
        /// </summary>
        public void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            this.InitializeMembers(Guid.Empty);

            while (true)
            {
                if (xmlReader.IsStartElement(DeviceTrack.LABEL_ELEMENT_NAME))
                {
                    this.Label = xmlReader.ReadElementContentAsString();

                }
                else if (xmlReader.IsStartElement(DeviceTrack.REFID_ELEMENT_NAME))
                {
                    m_referenceId = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(DeviceTrack.TRACKID_ELEMENT_NAME))
                {
                    this.TrackId = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(DeviceTrack.SYNCHOFFSET_ELEMENT_NAME))
                {
                    this.SynchOffset = new TimeSpan(xmlReader.ReadElementContentAsLong());
                }
                else if (xmlReader.IsStartElement(DeviceTrack.MEDIALIST_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement();
                    this.MediaList.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(EXTENSION_ELEMENT_NAME))
                {
                    // An empty extension element is consumed and leaves no extension.
                    if (xmlReader.IsEmptyElement)
                    {
                        xmlReader.ReadStartElement();
                    }
                    else
                    {
                        Guid kind;
                        // A missing, malformed or empty kind skips the whole element.
                        if (!Guid.TryParseExact(xmlReader.GetAttribute(KIND_ATTRIBUTE_NAME), "N", out kind) ||
                            kind == Guid.Empty)
                        {
                            // return if invalid
                            xmlReader.Skip();
                        }
                        else
                        {
                            this.m_extension = m_factory.CreateDeviceTrackExtension(kind);
                            // A kind the factory does not know is skipped, leaving the extension
                            // null.
                            if (this.m_extension == null)
                            {
                                // No valid extension available for this kind, skip
                                xmlReader.Skip();
                            }
                            else
                            {
                                // reparent and recurse readxml
                                this.m_extension.SetParent(this);
                                xmlReader.ReadStartElement(EXTENSION_ELEMENT_NAME);
                                this.m_extension.ReadXml(xmlReader);
                                xmlReader.ReadEndElement();
                            }
                        }
                    }
                }
                else if (xmlReader.IsStartElement(DATA_OVERLAY_PROP_ELEM_NAME))
                {
                    // Must be captured before ReadStartElement, which moves past an empty element
                    // and has no end tag to read.
                    bool isEmpty = xmlReader.IsEmptyElement;
                    xmlReader.ReadStartElement(DATA_OVERLAY_PROP_ELEM_NAME);
                    if (!isEmpty)
                    {
                        this.m_dataOverlay = m_factory.CreateGraphicDataOverlay();
                        m_dataOverlay.SetParent(this);
                        this.m_dataOverlay.ReadXmlAsEmbedded(xmlReader);
                        xmlReader.ReadEndElement();
                    }
                }
                // Deprecated elements
                else if (xmlReader.IsStartElement(DEPRECATED_SYNCHOFFSET_ELEMENT_NAME))
                {
                    xmlReader.Skip();
                }
                else
                {
                    // An unknown start element is skipped with its children. An end tag ends the
                    // loop and is left for the caller.
                    if (xmlReader.IsStartElement()) // Skips the element and all the sub-elements
                    {
                        xmlReader.Skip();
                    }
                    else
                        break;
                }
            }
            return;
        }
        #endregion
        #region Protected
        /// <summary>
        /// Parentless, parentable constructor for derived classes to use to pass a factory
        /// </summary>
        /// <param name="factory">Lazy: Can not be null for this parentable overload.</param>
        protected internal DeviceTrack(IElementFactory factory, Guid kind)
        {
            // A factory is required because the media list and extensions are created through it.
            if (factory == null)
            {
                throw new ArgumentNullException();
            }

            m_factory = factory;
            InitializeMembers(kind);
        }

        /// <summary>
        /// The element factory so that derived classes can access it
        /// </summary>
        protected IElementFactory ElementFactory
        {
            get
            {
                return m_factory;
            }
        }
        #endregion
        #region Internal
        #region ReferenceIds for Data Copy. Modifies the queue and consumes all the element in it.

        /// <summary>
        /// Enqueues the reference id if generate is true; dequeues into the reference id if generate is false.
        /// Cascades the call into the MediaList.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="generate"></param>
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            // The track's own id goes through the queue before its media list's ids, and both
            // passes must follow this order.
            if (generate)
            {
                input.Enqueue(m_referenceId);
            }
            else
            {
                m_referenceId = input.Dequeue();
            }

            this.MediaList.ReconcileReferenceIdsForDC(ref input, generate);
        }
        #endregion
        #endregion Internal

        #region Private functions

        /// <summary>
        /// Initialise the member variables.
        /// </summary>
        private void InitializeMembers(Guid kind)
        {
            // Initialize members without assigning a reference id!!!
            if (MediaList == null)
            {
                MediaList = m_factory.CreateTrimmedMediaList();
                MediaList.SetParent(this);
            }
            else
            {
                MediaList.Clear();
            }

            // The id resets to zero here; a new id is only drawn by SetParent.
            m_referenceId = 0;
            Label = System.String.Empty;
            TrackId = 0;
            SynchOffset = TimeSpan.Zero;

            // Any existing extension is not cleared here when the kind is empty.
            if (kind != Guid.Empty)
            {
                m_extension = this.m_factory.CreateDeviceTrackExtension(kind);
                if (m_extension != null)
                {
                    // It's possible for this not to exist.
                    m_extension.SetParent(this);
                }
            }

            // Clear out the data overlay if there was one
            if (this.DataOverlay != null)
            {
                // The setter releases the old overlay's parent.
                DataOverlay = null;
            }
        }

        /// <summary>
        /// Creates a reference id for this device track, given an id generator and
        /// parent. If either of them are null, sets the reference id to zero.
        /// </summary>
        /// <param name="idGenerator"></param>
        private void CreateReferenceId(IReferenceIdGenerator idGenerator)
        {
            m_referenceId = 0;
            // Both a generator and a parent are required; otherwise the id stays zero.
            if ((idGenerator == null) || (m_parent == null))
            {
                return;
            }

            m_referenceId = idGenerator.GenerateNewId();
        }
        #endregion
    }
}
