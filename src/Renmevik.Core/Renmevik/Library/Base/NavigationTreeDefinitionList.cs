namespace Renmevik.Library.Base
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A list of navigation tree definitions that owns its items; new items are built through the
    /// element factory held here.
    /// </summary>
    [DataContract]
    public class NavigationTreeDefinitionList : ListWithOwnership<NavigationTreeDefinition>
    {
        #region Fields/XML Schema
        internal const string TOP_ELEMENT_NAME = "ntdl";
        internal const string XSD_TYPE_NAME = "ntdl";
        
        private const string ITEM_ELEMENT_NAME = "i"; 
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        /// <summary>
        /// Type fragment only, without the schema wrapper and top element, so it can be embedded in
        /// a larger schema. Keep it in step with the type in LOCAL_SCHEMA.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
                                         "<xs:sequence>" +
                                              "<xs:element name='" + ITEM_ELEMENT_NAME + "' minOccurs='0' maxOccurs='unbounded' type='tns:ntd' nillable='true'/>" +
                                          "</xs:sequence>" +
                                       "</xs:complexType>";
        private const string LOCAL_SCHEMA = "<xs:schema " +
                                         "xmlns:tns='" + NAMESPACE + "' " +
                                         "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
                                         "targetNamespace='" + NAMESPACE + "' " +
                                         "elementFormDefault='qualified' " +
                                         "attributeFormDefault='unqualified'"
                                         + ">" +
                                         "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
                                         "<xs:sequence>" +
                                              "<xs:element name='" + ITEM_ELEMENT_NAME + "' minOccurs='0' maxOccurs='unbounded' type='tns:ntd' nillable='true'/>" +
                                          "</xs:sequence>" +
                                       "</xs:complexType>" +
                                                "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + XSD_TYPE_NAME + "' />" 
                                          + "</xs:schema>";
        #endregion Fields/XML Schema

        #region Private fields
        /// <summary>
        /// Builds the items created during copy and read. It is never null once constructed;
        /// DataContract deserialization skips constructors, so Deserializing sets it again.
        /// </summary>
        private IElementFactoryWeb m_factory;
        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Creates a new empty instance of this class
        /// </summary>
        public NavigationTreeDefinitionList() : this(DefaultFactory.Instance)
        {
        }

        #endregion Constructors

        #region Public Interface
        /// <summary>
        /// Complete value copy of this instance into the target instance given
        /// </summary>
        /// <param name="target">The target of this deep copy, cannot be null</param>
        public void DeepCopyTo(NavigationTreeDefinitionList target)
        {
            if (target == null) throw new ArgumentNullException("target argument is null in DeepCopyTo");

            // The target is emptied first, so a copy replaces its contents instead of appending to
            // them.
            target.Clear();
            foreach (NavigationTreeDefinition item in this)
            {
                // Each item is created by the target's factory, not this list's, so a derived
                // target receives items of its own element type.
                NavigationTreeDefinition newItem = target.m_factory.CreateNavigationTreeDefinition();
                item.DeepCopyTo(newItem);
                target.Add(newItem);
            }
			// Runs after the items are copied, so derived state is copied onto a target that is
			// already filled.
			DerivedDeepCopyTo(target);
        }

        
        #region List<Ntd> overrides
        /// <summary>
        /// Adds multiple <see cref="NavigationTreeDefinition"/>s to the underlying list
        /// </summary>
        /// <param name="itemList">The <see cref="NavigationTreeDefinition"/>s to be added</param>
        public void AddRange(IEnumerable<NavigationTreeDefinition> itemList)
        {
            // Each item goes through Add one at a time, so any ownership handling in the base list
            // applies to every element. A null itemList throws when it is enumerated.
            foreach (var item in itemList)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Copies all items managed in this <see cref="NavigationTreeDefinitionList"/> to a <see cref="NavigationTreeDefinition"/> array.
        /// The returned array is detached from the underlying list; adding or removing entries in the returned
        /// array will have no effect on this list.
        /// </summary>
        /// <returns>All NavigationTreeDefinitions as an array</returns>
        public NavigationTreeDefinition[] ToArray()
        {
            // Only the array is new; the elements are the same instances held by this list.
            NavigationTreeDefinition[] output = new NavigationTreeDefinition[Count];
            for (int i = 0; i < Count; i++)
            {
                output[i] = this[i];
            }
            return output;
        }

        #endregion

        #region Transfer to/from bytes, using binary xml format

        /// <summary>
        /// Creates a copy of this <see cref="NavigationTreeDefinitionList"/> and returns it as a byte array
        /// </summary>
        /// <returns>the serialized version of this</returns>
        public byte[] ToBytes()
        {
            MemoryStream dataStream = new MemoryStream();
            XmlWriterSettings writeSettings = new XmlWriterSettings();
            writeSettings.ConformanceLevel = ConformanceLevel.Document;
            writeSettings.Encoding = System.Text.Encoding.UTF8;
            // The writer must be flushed before ToArray, or buffered output would be missing from
            // the returned bytes.
            XmlWriter writer = XmlWriter.Create(dataStream, writeSettings);
            try
            {
                WriteXml(writer);
                writer.Flush();
                // The return value is taken before the finally block closes the writer, so the
                // flush just above must stay before this line.
                return dataStream.ToArray();

            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// Replaces the entire content of this <see cref="NavigationTreeDefinitionList"/>
        /// with the serialized values given.
        /// </summary>
        /// <param name="data">the <see cref="NavigationTreeDefinitionList"/> state to replace the current state, cannot be null or zero length</param>
        public void FromBytes(byte[] data)
        {
            // An empty array is rejected here, before the reader ever sees it.
            if (data == null || data.Length == 0) throw new ArgumentException("data parameter is null or length == 0 in KeywordManager.Frombytes");
            // The stream is opened read-only over the caller's array, so the parser cannot change
            // it.
            MemoryStream dataStream = new MemoryStream(data, false);
            XmlReaderSettings readSettings = new XmlReaderSettings();
            readSettings.ConformanceLevel = ConformanceLevel.Document;
            XmlReader reader = XmlReader.Create(dataStream, readSettings);
            try
            {
                // ReadXml clears the list first, so a successful read replaces the whole contents.
                // If it fails partway, the list keeps the items read so far.
                ReadXml(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        #endregion Transfer to/from bytes, using binary xml format

        #region Search for segment source

        /// <summary>
        /// Walks the <see cref="NavigationTreeDefinition"/>s in this <see cref="NavigationTreeDefinitionList"/> looking
        /// for one that has a search in segment source
        /// </summary>
        public bool HasSearchInSegmentSource()
        {
            // Stops at the first item that reports true; an empty list returns false.
            foreach (NavigationTreeDefinition item in this)
            {
                if (item.HasSearchInSegmentSource())
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Search for segment source

        #region 'DataContract' serialization support

        /// <summary>
        /// Constructors do not run under DataContract deserialization, so the factory would
        /// otherwise stay null and later reads or copies would fail.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
        }


        #endregion DataContract serialization support

        #endregion Public Interface
		
        #region Protected Interface
        /// <summary>
        /// Constructor helper, to set the element/type factory, cannot be null
        /// </summary>
        protected internal NavigationTreeDefinitionList(IElementFactoryWeb factory)
        {
            // A null factory is refused here so later item creation never has to check for it.
            if (factory == null) throw new ArgumentNullException();
            m_factory = factory;
        }

        /// <summary>
        /// Callback for derived classes to accept a visitor of this <see cref="NavigationTreeDefinitionList"/>
        /// </summary>
        /// <param name="localToAssemblyVisitor">Visitor of this <see cref="NavigationTreeDefinitionList"/></param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
            
        }

        /// <summary>
        /// Callback for derived classes to accept a copy of this <see cref="NavigationTreeDefinitionList"/>
        /// </summary>
        /// <param name="target">Target to be copied to, not null</param>
        protected virtual void DerivedDeepCopyTo(NavigationTreeDefinitionList target)
		{
			
		}

        #endregion Protected Interface
        #region XML Serialization for library (SchemaProvider.LIBRARY_CORE_BASE_1_4_5)

        public void ReadXml(XmlReader xmlReader)
        {
            // The top element must be the current start element; any other content fails at once
            // instead of being skipped.
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement();
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            // A full end element is written even for an empty list, giving an open/close pair
            // rather than a self-closed tag.
            writer.WriteFullEndElement();
        }



        /// <summary>
        /// API as other WriteXmlAsEmbedded with same parameter list
        /// </summary>
        public void WriteXmlAsEmbedded(XmlWriter writer)
        {
            foreach (NavigationTreeDefinition item in this) 
            {
                writer.WriteStartElement(ITEM_ELEMENT_NAME);

                item.WriteXmlAsEmbedded(writer);

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// API as other ReadXmlAsEmbedded with same parameter list
        /// </summary>
        public void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Clearing first makes reading a replacement of the contents rather than an addition
            // to them.
            Clear(); // in case already having something

            // Item elements are read only while they come first; once another element appears, any
            // item elements after it are skipped with the unknown nodes below.
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();

                NavigationTreeDefinition ntd = m_factory.CreateNavigationTreeDefinition();
                ntd.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();

                Add(ntd);
            }

            // Unknown child elements are skipped so that newer data can still be read. The loop
            // stops at our end tag, which ReadXml then consumes.
            while (xmlReader.IsStartElement())	// skip unknown nodes inside ourselves
            {
                xmlReader.Skip();
            }

        }

        #endregion XML Serialization for library (SchemaProvider.LIBRARY_CORE_BASE_1_4_5)


    }
}
