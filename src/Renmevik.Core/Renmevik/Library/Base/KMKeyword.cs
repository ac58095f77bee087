/*
 * Represents one node in a tree of named keywords, each with an item count and a required level.
 * Its children sit in a KMKeywordList that points back to it as parent. A node's path is its chain
 * of KMKeyword ancestors, found by climbing Parent links past the lists in between; FillKeyword,
 * RenameUpToParent and Lookup read or walk that path as a Keyword. Setters raise PropertyChanged
 * and then climb to the root, which is told of the change only when it is a KeywordManager. The
 * node reads and writes itself as a km XML element holding n, c, an optional r and an optional kl
 * child list.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.ComponentModel;

    /// <summary>
    /// Keyword class for the Keyword Manager
    /// </summary>
    public class KMKeyword : IOwnership, IParentHood, INotifyPropertyChanged
    {
        /// <summary>
        /// Underlying values are 0, 1 and 2, and the last three names are aliases: NotRequired,
        /// SuggestedValue and Required equal None, IsOptional and IsRequired and are written to XML
        /// as the same integers.
        /// </summary>
        public enum RequiredEnum
        {
            None,
            IsOptional,
            IsRequired,
            NotRequired = None, SuggestedValue = IsOptional, Required = IsRequired
        };

        public KMKeyword()
            : this(DefaultFactory.Instance)
        {
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Empty names are rejected; the event and the manager notice fire on every set,
                // even when the value is unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("provided value is null or empty");
                }
                m_name = value;
                NotifyPropertyChanged("Name");
                NotifyModifiedOnTopParent();
            }
        }

        public int ItemCount
        {
            get
            {
                return m_itemCount;
            }
            set
            {
                m_itemCount = value;
                NotifyPropertyChanged("ItemCount");
                NotifyModifiedOnTopParent();
            }
        }

        public RequiredEnum Required
        {
            get
            {
                return m_required;
            }
            set
            {
                RequiredEnum e = m_required;
                m_required = value;
                // Unlike Name and ItemCount, Required notifies only when the value actually
                // changes.
                if (e != value)
                {
                    NotifyPropertyChanged("Required");
                    NotifyModifiedOnTopParent();
                }
            }
        }

        public KMKeywordList Childs 
        { 
            get 
            {
                return m_childs; 
            }
        }

        public void RemoveAllChilds()
        {
            m_childs.Clear();
            NotifyModifiedOnTopParent();
        }

        public bool HasChild
        {
            get
            {
                return m_childs.Count != 0;
            }
        }

        public void FillKeyword(Keyword keyword)
        {
            if (keyword == null)
            {
                throw new ArgumentNullException("keyword argument is null in KMKeyword.FillKeyword");
            }
            keyword.Clear();
            KMKeyword current = this;
            // Inserts each name at the front while climbing, so the result reads root first: for
            // root A, child B and this node C, the keyword becomes [C], then [B, C], then [A, B,
            // C].
            while (current != null)
            {
                keyword.Insert(0, current.Name);
                current = current.FindKMKeywordParent();
            }
        }

        /// <summary>
        /// Look for the first KM keyword that matches the provided string
        /// </summary>
        /// <param name="keyToSearch">Keyword to search</param>
        /// <returns>The first matching KM keyword or null if no match was found </returns>
        public KMKeyword Lookup(Keyword keyToSearch, int index)
        {
            // A null or empty key counts as no match, while an index outside the key's range
            // throws.
            if (keyToSearch == null || keyToSearch.Count == 0)
            {
                return null;
            }

            if (index < 0 || index >= keyToSearch.Count)
            {
                throw new ArgumentOutOfRangeException("index parameter is out of range");
            }

            // This node must match the element at index, compared with Keyword.Compare_CI_AI. It
            // is returned only on the key's last element; otherwise the children continue at index
            // + 1. For key [A, B] from index 0 on node A, A matches and the children are searched
            // for B.
            if (Keyword.Compare_CI_AI(Name, keyToSearch[index]) != 0)
            {
                return null;
            }
            if (index == keyToSearch.Count - 1)
            {
                return this;
            }
            if( m_childs == null )
            {
                return null;
            }
            return m_childs.Lookup(keyToSearch, index + 1);
        }

        internal void RenameUpToParent(Keyword newValue)
        {
            if (newValue == null || newValue.Count == 0)
            {
                return;
            }
            KMKeyword current = this;
            // Assigns names from the end of newValue upward, one per ancestor, until either runs
            // out: for [X, Y, Z] on C under A and B, C becomes Z, B becomes Y and A becomes X;
            // with only [Y, Z], A keeps its name. Each assignment goes through Name, so an empty
            // element throws.
            for (int index = newValue.Count - 1;
                    current != null && index >= 0;
                    --index, 
                    current = current.FindKMKeywordParent())
            {
                current.Name = newValue[index];
            }
        }

        /// <summary>
        /// Parents are lists, so the climb skips non-KMKeyword nodes and returns the first
        /// KMKeyword above, or null when none exists.
        /// </summary>
        private KMKeyword FindKMKeywordParent()
        {
            if (Parent == null)
            {
                return null;
            }
            IParentHood current = this;
            KMKeyword result = null;

            while (current.Parent != null)
            {
                current = current.Parent;
                result = current as KMKeyword;
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public void Rename(string newName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                throw new ArgumentException("invalid argument, cannot be null or empty");
            }
            if (Parent == null)
            {
                Name = newName;
                return;
            }
            throw new NotImplementedException();
        }

        public bool SynchWith(KMKeyword other)
        {
            // Names are compared, not copied, so a match keeps this node's own spelling while
            // taking the other node's count, required level and children.
            int i = Keyword.Compare_CI_AI(other.Name, Name);
            if (i != 0)
            {
                return false;
            }
            ItemCount = other.ItemCount;
            Required = other.Required;
            Childs.SynchWith(other.Childs);
            NotifyModifiedOnTopParent();
            return true;
        }
        public void DeepCopyTo(KMKeyword target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target parameter is null in KMKeyword.DeepCopyTo");
            }
            // Going through the setters makes the target raise its own notifications and applies
            // Name's check, so a source whose name was never set throws here.
            target.Name = Name;
            target.ItemCount = ItemCount;
            target.Required = Required;

            Childs.DeepCopyTo(target.Childs);
        }

        internal void ClearAllCount()
        {
            ItemCount = 0;
            if (HasChild)
            {
                Childs.ClearAllCount();
            }
        }

        #region IParentHood Members

        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }

        public void SetParent(IParentHood parent)
        {
            // The cast means the parent must be a KMKeywordList or null; any other IParentHood
            // throws InvalidCastException.
            m_parent = (KMKeywordList)parent;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Xml Members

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

        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        #endregion

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Elements go out in the order n, c, r, kl, which ReadXmlAsEmbedded requires. r is
            // omitted for None and kl for an empty child list; the reader defaults both, so these
            // round-trip. Required is written as its integer value.
            writer.WriteElementString(NAME_ELEMENT_NAME, Name);
            writer.WriteStartElement(ITEM_COUNT_ELEMENT_NAME);
            writer.WriteValue(m_itemCount);
            writer.WriteEndElement();

            if (m_required != RequiredEnum.None)
            {
                writer.WriteStartElement(REQUIRED_ELEMENT_NAME);
                writer.WriteValue((int) m_required);
                writer.WriteEndElement();
            }
            if( m_childs != null && m_childs.Count != 0 )
            {
                m_childs.WriteXml(writer);
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(NAME_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", NAME_ELEMENT_NAME));
            }
            // Fields are set directly, so reading raises no events, sends no manager notice and
            // does not reject an empty name.
            m_name = xmlReader.ReadElementContentAsString();
            if (!xmlReader.IsStartElement(ITEM_COUNT_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", ITEM_COUNT_ELEMENT_NAME));
            }
            m_itemCount = xmlReader.ReadElementContentAsInt();
            // Reset first so that a document without r leaves None rather than an earlier value.
            m_required = RequiredEnum.None;
            if (xmlReader.IsStartElement(REQUIRED_ELEMENT_NAME))
            {
                m_required = (RequiredEnum)xmlReader.ReadElementContentAsInt();
            }
            if (xmlReader.IsStartElement("kl"))
            {
                // An empty kl element is consumed and leaves the children as they are; a non-empty
                // one goes to the child list's own reader.
                if (xmlReader.IsEmptyElement)
                {
                    xmlReader.ReadStartElement();
                    return;
                }
                m_childs.ReadXml( xmlReader );
            }
        }

        protected internal KMKeyword(IKeywordManagerFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory is null in KMKeyword ctor");
            }
            m_factory = factory;
            // The child list gets this node as parent, so climbs that start from children, such as
            // FindKMKeywordParent and NotifyModifiedOnTopParent, pass through it.
            m_childs = m_factory.CreateKMKeywordList();
            m_childs.SetParent(this);
        }

        protected void SetItemCount(int value)
        {
            ItemCount = value;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Notifications
        /// <summary>
        /// Find the top parent and notify if it is a KeywordManager
        /// </summary>
        private void NotifyModifiedOnTopParent()
        {
            // Climbs from the parent list to the top of the chain; a node with no parent, or a
            // tree whose top is not a KeywordManager, sends no notice.
            IParentHood current = Parent;
            while (current != null && current.Parent != null)
            {
                current = current.Parent;
            }
            KeywordManager manager = current as KeywordManager;
            if (manager != null)
            {
                manager.NotifyModified();
            }
        }

        #endregion

        private IKeywordManagerFactory m_factory;
        private KMKeywordList m_parent;
        private KMKeywordList m_childs;
        private string m_name;
        private RequiredEnum m_required;
        private int m_itemCount;

        internal const string TOP_ELEMENT_NAME="km";
        internal const string XSD_TYPE_NAME="km";
        private const string NAME_ELEMENT_NAME="n";
        private const string ITEM_COUNT_ELEMENT_NAME="c";
        private const string REQUIRED_ELEMENT_NAME="r";
        private const string NAMESPACE="http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        /// <summary>
        /// Schema text for the km type; LOCAL_SCHEMA wraps it in a schema that declares km as a
        /// nillable root element.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='km'>" +
                "<xs:sequence>" +
                "<xs:element name='n' type='xs:string' />" +
                "<xs:element name='c' type='xs:int' />" +
                "<xs:element minOccurs='0' name='r' type='xs:boolean' />" +
                "<xs:element minOccurs='0' maxOccurs='1' name='kl' type='tns:kl' />" +
                "</xs:sequence>" +
                "</xs:complexType>";
        private const string LOCAL_SCHEMA="<xs:schema xmlns:tns='" + NAMESPACE + "' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + NAMESPACE + "' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
                LOCAL_SCHEMA_CORE +
                "<xs:element name='km' nillable='true' type='tns:km' />" +
                "</xs:schema>";

    }
}
