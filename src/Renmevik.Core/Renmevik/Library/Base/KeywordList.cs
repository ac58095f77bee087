/*
 * A list of Keyword objects whose lookups, duplicate checks and edits all treat two keywords as
 * equal when their levels match case- and accent-insensitively, through Keyword.Comparer or
 * Keyword.CompareTo, plus a data-contract wrapper that holds one such list. Query methods return
 * new lists built by the factory; some share the original Keyword instances and some hold new
 * sub-keywords. Editing methods change the list in place and return a bool telling whether
 * anything changed. Binary and XML routines write and read the keywords in list order. The factory
 * is set by the protected constructor and set again to DefaultFactory.Instance when data-contract
 * deserialization begins, so later factory calls have an instance to use.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Data-contract container whose single member is a KeywordList; the parameterless constructor
    /// starts it with an empty list.
    /// </summary>
    [DataContract]
    public class KeywordListWrapper
    {
        private KeywordList m_keywordList;

        public KeywordListWrapper()
        {
            this.m_keywordList = new KeywordList();
        }

        /// <summary>
        /// Keeps the given reference without copying it; null is accepted.
        /// </summary>
        public KeywordListWrapper(KeywordList keywordList)
        {
            m_keywordList = keywordList;
        }

        [DataMember]
        public KeywordList KeywordList
        {
            get
            {
                return m_keywordList;
            }
            set
            {
                m_keywordList = value;
            }
        }
    }

    /// <summary>
    /// Implement the storage and manipulation of a list of Keywords.
    /// </summary>
    /// <remarks>
    /// <para>
    /// All parents of Keyword objects are set to an instance of this class. Precisely, 
    /// the most nested keyword objects of this hierarchy will be the effective parent 
    /// of the least nested ones.
    /// A KeywordList is aimed at storing keywords that are associated with a range.
    /// If this list may have several identical keywords, a KeywordOrganizer is also 
    /// aimed at storing keywords that are associated with a range in time. However,
    /// a KeywordOrganizer may not have several identical keywords.
    /// </para>
    /// </remarks>
    [DataContract]
    public class KeywordList : ListWithOwnership<Keyword>, IParentHood, IEquatable<KeywordList>
    {
        internal const string TOP_ELEMENT_NAME = "kl";

        internal const string XSD_TYPE_NAME = "kl";
        /// <summary>
        /// The item name equals Keyword's own top element name, but entries are written through
        /// Keyword.WriteXmlAsEmbedded, so each 'k' holds only that keyword's level elements.
        /// </summary>
        private const string ITEM_ELEMENT_NAME = "k";
        private const string NAMESPACE = DCPLibraryCoreBaseNameSpace.NAMESPACE;
        /// <summary>
        /// Schema fragment: a sequence of zero or more nillable 'k' elements typed by Keyword's XSD
        /// type.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='" + TOP_ELEMENT_NAME + "'>"
            + "<xs:sequence><xs:element name='" + ITEM_ELEMENT_NAME + "' minOccurs='0' maxOccurs='unbounded' type='tns:" + Keyword.XSD_TYPE_NAME + "' nillable='true'/></xs:sequence>"
            + "</xs:complexType>";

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

        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, DCPLibraryCoreBaseNameSpace.NAMESPACE);

        #region Constructors

        /// <summary>
        /// Create an empty KeywordList
        /// </summary>
        public KeywordList()
            : this(DefaultFactory.Instance)
        {
        }


        /// <summary>
        /// Duplicate the current list in target, making a deep copy
        /// </summary>
        /// <param name="target">Target where the duplication need to be stored</param>
        public void DeepCopyTo(KeywordList target)
        {
            if (target == null)
                throw new ArgumentNullException();

            // The target is cleared first; each source keyword gets a fresh Keyword from the
            // target's factory, which is added and then filled, so the target keeps the same count
            // and order without sharing Keyword instances with this list.
            target.Clear();

            foreach (Keyword cur in this)
            {
                Keyword tmp = target.m_factory.CreateKeyword();
                target.Add(tmp);

                cur.DeepCopyTo(tmp);
            }
            // Derived data is copied only after all base entries are in place.
            DerivedDeepCopyTo(target);
        }

        [System.Runtime.Serialization.OnDeserializing]
        public void Deserializing(System.Runtime.Serialization.StreamingContext sc)
        {
            // Data-contract deserialization does not run the constructor, so the factory is set
            // here before any member is read.
            m_factory = DefaultFactory.Instance;
        }

        public void Sort()
        {
            // Orders level by level, ignoring case and accents; a keyword sorts before a longer
            // one that starts with it.
            this.Sort(Keyword.Comparer);
        }

        /// <summary>
        /// Linear scan; a null thisValue never matches, because comparing a keyword against null
        /// returns 1.
        /// </summary>
        public bool ContainsSameValue(Keyword thisValue)
        {
            foreach (Keyword tmp in this)
            {
                if (Keyword.Comparer.Compare(tmp, thisValue) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// remove the value from the list
        /// </summary>
        /// <param name="thisValue"></param>
        /// <returns>one if the value is deleted</returns>
        public bool RemoveValue(Keyword thisValue)
        {
            // Stops at the first entry that compares equal, so later equal entries stay in the
            // list.
            for (int i = 0; i < Count; ++i)
            {
                if (Keyword.Comparer.Compare(this[i], thisValue) == 0)
                {
                    this.Remove(this[i]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Add the keywords of the given list that are not already in the current list.
        /// </summary>
        /// <param name="keywordList"></param>
        /// <returns>the number of keywords added</returns>
        public int AddRange(KeywordList keywordList)
        {
            // Adds the same Keyword instances, not copies; duplicates inside keywordList are also
            // skipped because each added keyword is seen by later checks. Example: this = [A],
            // keywordList = [a, B, b] adds only B and returns 1.
            int addCount = 0;
            if (keywordList != null)
            {
                foreach (Keyword keyword in keywordList)
                {
                    if (!this.ContainsSameValue(keyword))
                    {
                        this.Add(keyword);
                        ++addCount;
                    }
                }
            }
            return addCount;
        }

        /// <summary>
        /// indicate the the current list of Keyword contains some keyword with several level
        /// </summary>
        /// <returns>return true if the current list has a multi valued value</returns>
        public bool ContainsMultiLevelValue
        {
            get
            {
                // True as soon as one keyword has two or more levels; an empty list gives false.
                for (int i = 0; i < Count; ++i)
                {
                    if (this[i].HasMultiValues)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Keeps entries whose leading levels equal subKeyword, including an entry equal to it; the
        /// result shares the original instances. A null or empty subKeyword matches nothing.
        /// </summary>
        public KeywordList GetValueListStartingWith(Keyword subKeyword)
        {
            KeywordList outList = m_factory.CreateKeywordList();
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].StartsWith(subKeyword))
                {
                    outList.Add(this[i]);
                }
            }
            return outList;
        }

        /// <summary>
        /// Same prefix test as GetValueListStartingWith, stopping at the first hit.
        /// </summary>
        public bool HasValueStartingWith(Keyword subKeyword)
        {
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].StartsWith(subKeyword))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the prefix filter, an entry must be strictly longer than the head, and an empty
        /// head matches single-level entries only. Example: with head A, A\B matches but A does
        /// not; with an empty head, B matches but A\B does not.
        /// </summary>
        public KeywordList GetValueListWithHead(Keyword headSubKeyword)
        {
            KeywordList outList = m_factory.CreateKeywordList();
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].HasHeadSubKeyword(headSubKeyword))
                {
                    outList.Add(this[i]);
                }
            }
            return outList;
        }

        public bool HasValueWithHead(Keyword headSubKeyword)
        {
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].HasHeadSubKeyword(headSubKeyword))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Entries with no more levels than headSubKeywordCount become empty keywords, and the
        /// duplicate check folds them into one. Example: count 1 over [A\B, A\C, D] gives [A,
        /// empty].
        /// </summary>
        public KeywordList GetHeadSubKeywordList(int headSubKeywordCount)
        {
            KeywordList outList = m_factory.CreateKeywordList();

            for (int i = 0; i < Count; ++i)
            {
                Keyword curSubKeyword = this[i].GetHeadSubKeyword(headSubKeywordCount);

                if (!outList.ContainsSameValue(curSubKeyword))
                {
                    outList.Add(curSubKeyword);
                }
            }
            return outList;
        }

        /// <summary>
        /// For each entry that has the head, keeps its last Count - head.Count levels as a new
        /// keyword, without duplicates. Example: head A over [A\B\C, A\B, B] gives [B\C, B]; a null
        /// head matches nothing.
        /// </summary>
        public KeywordList GetTailSubKeywordList(Keyword headSubKeyword)
        {
            KeywordList outList = m_factory.CreateKeywordList();

            for (int i = 0; i < Count; ++i)
            {
                if (this[i].HasHeadSubKeyword(headSubKeyword))
                {
                    Keyword curSubKeyword = this[i].GetSubKeywordFromEnd(this[i].Count - headSubKeyword.Count);

                    if (!curSubKeyword.IsEmpty)
                    {
                        if (!outList.ContainsSameValue(curSubKeyword))
                        {
                            outList.Add(curSubKeyword);
                        }
                    }
                }
            }
            return outList;
        }

        /// <summary>
        /// compute the max level.<br/>
        /// e.g for the keywords list :<br/>
        /// A\B<br/>
        /// B<br/>
        /// A\C\D<br/>
        /// will return 3.
        /// </summary>
        /// <returns></returns>
        public int KeywordMaxLevel
        {
            get
            {
                // An empty list gives 0.
                int maxLevel = 0;
                for (int i = 0; i < Count; ++i)
                {
                    maxLevel = System.Math.Max(maxLevel, this[i].Count);
                }
                return maxLevel;
            }
        }

        /// <summary>
        /// destructive remove keyword appearing with the same order several time
        /// </summary>
        public void RemoveDistinct()
        {
            // Only neighbouring equal entries are removed, keeping the first of each run, so sort
            // first to remove all duplicates. Example: [A, a, B, A] becomes [A, B, A]; i does not
            // advance after a removal, so the next neighbour is compared with the same entry.
            int i = 0;
            while (i < Count - 1)
            {
                if (Keyword.Comparer.Compare(this[i], this[i + 1]) == 0)
                {
                    this.RemoveAt(i + 1);
                }
                else
                {
                    ++i;
                }
            }
        }

        /// <summary>
        /// destructive remove keyword apearring in both list
        /// e.g thisKeywordList = A, B and other = B, C => thisKeywordList = A and other = C.
        /// </summary>
        public void RemoveBothIntersect(KeywordList other)
        {
            if (other == null || other.Count == 0)
                return;

            if (Count == 0)
                return;

            // Each match removes one entry from each list, so duplicates pair off one for one.
            // Example: this = [A, A], other = [a] ends with this = [A], other = []. i stays put
            // after a removal because the next entry shifts into it.
            int i = 0;
            while (i < this.Count)
            {
                bool removed = false;
                for (int j = 0; j < other.Count; ++j)
                {
                    if (this[i].CompareTo(other[j]) == 0)
                    {
                        other.RemoveAt(j);
                        this.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
                if (!removed)
                    ++i;
            }
        }

        /// <summary>
        /// Layout: a 16-bit keyword count, then each keyword's own block (its 16-bit level count
        /// and its strings); DeserializeBinaryFrom reads it back in the same order.
        /// </summary>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            writer.Write((ushort)this.Count);
            foreach (Keyword keyword in this)
            {
                keyword.SerializeBinaryTo(writer);
            }
        }

        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            // The list is cleared first; each keyword is made by the factory, filled from the
            // stream, then added.
            this.Clear();
            ushort numKeywords = reader.ReadUInt16();
            for (int n = 0; n < numKeywords; ++n)
            {
                Keyword keyword = m_factory.CreateKeyword();
                keyword.DeserializeBinaryFrom(reader);
                this.Add(keyword);
            }
        }

        public override bool Equals(Object other)
        {
            return Equals(other as KeywordList);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares as a multiset, ignoring order: each keyword consumes one equal entry from a
        /// copy of other. Example: [A, B] equals [b, a], but [A, A, B] does not equal [A, B, B],
        /// since the second A finds nothing left.
        /// </summary>
        public bool Equals(KeywordList other)
        {
            if (other == null)
                return false;
            if (this.Count != other.Count)
                return false;

            List<Keyword> otherKeywordList = new List<Keyword>(other);
            foreach (Keyword thisKeyword in this)
            {
                bool found = false;
                for (int i = 0; i < otherKeywordList.Count; ++i)
                {
                    if (thisKeyword.CompareTo(otherKeywordList[i]) == 0)
                    {
                        otherKeywordList.RemoveAt(i);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// ReferenceEquals covers two nulls; the casts to object keep the null checks from calling
        /// this operator again.
        /// </summary>
        public static bool operator ==(KeywordList a, KeywordList b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object) a == null) || ((object) b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(KeywordList a, KeywordList b)
        {
            return !(a == b);
        }

        #endregion

        #region ICollection Methods

        /// <summary>
        /// Add, Insert and the indexer setter all reject null, so loops in this class use entries
        /// without null checks.
        /// </summary>
        public new void Add(Keyword item)
        {
            if (item == null)
                throw new ArgumentNullException();

            base.Add(item);
        }

        public new void Insert(int index, Keyword item)
        {
            if (item == null)
                throw new ArgumentNullException();

            base.Insert(index, item);
        }

        /// <summary>
        /// assessor: simple directive call.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new Keyword this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                base[index] = value;
            }
        }

        #endregion ICollection Methods

        #region editing API MANAGED BY X2C KEYWORD BUFFER

        /// <summary>
        /// Rejects null, empty and any keyword already present (ignoring case and accents). With
        /// noCopy the caller's instance is stored; otherwise a deep copy with trimmed levels, made
        /// by this list's factory. Returns true only when an entry was added.
        /// </summary>
        public bool EditingAddKeyword(Keyword value, bool noCopy)
        {
            if (value == null || value.Count == 0)
            {
                return false;
            }
            foreach (Keyword cur in this)
            {
                if (cur.CompareTo(value) == 0)
                {
                    return false;
                }
            }
            if (noCopy)
            {
                Add(value);
            }
            else
            {
                Keyword tmp = m_factory.CreateKeyword();
                value.DeepCopyTo(tmp);

                Add(tmp);
            }

            return true;
        }

        /// <summary>
        /// If some other entry already equals target, the first source match is removed instead of
        /// renamed, so no duplicate appears. The condition cur.CompareTo(source) != 0 means that
        /// renaming "head" to "Head" still rewrites the entry. Otherwise the first match is
        /// overwritten in place through DeepCopyTo, keeping the same Keyword instance.
        /// </summary>
        public bool EditingRenameFullKeyword(Keyword source, Keyword target)
        {
            if (source == null || source.Count == 0 || target == null || target.Count == 0)
            {
                return false;
            }

            // we try to test sneak table: target already exist
            bool targetAlreadyExist = false;
            foreach (Keyword cur in this)
            {
                if (cur.CompareTo(target) == 0 && cur.CompareTo(source) != 0)
                {
                    targetAlreadyExist = true;
                    break;
                }
            }

            for (int i = 0; i < this.Count; ++i)
            {
                if (this[i].CompareTo(source) == 0)
                {
                    if (targetAlreadyExist)
                    {
                        RemoveAt(i);
                    }
                    else
                    {
                        target.DeepCopyTo(this[i]);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes only the first equal entry.
        /// </summary>
        public bool EditingDeleteFullKeyword(Keyword value)
        {
            if (value == null || value.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < this.Count; ++i)
            {
                if (this[i].CompareTo(value) == 0)
                {
                    RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        public bool EditingDeletePrefix(Keyword prefix)
        {
            if (prefix == null || prefix.Count == 0)
            {
                return false;
            }

            bool someDeleted = false;

            // i advances only when nothing was removed, because RemoveAt shifts the next entry
            // into i; an entry equal to the prefix is removed too.
            for (int i = 0; i < this.Count; )
            {
                if (this[i].StartsWith(prefix))
                {
                    RemoveAt(i);
                    someDeleted = true;
                }
                else
                {
                    ++i;
                }
            }

            return someDeleted;
        }

        public bool EditingModifyPrefix(Keyword oldPrefix, Keyword newPrefix)
        {
            if (oldPrefix == null || oldPrefix.Count == 0)
            {
                return false;
            }

            List<Keyword> f = null;

            // Renamed keywords are collected and their old entries removed, then re-added through
            // EditingAddKeyword. They move to the end of the list, and any that now equal an
            // existing entry are dropped. Prefix levels are matched with string.CompareTo, which
            // is case-sensitive. Example: [A\B, C\B], renaming A to C, leaves [C\B] and returns
            // true.
            for (int i = 0; i < this.Count; )
            {
                Keyword n = this[i].TryRenamePrefix(oldPrefix, newPrefix);
                if (n != null)
                {
                    if (f == null)
                    {
                        f = new List<Keyword>();
                    }
                    f.Add(n);
                    RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            // Returns true whenever some prefix matched, even if every re-add was rejected. An
            // entry equal to oldPrefix with an empty newPrefix becomes an empty keyword, which is
            // rejected and so disappears.
            if (f == null)
            {
                return false;
            }

            foreach (Keyword keyword in f)
            {
                EditingAddKeyword(keyword, true);
            }

            return true;
        }

        #endregion EDITING API MANAGED BY X2C KEYWORD BUFFER

        #region Xml serialization

        /// <summary>
        /// Writes each keyword as a 'k' element holding its levels.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // A keyword with no levels is written as an empty 'k' element.
            foreach (Keyword keyword in this)
            {
                writer.WriteStartElement(ITEM_ELEMENT_NAME);
                keyword.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Replaces the content with the 'k' elements found, stopping at the first other node.
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The reader must be on the first 'k'; the caller handles any surrounding element. A
            // self-closing 'k' yields a keyword with no levels.
            Clear();
            while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
            {
                Keyword keyword = m_factory.CreateKeyword();
                bool isEmpty = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);
                if (!isEmpty)
                {
                    keyword.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
                Add(keyword);
            }
        }

        #endregion Xml serialization

        /// <summary>
        /// Length of the keyword column written to the database: '\' before each keyword that is
        /// not empty, its levels joined by '\', and a final '\'; 0 when no keyword is written.
        /// </summary>
        public int EvalLengthOfDBMappingString()
        {
            int length = 0;
            foreach (Keyword keyword in this)
            {
                int keywordLength = 0;
                for (int i = 0; i < keyword.Count; ++i)
                {
                    if (!string.IsNullOrEmpty(keyword[i]))
                    {
                        keywordLength += (i != 0 ? 1 : 0) + keyword[i].Length;
                    }
                }
                if (keywordLength != 0)
                {
                    length += 1 + keywordLength;
                }
            }
            // Example: [A\BC, an empty keyword, D] gives 5 + 0 + 2 + 1 = 8, the length of
            // \A\BC\D\.
            return (length == 0) ? 0 : length + 1;
        }

        /// <summary>
        /// A null factory throws, so m_factory is set for every instance built through this
        /// constructor.
        /// </summary>
        internal protected KeywordList(IElementFactory factory)
        {
            if (factory == null)
                throw new ArgumentNullException();

            m_factory = factory;
        }

        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        protected virtual void DerivedDeepCopyTo(KeywordList target)
        {
        }

        /// <summary>
        /// Creates every Keyword and KeywordList this class builds; set by the constructor, or on
        /// deserialization.
        /// </summary>
        private IElementFactory m_factory;
    }
}
