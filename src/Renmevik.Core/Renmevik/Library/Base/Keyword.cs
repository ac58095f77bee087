using System;
using System.Text;
using System.Windows;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// the Keyword is a stack of string
    /// with a list of one keyword you can have many keyword (stack) implicitly
    /// the comparer order the keyword list to the corresponding initial value
    /// 
    /// each keyword is a serie of words or a "level" (e.g "head\neck\lower")
    /// behind you can use a comparer
    /// 
    /// WARNING behind the Keyword, test the equality between two level is note done with the function standard.
    /// but with the comparer function.
    /// </summary>
    [DataContract]
    public class Keyword :
        IList<string>, IOwnership, IParentHood,
        IComparable<Keyword>, IComparable, IEquatable<Keyword>,
        INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// A Keyword is an ordered list of levels (e.g. "head\neck\lower" held as "head", "neck",
        /// "lower"). Equals and CompareTo treat two keywords as equal when every level matches
        /// while ignoring case and accents. Contains, IndexOf and Remove use plain string equality.
        /// </summary>
        static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, DCPLibraryCoreBaseNameSpace.NAMESPACE);

        #region Constants

        /// <summary>
        /// ToString joins levels with this character, not with the backslash of the
        /// "head\neck\lower" notation.
        /// </summary>
        public const char FORMATTED_SEPARATOR = '.';

        private const string NAMESPACE = DCPLibraryCoreBaseNameSpace.NAMESPACE;

        private const string TOP_ELEMENT_NAME = "k";

        internal const string XSD_TYPE_NAME = "k";
        private const string ITEM_ELEMENT_NAME = "e";

        /// <summary>
        /// Defines a 'k' complex type holding zero or more 'e' string elements. KeywordList's
        /// schema refers to this type through XSD_TYPE_NAME.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = @"<xs:complexType name='" + TOP_ELEMENT_NAME + @"'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='" + ITEM_ELEMENT_NAME + @"' type='xs:string' nillable='true'/></xs:sequence></xs:complexType>";

        private const string LOCAL_SCHEMA =
            "<xs:schema"
            + " xmlns:tns='" + NAMESPACE + "'"
            + " xmlns:xs='" + XmlNameSpace.XSD + "'"
            + " targetNamespace='" + NAMESPACE + "'"
            + " elementFormDefault='qualified'"
            + " attributeFormDefault='unqualified'"
            + ">"
            + LOCAL_SCHEMA_CORE
            + "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + TOP_ELEMENT_NAME + "' />"
            + "</xs:schema>";

        // READ backward compatibility
        private const string TOP_ELEMENT_NAME_READ_BACKWARD_COMPAT = "kwl";
        /// <summary>
        /// 'k' is both the current top element name and the legacy per-level element name. ReadXml
        /// and ReadXmlAsEmbedded rely on that overlap.
        /// </summary>
        private const string KEYWORD_ELEMENT_NAME_READ_BACKWARD_COMPAT = "k";

        private static readonly char[] SPLITTER = new char[] { '\\' };

        private static readonly KeywordComparer COMPARER = new KeywordComparer();
        #endregion

        // Explicit BackingField to be compatible with windows phone 7.1
        private PropertyChangedEventHandler m_PropertyChanged;
        private NotifyCollectionChangedEventHandler m_CollectionChanged;

        #region Constructor

        /// <summary>
        /// Adds this type's schema to the set (XmlSchemaProvider); the local library's Keyword uses it.
        /// </summary>
        public static XmlQualifiedName GetSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            System.Xml.Schema.XmlSchema schema = System.Xml.Schema.XmlSchema.Read(new System.IO.StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        /// <summary>
        /// Create an empty keyword
        /// </summary>
        public Keyword()
            : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Create and intitilize a keyword with an array of string
        /// </summary>
        /// <param name="keywords">
        /// array of string defining the keyword
        /// </param>
        public Keyword(string[] keywords)            
            : this(keywords, DefaultFactory.Instance)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Duplicate the current object in target, making a deep copy
        /// </summary>
        /// <param name="target">Target where the duplication need to be stored</param>
        public void DeepCopyTo(Keyword target)
        {
            if (target == null)
                throw new ArgumentNullException();

            // The target's list is written directly, so no per-level events are raised. A single
            // Reset and a Count notification follow at the end.
            target.m_list.Clear();
            target.m_list.Capacity = Count;

            foreach (string currentWord in this)
            {
                // Null or empty levels are copied as they are, because Trim on null would throw.
                if (!string.IsNullOrEmpty(currentWord))
                    target.m_list.Add(currentWord.Trim());
                else
                    target.m_list.Add(currentWord);
            }
            // Derived data is copied before notifying, so handlers see the complete copy.
            DerivedDeepCopyTo(target);

            target.NotifyCollectionReset();
            target.NotifyPropertyChanged("Count");
        }

        [System.Runtime.Serialization.OnDeserializing]
        public void Deserializing(System.Runtime.Serialization.StreamingContext sc)
        {
            // DataContractSerializer does not run constructors. Without this, m_factory would stay
            // null and every method that creates a keyword would fail.
            m_factory = DefaultFactory.Instance;
        }

        /// <summary>
        /// Check whether this keyword could be used at all.
        /// </summary>
        public bool IsEmpty
        {
            get { return this.m_list.Count == 0; }
        }

        /// <summary>
        /// Check whether a keyword starts with another one
        /// </summary>
        /// <param name="prefix">
        /// The pattern whose occurence will be check at the start of the current keyword.
        /// </param>
        /// <returns></returns>
        public bool StartsWith(Keyword prefix)
        {
            // A null or empty prefix never matches. A prefix longer than this keyword never
            // matches. A prefix of equal length matches when all levels are equal, so a keyword
            // starts with itself.
            if (prefix == null
                || prefix.Count == 0
                || prefix.Count > this.Count)
            {
                return false;
            }

            for (int i = 0; i < prefix.Count; ++i)
            {
                // Each level is compared ignoring case and accents, so "Tête" matches "tete".
                if (Compare_CI_AI(prefix[i], this[i]) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// try to substitute the valuePath with newPrefix.<br/>
        /// if the valuePath is not contained in keyword, this function retun null.
        /// </summary>
        /// <param name="valuePath">the pattern to be remplace</param>
        /// <param name="newPrefix">the new pattern</param>
        /// <returns>the substituted keyword</returns>
        public Keyword TryRenamePrefix(Keyword valuePath, Keyword newPrefix)
        {
            // Example: "a\b\c" with valuePath "a\b" and newPrefix "x" gives "x\c". Returns null
            // when valuePath is null, empty or longer than this keyword.
            if (valuePath == null
                || valuePath.Count < 1
                || this.Count < valuePath.Count) // we have a candidate for the keyword
            {
                return null;
            }
            // we test if this keyword could be changed
            for (int i = 0; i < valuePath.Count; ++i)
            {
                // Unlike StartsWith, this uses string.CompareTo, which is case-sensitive and
                // culture-sensitive. Here "A" does not match "a".
                if (valuePath[i].CompareTo(this[i]) != 0)
                {
                    return null;
                }
            }
            // then the substitution is done
            Keyword tmpRes = m_factory.CreateKeyword();
            // A null or empty newPrefix leaves only the tail. If valuePath covers the whole
            // keyword, the result is an empty keyword.
            if (newPrefix != null && newPrefix.Count != 0)
            {
                tmpRes.AddRange(newPrefix);
            }
            for (int i = valuePath.Count; i < this.Count; ++i)
            {
                tmpRes.Add(this[i]);
            }

            return tmpRes;
        }

        /// <summary>
        /// Replace the levels of the keyword with the given strings.
        /// </summary>
        /// <param name="stringList"></param>
        public void CreateFromStringList(IEnumerable<string> stringList)
        {
            // Words are trimmed but not checked for emptiness as Add does. Reset is always raised;
            // Count is raised only when the number of levels changed.
            int oldSize = m_list.Count;
            this.m_list.Clear();
            foreach (string word in stringList)
            {
                this.m_list.Add(word.Trim());
            }

            NotifyCollectionReset();
            if (oldSize != m_list.Count)
                NotifyPropertyChanged("Count");
        }

        /// <summary>
        /// Returns whether this keyword contains several values.
        /// </summary>
        /// <remarks>
        /// This can be viewed as a kind of rough indication of whether this keyword should be broken down into
        /// patterns in order to be use.
        /// </remarks>
        public bool HasMultiValues
        {
            get { return m_list.Count > 1; }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="other">The Object to compare with the current Object.</param>
        /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            Keyword otherKeyword = other as Keyword;
            return Equals(otherKeyword);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            int hashcode = 1;
            foreach (string str in this)
            {
                hashcode *= RemoveDiacritics(str).ToUpperInvariant().GetHashCode();
            }
            return hashcode;
        }

        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Binary layout: a 16-bit level count, then each level as a length-prefixed
            // BinaryWriter string. The count must fit in 16 bits. DeserializeBinaryFrom reads the
            // same layout.
            writer.Write((ushort)this.Count);
            foreach (string str in this)
            {
                writer.Write(str);
            }
        }

        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            this.Clear();
            // Levels go through Add, so they are trimmed, an empty level throws, and each one
            // raises Add and Count notifications.
            ushort nbLevels = reader.ReadUInt16();
            for (int n = 0; n < nbLevels; ++n)
            {
                string str = reader.ReadString();
                this.Add(str);
            }
        }

        /// <summary>
        /// display the keyword with the simple rule:<br/>
        /// for each level, add ".level" at the end.
        /// </summary>
        /// <returns>the formatted string</returns>
        public override string ToString()
        {
            // Example: "head", "neck", "lower" gives "head.neck.lower". An empty keyword gives an
            // empty string.
            string res = string.Empty;
            for (int i = 0; i < this.m_list.Count; ++i)
            {
                if (i > 0)
                    res += FORMATTED_SEPARATOR;
                res += this[i];
            }
            return res;
        }
        #region IList implementation

        public void AddRange(IEnumerable<string> collection)
        {
            // A null collection is ignored. Levels before an empty one are already added when the
            // exception is thrown.
            if (collection == null)
                return;
            foreach (string str in collection)
            {
                if (string.IsNullOrEmpty(str))
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
                m_list.Add(str.Trim());
            }
            NotifyCollectionReset();
        }

        /// <summary>
        /// Insert the specified collection to the current collection at the specified index
        /// </summary>
        /// <param name="index">Index where to insert the collection</param>
        /// <param name="collection">Collection to insert in the existing one</param>
        public void InsertRange(int index, IEnumerable<string> collection)
        {
            // Every item is checked and trimmed before any insertion, so an empty item leaves the
            // keyword unchanged.
            System.Collections.Generic.List<string> acceptedCollection = new System.Collections.Generic.List<string>();

            foreach (string str in collection)
            {
                if (string.IsNullOrEmpty(str))
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
                acceptedCollection.Add(str.Trim());
            }

            m_list.InsertRange(index, acceptedCollection);
            NotifyCollectionReset();
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscription: the swap is retried whenever another thread changed the
                // handler between the read and CompareExchange.
                PropertyChangedEventHandler handler = m_PropertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_PropertyChanged, newHandler, assumed);
                } while (handler != assumed);
            }
            remove
            {
                PropertyChangedEventHandler handler = m_PropertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_PropertyChanged, newHandler, assumed);
                } while (handler != assumed);
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler handler = m_CollectionChanged;
                NotifyCollectionChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    NotifyCollectionChangedEventHandler newHandler = (NotifyCollectionChangedEventHandler)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_CollectionChanged, newHandler, assumed);
                } while (handler != assumed);
            }
            remove
            {
                NotifyCollectionChangedEventHandler handler = m_CollectionChanged;
                NotifyCollectionChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    NotifyCollectionChangedEventHandler newHandler = (NotifyCollectionChangedEventHandler)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_CollectionChanged, newHandler, assumed);
                } while (handler != assumed);
            }
        }
        #endregion

        #region IEnumerable<string> Members

        /// <summary>
        /// Equals pre-implementation
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Keyword other)
        {
            // A null other compares as greater than this keyword, so the result is false. Levels
            // differing only by case or accents are equal.
            return this.CompareTo(other) == 0;
        }

        /// <summary>
        /// return a keyword with the 'count' element from the begin of the current keyword.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public Keyword GetSubKeywordFromStart(int count)
        {
            return GetSubKeyword(0, count);
        }

        public Keyword GetSubKeywordFromEnd(int count)
        {
            // Takes the last count levels. Example: "a\b\c" with count 2 gives "b\c". A count
            // larger than Count gives an empty keyword.
            return GetSubKeyword(m_list.Count - count, count);
        }

        /// <summary>
        /// this value is a tail of the casNode
        /// </summary>
        /// <param name="headSubKeyword"></param>
        /// <returns></returns>
        public bool HasHeadSubKeyword(Keyword headSubKeyword)
        {
            if (headSubKeyword != null)
            {
                // An empty head matches only single-level keywords. Otherwise the head must be
                // strictly shorter than this keyword, so "a\b" has head "a" but not head "a\b".
                if (headSubKeyword.IsEmpty && this.Count == 1)
                    return true;
                if (headSubKeyword.Count < this.Count)
                    return StartsWith(headSubKeyword);
            }
            return false;
        }

        /// <summary>
        /// return the head level count
        /// </summary>
        /// <param name="count"></param>
        /// <returns>head sub keyword</returns>
        public Keyword GetHeadSubKeyword(int count)
        {
            // A count of Count or more gives an empty keyword, so a keyword is never returned as
            // its own head.
            if (this.Count <= count)
            {
                return m_factory.CreateKeyword();
            }
            return GetSubKeyword(0, count);
        }

        public string First
        {
            get
            {
                if (m_list.Count > 0)
                    return this[0];
                else
                    return null;
            }
        }

        public string Second
        {
            get
            {
                if (m_list.Count > 1)
                    return this[1];
                else
                    return null;
            }
        }

        /// <summary>
        /// Exposes the backing list for serialization. Changes made through it skip trimming,
        /// validation and notifications.
        /// </summary>
        [DataMember]
        public List<string> List
        {
            get { return m_list; }
            internal set { m_list = value; }
        }

        private Keyword GetSubKeyword(int startIndex, int count)
        {
            // A negative start, a count of zero or less, or a range past the end gives an empty
            // keyword instead of throwing.
            if (startIndex < 0 || count <= 0 || startIndex + count > this.Count)
                return m_factory.CreateKeyword();

            Keyword tmpRes = m_factory.CreateKeyword();
            tmpRes.AddRange(m_list.GetRange(startIndex, count));
            return tmpRes;
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator<string> GetEnumerator()
        {
            return this.m_list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.m_list.GetEnumerator();
        }

        #endregion

        public void Add(string item)
        {
            if (string.IsNullOrEmpty(item))
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
            m_list.Add(item.Trim());
            NotifyAddItem(item, m_list.Count - 1);
            NotifyPropertyChanged("Count");
        }

        public void Clear()
        {
            m_list.Clear();
            NotifyCollectionReset();
            NotifyPropertyChanged("Count");
        }

        public bool Contains(string item)
        {
            // Uses exact string equality, unlike Equals and CompareTo.
            return m_list.Contains(item);
        }

        public void CopyTo(string[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes only the first exactly equal level. Case or accent variants are not found.
        /// </summary>
        public bool Remove(string item)
        {
            int index = m_list.IndexOf(item);
            if (index == -1)
                return false;
            m_list.RemoveAt(index);
            NotifyDeleteItem(item, index);
            NotifyPropertyChanged("Count");
            return true;
        }

        public int IndexOf(string item)
        {
            return m_list.IndexOf(item);
        }

        public void Insert(int index, string item)
        {
            if (string.IsNullOrEmpty(item))
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
            m_list.Insert(index, item.Trim());
            NotifyAddItem(item, index);
            NotifyPropertyChanged("Count");
        }

        public void RemoveAt(int index)
        {
            // The range is checked before reading the old level, because that level is needed for
            // the Remove notification.
            if (index < 0 || index >= m_list.Count)
                throw new System.ArgumentOutOfRangeException();
            string innerKeyword = m_list[index];
            m_list.RemoveAt(index);
            NotifyDeleteItem(innerKeyword, index);
            NotifyPropertyChanged("Count");
        }

        public string this[int index]
        {
            get
            {
                return m_list[index];
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
                // Raises Replace only. The count does not change, so no Count notification is
                // raised.
                string innerKeyword = m_list[index];
                m_list[index] = value.Trim();
                NotifyReplaceItem(innerKeyword, value, index);
            }
        }

        /// <summary>
        /// This is the default comparer to be used to sort a list of keywords in a predetermined manner.
        /// </summary>
        /// <remarks>
        /// Keywords searching and other analysers should not assume a given order for value lists.
        /// As a rule of thumb, this comparer may be used before returning a list of value.
        /// </remarks>
        public static IComparer<Keyword> Comparer
        {
            get { return COMPARER; }
        }

        /// <summary>
        /// Basic comparaison function that compare each level:<br/>
        /// - case insensitive<br/>
        /// - accent insensitive
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns>0 if they are equals,
        /// a negative value if the first is less than the second,
        /// a positive value else
        /// </returns>
        public static int Compare_CI_AI(string one, string two)
        {
            // A null level sorts before any non-null level, and two nulls are equal.
            if (one == null)
            {
                if (two == null)
                    return 0;
                return -1;
            }
            if (two == null)
                return 1;
            // Uses invariant culture, ignoring case and non-spacing marks. Example: "Été" and
            // "ete" compare as 0.
            return string.Compare(one, two, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
        }

        /// <summary>
        /// Compare two strings lists: case insensitive + ...<br/>
        /// for each potential level, the function <see cref="Compare_CI_AI"/> is used
        /// </summary>
        /// <param name="a">first string list</param>
        /// <param name="b">scond string list</param>
        /// <returns>0 if they are equals</returns>
        public static int CompareStringList_CI_AI(IList<string> a, IList<string> b)
        {
            // Order: null, then empty, then level-by-level comparison. A null list sorts before an
            // empty one.
            if (a == null)
            {
                if (b != null)
                    return -1;
                return 0;
            }
            if (b == null)
                return 1;

            if (a.Count == 0)
            {
                if (b.Count == 0)
                    return 0;
                return -1;
            }
            if (b.Count == 0)
                return 1;

            int size = System.Math.Min(a.Count, b.Count);
            for (int i = 0; i < size; ++i)
            {
                int cmp = Compare_CI_AI(a[i], b[i]);
                if (cmp != 0)
                {
                    return cmp;
                }
            }
            // When all shared levels are equal, the shorter list comes first. Example: "a" sorts
            // before "a\b".
            return a.Count.CompareTo(b.Count);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes &lt;k&gt;&lt;e&gt;head&lt;/e&gt;&lt;e&gt;neck&lt;/e&gt;&lt;/k&gt;.
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader xmlReader)
        {
            // fromTop is true when the reader sits on a wrapper element rather than on 'k' or
            // legacy 'kwl'. The wrapper is then entered first and closed last. IsStartElement also
            // moves to content.
            bool fromTop = !xmlReader.IsStartElement(TOP_ELEMENT_NAME) && !xmlReader.IsStartElement(TOP_ELEMENT_NAME_READ_BACKWARD_COMPAT);

            // store the local content with 'k' top level element
            if (fromTop)
            {
                // then the current element is the content
                xmlReader.ReadStartElement();
            }

            // test compatibility
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME) && !xmlReader.IsStartElement(TOP_ELEMENT_NAME_READ_BACKWARD_COMPAT))
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));

            // 13 June 2007 fix: the Keyword top element in previous library version was kwl
            bool isEmptyKeyword = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement();

            if (isEmptyKeyword)
            {
                m_list.Clear();
            }
            else
            {
                ReadXmlAsEmbedded(xmlReader);

                xmlReader.ReadEndElement(); // end of embedded keyword element
            }

            if (fromTop)
                xmlReader.ReadEndElement(); // end of containing element
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            foreach (string subKeyword in this)
            {
                // Empty levels are not written, so they do not survive a write and read round
                // trip.
                if (!string.IsNullOrEmpty(subKeyword))
                {
                    writer.WriteElementString(ITEM_ELEMENT_NAME, subKeyword);
                }
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // from previous version
            // read subkeywords....
            m_list.Clear();

            // Accepts current 'e' children and legacy 'k' children, stopping at the first other
            // node.
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME)
                || xmlReader.IsStartElement(KEYWORD_ELEMENT_NAME_READ_BACKWARD_COMPAT))
            {
                string subKeyword = xmlReader.ReadElementContentAsString();
                if (!string.IsNullOrEmpty(subKeyword))
                {
                    // Adds to the list directly: no notifications are raised, and empty elements
                    // are dropped.
                    m_list.Add(subKeyword.Trim());
                }
            }
        }

        #region parenthood

        public IParentHood Parent
        {
            get { return m_parent; }
        }

        public void SetParent(IParentHood parent)
        {
            m_parent = parent;
        }

        #endregion parenthood

        #region Comparer Implementation

        /// <summary>
        /// Check whether the other object compares to the current keyword.
        /// </summary>
        /// <param name="obj">The other object to be used to compare to the current keyword.</param>
        /// <returns>An integer that indicates the relative order of the objects being compared.</returns>
        public int CompareTo(object obj)
        {
            // Accepts any IList&lt;string&gt;, not only a Keyword. Null or another type throws
            // ArgumentException.
            IList<string> otherKeyword = obj as IList<string>;

            if (otherKeyword == null)
            {
                throw new System.ArgumentException("obj is not of a compatible type");
            }

            return CompareStringList_CI_AI(this, otherKeyword);
        }
        #endregion

        #region IComparable<Keyword> Members

        /// <summary>
        /// Generic String comparer: ignore insentive characters and ignore case
        /// </summary>
        /// <param name="other">Keyword to be compared to the current one</param>
        /// <returns></returns>
        public int CompareTo(Keyword other)
        {
            return CompareStringList_CI_AI(this, other);
        }

        #endregion

        internal protected Keyword(IElementFactory factory)
        {
            if (factory == null)
                throw new ArgumentNullException();

            m_factory = factory;
            m_list = new List<string>();
        }

        protected Keyword(string[] keywords, IElementFactory factory)
        {
            m_factory = factory;

            // Check whether there are some null strings into the array
            if (keywords != null)
            {
                foreach (string str in keywords)
                {
                    if (string.IsNullOrEmpty(str))
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_EMPTY_VALUE);
                }
            }

            m_list = new List<string>();
            if (keywords == null || keywords.Length == 0)
                return;

            foreach (string str in keywords)
            {
                if (!string.IsNullOrEmpty(str))
                    m_list.Add(str.Trim());
            }
        }
        /// <summary>
        /// Use this property when you need a RawList
        /// Be careful, this is a direct access to the object.
        /// </summary>
        protected List<string> RawList
        {
            get { return m_list; }
        }

        /// <summary>
        /// Let a derived class copy its own data to the target
        /// </summary>
        /// <param name="target">the targeted object</param>
        protected virtual void DerivedDeepCopyTo(Keyword target)
        {

        }

        protected void NotifyPropertyChanged(string propertyname)
        {
            if (m_PropertyChanged != null)
                m_PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
        }

        protected void NotifyCollectionReset()
        {
            if (m_CollectionChanged != null)
                m_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        protected void NotifyAddItem(string addedItem, int index)
        {
            if (m_CollectionChanged != null)
                m_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedItem, index));
        }

        protected void NotifyDeleteItem(string deletedItem, int index)
        {
            if (m_CollectionChanged != null)
                m_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, deletedItem, index));
        }

        protected void NotifyReplaceItem(string old, string newitem, int index)
        {
            if (m_CollectionChanged != null)
                m_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newitem, old, index));
        }

        /// <summary>
        /// Remove the diactritics
        /// </summary>
        /// <param name="stIn"></param>
        /// <returns></returns>
        public static string RemoveDiacritics(string stIn)
        {
            // The string is decomposed so each accent becomes a separate non-spacing mark, which
            // is dropped, and the rest is recomposed. Example: "é" becomes "e".
            string stFormD = StringHelper.Normalize(stIn, NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            return StringHelper.Normalize(sb.ToString(), NormalizationForm.FormC);
        }

        // field

        private IParentHood m_parent;

        private List<string> m_list;

        private IElementFactory m_factory;
    }

    public class KeywordComparer : IComparer<Keyword>
    {
        public int Compare(Keyword x, Keyword y)
        {
            // Null sorts first. A non-null x against a null y gives a positive result through
            // CompareTo.
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }
            return x.CompareTo(y);
        }
    }
}
