/*
 * Holds the data behind a library navigation tree and moves it through DataContract serialization
 * and hand-written XML. FilteringKeyword stores a path of up to five keyword levels plus a
 * document count and orders such paths level by level. NavigationGroup pairs a topic keyword with
 * a source type, an item count and a thumbnail. A NavigationTreeDefinition owns one
 * NavigationTreeDefinitionItemList of NavigationTreeDefinitionItem entries, each owning a Keyword
 * plus a search source and result type; ownership is tracked through Parent and SetParent, and the
 * Levels and Level setters refuse an object that already has a parent. Each XML type writes its
 * children in an embedded form that its ReadXmlAsEmbedded reads back, with ReadXml and WriteXml
 * adding only the wrapper element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// This class is used to represent filtering keywords. Filtering keywords are keyword
    /// element with a corresponding count to state how many OtherTextElements in the library
    /// use this keyword. It is used to construct filtering keyword tree.
    /// </summary>
    [DataContract(Name = "fk")]
    public class FilteringKeyword : IComparable<FilteringKeyword>
    {
        #region Constructors
        /// <summary>
        /// Starts with all five levels null and a count of zero; the copy and sequence constructors
        /// chain here, so any level they do not reach stays null.
        /// </summary>
        public FilteringKeyword()
        {
            Level1 = null;
            Level2 = null;
            Level3 = null;
            Level4 = null;
            Level5 = null;
            DocumentCount = 0;
        }

        /// <summary>
        /// A null source is not an error and gives the same empty keyword as the default
        /// constructor.
        /// </summary>
        public FilteringKeyword(FilteringKeyword other)
            : this()
        {
            if(other != null)
            {
                Level1 = other.Level1;
                Level2 = other.Level2;
                Level3 = other.Level3;
                Level4 = other.Level4;
                Level5 = other.Level5;
                DocumentCount = other.DocumentCount;
            }
        }

        /**
         * Construct a FilteringKeyword with a set of levels.
         * @param one
         *     first keyword level
         * @param two
         *     second keyword level
         * @param three
         *     third keyword level
         * @param four
         *     fourth keyword level
         * @param five
         *     fifth keyword level
         * @param count
         *     document count for that keyword
         */
        public FilteringKeyword(
            string one,
            string two,
            string three,
            string four,
            string five,
            int count)
        {
            // Leading empty levels are dropped by shifting the first non-empty argument into
            // Level1, while empty levels after it become null in place without shifting. Example:
            // ("", "a", "", "b", "c", 3) takes the second branch and gives Level1 "a", Level2
            // null, Level3 "b", Level4 "c", Level5 null. All five empty leaves every level null,
            // and count is stored in every case without checking.
            if(!string.IsNullOrEmpty(one))
            {
                Level1 = one;
                Level2 = (string.IsNullOrEmpty(two)) ? null : two;
                Level3 = (string.IsNullOrEmpty(three)) ? null : three;
                Level4 = (string.IsNullOrEmpty(four)) ? null : four;
                Level5 = (string.IsNullOrEmpty(five)) ? null : five;
            }
            else if(!string.IsNullOrEmpty(two))
            {
                Level1 = two;
                Level2 = (string.IsNullOrEmpty(three)) ? null : three;
                Level3 = (string.IsNullOrEmpty(four)) ? null : four;
                Level4 = (string.IsNullOrEmpty(five)) ? null : five;
                Level5 = null;
            }
            else if(!string.IsNullOrEmpty(three))
            {
                Level1 = three;
                Level2 = (string.IsNullOrEmpty(four)) ? null : four;
                Level3 = (string.IsNullOrEmpty(five)) ? null : five;
                Level4 = null;
                Level5 = null;
            }
            else if(!string.IsNullOrEmpty(four))
            {
                Level1 = four;
                Level2 = (string.IsNullOrEmpty(five)) ? null : five;
                Level3 = null;
                Level4 = null;
                Level5 = null;
            }
            else
            {
                Level1 = (string.IsNullOrEmpty(five)) ? null : five;
                Level2 = null;
                Level3 = null;
                Level4 = null;
                Level5 = null;
            }
            DocumentCount = count;
        }

        /**
         * Construct a FilteringKeyword with a set of Keywords, any number below five.
         * @param keywords
         *     set of Keywords
         */
        public FilteringKeyword(IEnumerable<string> keywords)
            : this()
        {
            // A null sequence leaves the empty keyword built by the default constructor.
            if(keywords == null)
            {
                return;
            }
            // Takes at most five items in order, ignores the rest, and turns empty strings into
            // null without shifting. Example: {"a", "", "b", "c", "d", "e"} gives a, null, b, c,
            // d, and "e" is dropped.
            using(IEnumerator<string> it = keywords.GetEnumerator())
            {
                if(!it.MoveNext())
                {
                    return;
                }
                Level1 = (string.IsNullOrEmpty(it.Current)) ? null : it.Current;
                if(!it.MoveNext())
                {
                    return;
                }
                Level2 = (string.IsNullOrEmpty(it.Current)) ? null : it.Current;
                if(!it.MoveNext())
                {
                    return;
                }
                Level3 = (string.IsNullOrEmpty(it.Current)) ? null : it.Current;
                if(!it.MoveNext())
                {
                    return;
                }
                Level4 = (string.IsNullOrEmpty(it.Current)) ? null : it.Current;
                if(!it.MoveNext())
                {
                    return;
                }
                Level5 = (string.IsNullOrEmpty(it.Current)) ? null : it.Current;
            }
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// The short names l1 to l5 and n are the DataContract member names, so changing them
        /// changes the serialized form.
        /// </summary>
        [DataMember(Name = "l1")]
        public string Level1
        {
            get;
            set;
        }

        [DataMember(Name = "l2")]
        public string Level2
        {
            get;
            set;
        }

        [DataMember(Name = "l3")]
        public string Level3
        {
            get;
            set;
        }

        [DataMember(Name = "l4")]
        public string Level4
        {
            get;
            set;
        }

        [DataMember(Name = "l5")]
        public string Level5
        {
            get;
            set;
        }

        [DataMember(Name = "n")]
        public int DocumentCount
        {
            get;
            set;
        }

        #endregion Public properties

        #region Public methods

        /**
         * Create a base Keyword from a FilteringKeyword object
         * @return new Keyword
         */
        public Keyword ToBaseKeyword()
        {
            // Copies levels in order and stops at the first null or empty one, so levels after a
            // gap are lost. Example: Level1 "a", Level2 null, Level3 "b" yields a Keyword holding
            // only "a"; an empty Level1 yields an empty Keyword.
            Keyword baseKeyword = new Keyword();
            if(string.IsNullOrEmpty(Level1))
            {
                return baseKeyword;
            }
            baseKeyword.Add(Level1);
            if(string.IsNullOrEmpty(Level2))
            {
                return baseKeyword;
            }
            baseKeyword.Add(Level2);
            if(string.IsNullOrEmpty(Level3))
            {
                return baseKeyword;
            }
            baseKeyword.Add(Level3);
            if(string.IsNullOrEmpty(Level4))
            {
                return baseKeyword;
            }
            baseKeyword.Add(Level4);
            if(string.IsNullOrEmpty(Level5))
            {
                return baseKeyword;
            }
            baseKeyword.Add(Level5);
            return baseKeyword;
        }

        /// <summary>
        /// Zero-based access to the five levels; any index outside 0 to 4 throws
        /// ArgumentOutOfRangeException, and the setter turns an empty string into null just as the
        /// constructors do.
        /// </summary>
        public string this[int index]
        {
            get 
            {
                switch(index)
                {
                    case 0 : return Level1;
                    case 1 : return Level2;
                    case 2 : return Level3;
                    case 3 : return Level4;
                    case 4 : return Level5;
                    default: throw new ArgumentOutOfRangeException("index must be >= 0 and  <= 4");
                }
            }
            set
            {
                switch(index)
                {
                    case 0 : Level1 = (string.IsNullOrEmpty(value)) ? null : value; break;
                    case 1 : Level2 = (string.IsNullOrEmpty(value)) ? null : value; break;
                    case 2 : Level3 = (string.IsNullOrEmpty(value)) ? null : value; break;
                    case 3 : Level4 = (string.IsNullOrEmpty(value)) ? null : value; break;
                    case 4 : Level5 = (string.IsNullOrEmpty(value)) ? null : value; break;
                    default: throw new ArgumentOutOfRangeException("index must be >= 0 and  <= 4");
                }
            }
        }

        /// <summary>
        /// Orders keyword paths level by level with Keyword.Compare_CI_AI; a null argument sorts
        /// before this instance, so the method returns 1.
        /// </summary>
        public int CompareTo(FilteringKeyword other)
        {
            if(other == null)
            {
                return 1;
            }
            // A missing first level sorts before any present one, and two keywords without a first
            // level compare equal whatever their deeper levels hold.
            if(Level1 == null)
            {
                if(other.Level1 == null)
                {
                    return 0;
                }
                return -1;
            }
            if(other.Level1 == null)
            {
                return 1;
            }
            int compareResult = Keyword.Compare_CI_AI(Level1, other.Level1);
            if(compareResult != 0)
            {
                return compareResult;
            }
            compareResult = Keyword.Compare_CI_AI(Level2, other.Level2);
            // Descent stops at the first level that differs or is missing on either side, and that
            // level's result is returned, so deeper levels are never consulted. Example: ("a",
            // "b", "x") against ("a", "c", "y") is decided at Level2 by comparing "b" with "c".
            if(compareResult != 0 || Level2 == null || other.Level2 == null)
            {
                return compareResult;
            }
            compareResult = Keyword.Compare_CI_AI(Level3, other.Level3);
            if(compareResult != 0 || Level3 == null || other.Level3 == null)
            {
                return compareResult;
            }
            compareResult = Keyword.Compare_CI_AI(Level4, other.Level4);
            if(compareResult != 0 || Level4 == null || other.Level4 == null)
            {
                return compareResult;
            }
            compareResult = Keyword.Compare_CI_AI(Level5, other.Level5);
            return compareResult;
        }
        #endregion Public methods
    }
   
    /// <summary>
    /// 
    /// Specialized content associated wiith an element and meant to be interpreted by the client application's navigation tree engine
    /// (crate of documents, segment, or both);  
    /// This information is stored and managed locally (not deep-versioned)
    /// 
    /// </summary>
    [DataContract]
    public class NavigationGroup : IDeepCloneable
    {
        #region Local fields

        /// <summary>
        /// Builds the topic keyword and clones; the GroupTopic setter and DeepClone both
        /// dereference it, so it must be set before either runs.
        /// </summary>
        private IElementFactoryWeb m_factory;
        /// <summary>
        /// Kept non-null by InitializeMembers and by the GroupTopic setter, which DeepCopyTo relies
        /// on when it copies into the target's topic.
        /// </summary>
        private Keyword m_groupTopic;

        #endregion Local fields

        #region ConstructorsDestructor
        
        /// <summary>
        /// Uses the shared DefaultFactory.Instance; derived code can pass its own factory through
        /// the protected constructor.
        /// </summary>
        public NavigationGroup() : this(DefaultFactory.Instance)
        {
        }

        #endregion ConstructorsDestructor

        #region Public properties

        /// <summary>
        /// Groups can be either defined by either a Document topic or by a Segment (or by the main source query)
        /// </summary>
        public SourceTypeEnum SourceType
        {
            get;
            set;
        }
        
        /// <summary>
        /// SourceType itself is not a data member, so the enum travels as this integer. The setter
        /// casts without a range check, so a stored 3 reads back as Unknown and a value such as 7
        /// becomes an unnamed enum value.
        /// </summary>
        [DataMember]
        internal int SourceTypeAsInt
        {
            get
            {
                return (int)SourceType;
            }
            set
            {
                SourceType = (SourceTypeEnum)value;
            }
        }
            
        [DataMember]
        public Keyword GroupTopic
        {
            get
            {
                return m_groupTopic;
            }
            // A null assignment is replaced by a fresh keyword from the factory, so GroupTopic is
            // never null after it is set.
            internal set
            {
                m_groupTopic = value;
                if(m_groupTopic == null)
                {
                    m_groupTopic = m_factory.CreateKeyword();
                }
            }
        }

        [DataMember]
        public int TotalItemCount
        {
            get;
            set;
        }

        [DataMember]
        public string Thumbnail
        {
            get;
            set;
        }

        #endregion Public properties
        
        #region Public methods

        /**
         * Deep copies a navigation group to a target navigation group
         * @param target destination NavigationGroup element
         */
        public void DeepCopyTo(NavigationGroup target)
        {
            // The topic is copied into the keyword the target already holds rather than assigned,
            // so the target keeps its own Keyword instance. The scalar fields follow, and
            // DerivedDeepCopyTo runs last, after the base fields are in place.
            if(target == null)
            {
                throw new System.ArgumentNullException("target parameter in NavigationGroup.DeepCopyTo()");
            }
            GroupTopic.DeepCopyTo(target.GroupTopic);

            target.SourceType = this.SourceType;
            target.TotalItemCount = this.TotalItemCount;
            target.Thumbnail = this.Thumbnail;

            DerivedDeepCopyTo(target);
        }

        #endregion Public methods

        #region ISerializable

        /// <summary>
        /// DataContract deserialization does not run constructors, so the factory is set here
        /// before a data member reaches the GroupTopic setter, which may call it.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
        }

        #endregion

        #region IDeepCloneable

        /// <summary>
        /// The clone comes from this group's factory, so a factory that builds a derived group gets
        /// a derived clone, and DerivedDeepCopyTo can then copy the extra state.
        /// </summary>
        public object DeepClone()
        {
            NavigationGroup clone = m_factory.CreateNavigationGroup();
            DeepCopyTo(clone);
            return clone;
        }

        #endregion

        #region Constructors/destructors

        /// <summary>
        /// InitializeMembers uses the factory at once to give GroupTopic its starting empty
        /// keyword.
        /// </summary>
        internal protected NavigationGroup(IElementFactoryWeb factory)
        {
            m_factory = factory;
            InitializeMembers();
        }

        #endregion Constructors/destructors

        #region Private methods

        /// <summary>
        /// Extension point called last by DeepCopyTo; the base class copies nothing here.
        /// </summary>
        protected virtual void DerivedDeepCopyTo(NavigationGroup target)
        {
        }

        private void InitializeMembers()
        {
            m_groupTopic = m_factory.CreateKeyword();
        }

        #endregion Private methods

        #region Local classes / interfaces / struct / enums

        /// <summary>
        /// Stored by position through SourceTypeAsInt (MainQuerySource 0 up to Unknown 3), so
        /// reordering or inserting members changes the meaning of data already saved.
        /// </summary>
        public enum SourceTypeEnum
        {
            MainQuerySource,
            Document,
            Segment,
            Unknown
        }

        #endregion Local classes / interfaces / struct / enums
    }

    /// <summary>
    /// 
    /// Structure representing an ordered list of keywords with indications of how search should be performed to refine content set in each navigation level
    /// 
    /// </summary>
    [DataContract]
    public class NavigationTreeDefinition : IOwnership, IParentHood, INotifyPropertyChanged
    {

        #region Constructors/Destructor

        /// <summary>
        /// Uses DefaultFactory.Instance, so the definition starts with an empty Name and an empty
        /// Levels list.
        /// </summary>
        public NavigationTreeDefinition() : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Copies Name, then mirrors Levels: a null source list makes the target list null;
        /// otherwise the target's list is reused, or created with the target's factory, and
        /// refilled. The list's DeepCopyTo clears it and appends freshly built items, so source and
        /// target never share items.
        /// </summary>
        public void DeepCopyTo(NavigationTreeDefinition target)
        {
            if(target == null)
            {
                throw new ArgumentNullException("target argument is null in DeepCopyTo");
            }
            target.Name = this.Name;
            if(Levels == null)
            {
                target.Levels = null;
                return;
            }
            if(target.Levels == null)
            {
                target.Levels = target.m_factory.CreateNavigationTreeDefinitionItemList();
            }
            Levels.DeepCopyTo(target.Levels);
        }

        #endregion Constructors/Destructor

        #region Public properties

        [DataMember]
        public string Name
        {
            get
            {
                return m_name;
            }
            // Raises PropertyChanged on every assignment, including one that does not change the
            // value.
            set
            {
                m_name = value;
                NotifyPropertyChanged("Name");
            }
        }

        [DataMember]
        public NavigationTreeDefinitionItemList Levels
        {
            get
            {
                return m_navigationItems;
            }
            // A list with a parent is refused with ERR_INSTANCE_ALREADY_OWNED; this includes
            // assigning the list already held here, since its Parent is this definition. The old
            // list is detached before the new one is attached, so through this setter a list has
            // one owner at a time. Null is allowed and simply detaches the current list.
            set
            {
                if(value != null && value.Parent != null)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                }
                if(m_navigationItems != null)
                {
                    m_navigationItems.SetParent(null);
                }
                m_navigationItems = value;
                if(value != null)
                {
                    value.SetParent(this);
                }
                NotifyPropertyChanged("Levels");
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Tests SearchSource with exact equality, not as a flag, so an item whose stored source is
        /// SearchInDocument | SearchInSegment (value 3) does not count. A null Levels list gives
        /// false.
        /// </summary>
        public bool HasSearchInSegmentSource()
        {
            if(m_navigationItems == null)
            {
                return false;
            }
            foreach(NavigationTreeDefinitionItem item in m_navigationItems)
            {
                if(item.SearchSource == NavigationTreeDefinitionItem.SearchSourceEnum.SearchInSegment)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Public methods

        #region ISerializable

        /// <summary>
        /// Only the factory is restored here; Name and Levels come from the data members, and
        /// InitializeMembers is not called, unlike the item class.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
        }

        #endregion

        #region IOwnership

        /// <summary>
        /// Set only through SetParent; owners such as a containing object assign it when they take
        /// this definition.
        /// </summary>
        public IParentHood Parent
        {
            get
            { 
                return m_parent;            
            }
        }

        /// <summary>
        /// Stores the parent without any check; the owning setters do the already-owned test before
        /// calling this.
        /// </summary>
        public void SetParent(IParentHood parent)
        {
            m_parent = parent;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Local fields

        private IParentHood m_parent;
        private NavigationTreeDefinitionItemList m_navigationItems;
        public string m_name;
        
        // Non-state members
        private IElementFactoryWeb m_factory;

        #endregion Local fields

        #region Constructors/destructors

        /// <summary>
        /// A null factory is refused, and InitializeMembers then supplies an empty Name and an
        /// empty, attached Levels list.
        /// </summary>
        internal protected NavigationTreeDefinition(IElementFactoryWeb factory)
        {
            if(factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
            InitializeMembers();
        }

        #endregion Constructors/destructors

        #region Private methods

        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        protected virtual void DerivedDeepCopyTo(KeywordList target)
        {
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Private methods

        #region Serialization

        #region IXmlSerializable Members

        /// <summary>
        /// Checks only the local name "ntd" (IsStartElement also moves past whitespace and
        /// comments), consumes the start tag, reads the body, then expects the matching end tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader xmlReader)
        {
            if(!xmlReader.IsStartElement("ntd")) // TOP_ELEMENT_NAME
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", "ntd") );
            }
            xmlReader.ReadStartElement();
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Writes the "ntd" wrapper around the embedded form that ReadXml expects.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("ntd");
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        #endregion       
        #region Element names and corresponding XSD type

        /// <summary>
        /// These short names must match between WriteXmlAsEmbedded and ReadXmlAsEmbedded; renaming
        /// one side makes the reader skip the element.
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "ntd"; 
        private const string NAME_ELEMENT_NAME = "n"; 
        private const string LEVELS_ELEMENT_NAME = "l"; 
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
           
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName("ntd", NAMESPACE);

        internal const string XSD_TYPE_NAME = "ntd";
        /// <summary>
        /// Both children are optional and nillable; the fragment is internal so other schemas can
        /// include the type without the wrapper.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
            "<xs:sequence>" +
            "<xs:element minOccurs='0' name='" + NAME_ELEMENT_NAME + "' nillable='true' type='xs:string' />" +
            "<xs:element minOccurs='0' name='" + LEVELS_ELEMENT_NAME + "' nillable='true' type='tns:kl' />" +
            "</xs:sequence>" +
            "</xs:complexType>";

        /// <summary>
        /// Wraps the core type in a schema with qualified element form and declares "ntd" as the
        /// top element of that type.
        /// </summary>
        private const string LOCAL_SCHEMA =
            "<xs:schema" +
            " xmlns:tns='" + NAMESPACE + "'" +
            " xmlns:xs='http://www.w3.org/2001/XMLSchema'" +
            " targetNamespace='" + NAMESPACE + "'" +
            " elementFormDefault='qualified'" +
            " attributeFormDefault='unqualified'>" +
            LOCAL_SCHEMA_CORE + // NAVIGATION TREE DEFINITION SCHEMA
            "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + XSD_TYPE_NAME + "' />" +
            "</xs:schema>";

        #endregion Element names and corresponding XSD type

        public void WriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
            // A null Name is written as an empty string, so after a round trip it reads back as ""
            // rather than null.
            writer.WriteElementString(NAME_ELEMENT_NAME, (string.IsNullOrEmpty(Name))?string.Empty: Name);
            writer.WriteStartElement(LEVELS_ELEMENT_NAME); // SCHEMA NAVIGATIONTREEDEFINITIONITEMLIST
            Levels.WriteXmlAsEmbedded(writer);
            // WriteFullEndElement forces an empty list to be written as a start and end tag; the
            // reader pairs ReadStartElement with ReadEndElement, and a self-closing element would
            // leave no end tag for the second call.
            writer.WriteFullEndElement();
        }

        public void ReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            // Resets first: Name becomes empty and Levels becomes a new list, detaching the old
            // one, so elements missing from the input leave defaults rather than earlier values.
            InitializeMembers();
            // Accepts the children in any order; a repeated element overwrites Name or refills
            // Levels, unknown elements are skipped, and the loop ends at the first node that is
            // not a start element, usually the parent's end tag, which is left for the caller.
            while(true)
            {
                if(xmlReader.IsStartElement(NAME_ELEMENT_NAME))
                {
                    Name = xmlReader.ReadElementContentAsString();
                    continue;
                }
                if(xmlReader.IsStartElement(LEVELS_ELEMENT_NAME)) // SCHEMA NAVIGATIONTREEDEFINITIONITEMLIST
                {
                    xmlReader.ReadStartElement();
                    Levels.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                    continue;
                }
                if(xmlReader.IsStartElement())
                {
                    xmlReader.Skip();
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Creates the list with its parameterless constructor, so it uses DefaultFactory.Instance
        /// rather than m_factory. Both assignments go through the setters, so they attach the list
        /// and raise PropertyChanged.
        /// </summary>
        private void InitializeMembers()
        {
            Name = string.Empty;
            Levels = new NavigationTreeDefinitionItemList();
        }

        #endregion Serialization
    }

    /// <summary>
    /// 
    /// Structure representing an navigation level information
    /// The Start flags property is a combination of Bitwise flags) representing search sources from a collection of navigation levels.  Search for content
    /// will progress based on this flags, unless empty, in which case search will happen on conent searchable based on its SearchInDocument property
    /// 
    /// </summary>
    [DataContract]
    public class NavigationTreeDefinitionItem : IOwnership, IParentHood, IEquatable<NavigationTreeDefinitionItem>, INotifyPropertyChanged
    {

        #region Public enums

        /// <summary>
        /// This enumeration represents the search source enumeration. These enumeration values are mutually exclusive.
        /// These values indicates where the navigation engine should search in the document or the document's children
        /// segments for the navigation keyword.
        /// </summary>
        [Flags]
        public enum SearchSourceEnum
        {
            /// <summary>
            /// Search for keyword only in documents.
            /// </summary>
            SearchInDocument = 1,
            /// <summary>
            /// Search for keyword only in segments.
            /// </summary>
            SearchInSegment = 2,
            /// <summary>
            /// The aliases share the values 1 and 2, and because of [Flags] a stored 3 reads back
            /// as both flags combined.
            /// </summary>
            Document = SearchInDocument, Match = SearchInDocument, Segment = SearchInSegment
        }

        /// <summary>
        /// This enumeration represents the search result type enumeration. These enumeration values are mutually exclusive.
        /// These values indicates how navigation engine should return contents that was returned by a search result.
        /// </summary>
        public enum SearchResultTypeEnum
        {
            /// <summary>
            /// Will return documents matching navigation criteria result.
            /// </summary>
            ReturnDocument,
            /// <summary>
            /// Will return segments matching navigation criteria results.
            /// </summary>
            ReturnSegment,
            /// <summary>
            /// The aliases share values, so ReturnDocument and MatchList are both 0, the default.
            /// </summary>
            MatchList = ReturnDocument, SceneList = ReturnSegment
        }

        #endregion Public enums

        #region Constructors/Destructor

        public NavigationTreeDefinitionItem() : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// InitializeMembers first installs a placeholder keyword through the Level setter, and the
        /// assignment below replaces and detaches it. A keyword that already has a parent throws,
        /// while null is accepted and leaves Level null.
        /// </summary>
        public NavigationTreeDefinitionItem(Keyword level)
        {
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
            this.Level = level;
        }

        /**
         * Deep copies a navigation tree definition item to a target item
         * @param target destination item
         */
        public void DeepCopyTo(NavigationTreeDefinitionItem target)
        {
            // Copies through the public setters, so the target raises PropertyChanged for each
            // field.
            target.SearchResultType = this.SearchResultType;
            target.SearchSource = this.SearchSource;

            if(Level == null)
            {
                target.Level = null;
            }
            else
            {
                if(target.Level == null)
                {
                    target.Level = target.m_factory.CreateKeyword();
                }
                // Copies into the target's own keyword instead of assigning this item's keyword,
                // which the Level setter would refuse because this item already owns it.
                Level.DeepCopyTo(target.Level);
            }
            // Runs after the base fields are copied, so derived classes see a complete base copy.
            DerivedDeepCopyTo(target);
        }

        #endregion Constructors/Destructor

        #region Public properties
        
        [DataMember]
        public Keyword Level
        {
            get
            {
                return m_keyword;
            }
            // Applies the same ownership rules as NavigationTreeDefinition.Levels: an owned
            // keyword is refused, the old one is detached and the new one is attached. Listeners
            // receive the property name "Levels" for this change.
            set
            {
                if(value != null && value.Parent != null)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                }
                if(m_keyword != null)
                {
                    m_keyword.SetParent(null);
                }
                m_keyword = value;
                if(value != null)
                {
                    value.SetParent(this);
                }
                NotifyPropertyChanged("Levels");
            }
        }

        /// <summary>
        /// The enum is serialized through this integer; the internal setter casts without
        /// validation and raises no PropertyChanged.
        /// </summary>
        [DataMember]
        public int SearchSourceAsInt
        {
            get
            {
                return (int)m_searchSource;
            }
            internal set
            {
                m_searchSource = (SearchSourceEnum)value;
            }
        }
            
        public SearchSourceEnum SearchSource
        {
            get
            {
                return m_searchSource;
            }
            set
            {
                m_searchSource = value;
                NotifyPropertyChanged("SearchSource");
            }
        }

        /// <summary>
        /// Integer form used for serialization; the internal setter casts any integer without a
        /// range check and raises no notification.
        /// </summary>
        [DataMember]
        public int SearchResultTypeAsInt
        {
            get
            {
                return (int)m_searchResult;
            }
            internal set
            {
                m_searchResult = (SearchResultTypeEnum)value;
            }
        }
            
        public SearchResultTypeEnum SearchResultType
        {
            get
            {
                return m_searchResult;
            }
            set
            {
                m_searchResult = value;
                NotifyPropertyChanged("SearchResultType");
            }
        }

        #endregion Public properties
        #region ISerializable

        /// <summary>
        /// Constructors do not run during DataContract deserialization, so the factory and defaults
        /// are set here: a fresh keyword, ReturnDocument and SearchInDocument. The data members
        /// read next overwrite them, and no PropertyChanged handler exists yet.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
        }

        #endregion

        #region IOwnership

        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }

        #endregion

        #region Local fields

        private IParentHood m_parent;
        private Keyword m_keyword;
        private SearchSourceEnum m_searchSource;
        private SearchResultTypeEnum m_searchResult;

        // Non-state members
        private IElementFactoryWeb m_factory;

        #endregion Local fields

        #region Constructors/destructors

        /// <summary>
        /// A null factory is refused; InitializeMembers then gives an empty keyword and the
        /// document-search defaults.
        /// </summary>
        internal protected NavigationTreeDefinitionItem(IElementFactoryWeb factory)
        {
            if(factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
            InitializeMembers();
        }

        #endregion Constructors/destructors

        #region Public methods

        /// <summary>
        /// The null test goes through the overloaded == operator, which returns from its null
        /// branch without calling Equals again. Keywords are compared with Object.Equals, so two
        /// null keywords are equal and otherwise Keyword's own Equals decides.
        /// </summary>
        public bool Equals(NavigationTreeDefinitionItem other)
        {
            if(other == (NavigationTreeDefinitionItem)null)
            {
                return false;
            }
            return (Object.Equals(m_keyword, other.m_keyword) &&
                m_searchResult == other.m_searchResult &&
                m_searchSource == other.m_searchSource);
        }

        /// <summary>
        /// A null argument or one of another type becomes null through as, and Equals then returns
        /// false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            NavigationTreeDefinitionItem navItem = obj as NavigationTreeDefinitionItem;
            return Equals(navItem);
        }

        /// <summary>
        /// Adds the keyword's hash to the two enum values, matching the fields Equals compares.
        /// Example: keyword hash 100, ReturnSegment (1) and SearchInSegment (2) give 103; in the
        /// default unchecked context a sum past int.MaxValue wraps when cast back to int.
        /// </summary>
        public override int GetHashCode()
        {
            long val = ((Object)m_keyword == null) ? 0 : m_keyword.GetHashCode();
            val += (int)m_searchResult + (int)m_searchSource;

            return (int)val;
        }

        /// <summary>
        /// Compares by value through Equals; two nulls, or the same instance, count as equal.
        /// </summary>
        public static bool operator == (NavigationTreeDefinitionItem a, NavigationTreeDefinitionItem b)
        {
            // if a and b are the same object, this will also catch
            // the case where a == null and b == null
            if (Object.ReferenceEquals (a, b))
            {
                return true;
            }

            // the above will not work if a or b or both are null
            if ((Object)a == null || (Object)b == null)
            {
                return false;
            }

            return a.Equals (b);
        }

        public static bool operator != (NavigationTreeDefinitionItem a, NavigationTreeDefinitionItem b)
        {
            return !(a == b);
        }

        #endregion Public methods

        #region IOwnership

        /// <summary>
        /// Stores the owner without checks; the Level setter of this class shows the pattern owners
        /// use before calling it.
        /// </summary>
        public void SetParent(IParentHood parent)
        {
            m_parent = parent;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Serialization

        #region Private methods

        /// <summary>
        /// Extension point called last by DeepCopyTo; the base class copies nothing here.
        /// </summary>
        protected virtual void DerivedDeepCopyTo(NavigationTreeDefinitionItem target)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Private methods

        #region IXmlSerializable Members

        /// <summary>
        /// Checks only the local name "nti", consumes the start tag, reads the body, then expects
        /// the matching end tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader xmlReader)
        {
            if(!xmlReader.IsStartElement("nti")) // TOP_ELEMENT_NAME
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", "nti"));
            }
            xmlReader.ReadStartElement();
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// WriteEndElement is enough here because the body always contains the s and r elements, so
        /// the wrapper is never self-closing.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("nti");
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region Element names and corresponding XSD type

        /// <summary>
        /// These short names must match between WriteXmlAsEmbedded and ReadXmlAsEmbedded.
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "nti"; 
        private const string SOURCE_SEARCH_ELEMENT_NAME = "s"; 
        private const string RESULT_TYPE_ELEMENT_NAME = "r"; 
        private const string KEYWORD_ELEMENT_NAME = "k"; 
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(NavigationTreeDefinitionItem.XSD_TYPE_NAME, NAMESPACE);

        internal const string XSD_TYPE_NAME = "nti";
        /// <summary>
        /// s and r are required integers in that order, followed by an optional, nillable k
        /// keyword, which is the order WriteXmlAsEmbedded emits.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
            "<xs:sequence>" +
            "<xs:element name='" + SOURCE_SEARCH_ELEMENT_NAME + "' type='xs:int' />" +
            "<xs:element name='" + RESULT_TYPE_ELEMENT_NAME + "' type='xs:int' />" +
            "<xs:element minOccurs='0' name='" + KEYWORD_ELEMENT_NAME + "' nillable='true' type='tns:k' />" +
            "</xs:sequence>" +
            "</xs:complexType>";
        /// <summary>
        /// Wraps the core type in a schema with qualified element form and declares "nti" as the
        /// top element.
        /// </summary>
        private const string LOCAL_SCHEMA =
            "<xs:schema" +
            " xmlns:tns='" + NAMESPACE + "'" +
            " xmlns:xs='http://www.w3.org/2001/XMLSchema'" +
            " targetNamespace='" + NAMESPACE + "'" +
            " elementFormDefault='qualified'" +
            " attributeFormDefault='unqualified'>" +
            LOCAL_SCHEMA_CORE + // SCHEMA NAVIGATIONTREEITEM
            "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + XSD_TYPE_NAME + "' />" +
            "</xs:schema>";

        #endregion Element names and corresponding XSD type

        public void WriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(SOURCE_SEARCH_ELEMENT_NAME);
            // Written as the raw integer, so a combined flag value such as 3 is stored as is.
            writer.WriteValue((int)m_searchSource);
            writer.WriteEndElement();

            writer.WriteStartElement(RESULT_TYPE_ELEMENT_NAME);
            writer.WriteValue((int)m_searchResult);
            writer.WriteEndElement();

            // k is omitted for a null or empty keyword; on reading, Level then stays the cleared
            // keyword from InitializeMembers, so a null Level comes back as an empty keyword.
            if(m_keyword != null && m_keyword.Count != 0)
            {
                writer.WriteStartElement(KEYWORD_ELEMENT_NAME); // SCHEMA KEYWORD
                m_keyword.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        public void ReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            // InitializeMembers clears Level in place and resets both enums, so a missing s or r
            // element reads as SearchInDocument or ReturnDocument.
            InitializeMembers();
            while(true)
            {
                if(xmlReader.IsStartElement(SOURCE_SEARCH_ELEMENT_NAME))
                {
                    int searchSource = xmlReader.ReadElementContentAsInt();
                    // For incoming/outgoing files saved by earlier versions of the library 
                    // where search source was None as default, set search source to Document
                    // for keeping the same semantics.
                    if(searchSource == 0)
                    {
                        searchSource = (int)SearchSourceEnum.SearchInDocument;
                    }
                    // Nonzero values are cast without checking, so a stored 3 becomes both flags
                    // together.
                    SearchSource = (SearchSourceEnum)searchSource;
                    continue;
                }
                if(xmlReader.IsStartElement(RESULT_TYPE_ELEMENT_NAME))
                {
                    // Cast without a range check, so values other than 0 and 1 become unnamed enum
                    // members.
                    SearchResultType = (SearchResultTypeEnum)xmlReader.ReadElementContentAsInt();
                    continue;
                }
                if(xmlReader.IsStartElement(KEYWORD_ELEMENT_NAME)) // KEYWORD
                {
                    xmlReader.ReadStartElement();
                    // The keyword is read into a fresh factory instance and then assigned, and the
                    // setter detaches the cleared keyword that InitializeMembers left in place.
                    Keyword keyword = m_factory.CreateKeyword();
                    keyword.ReadXmlAsEmbedded(xmlReader);
                    Level = keyword;
                    xmlReader.ReadEndElement();
                    continue;
                }
                if(xmlReader.IsStartElement())
                {
                    xmlReader.Skip();
                    continue;
                }
                break;
            }
        }
        #endregion Serialization
        #region Private methods

        /// <summary>
        /// Reuses and clears an existing keyword rather than replacing it, so the keyword object
        /// and its parent link survive a re-read. All three assignments go through setters and
        /// raise PropertyChanged.
        /// </summary>
        private void InitializeMembers()
        {
            if(Level == null)
            {
                Level = m_factory.CreateKeyword();
            }
            else
            {
                Level.Clear();
            }
            SearchResultType = NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnDocument;
            SearchSource = NavigationTreeDefinitionItem.SearchSourceEnum.SearchInDocument;

        }
        #endregion Private methods
    }

    /// <summary>
    /// Ordered list of NavigationTreeDefinitionItem
    /// </summary>
    [DataContract]
    public class NavigationTreeDefinitionItemList : ListWithOwnership<NavigationTreeDefinitionItem>
    {
        #region Constructors/Destructor

        /// <summary>
        /// Uses DefaultFactory.Instance, which later builds the items created by DeepCopyTo and
        /// ReadXmlAsEmbedded.
        /// </summary>
        public NavigationTreeDefinitionItemList() : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Empties the target first, then appends, in source order, an item built by the target's
        /// factory and deep-copied from each source item, so the two lists never share item
        /// instances.
        /// </summary>
        public void DeepCopyTo(NavigationTreeDefinitionItemList target)
        {
            target.Clear();
            NavigationTreeDefinitionItem targetNavigationTreeDefinitionItem;
            foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in this)
            {
                targetNavigationTreeDefinitionItem = target.m_factory.CreateNavigationTreeDefinitionItem();
                navigationTreeDefinitionItem.DeepCopyTo(targetNavigationTreeDefinitionItem);
                target.Add(targetNavigationTreeDefinitionItem);
            }
        }

        #endregion Constructors/Destructor  
      
        #region Local fields

        // Non-state members
        private IElementFactoryWeb m_factory;

        #endregion Local fields

        #region Constructors/destructors

        /// <summary>
        /// A null factory is refused; the list starts empty.
        /// </summary>
        internal protected NavigationTreeDefinitionItemList(IElementFactoryWeb factory)
        {
            if(factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;
        }

        #endregion Constructors/destructors

        #region Private methods

        protected virtual void DerivedDeepCopyTo(KeywordList target)
        {
        }

        #endregion Private methods

        #region Serialization

        #region IXmlSerializable Members

        /// <summary>
        /// Checks only the local name "ntdil", consumes the start tag, reads the items, then
        /// expects the matching end tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader xmlReader)
        {
            if(!xmlReader.IsStartElement("ntdil")) // TOP_ELEMENT_NAME
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", "ntdil") );
            }
            xmlReader.ReadStartElement();
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // WriteFullEndElement keeps an empty list as a start and end tag, so ReadXml's
            // ReadEndElement still finds an end tag to consume.
            writer.WriteStartElement("ntdil");
            WriteXmlAsEmbedded(writer);
            writer.WriteFullEndElement();
        }

        #endregion
        #region Element names and corresponding XSD type

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const string TOP_ELEMENT_NAME = "ntdil"; 
        private const string ELEMENT_ELEMENT_NAME = "e"; 
        
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName("ntdil", NAMESPACE);

        internal const string XSD_TYPE_NAME = "ntdil";
        /// <summary>
        /// Zero or more nillable e elements of the item type, so an empty list is valid.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
            "<xs:sequence>" +
            "<xs:element name='" + ELEMENT_ELEMENT_NAME + "' minOccurs='0' maxOccurs='unbounded' nillable='true' type='tns:" + NavigationTreeDefinitionItem.XSD_TYPE_NAME + "' />" +
            "</xs:sequence>" +
            "</xs:complexType>";
        
        private const string LOCAL_SCHEMA =
            "<xs:schema" +
            " xmlns:tns='" + NAMESPACE + "'" +
            " xmlns:xs='http://www.w3.org/2001/XMLSchema'" +
            " targetNamespace='" + NAMESPACE + "'" +
            " elementFormDefault='qualified'" +
            " attributeFormDefault='unqualified'>" +
            LOCAL_SCHEMA_CORE + // NAVIGATION TREE DEFINITION ITEM LIST SCHEMA
            "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + XSD_TYPE_NAME + "' />" +
            "</xs:schema>";
        
        #endregion Element names and corresponding XSD type

        public void WriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
            foreach(NavigationTreeDefinitionItem item in this)
            {
                // Each item gets its own e wrapper, whose body is the item's embedded form.
                writer.WriteStartElement(ELEMENT_ELEMENT_NAME); // SCHEMA NAVIGATIONTREEDEFINITIONITEM
                item.WriteXmlAsEmbedded(writer);
                writer.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Clears the list, then reads consecutive e elements in order. Unlike the other readers it
        /// does not skip unknown elements: the first node that is not an e start element ends the
        /// loop and is left for the caller. Each item is created by this list's factory and is
        /// added only after it has been read in full.
        /// </summary>
        public void ReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            Clear();
            while(xmlReader.IsStartElement(ELEMENT_ELEMENT_NAME)) // SCHEMA NAVIGATIONTREEDEFINITIONITEM
            {
                xmlReader.ReadStartElement();
                NavigationTreeDefinitionItem item = m_factory.CreateNavigationTreeDefinitionItem();
                item.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
                Add(item);
            }
        }
        #endregion Serialization
    }
}
