/*
 * Records who authored an item (a numeric user id and an optional name) and when it was created
 * and last modified, and reads and writes that record as compact XML. Construction and every
 * embedded read start with InitializeMembers, so a fresh signature has NO_USER_ID, an empty name
 * and both dates set to the current UTC time. WriteXml and ReadXml wrap the fields in the top
 * element, while the internal embedded methods emit or consume only the child elements, so an
 * owner can nest them under its own element. Derived classes extend copying and the extended
 * read/write paths through three protected virtual hooks, which the extended methods call only
 * when their flag is true. Ordering and equality use the user id, then the creation date, then the
 * modified date; the user name plays no part in either.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Renmevik.Library.Base
{
    [DataContract]
    public class AuthorSignature : IOwnership, IParentHood, IComparable<AuthorSignature>, IEquatable<AuthorSignature>
    {
        #region Public API

        /// <summary>
        /// Default User ID to be used when no account is available. 
        /// The 'UserId' property of the user signature will be set 
        /// to this value if the current library does not have any
        /// account associated with it.
        /// </summary>
        public const long NO_USER_ID = 0;

        public AuthorSignature()
            : this( DefaultFactory.Instance )
        {
        }

        protected internal AuthorSignature( IElementFactory factory )
        {
            InitializeMembers();
        }

        /// <summary>
        /// Gets and sets the user ID (unique for any Renmevik account)
        /// </summary>
        [DataMember]
        public long UserId
        {
            get
            {
                return m_userId;
            }
            set
            {
                m_userId = value;
            }
        }

        /// <summary>
        /// Gets and sets the user name.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get
            {
                return m_username;
            }
            set
            {
                m_username = value;
            }
        }

        /// <summary>
        /// Gets or sets the creation date
        /// </summary>
        [DataMember]
        public DateTime CreationDate
        {
            get
            {
                return m_creationDate;
            }
            set
            {
                m_creationDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the modification date
        /// </summary>
        [DataMember]
        public DateTime ModifiedDate
        {
            get
            {
                return m_modifiedDate;
            }
            set
            {
                m_modifiedDate = value;
            }
        }

        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }

        public void SetParent( IParentHood parent )
        {
            m_parent = parent;
        }

        /// <summary>
        /// Copies the four data fields and then lets a derived class copy its own state. The
        /// target's parent is left unchanged, so a copy never moves ownership.
        /// </summary>
        public void DeepCopyTo( AuthorSignature target )
        {
            if ( target == null )
            {
                throw new ArgumentNullException();
            }

            target.UserId = this.UserId;
            target.UserName = this.UserName;
            target.CreationDate = this.CreationDate;
            target.ModifiedDate = this.ModifiedDate;

            DerivedDeepCopyTo( target );
        }

        /// <summary>
        /// Only the user id is compared, so two signatures by the same user with different dates
        /// still count as the same user. The target must not be null.
        /// </summary>
        public bool IsSameUserAs( AuthorSignature target )
        {
            return this.UserId == target.UserId;
        }

        /// <summary>
        /// Sort key is (UserId, CreationDate, ModifiedDate) in that priority. For example, id 5
        /// sorts before id 7 whatever the dates are; with equal ids and equal creation dates, the
        /// earlier ModifiedDate gives -1.
        /// </summary>
        public int CompareTo( AuthorSignature other )
        {
            if ( this.UserId < other.UserId )
            {
                return -1;
            }
            if ( this.UserId > other.UserId )
            {
                return 1;
            }

            if ( this.CreationDate < other.CreationDate )
            {
                return -1;
            }
            if ( this.CreationDate > other.CreationDate )
            {
                return 1;
            }

            if ( this.ModifiedDate < other.ModifiedDate )
            {
                return -1;
            }
            if ( this.ModifiedDate > other.ModifiedDate )
            {
                return 1;
            }

            // A result of 0 here matches Equals returning true, because both use the same three
            // fields and both ignore UserName.
            return 0;
        }

        public bool Equals( AuthorSignature other )
        {
            return ( this.UserId == other.UserId ) &&
                ( this.CreationDate == other.CreationDate ) &&
                ( this.ModifiedDate == other.ModifiedDate );
        }
        #endregion

        #region Xml serialization
        /// <summary>
        /// Parses LOCAL_SCHEMA into the caller's schema set and returns the qualified name of the
        /// "as" complex type in the library namespace. The instance GetSchema below only throws and
        /// points callers to this method.
        /// </summary>
        public static XmlQualifiedName GetSchema( XmlSchemaSet schemaSet )
        {
            XmlSchema schema = XmlSchema.Read( new StringReader( LOCAL_SCHEMA ), null );
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add( schema );

            return new XmlQualifiedName( XSD_TYPE_NAME, NAMESPACE );
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException( "IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead." );
        }

        public void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( TOP_ELEMENT_NAME );

            WriteXmlAsEmbedded( writer );

            writer.WriteEndElement();
        }

        public void ReadXml( XmlReader xmlReader )
        {
            // The reader must be positioned on the top element. Anything else raises XmlException
            // instead of reading foreign content.
            if ( !xmlReader.IsStartElement( TOP_ELEMENT_NAME ) )
            {
                throw new XmlException( string.Format( "Expected element missing: {0} element expected", TOP_ELEMENT_NAME ) );
            }
            xmlReader.ReadStartElement( TOP_ELEMENT_NAME );

            ReadXmlAsEmbedded( xmlReader );

            // The embedded loop stops on the closing tag, and this call consumes it.
            xmlReader.ReadEndElement();
        }

        internal void ReadXmlAsEmbedded( XmlReader xmlReader )
        {
            ExtendedReadXmlAsEmbedded( xmlReader, false );
        }

        /// <summary>
        /// Reads child elements in any order until it reaches a node that is not a start element,
        /// normally the parent's end tag. The reader is left positioned on that node.
        /// </summary>
        internal void ExtendedReadXmlAsEmbedded( XmlReader xmlReader, bool fullRead )
        {
            // The reset comes first so that fields missing from the XML take their defaults and
            // not values from an earlier read. A missing creation element therefore yields the
            // current UTC time.
            InitializeMembers();

            while ( true )
            {
                if ( xmlReader.IsStartElement( USERID_PROP_ELEMENT_NAME ) )
                {
                    this.UserId = xmlReader.ReadElementContentAsLong();
                }
                else if ( xmlReader.IsStartElement( USERNAME_PROP_ELEMENT_NAME ) )
                {
                    this.UserName = xmlReader.ReadElementContentAsString();
                }
                else if ( xmlReader.IsStartElement( CREATIONDATE_PROP_ELEMENT_NAME ) )
                {
                    this.CreationDate = xmlReader.ReadElementContentAsDateTime();
                    // This mirrors the writer, which omits the modified element when both dates
                    // are equal. Given only <c>T</c>, both dates become T. The writer always puts
                    // "c" before "m", so a following "m" overrides this value.
                    this.ModifiedDate = this.CreationDate;
                }
                else if ( xmlReader.IsStartElement( MODIFIEDDATE_ELEMENT_NAME ) )
                {
                    this.ModifiedDate = xmlReader.ReadElementContentAsDateTime();
                }
                else
                {
                    // In a full read, a derived class gets the first chance at any unrecognised
                    // element; true means it consumed one, and the loop looks again.
                    if ( fullRead &&
                        DerivedReadXmlAsEmbedded( xmlReader ) )
                    {
                        continue;
                    }

                    // Unknown elements are skipped whole, so XML with extra elements still loads.
                    // The first non-start node ends the loop.
                    if ( xmlReader.IsStartElement() )
                    {
                        xmlReader.Skip();
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        internal void WriteXmlAsEmbedded( XmlWriter writer )
        {
            ExtendedWriteXmlAsEmbedded( writer, false );
        }

        /// <summary>
        /// Writes "i" and "c" always, "n" only for a non-empty name and "m" only when it differs
        /// from the creation date. For example, id 3 with both dates equal to T produces
        /// &lt;i&gt;3&lt;/i&gt;&lt;c&gt;T&lt;/c&gt;.
        /// </summary>
        internal void ExtendedWriteXmlAsEmbedded( XmlWriter writer, bool fullSave )
        {
            writer.WriteStartElement( USERID_PROP_ELEMENT_NAME );
            writer.WriteValue( this.UserId );
            writer.WriteEndElement();

            // An empty or null name is omitted. On read the name then stays the empty string set
            // by InitializeMembers, so a null name comes back as empty.
            if ( !string.IsNullOrEmpty( this.UserName ) )
            {
                writer.WriteElementString( USERNAME_PROP_ELEMENT_NAME, this.UserName );
            }

            writer.WriteStartElement( CREATIONDATE_PROP_ELEMENT_NAME );
            writer.WriteValue( this.CreationDate );
            writer.WriteEndElement();

            if ( this.CreationDate != this.ModifiedDate )
            {
                writer.WriteStartElement( MODIFIEDDATE_ELEMENT_NAME );
                writer.WriteValue( this.ModifiedDate );
                writer.WriteEndElement();
            }

            // Derived content is written after all base elements. The base read loop therefore
            // meets it only as unrecognised elements and hands it to DerivedReadXmlAsEmbedded.
            if ( fullSave )
            {
                DerivedWriteXmlAsEmbedded( writer );
            }
        }
        #endregion

        #region Protected Methods
        protected virtual void DerivedDeepCopyTo( AuthorSignature target )
        {
        }

        /// <summary>
        /// An override must return true only after it has advanced the reader past an element.
        /// Returning true without moving the reader makes the read loop repeat on the same node
        /// forever.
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
        #endregion

        #region private (hidden) members
        #region private methods
        /// <summary>
        /// Shared by the constructor and every embedded read. Both dates get the same UtcNow value,
        /// so a fresh signature writes no "m" element.
        /// </summary>
        private void InitializeMembers()
        {
            this.UserId = NO_USER_ID;
            this.UserName = string.Empty;
            this.CreationDate = DateTime.UtcNow;
            this.ModifiedDate = this.CreationDate;
        }
        #endregion

        #region file format constants
        internal const string TOP_ELEMENT_NAME = "as"; // AuthorSignature
        internal const string XSD_TYPE_NAME = "as"; // AuthorSignature
        private const string USERID_PROP_ELEMENT_NAME = "i";
        private const string USERNAME_PROP_ELEMENT_NAME = "n";
        private const string CREATIONDATE_PROP_ELEMENT_NAME = "c"; // CreationDate
        private const string MODIFIEDDATE_ELEMENT_NAME = "m";
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        /// <summary>
        /// Internal so that other schemas can embed the same type. The sequence fixes the order i,
        /// n, c, m, which is the order the writer uses; n and m are optional because the writer may
        /// leave them out.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='as'>" +
                "<xs:sequence>" +
                    "<xs:element name='i' nillable='true' type='xs:long' />" +
                    "<xs:element name='n' minOccurs='0' nillable='true' type='xs:string' />" +
                    "<xs:element name='c' type='xs:dateTime' />" +
                    "<xs:element name='m' minOccurs='0' type='xs:dateTime' />" +
                "</xs:sequence>" +
            "</xs:complexType>";

        /// <summary>
        /// Wraps the core type in a schema for the library namespace and declares a nillable
        /// top-level "as" element of that type.
        /// </summary>
        private const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
                LOCAL_SCHEMA_CORE +
                "<xs:element name='as' nillable='true' type='tns:as' />" +
            "</xs:schema>";
        #endregion

        /// <summary>
        /// The parent is set only through SetParent; it is neither serialized nor copied by
        /// DeepCopyTo.
        /// </summary>
        private IParentHood m_parent;
        private long m_userId;
        private string m_username;
        private DateTime m_creationDate;
        private DateTime m_modifiedDate;
        #endregion
    }
}
