using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Runtime.Serialization;


namespace Renmevik.Library.Base
{
    /// <summary>
    /// List of AudioComment instances. 
    /// </summary>
    [XmlSchemaProvider("GetSchema")]
    [DataContract]
    public class AudioCommentList : ListWithOwnership<AudioComment>, ILocalVisitable, IParentHood
    {
        /// <summary>
        /// XSD type name; it matches the complexType name declared in LOCAL_SCHEMA_CORE.
        /// </summary>
        internal const string XSD_TYPE_NAME = "AudioCommentList";
        internal const string TOP_ELEMENT_NAME = "acl";
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        private const string ITEM_ELEMENT_NAME = "c";
        /// <summary>
        /// Each item is a 'c' element of type tns:AudioComment, so the AudioComment schema must be
        /// in the same schema set for this type to resolve.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            @"<xs:complexType name='AudioCommentList'>" +
            @"<xs:sequence>" +
            @"<xs:element minOccurs='0' maxOccurs='unbounded' name='c' nillable='true' type='tns:AudioComment' />" +
            @"</xs:sequence>" +
            @"</xs:complexType>";

        private const string LOCAL_SCHEMA =
            @"<xs:schema elementFormDefault='qualified' targetNamespace='" + AudioCommentList.NAMESPACE + "' xmlns:tns='" + AudioCommentList.NAMESPACE + "' xmlns:xs='http://www.w3.org/2001/XMLSchema' >" +
            AudioCommentList.LOCAL_SCHEMA_CORE +
            @"<xs:element name='" + AudioCommentList.TOP_ELEMENT_NAME + "' nillable='true' type='tns:AudioCommentList' />" +
            @"</xs:schema>";
        private IElementFactory m_factory;

        #region Constructor
        /// <summary>
        /// Creates a new instance of list
        /// </summary>
        public AudioCommentList()
                : this(DefaultFactory.Instance)
        {
        }
        #endregion
        #region deep copy
        /// <summary>
        /// Replaces the target's contents with copies of this list's comments, in the same order,
        /// then lets derived classes copy their extra state.
        /// </summary>
        public void DeepCopyTo(AudioCommentList target)
        {
            if (target == null)
            {
                throw new ArgumentNullException();
            }

            // Existing target items are discarded first, so copying into a list that was used
            // before leaves no stale comments.
            target.Clear();

            foreach (AudioComment ac in this)
            {
                // The target's factory builds each new item, so a derived target gets its own
                // derived comment type rather than this list's type.
                AudioComment newAudio = target.m_factory.CreateAudioComment();

                // Each item is added to the target before its contents are copied.
                // AudioComment.DeepCopyTo copies only the name and URL, never the reference id, so
                // any id the new item has comes from being added.
                target.Add(newAudio);
                ac.DeepCopyTo(newAudio);
            }

            // Runs after all items are copied, so overrides can rely on the target already holding
            // its comments.
            this.DerivedDeepCopyTo(target);
        }

        #endregion
        /// <summary>
        /// DataContract deserialization does not run constructors, so without this the factory
        /// would be null and the XML read path would fail when it creates items.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
        }

        #region ILocalvisitable
        /// <summary>
        /// Synchronously and sequentially visits all values in the list via <see cref="ILocalVisitable.Accept(ILocalVisitor)"/> then calls the ILocalvisitable
        /// extension <see cref="DerivedAccept(ILocalVisitor)"/> method.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            // Every item must implement ILocalVisitable; otherwise the cast throws
            // InvalidCastException.
            foreach (object o in this)
                ((ILocalVisitable)o).Accept(localToAssemblyVisitor);

