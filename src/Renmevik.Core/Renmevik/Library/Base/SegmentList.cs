/*
 * Holds an ordered list of Segment items and handles deep copy, XML reading and writing, visitor
 * traversal and reference-id reconciliation by passing each operation to every segment in list
 * order. New segments come from an element factory, so a derived factory can supply derived
 * segment types. Copying, XML handling and visiting each end with a protected virtual Derived*
 * hook that subclasses override to add their own data. The XML hooks run only when the full-save
 * or full-read flag is set.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.IO;
    using System.Collections.Generic;
    using System.Collections;

    public class SegmentList :
        ListWithOwnership<Segment>,
        IParentHood, ILocalVisitable
    {
        private const String NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const String TOP_ELEMENT_NAME = "sl";
        internal const string XSD_TYPE_NAME = "sl";
        private const String ITEM_ELEMENT_NAME = "s";
        /// <summary>
        /// The complex type alone, without the schema wrapper and top-level element declaration
        /// that LOCAL_SCHEMA adds around the same text.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='sl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='s' nillable='true' type='tns:s' /></xs:sequence></xs:complexType>";
        private const String LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='sl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='s' nillable='true' type='tns:s' /></xs:sequence></xs:complexType><xs:element name='sl' nillable='true' type='tns:sl' /></xs:schema>";
        /// <summary>
        /// Creates the Segment instances that DeepCopyTo and XML reading put into the list; set
        /// once by the constructor, which rejects null.
        /// </summary>
        private IElementFactory m_factory;

        public SegmentList()
            : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Replaces the target's content. The target is cleared first, then gets one new segment
        /// per source segment, made by the target's own factory so the copy keeps the target's
        /// element types. Each new segment is added before it is filled, and derived data is copied
        /// last through DerivedDeepCopyTo.
        /// </summary>
        public void DeepCopyTo(SegmentList target)
        {
            if (target == null) throw new ArgumentNullException();
            target.Clear();
            foreach (Segment segment in this)
            {
                Segment copiedSegment = target.m_factory.CreateSegment();
                target.Add(copiedSegment);
                segment.DeepCopyTo(copiedSegment);
            }
            DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Parses LOCAL_SCHEMA, adds it to the caller's set with a URL resolver, and returns the
        /// qualified name of the top 'sl' element.
        /// </summary>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Expects the reader on an 'sl' start element. IsEmptyElement must be read before
        /// ReadStartElement moves past the node. An empty element has no end tag, so that case
        /// clears the list and returns without calling ReadEndElement.
        /// </summary>
        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            bool isEmpty = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            if (isEmpty)
            {
                Clear();
                return;
            }
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            ExtendedWriteXmlAsEmbedded(writer, false);
        }

        /// <summary>
        /// Writes one 's' wrapper per segment in list order and lets each segment write its content
        /// inside it; derived data follows the items only when fullSave is true.
        /// </summary>
        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, Boolean fullSave)
        {
            foreach (Segment segment in this)
            {
                writer.WriteStartElement(ITEM_ELEMENT_NAME);
                segment.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }
            if (fullSave)
            {
                DerivedWriteXmlAsEmbedded(writer);
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        /// <summary>
        /// Clears the list, then reads consecutive 's' elements, building each segment from the
        /// factory before adding it. Reading stops at the first node that is not an item start tag
        /// and leaves the reader there for the caller; the hook's return value is ignored here.
        /// </summary>
        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, Boolean fullRead)
        {
            Clear();
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);
                Segment segment = m_factory.CreateSegment();
                segment.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                xmlReader.ReadEndElement();
                Add(segment);
            }
            if (fullRead)
            {
                DerivedReadXmlAsEmbedded(xmlReader);
            }
        }

        /// <summary>
        /// Visits segments in list order, then gives subclasses a turn through DerivedAccept.
        /// </summary>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            foreach (Segment segment in this)
            {
                segment.Accept(localToAssemblyVisitor);
            }
            DerivedAccept(localToAssemblyVisitor);
        }

        /// <summary>
        /// Throws ArgumentNullException on a null factory, since copying and reading both create
        /// segments through it.
        /// </summary>
        protected internal SegmentList(IElementFactory factory)
        {
            if (factory == null) throw new ArgumentNullException();
            m_factory = factory;
        }

        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        protected virtual void DerivedDeepCopyTo(SegmentList target)
        {
        }

        /// <summary>
        /// Returns whether an element was consumed; the base reads nothing and returns false.
        /// </summary>
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            return false;
        }

        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }

        /// <summary>
        /// Passes the same queue to every segment in list order, so each segment works on the queue
        /// as the previous segment left it.
        /// </summary>
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            foreach (Segment segment in this)
            {
                segment.ReconcileReferenceIdsForDC(ref input, generate);
            }
        }
    }
}
