namespace Renmevik.Library.Base
{
    using System.Xml;
    using System;

    /// <summary>
    /// Class holding the information for a graphic data overlay appearing on top or just under a media source
    /// </summary>
    public class GraphicDataOverlay : IParentHood, IOwnership, ILocalVisitable
    {
        #region Static constants

        private const string TOP_ELEMENT_NAME = "gdo";
        private const string MEDIA_MANAGER_TAG_NAME = "mm";
        private const string DRAWING_DOCUMENT_EXTENDED_TAG_NAME = "dde";
        #endregion
       
        #region Members

        private readonly IElementFactory m_factory;
        private IParentHood m_parent;
        private IDrawingDocumentExtended m_drawingDocExtended;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new GraphicDataOverlay.
        /// </summary>
        public GraphicDataOverlay()
            : this(DefaultFactory.Instance)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The enclosed media manager
        /// </summary>
        public DDEMediaManager MediaManager
        { get; private set; }

        /// <summary>
        /// The enclosed IDrawingDocumentExtended document.
        /// </summary>
        public IDrawingDocumentExtended DrawingDocumentExtended
        {
            get { return m_drawingDocExtended; }
            private set
            {
                // Detaches the outgoing document before the new one is attached, so a replaced
                // document no longer points back at this overlay.
                if (m_drawingDocExtended != null)
                {
                    m_drawingDocExtended.SetParent(null, null);
                }

                m_drawingDocExtended = value;
                if (m_drawingDocExtended != null)
                {
                    m_drawingDocExtended.SetParent(this, null);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deep copies this class to the target.
        /// </summary>
        /// <param name="target">The target of the deep copy</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="target"/> is <c>null</c>.</exception> 
        public void DeepCopyTo(GraphicDataOverlay target)
        {
            if (target == null)
            {
                throw new ArgumentNullException();
            }
            
            // since both classes are initially created with the same MediaManager, we copy this one first.
            this.MediaManager.DeepCopyTo(target.MediaManager);
            
            if (this.DrawingDocumentExtended == null)
            {
                target.DrawingDocumentExtended = null;
            }
            else
            {
                // The drawing document is created from the target's own factory and media manager,
                // so the copy never shares objects with the source.
                if (target.DrawingDocumentExtended == null)
                {
                    // this one is sharing the media manager of the target object
                    target.DrawingDocumentExtended = target.m_factory.CreateDrawingDocumentExtended(target.MediaManager);
                }
                // The factory may return no document. The drawing content is then left out of the
                // copy, but the derived copy still runs.
                if (target.DrawingDocumentExtended != null)
                {
                    this.DrawingDocumentExtended.DeepCopyTo(target.DrawingDocumentExtended);
                }
            }
            // Runs last, so derived classes see a target whose base members are already copied.
            DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Read and create the drawing document from an xml stream
        /// </summary>
        /// <param name="xmlReader">The xml stream</param>
        public void ReadXml(XmlReader xmlReader)
        {
            // The reader must already be on the "gdo" start element. Leading whitespace or
            // comments are passed over by IsStartElement.
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }

            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            this.ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Serialize the gdo into an xml document
        /// </summary>
        /// <param name="writer">The xml stream</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region IParentHood Implementation

        /// <summary>
        /// Returns the parent of the object
        /// </summary>
        public IParentHood Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Sets the parent of the object
        /// </summary>
        /// <param name="parent">The parent</param>
        public void SetParent(IParentHood parent)
        {
            m_parent = parent;
        }

        #endregion

        /// <summary>
        /// Implementation of <see cref="ILocalVisitable"/>.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            localToAssemblyVisitor.VisitGraphicDataOverlay(this);
        }

        #region Protected Properties

        /// <summary>
        /// Read and create the drawing document from an xml stream
        /// </summary>
        /// <param name="xmlReader">The xml stream</param>
        protected void FullReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Full reads and writes also include the elements of derived classes. The plain
            // embedded forms leave them out.
            this.ExtendedReadXmlAsEmbedded(xmlReader, true);
        }

        /// <summary>
        /// Serialize the gdo into an xml document
        /// </summary>
        /// <param name="writer">The xml stream</param>
        protected void FullWriteXmlAsEmbedded(XmlWriter writer)
        {
            this.ExtendedWriteXmlAsEmbedded(writer, true);
        }

        /// <summary>
        /// Derived classes should overwrite this function to deep copy their members to the target graphic data overlay
        /// </summary>
        /// <param name="target">The target</param>
        protected virtual void DerivedDeepCopyTo(GraphicDataOverlay target)
        {
        }

        /// <summary>
        /// Deserialize the derived gdo from an xml document
        /// </summary>
        /// <param name="xmlReader">The xml document</param>
        /// <returns>true if derived deserialization was possible, false if not</returns>
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {            
            return false;
        }

        /// <summary>
        /// Serialize the gdo into an xml document
        /// </summary>
        /// <param name="writer">The xml document</param>
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new GraphicDataOverlay.
        /// </summary>
        /// <param name="factory">The factory used to construct the members of the gdo</param>
        protected internal GraphicDataOverlay(IElementFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
            // Builds the media manager and a drawing document at construction, so both are
            // normally present before any copy or write.
            this.InitializeMembers(true);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Serialize the gdo into an xml document
        /// </summary>
        /// <param name="writer">The xml stream</param>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            this.ExtendedWriteXmlAsEmbedded(writer, false);
        }

        /// <summary>
        /// Read and create the drawing document from an xml stream
        /// </summary>
        /// <param name="reader">The xml stream</param>
        internal void ReadXmlAsEmbedded(XmlReader reader)
        {
            this.ExtendedReadXmlAsEmbedded(reader, false);
        }

        /// <summary>
        /// Clears the media manager and recreates the drawing document before reading, so any state
        /// loaded earlier is dropped. The loop reads children of the current element in any order
        /// until it reaches a non-start node, normally the parent's end tag.
        /// </summary>
        internal void ExtendedReadXmlAsEmbedded(XmlReader reader, bool fullRead)
        {            
            this.InitializeMembers(true);
            while (true)
            {
                if (reader.IsStartElement(GraphicDataOverlay.MEDIA_MANAGER_TAG_NAME))
                {
                    reader.ReadStartElement();
                    this.MediaManager.ReadXmlAsEmbedded(reader);
                    reader.ReadEndElement();
                }
                else if (reader.IsStartElement(GraphicDataOverlay.DRAWING_DOCUMENT_EXTENDED_TAG_NAME))
                {
                    if (this.DrawingDocumentExtended == null)
                    {
                        // The new document is built on this overlay's own media manager, so media
                        // read from "mm" is visible to it whichever of the two elements comes
                        // first.
                        this.DrawingDocumentExtended = m_factory.CreateDrawingDocumentExtended(this.MediaManager);
                        if (this.DrawingDocumentExtended == null)
                        {
                            // The factory may give no drawing document. The element is then
                            // skipped whole, so the reader stays on a sibling boundary.
                            reader.Skip();
                            continue;
                        }
                    }
                    reader.ReadStartElement();
                    this.DrawingDocumentExtended.ReadXml(reader);
                    reader.ReadEndElement();
                }
                else
                {
                    // Unknown elements go to the derived reader first, and only in a full read. If
                    // it returns true it must have consumed at least one node, or the loop never
                    // ends.
                    if (fullRead && this.DerivedReadXmlAsEmbedded(reader))
                    {
                        continue;
                    }
                    if (!reader.IsStartElement())
                    {
                        break;
                    }
                    // A non-start node that is not the end of the loop, such as text, also reaches
                    // this point through IsStartElement, which moves past it. Unknown start
                    // elements are skipped whole, so newer or foreign children are ignored.
                    reader.Skip();
                }
            }
        }
        /// <summary>
        /// Writes "mm" then "dde" with explicit end tags, which the reader expects as paired
        /// start and end elements. The "dde" element is left out when there is no drawing document.
        /// </summary>
        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {
            writer.WriteStartElement(GraphicDataOverlay.MEDIA_MANAGER_TAG_NAME);
            this.MediaManager.WriteXmlAsEmbedded(writer);
            writer.WriteFullEndElement();
            if (this.DrawingDocumentExtended != null)
            {
                writer.WriteStartElement(GraphicDataOverlay.DRAWING_DOCUMENT_EXTENDED_TAG_NAME);
                this.DrawingDocumentExtended.WriteXml(writer);
                writer.WriteFullEndElement();
            }

            // Derived elements are written only in a full save, and then after the base ones.
            // Reading them back needs a full read with a matching derived reader.
            if (fullSave)
            {
                this.DerivedWriteXmlAsEmbedded(writer);
            }
        }

        #endregion

        #region Private Properties

        private void InitializeMembers(bool createDrawingDoc)
        {
            if (this.m_factory == null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET);
            }

            // MediaManager
            if (this.MediaManager == null)
            {
                // The manager is created once and then only cleared. Its instance stays the same,
                // so documents built on it keep a valid reference.
                this.MediaManager = m_factory.CreateGDOMediaSourceManager();
            }
            else
            {
                this.MediaManager.Clear();
            }

            // DrawingDocument
            if (createDrawingDoc)
            {
                // The setter detaches the previous document, so a re-read leaves no stale parent
                // link.
                this.DrawingDocumentExtended = m_factory.CreateDrawingDocumentExtended(this.MediaManager);
            }
            else
            {
                this.DrawingDocumentExtended = null;
            }
        }
        #endregion
    }
}
