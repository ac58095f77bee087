/* ****************************************************
 * MarkerList
 * 
 * Contains class MarkerList.  MarkerList is a List of Markers and the methods for it.  The class
 * MarkerList is a ListWithOwnership of Markers.
 */

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// <para>This class represents a list of Markers.  A MarkerList manages the ownership for itself and its items.</para>
    /// </summary>
    public class MarkerList : ListWithOwnership<Marker>, IParentHood, ILocalVisitable
    {
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        /// <summary>
        /// Element names
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "ml";
        internal const string XSD_TYPE_NAME = "ml";

        const string ITEM_ELEMENT_NAME = "m";

        /// <summary>
        /// Schema
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
        "<xs:complexType name='ml'><xs:sequence>"
        + "<xs:element minOccurs='0' maxOccurs='unbounded' name='m' nillable='true' type='tns:mk' />"
        + "</xs:sequence></xs:complexType>";


        private const string LOCAL_SCHEMA =
        "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' "
        + "targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' "
        + "attributeFormDefault='unqualified'>"
		+"<xs:complexType name='ml'><xs:sequence>"
        + "<xs:element minOccurs='0' maxOccurs='unbounded' name='m' nillable='true' type='tns:mk' />"
        + "</xs:sequence></xs:complexType>"

		+ "<xs:element name='ml' nillable='true' type='tns:ml' />"

		+ "</xs:schema>";


        /// <summary>
        /// the factory used to create new object
        /// </summary>
        private IElementFactory m_factory;

        /// <summary>
        /// Creates a new instance of a MarkerList and initialized the factory.
        /// </summary>
        public MarkerList()
            : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Copies itself and all its sub-objects to another MarkerList object.
        /// </summary>
        /// <param name="target">MarkerList to copy to</param>
        /// <remarks>Throws an ArgumentNullException if the target is null.</remarks>
        public void DeepCopyTo(MarkerList target)
        {
            if (target == null)
            {
                throw new ArgumentNullException();
            }            
            
            // The target is emptied first, so copying a list onto itself leaves it empty.
            target.Clear();

            foreach(var srcMarker in this)
            {
                // Each copy is created by the target's factory and added before copying, so it is
                // owned by the target list while its fields are filled.
                Marker dstMarker = target.m_factory.CreateMarker();
                target.Add(dstMarker);
                
                srcMarker.DeepCopyTo(dstMarker);
            }

            DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Constructor used by element factories.
        /// </summary>
        /// <remarks>Throws an ArgumentNullException if the factory is null.</remarks>
        protected internal MarkerList(IElementFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
        }

        /// <summary>
        /// Lets derived classes accept the visitor.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        /// <summary>
        /// Copies itself and all its sub-objects to another MarkerList object.
        /// Protected overridable version
        /// </summary>
        /// <param name="target">MarkerList to copy to</param>
        protected virtual void DerivedDeepCopyTo(MarkerList target)
        {
        }

        /// <summary>
        /// Deserializes the MarkerList in a derived class.  This method is called at the end of the ReadXml method.
        /// </summary>
        /// <param name="xmlReader">Reader to read type from.</param>
        /// <returns>True if derived object was serialized.</returns>
        protected virtual bool DerivedReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            return false;
        }

        /// <summary>
        /// Serializes derived data for derived classes.  This method is called at the end of derived WriteXmlAsEmbedded.
        /// </summary>
        protected virtual void DerivedWriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
        }

        /// <summary>
        /// Provides the XmlQualifiedName (a tuple of string name and string namespace) of the MarkerList,
        /// so that it can be found/retrieved from other XSD schemas correcly.
        /// </summary>
        /// <param name="schemaSet"></param>
        /// <returns></returns>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
        }

        /// <summary>
        /// Implements IXmlSerializable.WriteXml.  This calls WriteXmlAsEmbedded to serialize the object in a common format.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Not supported; use the static GetSchema instead.
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException(
                "IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Implements IXmlSerializable.ReadXml.  This calls ReadXmlAsEmbedded to deserialize a typical element in a common way.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                bool isEmpty = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
                if (isEmpty)
                {
                    Clear();
                }
                else
                {
                    this.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
            }
            else
            {
                throw new System.Xml.XmlException(
                    string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
        }

        /// <summary>
        /// Serializes the marker list to XML as the ml type, but without the enclosing element.
        /// </summary>
        internal void WriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
            ExtendedWriteXmlAsEmbedded(writer, false);
        }

        /// <summary>
        /// Serializes the marker list to XML as the ml type, but without the enclosing element.
        /// </summary>
        internal void ExtendedWriteXmlAsEmbedded(System.Xml.XmlWriter writer, bool fullSave)
        {
            //Write each marker
            foreach (var marker in this)
            {
                writer.WriteStartElement(ITEM_ELEMENT_NAME);
                // Items are always written with the plain form, so a marker's derived data is
                // never saved through the list even on a full save.
                marker.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }

            //derived class's stuff
            if(fullSave)
            {
                DerivedWriteXmlAsEmbedded(writer);
            }
        }

        /// <summary>
        /// Deserializes the marker list as the ml type, without the enclosing element.
        /// </summary>
        /// <param name="xmlReader">Reader to read type from.</param>
        //it's ok for ml to be empty, then it shouldn't have any sub-data.
        internal void ReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        /// <summary>
        /// Deserializes the marker list as the ml type, without the enclosing element.
        /// </summary>
        /// <param name="xmlReader">Reader to read type from.</param>
        /// <param name="fullRead">True to let derived classes read their data.</param>
        //it's ok for ml to be empty, then it shouldn't have any sub-data.
        internal void ExtendedReadXmlAsEmbedded(System.Xml.XmlReader xmlReader, bool fullRead)
        {
            Clear();

            //Read each marker
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
            {
                //Important:
                xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);//detect m

                //but instantiate to create this marker
                Marker marker = m_factory.CreateMarker();
                // Markers are read with the plain form, so their derived data is skipped even when
                // fullRead is true.
                marker.ReadXmlAsEmbedded(xmlReader);

                //Important:
                xmlReader.ReadEndElement();
                // The marker is added only after it is fully read, so a read error leaves earlier
                // markers in the list and none half built.
                Add(marker);
            }

            //derived class's stuff
            if(fullRead)
            {
                // The return value is ignored; derived data must directly follow the last m
                // element.
                DerivedReadXmlAsEmbedded(xmlReader);
            }
        }
        /// <summary>
        /// Accept another visitor, "walk down" the class hierarchy giving the visitor direct access.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            //walk down the tree (preorder)
            foreach(var obj in this)
            {
                // Each marker is visited in list order with its own children before the next; the
                // list itself is not passed to the visitor.
                obj.Accept(localToAssemblyVisitor);
            }
            DerivedAccept(localToAssemblyVisitor);
        }
    }

}