            this.DerivedAccept(localToAssemblyVisitor);
        }

        /// <summary>
        /// Extension point for <see cref="ILocalVisitable"/>.  When redefining this class, redefine this protected method.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }
        #endregion

        // Need to include the top-level namespace for external consumers of this schema
        // (which is anything besides this class)
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // The schema text is parsed again on every call, and the top-level element is added to
            // the given set so that outside consumers can resolve 'acl'.
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(XSD_TYPE_NAME, AudioCommentList.NAMESPACE);
        }

        #region IXmlSerializable Members
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(AudioCommentList.TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Expects a wrapper element around 'acl'. Both are consumed, so the reader ends just past
        /// the wrapper's end tag.
        /// </summary>
        public void ReadXml(XmlReader xmlReader)
        {
            string readerType = xmlReader.LocalName;

            // Consumes the outer wrapper element, whatever its name.
            xmlReader.ReadStartElement();

            if (!xmlReader.IsStartElement(AudioCommentList.TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", AudioCommentList.TOP_ELEMENT_NAME));
            }
            
            bool isEmptyList = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(AudioCommentList.TOP_ELEMENT_NAME);

            this.ReadXmlAsEmbedded(xmlReader);

            if (!isEmptyList)
                xmlReader.ReadEndElement();
            // The first call closes 'acl' and the second closes the outer wrapper opened above.
            xmlReader.ReadEndElement();
        }
        #endregion

        #region Internal read/write as opposed to IXmlSerializable read/to
        /// <summary>
        /// The compact form writes only the items. Derived data is written only by
        /// ExtendedWriteXmlAsEmbedded with fullSave set.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            this.ExtendedWriteXmlAsEmbedded(writer, false);
        }

        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {
            foreach (AudioComment audioComment in this)
            {
                writer.WriteStartElement(AudioCommentList.ITEM_ELEMENT_NAME);
                audioComment.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            // Derived data follows all 'c' items, so the matching read handles it after the item
            // loop ends.
            if (fullSave)
                DerivedWriteXmlAsEmbedded(writer);
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            this.ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Reading replaces the list's contents instead of appending to them.
            this.Clear();

            // Stops at the first element that is not 'c', or at an end tag. An empty list reads as
            // zero items with no error.
            while (xmlReader.IsStartElement(AudioCommentList.ITEM_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(AudioCommentList.ITEM_ELEMENT_NAME);

                AudioComment ac = m_factory.CreateAudioComment();
                ac.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                xmlReader.ReadEndElement();
                // The item is added only after it has been fully read.
                this.Add(ac);
            }

            if (fullRead)
                DerivedReadXmlAsEmbedded(xmlReader);
        }

        /// <summary>
        /// Likely candidate for externalization.
        /// </summary>
        /// <param name="idGenerator">The id generator passed on to every audio comment of the list.</param>
        internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
        {
            foreach (AudioComment audio in this)
            {
                audio.PropagateChangeReferenceIds(idGenerator);
            }
        }
        #endregion

        #region ReferenceIds for Data Copy. Modifies the queue and consumes all the element in it.
        /// <summary>
        /// Visits the items in list order. The same order must be used for the enqueue pass and the
        /// dequeue pass, or ids land on the wrong comments.
        /// </summary>
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            foreach (AudioComment audio in this)
            {
                audio.ReconcileReferenceIdsForDC(ref input, generate);
            }
        }
        #endregion

        #region Protected

        /// <summary>
        /// For derived classes to pass their element factory to the base
        /// </summary>
        /// <param name="factory"></param>
        protected internal AudioCommentList(IElementFactory factory)
        {
            // Derived classes must supply a factory; null is rejected here rather than failing
            // later when items are created.
            if (factory == null)
            {
                throw new ArgumentNullException();
            }

            m_factory = factory;
        }

        /// <summary>
        /// Element factory for derived classes
        /// </summary>
        protected IElementFactory ElementFactory
        {
            get
            {
                return m_factory;
            }
        }

        /// <summary>
        /// A derived class which adds properties should override this to copy them to the target.
        /// </summary>
        /// <param name="target"></param>
        protected virtual void DerivedDeepCopyTo(AudioCommentList target)
        {
        }


        /// <summary>
        /// A derived class which adds properties should override this to define their string representation
        /// </summary>
        /// <returns>IsProcessed</returns>
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            return false;
        }

        /// <summary>
        /// A derived class can decide to add an optional overriden method
        /// to write xml data that is not specified in the base
        /// </summary>
        /// <param name="writer">the XML stream writer</param>
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }
        #endregion
    }
}
