using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic; // RequiresDCP
#region Using Directives

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// the list of scenes, with all the utilitiy to import or export it to DCP
    ///
    /// </summary>
    public class SceneList : ListWithOwnership<Scene>, IParentHood, ILocalVisitable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public SceneList()
            : this(DefaultFactory.Instance)
        {
        }

        // Proteced constructor that initializes the internal factory instance
        protected internal SceneList(IElementFactory factory)
        {
            // A factory is required because every Scene this list creates, on copy or on read,
            // comes from it.
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
        }

        #endregion //Constructors

        #region Public Methods

        /// <summary>
        /// Scans all the DeviceTracks in all the scenes for a track containing a use
        /// of the provided media.
        /// </summary>
        /// <param name="media">the media to look for</param>
        /// <returns>The first DeviceTrack instance with a use of the media, null otherwise</returns>
        /// <remarks>This method does a deep comparison using Equals on all the Media instances</remarks>
        public DeviceTrack FindFirstDeviceTrackUsing(Media media)
        {
            // will avoid an AV in case of user's mistake
            if (media == null)
            {
                // A null media matches nothing, so the search is skipped and null returned instead
                // of throwing.
                return null;
            }

            // Go through all performance tracks and detect the first containing
            // the media
            foreach (Scene scene in this)
            {
                // Returns at the first track found, so scenes later in the list are never scanned
                // once a match exists.
                DeviceTrack deviceTrack = scene.DeviceTracks.FindFirstUsing(media);
                if (deviceTrack != null)
                {
                    return deviceTrack;
                }
            }

            return null;
        }



        /// <summary>
        /// Locate the first use of the provided media in the SceneList (by performing
        /// a DEEP comparison WITH Equals).
        /// </summary>
        /// <param name="media">The media to lookup</param>
        /// <returns>The first matching TrimmedMedia or null if no match found</returns>
        public TrimmedMedia LocateFirstMediaUse(Media media)
        {
            // The goal here is to perform a DEEP comparison
            foreach (Scene scene in this)
            {
                // Walks scenes, then their device tracks, then each track's media list, returning
                // the first use in that nesting order.
                foreach (DeviceTrack deviceTrack in scene.DeviceTracks)
                {
                    foreach (TrimmedMedia trimmedMedia in deviceTrack.MediaList)
                    {
                        // Use standard compare
                        if (media == trimmedMedia.Media)
                        {
                            return trimmedMedia;
                        }
                    }
                }
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Creates a contents only copy of this List
        /// </summary>
        /// <param name="target">the target where to copy to</param>
        /// <returns>a deep copy (ie. including all the contents) of current instance</returns>
        public void DeepCopyTo(SceneList target, MediaMapper mediaMapper)
        {
            // The source is never null here, but copying into nothing has no meaning, so a missing
            // target is rejected.
            if (target == null)
            {
                throw new ArgumentNullException();
            }

            // Reset content
            target.Clear();

            // Iterate
            foreach (Scene rhs in this)
            {
                // The scene comes from the target's factory, not this list's, so a derived target
                // gets its own scene type.
                Scene lhs = target.m_factory.CreateScene();
                // The scene is added before its contents are copied, so it already has its owner
                // while the copy runs.
                target.Add(lhs);
                rhs.DeepCopyTo(lhs, mediaMapper);
            }

            // Derived lists copy their extra state last, after every scene is in place in the
            // target.
            DerivedDeepCopyTo(target);
        }

        #endregion //Public Methods

        #region IXmlSerializable Members

        #region Static Serialization

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const string TOP_ELEMENT_NAME = "sl";
        internal const string XSD_TYPE_NAME = "sl";
        private const string ITEM_ELEMENT_NAME = "s";

        /// <summary>
        /// The item element 's' refers to the segment-named type 'tns:s', so both types must be in
        /// the same schema set for this to resolve.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='sl'>" +
                "<xs:sequence>" +
                    "<xs:element minOccurs='0' maxOccurs='unbounded' name='s' nillable='true' type='tns:s' />" +
                "</xs:sequence>" +
            "</xs:complexType>";

        private const string LOCAL_SCHEMA =
            "<xs:schema " +
                "xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' " +
                "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
                "targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' " +
                "elementFormDefault='qualified' " +
                "attributeFormDefault='unqualified'>" +
                LOCAL_SCHEMA_CORE +
                "<xs:element name='sl' nillable='true' type='tns:sl' />" +
            "</xs:schema>";

        // Adds the XSD for the embedded class to the provided schema set and returns the
        // qualified name of the type XSD.
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // Create a schema from the defition as string
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

            // This is necessary to make sure schemaLocation work
            schemaSet.XmlResolver = new XmlUrlResolver();

            // Add it to the schema set
            schemaSet.Add(schema);

            // Return the qualified name for the XSD
            return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
        }

        #endregion //Static Serialization

        #region IXmlSerializable implementation

        // Serialization data

        public void WriteXml(XmlWriter writer)
        {
            // Wraps the list in its own 'sl' element; the embedded form writes only the 's' items,
            // with no wrapper.
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public void ReadXml(XmlReader xmlReader)
        {
            // Rejects input that does not start at 'sl' before consuming anything, so the reader
            // is left where it was.
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format(CultureInfo.InvariantCulture, "Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }

            bool isEmpty = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            if (isEmpty)
            {
                Clear();
            }
            else
            {
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
        }

        #endregion // IXmlSerializable implementation

        #region Serialization

        // Serializes the SceneList as an embedded XML entity (within another parent entity)
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Plain serialization never writes derived data; only the extended call with fullSave
            // set does.
            ExtendedWriteXmlAsEmbedded(writer, false);
        }

        // Deserializes the SceneList from an embedded XML entity
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        /// <summary>
        /// Deserializes the SceneList from an embedded XML entity
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <param name="fullRead"></param>
        public void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Start Fresh
            Clear();

            // Serialize our own add-ons
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
            {
                // Each 's' wrapper is consumed here, and the scene reads only the contents inside
                // it.
                xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);

                // Create a scene instance
                Scene scene = m_factory.CreateScene();
                // Added before reading, so the scene already has its owner while it deserializes.
                Add(scene);

                // Let the scene read its data
                scene.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

                // An 's' left with unread child content makes this call fail, so the scene reader
                // must consume everything it does not skip.
                xmlReader.ReadEndElement();
            }

            if (fullRead)
            {
                // Derived data is read only after all 's' items, matching the write order in
                // ExtendedWriteXmlAsEmbedded.
                DerivedReadXmlAsEmbedded(xmlReader);
            }
        }

        /// <summary>
        /// Serializes the SceneList as an embedded XML entity
        /// </summary>
        /// <param name="writer"></param>
        public void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {
            // Serialize our own add-ons
            foreach (Scene who in this)
            {
                // The item wrapper is written here, not by the scene, mirroring the read loop.
                writer.WriteStartElement(ITEM_ELEMENT_NAME);
                who.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (fullSave)
            {
                // Derived data comes after all items; the read side expects it at the same place.
                DerivedWriteXmlAsEmbedded(writer);
            }
        }
        #endregion //Serialization

        #endregion //IXmlSerializable Members

        #region ILocalVisitable Members

        /// <summary>
        /// Executes the local visitor pattern
        /// </summary>
        /// <param name="localToAssemblyVisitor">The visitor that needs to be executed</param>
        /// <remarks>This method is called by the leafs of the container class,
        /// e.g. all the subelement of the scene list, so that the foreach on the elements
        /// systematically calls the accept function of the assembly. To visit the current class,
        /// visit the editor providing a copy of the current class. Please note, the ILocalVisitor makes copy
        /// of the current class</remarks>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            // Invoke the accept operator on all the scenes of the list (leafs)
            foreach (Scene scene in this)
            {
                // Scenes are visited before the list's own derived content.
                scene.Accept(localToAssemblyVisitor);
            }

            // Visit all the properties of this class
            DerivedAccept(localToAssemblyVisitor);
        }

        #endregion //ILocalVisitor Members

        #region Internal Properties

        // Internal access to the factory member
        protected IElementFactory ElementFactory
        {
            get { return m_factory; }
        }

        #endregion // Internal Properties

        #region New Virtual Methods

        /// <summary>
        /// Accepts a local visitor object that sees all the object available to it. Calls
        /// a method of the visitor interface that sees all the objects
        /// </summary>
        /// <param name="localToAssemblyVisitor">A visitor object that acts on all the local objects</param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        // Virtual function to perform the deep copy
        protected virtual void DerivedDeepCopyTo(SceneList target)
        {
        }

        // Virtual function to perform the deserialization
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // False means the derived class consumed nothing.
            return false;
        }

        // Virtual function to perform the serialization
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }

        #endregion //New Virtual Methods

        #region DCP Support

        // Conciliate all the reference ids in the segment and all its sub-objects
        // Used only for DCP behavior
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            // All scenes share one queue in list order, so a read pass must see the scenes in the
            // same order as the write pass that filled it.
            foreach (Scene who in this)
            {
                who.ReconcileReferenceIdsForDC(ref input, generate);
            }
        }

        #endregion //DCP Support

        #region Private Members

        // Hook to the provided factory object
        private IElementFactory m_factory;

        #endregion //Private Members

    }
}
