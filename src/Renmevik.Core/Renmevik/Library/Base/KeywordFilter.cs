/*
 * Holds a set of keyword filter items and acts as one filter inside a FilterContext. It reports
 * whether any item is present, builds a readable query string by grouping items under a head
 * keyword, and compares filters regardless of item order. It also deep-clones itself and reads and
 * writes itself as XML and binary. The formatted text relies on GetHeadSubKeywordList and
 * GetKeywordFilterItemListWithHeadSubKeyword, which select heads and group members by the same
 * predicate rules. Serialization writes the inherited source data before the items in both XML and
 * binary, and reads them back in that order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// A KeywordFilter contains a list of keyword filter items (keywords to
    /// filter).
    /// </summary>
    [DataContract]
    public class KeywordFilter : IFilter
    {
        #region Member variables

        /// <summary>
        /// Passed as the head size to GetHeadSubKeywordList and to the final GetSubKeywordFromEnd
        /// call in FormattedFilterValue.
        /// </summary>
        private const int FORMATTED_ROOT_KEYWORD_LEVEL = 1;

        private const string SAME_KEYWORD_CATEGORY_SEPARATOR = " / ";

        private const string ROOT_KEYWORD_FORMATTED_SEPARATOR = " : ";

        /// <summary>
        /// Marks a HasNone item at the start of the formatted text, and also follows the head text
        /// of an IsExactly item.
        /// </summary>
        private const string NO_KEYWORD_VALUE = "[ ] ";

        private const string QUERY_SEPARATOR = " + ";

        private const string QUERY_NOT_SEPARATOR = " - ";

        /// <summary>
        /// Public so that FilterContext can recognize a keyword filter element when reading XML.
        /// </summary>
        public const string TOP_ELEMENT_NAME = "KwFlt";

        private const string KEYWORDFILTER_ELEMENT_NAME = "i";

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        internal const string XSD_TYPE_NAME = "KwFlt";

        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='KwFlt'><xs:extension base='SNFilt'><xs:sequence><xs:element name='i' nillable='true' type='tns:KwFItem' /></xs:sequence></xs:extension></xs:complexType></xs:schema>";
        #endregion Member variables

        #region OnDeserializing

        /// <summary>
        /// Data contract deserialization does not run the constructor, so the list is created here
        /// before the KeywordFilterItemList setter fills it.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_keywordFilterItemList = new List<KeywordFilterItem>();
        }

        #endregion OnDeserializing

        #region Constructors

        public KeywordFilter()
        {
            m_keywordFilterItemList = new List<KeywordFilterItem>();
        }

        /// <summary>
        /// Creates a KeywordFilter without any KeywordFilterItem.
        /// </summary>
        /// <param name="filterSource"></param>
        public KeywordFilter(FilterSourceFlags filterSource)
            : this()
        {
            FilterSource = filterSource;
        }

        /// <summary>
        /// Creates a KeywordFilter which filter is exactly the given keywords.
        /// </summary>
        /// <param name="keywordList"></param>
        /// <param name="filterSource"></param>
        public KeywordFilter(KeywordList keywordList,
            FilterSourceFlags filterSource)
            : this()
        {
            // Null and empty keywords are skipped. A list holding only such keywords yields a
            // filter whose HasFilter is false, and FilterContext then drops that filter instead of
            // storing it.
            FilterSource = filterSource;

            if (keywordList != null)
            {
                foreach (Keyword keyword in keywordList)
                {
                    if (keyword != null && !keyword.IsEmpty)
                    {
                        m_keywordFilterItemList.Add(
                            new KeywordFilterItem(keyword));
                    }
                }
            }
        }

        /// <summary>
        /// Creates a KeywordFilter.
        /// </summary>
        public KeywordFilter(
            IEnumerable<KeywordFilterItem> keywordFilterItemList,
            FilterSourceFlags filterSource)
            : this()
        {
            FilterSource = filterSource;

            // Unlike the KeywordList constructor, this one adds items exactly as given, without
            // skipping nulls.
            if (keywordFilterItemList != null)
            {
                m_keywordFilterItemList.AddRange(keywordFilterItemList);
            }
        }

        #endregion Constructors

        #region Public properties

        [DataMember]
        public List<KeywordFilterItem> KeywordFilterItemList
        {
            get
            {
                return m_keywordFilterItemList;
            }
            // Replaces the contents in place rather than swapping the list instance. A null value
            // makes AddRange throw ArgumentNullException.
            internal set
            {
                m_keywordFilterItemList.Clear();
                m_keywordFilterItemList.AddRange(value);
            }
        }

        /// <summary>
        /// Clones the whole filter and returns the clone's item list, so adding or removing items
        /// on the result leaves this filter's list unchanged.
        /// </summary>
        public List<KeywordFilterItem> GetClonedKeywordFilterItemList()
        {
            return (DeepClone() as KeywordFilter).KeywordFilterItemList;
        }


        /// <summary>
        /// Only counts items; an item with an empty keyword still makes this true.
        /// </summary>
        public override bool HasFilter
        {
            get
            {
                return m_keywordFilterItemList != null && m_keywordFilterItemList.Count > 0;
            }
        }

        /// <summary>
        /// Builds the text group by group. It starts with "[ ] " if any item is HasNone, then, for
        /// each head from GetHeadSubKeywordList, writes the items that fall under that head in list
        /// order. For example, if an earlier group is already written, two StartsWith items under
        /// one head give " + " before the first and " / " before the second. A DoesNotStartsWith
        /// item always gets " - ", even at the very start. HasNone items only produce the leading
        /// marker, because neither helper returns them.
        /// </summary>
        public override string FormattedFilterValue
        {
            get
            {
                string formattedValue = string.Empty;
                if (m_keywordFilterItemList.Count > 0)
                {
                    if (HasAtLeastOneKeywordFilterItemWithPredicate(
                        KeywordFilterItem.PredicateEnum.HasNone))
                    {
                        formattedValue += NO_KEYWORD_VALUE;
                    }

                    KeywordList headKeywordList =
                        GetHeadSubKeywordList(FORMATTED_ROOT_KEYWORD_LEVEL);

                    foreach (Keyword headSubKeyword in headKeywordList)
                    {
                        List<KeywordFilterItem> keywordFilterItemList =
                            GetKeywordFilterItemListWithHeadSubKeyword(
                                headSubKeyword);

                        for (int sublvl = 0;
                            sublvl < keywordFilterItemList.Count;
                            sublvl++)
                        {
                            // An IsExactly item under a non-empty head is shown as the head text
                            // followed by "[ ] ". It skips the separator and keyword text that
                            // follow.
                            if (keywordFilterItemList[sublvl].Predicate ==
                                KeywordFilterItem.PredicateEnum.IsExactly &&
                                !headSubKeyword.IsEmpty)
                            {
                                if (!string.IsNullOrEmpty(formattedValue))
                                {
                                    formattedValue += QUERY_SEPARATOR;
                                }
                                formattedValue += headSubKeyword.ToString() +
                                    NO_KEYWORD_VALUE;
                                continue;
                            }

                            if (keywordFilterItemList[sublvl].Predicate ==
                                KeywordFilterItem.PredicateEnum.DoesNotStartsWith)
                            {
                                formattedValue += QUERY_NOT_SEPARATOR;
                            }
                            else if (headSubKeyword.IsEmpty || sublvl == 0)
                            {
                                if (!string.IsNullOrEmpty(formattedValue))
                                {
                                    formattedValue += QUERY_SEPARATOR;
                                }
                            }
                            else
                            {
                                formattedValue += SAME_KEYWORD_CATEGORY_SEPARATOR;
                            }

                            // Passes the item keyword's Count minus the head's Count to
                            // GetSubKeywordFromEnd, reduces that result again with
                            // FORMATTED_ROOT_KEYWORD_LEVEL, and appends its text.
                            Keyword fmtKeyword =
                                keywordFilterItemList[sublvl].Keyword.GetSubKeywordFromEnd(
                                    keywordFilterItemList[sublvl].Keyword.Count - headSubKeyword.Count);

                            formattedValue += fmtKeyword
                                .GetSubKeywordFromEnd(FORMATTED_ROOT_KEYWORD_LEVEL)
                                .ToString();
                        }
                    }
                }

                return formattedValue;
            }
        }
        
        public override object DeepClone()
        {
            KeywordFilter cloneKwFilter = new KeywordFilter();

            DeepCopyTo(cloneKwFilter);

            return cloneKwFilter;
        }


        /// <summary>
        /// Equal only to another KeywordFilter with the same source and the same items in any
        /// order, with each item matched at most once. Example: this [a, a] and other [a, b] have
        /// equal counts. The first a matches and removes other's a, leaving [b], so the second a
        /// finds no match and the result is false.
        /// </summary>
        public override bool Equals(IFilter other)
        {

            if (other != null && other is KeywordFilter)
            {
                // Different FilterSource - no need to check for keywords
                if (FilterSource != (other as KeywordFilter).FilterSource)
                {
                    return false;
                }

                // Different filter size - no need to check for keywords
                if (m_keywordFilterItemList.Count !=
                    (other as KeywordFilter)
                    .m_keywordFilterItemList.Count)
                    {
                    return false;
                    }

                // Check that all keywords (in any order) are present in both the
                // previous and current filter
                List<KeywordFilterItem> tmpFilterKeywordItemList = new List<KeywordFilterItem>();

                tmpFilterKeywordItemList.AddRange(
                    (other as KeywordFilter).m_keywordFilterItemList);

                foreach (KeywordFilterItem kwFilterItem in m_keywordFilterItemList)
                {
                    bool found = false;

                    for (int position = 0; 
                        position < tmpFilterKeywordItemList.Count; 
                        position++)
                    {
                        if (kwFilterItem.Equals(tmpFilterKeywordItemList[position]))
                        {
                            tmpFilterKeywordItemList.RemoveAt(position);
                            found = true;
                            break;
                        }
                    }
                    
                    if (!found)
                    {
                        // Missing keyword - the filters are different
                        return false;
                    }
                }
                return true;
            }

            // Different object - no keyword to check if it is signifcantly
            // different from the current filter
            return false;
        }

        #endregion

        #region IDeepCloneable Members
        
        public void DeepCopyTo(KeywordFilter target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("KeywordFilter.DeepCopyTo()");
            }

            // Copies the source flags first. The target's items are then replaced by new
            // KeywordFilterItem instances, each filled through the matching source item's
            // DeepCopyTo.
            base.DeepCopyTo(target);
            target.m_keywordFilterItemList.Clear();

            foreach (KeywordFilterItem ref1 in this.m_keywordFilterItemList)
            {
                KeywordFilterItem ref2 = new KeywordFilterItem();
                ref1.DeepCopyTo(ref2);
                target.m_keywordFilterItemList.Add(ref2);
            }
        }

        #endregion IDeepCloneable Members

        #region Public Methods

        /// <summary>
        /// Returns the keywords of items whose predicate equals the given one, in list order, or an
        /// empty list when none match.
        /// </summary>
        public KeywordList GetKeywordListToFilter(KeywordFilterItem.PredicateEnum predicate)
        {
            KeywordList keywordlist = new KeywordList();
            foreach (KeywordFilterItem kwitem in m_keywordFilterItemList)
            {
                if (kwitem.Predicate == predicate)
                {
                    keywordlist.Add(kwitem.Keyword);
                }
            }

            return keywordlist;
        }

        /// <summary>
        /// Only StartsWith, DoesNotStartsWith and IsExactly items with a non-empty keyword give a
        /// head. The first two use GetHeadSubKeyword and IsExactly uses GetSubKeywordFromStart. A
        /// head that ContainsSameValue already finds is not added again, so the result keeps
        /// first-seen order without duplicates.
        /// </summary>
        public KeywordList GetHeadSubKeywordList(int headSubKeywordCount)
        {
            KeywordList keywordList = new KeywordList();

            foreach (KeywordFilterItem kwFilterItem
                in m_keywordFilterItemList)
            {
                if (kwFilterItem != null &&
                    kwFilterItem.Keyword != null &&
                    !kwFilterItem.Keyword.IsEmpty)
                {
                    Keyword keyword = null;
                    if (kwFilterItem.Predicate == 
                            KeywordFilterItem.PredicateEnum.StartsWith ||
                        kwFilterItem.Predicate ==
                            KeywordFilterItem.PredicateEnum.DoesNotStartsWith)
                    {
                        keyword = kwFilterItem.Keyword.GetHeadSubKeyword(
                            headSubKeywordCount);
                    }
                    else if (kwFilterItem.Predicate ==
                        KeywordFilterItem.PredicateEnum.IsExactly)
                    {
                        keyword = kwFilterItem.Keyword.GetSubKeywordFromStart(
                            headSubKeywordCount);
                    }

                    // Add the head sub keyword if not present
                    if (keyword != null && 
                        !keywordList.ContainsSameValue(keyword))
                    {
                        keywordList.Add(keyword);
                    }
                }
            }

            return keywordList;
        }

        /// <summary>
        /// Uses the same predicate split as GetHeadSubKeywordList. StartsWith and DoesNotStartsWith
        /// items match through HasHeadSubKeyword, IsExactly items match through StartsWith, and
        /// items with any other predicate never match. Order follows the item list, which decides
        /// which item counts as the first of a group when formatting.
        /// </summary>
        public List<KeywordFilterItem> GetKeywordFilterItemListWithHeadSubKeyword(
            Keyword headSubKeyword)
        {
            List<KeywordFilterItem> keywordList = 
                new List<KeywordFilterItem>();

            foreach (KeywordFilterItem kwfilterItem in m_keywordFilterItemList)
            {
                bool keywordHasFilter = false;

                if (kwfilterItem == null)
                {
                    continue;
                }

                if (
                    kwfilterItem.Predicate == 
                        KeywordFilterItem.PredicateEnum.StartsWith ||
                    kwfilterItem.Predicate ==
                        KeywordFilterItem.PredicateEnum.DoesNotStartsWith)
                {
                    keywordHasFilter = (kwfilterItem != null &&
                        kwfilterItem.Keyword != null &&
                        !kwfilterItem.Keyword.IsEmpty &&
                        kwfilterItem.Keyword.HasHeadSubKeyword(headSubKeyword));
                }
                else if (kwfilterItem.Predicate ==
                    KeywordFilterItem.PredicateEnum.IsExactly)
                {
                    keywordHasFilter = (kwfilterItem != null &&
                        kwfilterItem.Keyword != null &&
                        !kwfilterItem.Keyword.IsEmpty &&
                        kwfilterItem.Keyword.StartsWith(headSubKeyword));
                }

                if (keywordHasFilter)
                {
                    keywordList.Add(kwfilterItem);
                }
            }
            return keywordList;
        }

        public bool HasAtLeastOneKeywordFilterItemWithPredicate(
            KeywordFilterItem.PredicateEnum predicate)
        {
            foreach (KeywordFilterItem kwFilterItem in m_keywordFilterItemList)
            {
                if (kwFilterItem != null && kwFilterItem.Predicate == predicate)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Public Methods

        #region IXmlSerializable Members

        /// <summary>
        /// Any exception inside this block is caught here and leaves the item list empty. The
        /// source flags keep whatever was read before the failure.
        /// </summary>
        public override void ReadXml(XmlReader xmlReader)
        {
            try
            {
                // check element name
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                {
                    throw new XmlException(
                        string.Format(
                        "Expected element ({0}) missing for KeywordFilter deserialization",
                        TOP_ELEMENT_NAME));
                }

                // read element and then first child element start tag
                xmlReader.ReadStartElement();

                // read element content by using embedded read element
                ReadXmlAsEmbedded(xmlReader);

                // read to the start of next element
                // eg: </KwFlt'>
                // so that the next element can be deserialized as expected
                xmlReader.ReadEndElement();
            }
            catch(Exception)
            {
                m_keywordFilterItemList = new List<KeywordFilterItem>();
            }
        }

        /// <summary>
        /// The optional s element must come before the i elements, matching the order
        /// WriteXmlAsEmbedded writes. Reading stops at the first element not named i.
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // base data is optional
            base.ReadXmlAsEmbedded(xmlReader);

            // Clearing first means a filter read without i elements ends up empty, instead of
            // keeping its earlier items.
            if (m_keywordFilterItemList != null)
            {
                m_keywordFilterItemList.Clear();
            }
            else
            {
                m_keywordFilterItemList = new List<KeywordFilterItem>();
            }

            while (xmlReader.IsStartElement(
                KEYWORDFILTER_ELEMENT_NAME))
            {
                KeywordFilterItem kwFilterItem = new KeywordFilterItem();

                xmlReader.ReadStartElement();
                kwFilterItem.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();

                m_keywordFilterItemList.Add(kwFilterItem);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // either the object is serialized independently (top element)
            // or as part of another element (embedded_element)
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteFullEndElement();
        }

        /// <param name="writer"></param>
        private void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // base data is optional
            base.WriteXmlAsEmbedded(writer);

            // Each item goes in its own i element, which is the form ReadXmlAsEmbedded loops over.
            foreach (KeywordFilterItem kwFilterItem in m_keywordFilterItemList)
            {
                writer.WriteStartElement(
                    KEYWORDFILTER_ELEMENT_NAME);

                kwFilterItem.WriteXmlAsEmbedded(writer);

                writer.WriteEndElement();
            }
        }

        #endregion

        #region Binary Serialization Implementation

        /// <summary>
        /// FilterContext maps this value to KeywordFilter when reading binary data. StringFilter
        /// uses 1, so the two values must differ.
        /// </summary>
        public const byte BINARY_TYPE_IDENTIFIER = 2;
        public override byte BinaryTypeIdentifier
        {
            get
            {
                return BINARY_TYPE_IDENTIFIER;
            }
        }

        /// <summary>
        /// Layout: one source byte from the base, a UInt16 item count, then each item's data.
        /// DeserializeBinaryFrom reads them in the same order.
        /// </summary>
        public override void SerializeBinaryTo(BinaryWriter writer)
        {
            base.SerializeBinaryTo(writer);

            writer.Write((UInt16)m_keywordFilterItemList.Count);

            foreach (KeywordFilterItem kwFilter in m_keywordFilterItemList)
            {
                kwFilter.SerializeBinaryTo(writer);
            }
        }

        /// <summary>
        /// The FilterContext version byte is passed unchanged to each item's DeserializeBinaryFrom.
        /// </summary>
        public override void DeserializeBinaryFrom(BinaryReader reader,
            byte filterContextVersion)
        {
            base.DeserializeBinaryFrom(reader, filterContextVersion);

            // Existing items are cleared first, so the result holds only what was read.
            m_keywordFilterItemList.Clear();

            UInt16 elementcount = reader.ReadUInt16();
            for (Int16 position = 0;
                position < elementcount;
                position++)
            {
                KeywordFilterItem kwFilter = 
                    new KeywordFilterItem();

                kwFilter.DeserializeBinaryFrom(
                    reader, filterContextVersion);

                m_keywordFilterItemList.Add(kwFilter);
            }
        }

        #endregion

        #region XmlDocument / Node implementation

        private static readonly XmlQualifiedName QUALIFIED_NAME =
            new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        #endregion

        private List<KeywordFilterItem> m_keywordFilterItemList;
    }
}
