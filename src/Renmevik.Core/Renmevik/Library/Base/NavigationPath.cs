/*
 * Models a navigation path as an ordered list of NavigationPathItem entries, each pairing a
 * NavigationHeader with a Keyword, and bundles sorting, navigation and filter contexts into a
 * SearchContext. NavigationPath wraps a private List and forwards its IList operations to it.
 * After each change it raises CollectionChanged and PropertyChanged for Count and NavigationLevel,
 * so bound views stay current. Each type has data-contract members, a hand-written XML form with
 * short element names and a compact binary form, and each outer reader or writer hands the inner
 * content to the matching method of its parts. Copying is deep: DeepCopyTo fills an existing
 * target, DeepClone builds a fresh instance and calls it, and equality compares values through the
 * parts' own Equals methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
namespace Renmevik.Library.Base
{
    /// <summary>
    /// Describes a navigation in a tree structure. It is also reduced to 
    /// the form of a chain of keywords.
    /// Use this structure as a key to access to the navigation occurrence
    /// of an item.
    /// </summary>
    [DataContract]
    public class NavigationPath: IList<NavigationPathItem>, IEquatable<NavigationPath>, IDeepCloneable, INotifyCollectionChanged, INotifyPropertyChanged
    {
      /// <summary>
      /// Joins keyword values in ToString with one space on each side, so three items whose values
      /// print as a, b and c give "a &gt; b &gt; c".
      /// </summary>
      public const char FORMATTED_SEPARATOR = '>';
      
#region Serialization  
  
      #region XmlSchema
      /// <summary>
      /// Starts with an empty item list, which the XML and binary readers later fill.
      /// </summary>
      public NavigationPath()
      {
        // The list exists from construction, so every member can use it without a null check.
        m_navigationPathItemList = new List<NavigationPathItem>();
      }

      /// <summary>
      /// DataContractSerializer does not run constructors, so without this callback the list field
      /// would be null when members are populated. Creating the list here gives the object the same
      /// starting state as the default constructor.
      /// </summary>
      [OnDeserializing]
      public void Deserializing(StreamingContext sc)
      {
        m_navigationPathItemList = new List<NavigationPathItem>();
      }

      /// <summary>
      /// Qualified name of the NPath top element within the schema namespace.
      /// </summary>
      private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

      // This is the PA XmlSchema used for WCF serialization, validation and documentation (if C/C++ maps to java, this will yield a Java class)
      // It also serves as the footprint for encoding/decoding 
      // Avoid UTF16 characters
      internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;
      /// <summary>
      /// XSD fragment for the path type: a sequence of zero or more nillable PItem elements typed
      /// by NavigationPathItem's schema type, matching what WriteXmlAsEmbedded emits.
      /// </summary>
      internal const string LOCAL_SCHEMA_CORE =
          "<xs:complexType name='" + XSD_TYPE_NAME + "'><xs:sequence><xs:element name='" + PATHITEM_ELEMENT_NAME + 
          "' minOccurs='0' maxOccurs='unbounded' nillable='true' type='tns:" + NavigationPathItem.XSD_TYPE_NAME + 
          "' /></xs:sequence></xs:complexType>";
      /// <summary>
      /// Standalone schema that holds the path complex type, a nillable top element of that type
      /// and the item's complex type, so the item type resolves within the same schema.
      /// </summary>
      private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='" + NAMESPACE + "' " +
              "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
              "targetNamespace='" + NAMESPACE + "' " +  
              "elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
              LOCAL_SCHEMA_CORE +
              "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + TOP_ELEMENT_NAME + "' />" +
              NavigationPathItem.LOCAL_SCHEMA_CORE +              
              "</xs:schema>";

      #endregion
      
      #region XmlSerialization

      private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
      private const string TOP_ELEMENT_NAME = "NPath";
      private const string PATHITEM_ELEMENT_NAME = "PItem";

      /// <summary>
      /// Expects the reader to sit on the NPath element. Any exception, including the one thrown
      /// here for a wrong element, is swallowed after a debug assertion and the path is emptied
      /// through Clear. Callers therefore get an empty path rather than an error outside debug
      /// builds.
      /// </summary>
      public void ReadXml(XmlReader xmlReader)
      {
        try
        {        
          if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            throw new XmlException(String.Format("Expected element ({0}) missing for NavigationPath deserialization", TOP_ELEMENT_NAME));
          
          xmlReader.ReadStartElement(); // must do it before test below
          ReadXmlAsEmbedded(xmlReader);
          // Consumes the closing NPath tag, which WriteXml always writes as a separate end tag so
          // that this call has one to match.
          xmlReader.ReadEndElement();
        }
        catch(Exception)
        {
          System.Diagnostics.Debug.Assert(false, "Exception in NavigationPath.ReadXml");
          Clear();
        }
      }

      /// <summary>
      /// Reads consecutive PItem elements and stops at the first node that is not a PItem start
      /// tag, usually the parent's end tag. The list is cleared first, so reading replaces the
      /// items rather than appending, and no change events are raised. Two PItem elements yield a
      /// two-item path in document order.
      /// </summary>
      internal void ReadXmlAsEmbedded (XmlReader xmlReader)
      {
        m_navigationPathItemList.Clear();
        while(xmlReader.IsStartElement(PATHITEM_ELEMENT_NAME))
        {
          NavigationPathItem item = new NavigationPathItem();
          xmlReader.ReadStartElement();
          item.ReadXmlAsEmbedded(xmlReader);
          xmlReader.ReadEndElement();
          
          m_navigationPathItemList.Add(item);
        }
      }

      /// <summary>
      /// Wraps the embedded item content in the NPath element that ReadXml checks for.
      /// </summary>
      public void WriteXml(XmlWriter writer)
      {
        writer.WriteStartElement(TOP_ELEMENT_NAME);
        WriteXmlAsEmbedded(writer);
        // WriteFullEndElement makes an empty path still produce a separate closing tag. A
        // self-closed element would leave ReadXml's ReadEndElement with no end tag to consume.
        writer.WriteFullEndElement();
      }

      /// <summary>
      /// Writes each item in list order inside its own PItem element, with no wrapper, so a caller
      /// embedding a path in another element supplies the parent itself.
      /// </summary>
      internal void WriteXmlAsEmbedded(XmlWriter writer)
      {
        foreach (NavigationPathItem navigationPathItem in this)
        {
          writer.WriteStartElement(PATHITEM_ELEMENT_NAME);
          navigationPathItem.WriteXmlAsEmbedded(writer);
          writer.WriteEndElement();
        }
      }

      #endregion

      #region BinarySerialization
      // ************************** binary helpers *****************************
      public void SerializeBinaryTo(BinaryWriter writer)
      {
        // The item count goes out as a single byte ahead of the items, and DeserializeBinaryFrom
        // reads that byte back as its loop bound. Each item then writes its header and keyword in
        // that order.
        writer.Write((byte)m_navigationPathItemList.Count);
        foreach (NavigationPathItem navigationPathItem in m_navigationPathItemList)
          navigationPathItem.SerializeBinaryTo(writer);
      }

      /// <summary>
      /// navigationContextVersion is passed to each item so that its header reads the layout of
      /// that version. Items are added to whatever the list already holds, and no change events are
      /// raised.
      /// </summary>
      public void DeserializeBinaryFrom(BinaryReader reader, byte navigationContextVersion)
      {        
        // Both loop variables are bytes: c is read once from the stream and i counts up to it, so
        // a count byte of 0 reads no items.
        for (byte c = reader.ReadByte(), i=0; i < c; i++)
        {
          NavigationPathItem item = new NavigationPathItem();
          item.DeserializeBinaryFrom(reader, navigationContextVersion);
          m_navigationPathItemList.Add(item);
        }
      }

      #endregion
#endregion

      #region Public methods and props
      /// <summary>
      /// Creates a string containing the chain of keywords
      /// </summary>
      public override string ToString()
      {
        // The separator is added only before the second and later items. An empty path gives an
        // empty string, and a single item gives just its value.
        string s = string.Empty;
        foreach (NavigationPathItem item in this)
        {
          if (s.Length > 0)
            s += " " + FORMATTED_SEPARATOR + " ";
          s += item.KeywordValue.ToString();
        }
        return s;
      }

      /// <summary>
      /// The depth of the path is its item count; every change notification that raises Count
      /// raises this too.
      /// </summary>
      public int NavigationLevel { get { return m_navigationPathItemList.Count; } }

      /// <summary>
      /// Linear search with NavigationPathItem.Equals, so a match needs an equal header and an
      /// equal keyword value rather than the same instance.
      /// </summary>
      public bool ContainsSameNavigationPathItem(NavigationPathItem navigationPathItem)
      {
        foreach (NavigationPathItem item in this)
        {
          if (item.Equals(navigationPathItem))
            return true;
        }
        return false;
      }

      /// <summary>
      /// An item matches only when its header's source equals navigationSource and its full keyword
      /// compares as zero to keyword under Keyword.Comparer. The full keyword is the header
      /// keywords followed by the item's value.
      /// </summary>
      public bool ContainsNavigationPathFullKeyword(Keyword keyword, NavigationHeader.NavigationSourceEnum navigationSource)
      {
        //Loop through all items in the path
        foreach (NavigationPathItem item in this)
        {
          if ((item.NavigationHeader.NavigationSource == navigationSource) && Keyword.Comparer.Compare(item.GetFullKeyword(), keyword) == 0)
            return true;
        }
        return false;
      }

      /// <summary>
      /// Collects the full keyword of each item whose header source equals navigationSource, in
      /// path order. The list is empty when no item matches.
      /// </summary>
      public KeywordList GetNavigationPathFullKeywordList(NavigationHeader.NavigationSourceEnum navigationSource)
      {
        KeywordList keywordList = new KeywordList();

        //Loop through all items in the path
        foreach (NavigationPathItem item in this)
        {
          if (item.NavigationHeader.NavigationSource == navigationSource)
          {
            keywordList.Add(item.GetFullKeyword());
          }
        }

        return keywordList;
      }

      /// <summary>
      /// Replaces the target's items with fresh deep copies of this path's items. It works on the
      /// target's list directly, so only one Reset notification is raised at the end instead of one
      /// Add per item. A null target throws before anything changes.
      /// </summary>
      public void DeepCopyTo(NavigationPath target)
      {
        if (target == null)
          throw new ArgumentNullException("DeepCopyTo(NavigationPath)");

        target.m_navigationPathItemList.Clear();
        
        foreach (NavigationPathItem item in this)
        {
          NavigationPathItem t = new NavigationPathItem();
          item.DeepCopyTo(t);
          target.m_navigationPathItemList.Add(t);
        }
        target.NotifyCollectionReset();
      }

      /// <summary>
	    /// Used to make an exact copy of this object. The cloned object shares
	    /// no references to any part of the source object.
	    /// </summary>
	    /// <returns>a deep copy of this object</returns>
      public object DeepClone()
      {
        NavigationPath tempo = new NavigationPath();
        this.DeepCopyTo(tempo);
        return tempo;
      }

      /// <summary>
      /// Compares as multisets: order is ignored but duplicates count, because each item here must
      /// consume a distinct equal item from a working copy of the other's items. For example, [A,
      /// B] equals [B, A], but [A, A] does not equal [A, B]: the first A removes the only A and the
      /// second finds none. A null other is never equal.
      /// </summary>
      public bool Equals(NavigationPath other)
      {
        if (other != null)
        {
          // Differing counts rule out equality early. With equal counts, every item finding its
          // own partner means nothing is left over on the other side.
          if (this.Count != other.Count)
            return false;

          List<NavigationPathItem> otherItems = new List<NavigationPathItem>();
          // A copy is taken so that removals during matching leave the other path untouched.
          otherItems.AddRange(other);

          foreach (NavigationPathItem item in this)
          {
            bool found = false;
            for (int i = 0; i < otherItems.Count; ++i)
            {
              if (item.Equals(otherItems[i]))
              {
                // Removing the matched partner keeps it from being matched twice, which is what
                // makes duplicates count.
                otherItems.RemoveAt(i);
                found = true;
                break;
              }
            }
            if (!found)
              return false;
          }
          return true;
        }
        return false;
      }

      #region IList<NavigationPathItem> Members

      /// <summary>
      /// List IndexOf uses the default equality comparer, which calls NavigationPathItem's
      /// IEquatable Equals, so items match by value rather than by reference; Contains and Remove
      /// match the same way.
      /// </summary>
      public int IndexOf(NavigationPathItem item)
      {
        return m_navigationPathItemList.IndexOf(item);
      }

      public void Insert(int index, NavigationPathItem item)
      {
        m_navigationPathItemList.Insert(index, item);
        // Notification comes after the list has changed, so handlers that read the collection
        // already see the new item at index.
        NotifyAddItemAtIndex(item, index);
        RaisePropertyChanged("Count");
      }

      public void RemoveAt(int index)
      {
        // The item is fetched before removal so that the Remove notification can carry it together
        // with its former index.
        NavigationPathItem item = m_navigationPathItemList[index];
        m_navigationPathItemList.RemoveAt(index);
        NotifyDeleteItem(item, index);
        RaisePropertyChanged("Count");
      }

      public NavigationPathItem this[int index]
      {
        get { return m_navigationPathItemList[index]; }
        set
        {
          // Replacing an item leaves Count unchanged, so only a Replace event is raised, carrying
          // the new item, the old item and the index.
          NavigationPathItem oldItem = m_navigationPathItemList[index];          
          m_navigationPathItemList[index] = value;
          NotifyReplaceItem(oldItem, value, index);
        }
      }

      #endregion

      #region IEnumerable Implementation

      public IEnumerator GetEnumerator()
      {
        return m_navigationPathItemList.GetEnumerator();
      }

      IEnumerator<NavigationPathItem> IEnumerable<NavigationPathItem>.GetEnumerator()
      {
        return m_navigationPathItemList.GetEnumerator();
      }
      #endregion

      #region ICollection<NavigationPathItem> Members

      /// <summary>
      /// Copies into an untyped Array through List's non-generic ICollection implementation.
      /// </summary>
      public void CopyTo(Array array, int index)
      {
        ((System.Collections.ICollection)m_navigationPathItemList).CopyTo(array, index);
      }

      public int Count
      {
        get { return m_navigationPathItemList.Count; }
      }

      public bool IsSynchronized
      {
        get { return false; }
      }

      public object SyncRoot
      {
        get { return null; }
      }

      public void Clear()
      {
        // Clearing raises one Reset, so listeners re-read the collection instead of receiving one
        // Remove per item.
        m_navigationPathItemList.Clear();
        NotifyCollectionReset();
      }

      public void Add(NavigationPathItem item)
      {
        m_navigationPathItemList.Add(item);
        // The new item's index is Count minus one because it was appended at the end; adding to a
        // two-item path reports index 2.
        NotifyAddItemAtIndex(item, (m_navigationPathItemList.Count - 1));
      }

      public void AddRange(IEnumerable<NavigationPathItem> navigationPathItemList)
      {
        // A bulk add raises a single Reset rather than one Add per item.
        m_navigationPathItemList.AddRange(navigationPathItemList);
        NotifyCollectionReset();
      }

      public bool Contains(NavigationPathItem item)
      {
        return m_navigationPathItemList.Contains(item);
      }

      public void CopyTo(NavigationPathItem[] array, int arrayIndex)
      {
        m_navigationPathItemList.CopyTo(array, arrayIndex);
      }

      public bool IsReadOnly
      {
        get { return false; }
      }

      /// <summary>
      /// A null item returns false before any search. The index is found by value equality, and the
      /// event carries the caller's item, which equals the stored one but may be a different
      /// instance.
      /// </summary>
      public bool Remove(NavigationPathItem item)
      {
        if (item == null)
          return false;
        int index = this.IndexOf(item);
        if (index == -1)
          return false;

        m_navigationPathItemList.RemoveAt(index);
        NotifyDeleteItem(item, index);

        return true;
      }

      #endregion
      #endregion

      #region Private methods and properties

      /// <summary>
      /// Data-contract member that exposes the backing list. Its setter replaces the list reference
      /// without raising any change event.
      /// </summary>
      [DataMember]
      internal List<NavigationPathItem> List
      {
        get { return m_navigationPathItemList; }
        set { m_navigationPathItemList = value; }
      }

      /// <summary>
      /// Reset tells listeners to re-read the whole collection. Count and NavigationLevel follow
      /// because both derive from the item count.
      /// </summary>
      private void NotifyCollectionReset()
      {
        if (CollectionChanged != null)
          CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        RaisePropertyChanged("Count");
        RaisePropertyChanged("NavigationLevel");
      }

      private void NotifyAddItemAtIndex(object item, int index)
      {
        if (CollectionChanged != null)
          CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        RaisePropertyChanged("Count");
        RaisePropertyChanged("NavigationLevel");
      }

      /// <summary>
      /// Carries the removed item and its former index so that listeners can drop the matching
      /// entry.
      /// </summary>
      private void NotifyDeleteItem(NavigationPathItem deletedItem, int index)
      {
        if (CollectionChanged != null)
          CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, deletedItem, index));
        RaisePropertyChanged("Count");
        RaisePropertyChanged("NavigationLevel");
      }

      /// <summary>
      /// The Replace event args take the new item before the old one, matching the
      /// NotifyCollectionChangedEventArgs constructor's parameter order.
      /// </summary>
      private void NotifyReplaceItem(object oldItem, object value, int index)
      {
        if (CollectionChanged != null)
          CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
      }

      /// <summary>
      /// Calls passing a NavigationPathItem bind to this overload rather than the object one under
      /// C# overload resolution; both raise the same events.
      /// </summary>
      private void NotifyAddItemAtIndex(NavigationPathItem newitem, int index)
      {
        if (CollectionChanged != null)
          CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newitem, index));
        RaisePropertyChanged("Count");
        RaisePropertyChanged("NavigationLevel");
      }

      #endregion

#region INotifyPropertyChanged Members

      public event PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// The handler is checked for null first because invoking an event with no subscribers would
      /// throw.
      /// </summary>
      protected void RaisePropertyChanged(string propertyName)
      {
        if (PropertyChanged != null)
          PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }

#endregion

#region INotifyCollectionChanged Members
      /// <summary>
      /// Raised by Insert, RemoveAt, the indexer setter, Clear, Add, AddRange and Remove, and on
      /// the target by DeepCopyTo. The XML and binary readers change the list without raising it.
      /// </summary>
      public event NotifyCollectionChangedEventHandler CollectionChanged;
#endregion

      #region Private members

      /// <summary>
      /// Backing store for every collection operation. The data-contract List setter and the
      /// OnDeserializing callback replace it.
      /// </summary>
      private List<NavigationPathItem> m_navigationPathItemList;

      #endregion
    }

    /// <summary>
    /// One level of a navigation path: a header that describes the level and the keyword value
    /// selected at it. The item owns both parts, since its constructors and setters copy into them,
    /// so the references the getters return stay the same objects for the item's life.
    /// </summary>
    [DataContract]
    public class NavigationPathItem : IEquatable<NavigationPathItem>, IDeepCloneable
    {
      /// <summary>
      /// DataContractSerializer skips constructors, so both parts are created here before data
      /// members are assigned.
      /// </summary>
      [OnDeserializing]
      public void Deserializing(StreamingContext sc)
      {
        m_navigationHeader = new NavigationHeader();
        m_keywordValue = new Keyword();
      }

      /// <summary>
      /// Parameterless constructor for readers and cloning; both parts start as default objects.
      /// </summary>
      internal NavigationPathItem()
      {
        m_navigationHeader = new NavigationHeader();
        m_keywordValue = new Keyword();
      }

      /// <summary>
      /// Throws when either argument is null. Otherwise it stores deep copies, so later changes to
      /// the caller's header or keyword do not reach this item.
      /// </summary>
      public NavigationPathItem(NavigationHeader navigationHeader, Keyword keywordValue)
      {
        if (navigationHeader == null || keywordValue == null)
          throw new ArgumentNullException("arguments in NavigationPathItem ctor");

        m_navigationHeader = new NavigationHeader();
        navigationHeader.DeepCopyTo(m_navigationHeader);
        m_keywordValue = new Keyword();
        keywordValue.DeepCopyTo(m_keywordValue);
      }
      
#region Serialization
  
      #region XmlSchema
      private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

      // This is the PA XmlSchema used for WCF serialization, validation and documentation (if C/C++ maps to java, this will yield a Java class)
      // It also serves as the footprint for encoding/decoding 
      // Avoid UTF16 characters
      internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;
      /// <summary>
      /// Schema type for one item: a Head element typed by NavigationHeader's schema, then a KwVal
      /// element typed by Keyword's schema, in that order.
      /// </summary>
      internal const string LOCAL_SCHEMA_CORE =
          "<xs:complexType name='" + XSD_TYPE_NAME + "'><xs:sequence>" +
          "<xs:element name='" + HEADER_ELEMENT_NAME + "' type='tns:" + NavigationHeader.XSD_TYPE_NAME + "' nillable='true'/>" +
          "<xs:element name='" + KEYWORDVALUE_ELEMENT_NAME + "' type='tns:" + Keyword.XSD_TYPE_NAME + "' nillable='true'/>" +
          "</xs:sequence></xs:complexType>";
      /// <summary>
      /// Standalone schema with the item complex type and a nillable NPItem top element of that
      /// type.
      /// </summary>
      private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='" + NAMESPACE + "' " +
              "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
              "targetNamespace='" + NAMESPACE + "' " +  
              "elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
              LOCAL_SCHEMA_CORE +
              "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + TOP_ELEMENT_NAME + "' /></xs:schema>";
      #endregion
      #region XmlSerialization

      private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
      private const string TOP_ELEMENT_NAME = "NPItem";
      private const string HEADER_ELEMENT_NAME = "Head";
      private const string KEYWORDVALUE_ELEMENT_NAME = "KwVal";
      
      /// <summary>
      /// On any failure, both parts are replaced with new default objects after a debug assertion,
      /// so the item is left empty rather than partly read.
      /// </summary>
      public void ReadXml(XmlReader xmlReader)
      {
        try
        {        
          if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            throw new XmlException(String.Format("Expected element ({0}) missing for NavigationPathItem deserialization", TOP_ELEMENT_NAME));
          
          xmlReader.ReadStartElement(); // must do it before test below
          ReadXmlAsEmbedded(xmlReader);
          xmlReader.ReadEndElement();
        }
        catch(Exception)
        {
          System.Diagnostics.Debug.Assert(false, "Exception in NavigationPathItem.ReadXml");
          this.m_navigationHeader = new NavigationHeader();
          this.m_keywordValue = new Keyword();
        }
      }

      /// <summary>
      /// Head and KwVal are each optional, and a missing element leaves that part as it was. Null
      /// parts are created first so that each embedded reader has a target. Head is looked for
      /// before KwVal, the order WriteXmlAsEmbedded uses.
      /// </summary>
      internal void ReadXmlAsEmbedded(XmlReader xmlReader) 
      {
        if(m_navigationHeader == null)
          m_navigationHeader = new NavigationHeader();
        if(xmlReader.IsStartElement(HEADER_ELEMENT_NAME))
        {
          xmlReader.ReadStartElement();
          m_navigationHeader.ReadXmlAsEmbedded(xmlReader);
          xmlReader.ReadEndElement();
        }
        
        if(m_keywordValue == null)
          m_keywordValue = new Keyword();
        if(xmlReader.IsStartElement(KEYWORDVALUE_ELEMENT_NAME))
        {
          xmlReader.ReadStartElement();
          m_keywordValue.ReadXmlAsEmbedded(xmlReader);
          xmlReader.ReadEndElement();
        }
      }

      /// <summary>
      /// Wraps the item content in the NPItem element that ReadXml checks for.
      /// </summary>
      public void WriteXml(XmlWriter writer)
      {
        writer.WriteStartElement(TOP_ELEMENT_NAME);
        WriteXmlAsEmbedded(writer);
        writer.WriteEndElement();
      }

      /// <summary>
      /// Always writes both elements, header first, in the order ReadXmlAsEmbedded expects.
      /// </summary>
      internal void WriteXmlAsEmbedded(XmlWriter writer)
      {
        writer.WriteStartElement(HEADER_ELEMENT_NAME);
        m_navigationHeader.WriteXmlAsEmbedded(writer);
        writer.WriteEndElement();
        
        writer.WriteStartElement(KEYWORDVALUE_ELEMENT_NAME);
        m_keywordValue.WriteXmlAsEmbedded(writer);
        writer.WriteEndElement();
      }

      #endregion
      #region BinarySerialization
      
      /// <summary>
      /// Header first, then keyword. DeserializeBinaryFrom reads them in the same order, and only
      /// the header receives the version byte.
      /// </summary>
      public void SerializeBinaryTo(BinaryWriter writer)
      {
        m_navigationHeader.SerializeBinaryTo(writer);
        m_keywordValue.SerializeBinaryTo(writer);
      }

      public void DeserializeBinaryFrom(BinaryReader reader, byte navigationContextVersion)
      {
        m_navigationHeader.DeserializeBinaryFrom(reader, navigationContextVersion);
        m_keywordValue.DeserializeBinaryFrom(reader);
      }

      #endregion
#endregion
      /// <summary>
      /// Builds a new keyword from the header's keyword entries followed by the item's value
      /// entries, leaving both parts unchanged. A header of a, b with a value of c yields a, b, c.
      /// </summary>
      public Keyword GetFullKeyword()
      {
        Keyword k = new Keyword();
        k.AddRange(this.NavigationHeader.KeywordHeader);
        k.AddRange(this.KeywordValue);
        return k;
      }

      /// <summary>
      /// Provides access to the navigation header
      /// </summary>
      /// <value>The navigation header.</value>
      [DataMember]
      public NavigationHeader NavigationHeader
      {
        get { return m_navigationHeader; }
        // Copies into the existing header rather than replacing it, so references already handed
        // out by the getter stay valid. A null value resets the header by copying a default one
        // into it.
        internal set 
        {
          if (value != null)
            value.DeepCopyTo(m_navigationHeader);
          else
            new NavigationHeader().DeepCopyTo(m_navigationHeader);
        }
      }

      /// <summary>
      /// Provides access to the keyword identifying the navigation level
      /// </summary>
      /// <value>The keyword identifying the navigation level.</value>
      [DataMember]
      public Keyword KeywordValue
      {
        get { return m_keywordValue; }
        // Uses the same copy-in pattern as the header setter; a null value clears the existing
        // keyword instead of replacing it.
        internal set 
        {
          if (value != null)
            value.DeepCopyTo(m_keywordValue);
          else
            m_keywordValue.Clear();
        }
      }

      /// <summary>
      /// Copies into the target's existing parts through its getters, so the target keeps its own
      /// header and keyword instances.
      /// </summary>
      public void DeepCopyTo(NavigationPathItem target)
      {
        if(target == null)
        {
          throw new ArgumentNullException();
        }
        m_navigationHeader.DeepCopyTo(target.NavigationHeader);
        m_keywordValue.DeepCopyTo(target.KeywordValue);
      }

      /// <summary>
	    /// Used to make an exact copy of this object. The cloned object shares
	    /// no references to any part of the source object.
	    /// </summary>
	    /// <returns>a deep copy of this object</returns>
      public object DeepClone()
      {
        // The internal constructor's default parts are overwritten by DeepCopyTo.
        NavigationPathItem tempo = new NavigationPathItem();
        this.DeepCopyTo(tempo);
        return tempo;
      }

      /// <summary>
      /// Header equality uses NavigationHeader.Equals, and keyword equality requires
      /// Keyword.Comparer to return zero; a null other is never equal.
      /// </summary>
      public bool Equals(NavigationPathItem other)
      {
        return ((other != null) && NavigationHeader.Equals(other.NavigationHeader) && Keyword.Comparer.Compare(m_keywordValue, other.KeywordValue) == 0);
      }

      #region Private Members

      private NavigationHeader m_navigationHeader; // Internal structure to specify what keywords reside in the header keyword (and whether descendants are included or not), and for which filter type this particular header is applicable
      private Keyword m_keywordValue; // internal structure to specify the (full) keyword identifying the navigation position
      #endregion
    }

    /// <summary>
    /// Type that holds all information about how the library data is organized
    /// </summary>
    [DataContract]
    public class SearchContext : INotifyPropertyChanged, IEquatable<SearchContext>, IDeepCloneable
    {
#region Serialization

      #region Schema
      // Avoid UTF16 characters
      internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;
      
      #endregion

      #region XmlSerialization
  
      /// <summary>
      /// Short element names for the XML form: the search context and its three child elements.
      /// </summary>
      private const string TOP_ELEMENT_NAME = "SCxt";
      private const string SORTING_ELEMENT_NAME = "Sort";
      private const string NAVIGATION_ELEMENT_NAME = "Nav";
      private const string FILTER_ELEMENT_NAME = "Ftr";
      
      /// <summary>
      /// Reads the optional Sort, Nav and Ftr children in that fixed order, and a missing child
      /// leaves a freshly constructed context. A missing Sort therefore gives a plain new
      /// SortingContext, not the factory default that the constructors and the failure path use.
      /// </summary>
      public void ReadXml(XmlReader xmlReader)
      {
        try
        {
          if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            throw new XmlException(String.Format("Expected element ({0}) missing for SearchContext deserialization", TOP_ELEMENT_NAME));

          xmlReader.ReadStartElement(); // must do it before test below

          // Sorting
          m_sortingContext = new SortingContext();
          if (xmlReader.IsStartElement(SORTING_ELEMENT_NAME))
          {
            xmlReader.ReadStartElement();
            m_sortingContext.ReadXml(xmlReader);
            xmlReader.ReadEndElement();
          }

          // Navigation
          m_navigationContext = new NavigationContext();
          if (xmlReader.IsStartElement(NAVIGATION_ELEMENT_NAME))
          {
            xmlReader.ReadStartElement();
            m_navigationContext.ReadXml(xmlReader);
            xmlReader.ReadEndElement();
          }

          // Filter
          m_filterContext = new FilterContext();
          if (xmlReader.IsStartElement(FILTER_ELEMENT_NAME))
          {
            xmlReader.ReadStartElement();
            m_filterContext.ReadXml(xmlReader);
            xmlReader.ReadEndElement();
          }
          xmlReader.ReadEndElement();
        }
        catch (Exception)
        {
          // Any failure resets all three contexts, with sorting set to the factory default, after
          // a debug assertion.
          System.Diagnostics.Debug.Assert(false, "Exception in SearchContext.ReadXml");
          m_sortingContext = CreateDefaultSortingContext();
          m_filterContext = new FilterContext();
          m_navigationContext = new NavigationContext();
        }
      }

      /// <summary>
      /// Always writes all three child elements, in the order ReadXml reads them.
      /// </summary>
      public void WriteXml(XmlWriter writer)
      {
        writer.WriteStartElement(TOP_ELEMENT_NAME);

        writer.WriteStartElement(SORTING_ELEMENT_NAME);
        m_sortingContext.WriteXml(writer);
        writer.WriteEndElement();
        
        writer.WriteStartElement(NAVIGATION_ELEMENT_NAME);
        m_navigationContext.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(FILTER_ELEMENT_NAME);
        m_filterContext.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteEndElement();
      }

      #endregion
      #region BinarySerialization
      /// <summary>
      /// Written as the first byte of the binary form and passed to the sorting context's reader.
      /// </summary>
      private const byte SEARCHCONTEXT_BINARY_VERSION = 1;

      /// <summary>
      /// The binary form is the version byte, then the sorting context, then a flag and the
      /// navigation context only when it has navigation, then a flag and the filter context only
      /// when it has a filter. Sorting is always written.
      /// </summary>
      public void SerializeBinaryTo(BinaryWriter writer)
      {
        writer.Write(SEARCHCONTEXT_BINARY_VERSION);
        
        m_sortingContext.SerializeBinaryTo(writer);

        bool hasNav = m_navigationContext.HasNavigation;
        writer.Write(hasNav);
        if (hasNav)
          m_navigationContext.SerializeBinaryTo(writer);

        bool hasFilter = m_filterContext.HasFilter;
        writer.Write(hasFilter);
        if (hasFilter)
          m_filterContext.SerializeBinaryTo(writer);
      }

      /// <summary>
      /// Reads the layout SerializeBinaryTo writes and passes the leading byte to the sorting
      /// context as its version. A false flag replaces that context with a new default because
      /// nothing for it follows in the stream. A true flag fills the existing instance.
      /// </summary>
      public void DeserializeBinaryFrom(BinaryReader reader)
      {
        byte LibraryVersion = reader.ReadByte();

        m_sortingContext.DeserializeBinaryFrom(reader, LibraryVersion);

        bool hasNav = reader.ReadBoolean();
        if (hasNav)
          m_navigationContext.DeserializeBinaryFrom(reader);
        else
          m_navigationContext = new NavigationContext();

        bool hasFilter = reader.ReadBoolean();
        if (hasFilter)
          m_filterContext.DeserializeBinaryFrom(reader);
        else
          m_filterContext = new FilterContext();
      }

      #endregion
#endregion

      /// <summary>
      /// Here we do something strange specifically to comply 
      /// with implicit way the serialization objects are created (there SHOULD be a ctor taking the sorting context as an argument)
      /// Whenever the sorting context is null, we really want to know, so, we cannot use the null value as such
      /// because of the default initialization by the WCF code.
      /// This would lead to a default sort, instead of an explicit "no sorting" order.
      /// Having a default NavigationContext and a default FilterContext are not a problem because each has a flag to decide on 
      /// whether or not this flag/context applies.
      /// </summary>
      [OnDeserializing]
      public void Deserializing(StreamingContext sc)
      {
        m_sortingContext = CreateDefaultSortingContext();
        m_filterContext = new FilterContext();
        m_navigationContext = new NavigationContext();
      }

      public SearchContext()
        : this(null)
      {
      }

      public SearchContext(SortingContext sortingContext)
        : this(sortingContext, null)
      {
      }

      /// <summary>
      /// A null sorting context becomes the factory default and a null filter a new FilterContext;
      /// non-null contexts are stored as given, not cloned. Navigation always starts as a new
      /// NavigationContext.
      /// </summary>
      public SearchContext(SortingContext sortingContext, FilterContext filterContext)
      {
        if (sortingContext == null)
        {
          m_sortingContext = CreateDefaultSortingContext();
        }
        else
        {
          m_sortingContext = sortingContext;
        }

        if (filterContext == null)
        {
          m_filterContext = new FilterContext();
        }
        else
        {
          m_filterContext = filterContext;
        }
        m_navigationContext = new NavigationContext();
      }

      /// <summary>
      /// Creates the factory on first use and keeps it in m_sortingContextFactory for later calls.
      /// </summary>
      private SortingContext CreateDefaultSortingContext()
      {
        if (m_sortingContextFactory == null)
          m_sortingContextFactory = new SortingContextFactory();
        return m_sortingContextFactory.DefaultSorting;
      }

      /// <summary>
      /// Provides access to the Navigation Context
      /// </summary>
      /// <value>The navigation context.</value>
      [DataMember]
      public NavigationContext NavigationContext 
      {
        get { return m_navigationContext; }
        internal set
        {
          // Null is rejected. This setter raises no PropertyChanged, unlike SortingContext.
          if (value == null)
            throw new ArgumentNullException("Cannot set null NavigationContext in SearchContext");
          m_navigationContext = value;
        }
      }

      /// <summary>
      /// Provides access to the Filter Context.
      /// </summary>
      /// <value>The filter context.</value>
      [DataMember]
      public FilterContext FilterContext 
      {
        get { return m_filterContext; }
        internal set
        {
          // Null is rejected and, as with navigation, no PropertyChanged is raised.
          if (value == null)
            throw new ArgumentNullException("Cannot set null FilterContext in SearchContext");
          m_filterContext = value;
        }
      }

      /// <summary>
      /// Provides access to the Sorting Context
      /// </summary>
      /// <value>The sorting context.</value>
      [DataMember]
      public SortingContext SortingContext 
      {
        get { return m_sortingContext; }
        internal set
        {
          if (value == null)
            throw new ArgumentNullException("Cannot set null SortingContext in SearchContext");
          m_sortingContext = value;
          // This is the only SearchContext setter that raises PropertyChanged.
          RaisePropertyChanged("SortingContext");
        }
      }

      /// <summary>
      /// Replaces the sorting only when it differs, so an equal context raises no PropertyChanged.
      /// A different value is stored as a deep clone, or as the factory default when it is null. A
      /// current null and a new null count as equal and change nothing.
      /// </summary>
      public void UpdateSortingContext(SortingContext newSortingContext)
      {
        bool contextsAreDifferent = false;

        if (this.SortingContext == null)
        {
          contextsAreDifferent = (newSortingContext != null);
        }
        else
        {
          contextsAreDifferent = !this.SortingContext.Equals(newSortingContext);
        }

        if (contextsAreDifferent)
        {
          SetClonedSortingContext(newSortingContext);
        }
      }

      /// <summary>
      /// Copies filter, navigation and then sorting into the target, each as a deep clone through
      /// its setter. Sorting goes last, so the target's one SortingContext notification fires after
      /// the other two are in place.
      /// </summary>
      public void DeepCopyTo(SearchContext target)
      {
        if (target == null)
          throw new NullReferenceException("DeepCopyTo(SearchContext)");
        target.SetClonedFilterContext(m_filterContext);
        target.SetClonedNavigationContext(m_navigationContext);
        target.SetClonedSortingContext(m_sortingContext);
      }

      private void SetClonedSortingContext(SortingContext sortingContext)
      {
        if (sortingContext == null)
          SortingContext = CreateDefaultSortingContext();
        else
        {
          SortingContext = (SortingContext)sortingContext.DeepClone();
        }
      }

      private void SetClonedNavigationContext(NavigationContext navigationContext)
      {
        if (navigationContext == null)
        {
          NavigationContext = null;
        }
        else
        {
          NavigationContext = (NavigationContext)navigationContext.DeepClone();
        }
      }

      private void SetClonedFilterContext(FilterContext filterContext)
      {
        if (filterContext == null)
        {
          FilterContext = null;
        }
        else
        {
          FilterContext = (FilterContext)filterContext.DeepClone();
        }
      }

      #region INotifyPropertyChanged Members

      public event PropertyChangedEventHandler PropertyChanged;
      protected void RaisePropertyChanged(string propertyName)
      {
        if (null != PropertyChanged)
        {
          PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
      }
      #endregion

      /// <summary>
      /// Returns a clone of this object, which is completely independent of the source object.
      /// This method is required by the IDeepClone interface so that it can be applied generically.
      /// </summary>
      /// <returns>a deep clone of this object</returns>
      public object DeepClone()
      {
        // The constructor builds defaults that DeepCopyTo then overwrites with clones.
        SearchContext clonedObject = new SearchContext();
        this.DeepCopyTo(clonedObject);
        return clonedObject;
      }

      /// <summary>
      /// Used to compare this SearchContext with another item, and determine whether they are logically equal
      /// </summary>
      /// <param name="other">The other object to which this SearchContext will be compared </param>
      /// <returns>True if the two objects are logically equal, False otherwise</returns>
      public bool Equals(SearchContext other)
      {
        // Compares navigation, sorting and filter contexts pairwise; thisAndOtherFiltersAreEqual
        // holds the navigation comparison. A pair of nulls counts as equal, a null on this side
        // only as different, and a null other returns false.
        if (other != null)
        {
          bool thisAndOtherFiltersAreEqual = false;
          if (this.NavigationContext == null)
          {
            thisAndOtherFiltersAreEqual = (other.NavigationContext == null);
          }
          else
          {
            thisAndOtherFiltersAreEqual = this.NavigationContext.Equals(other.NavigationContext);
          }

          bool thisAndOtherSortingsAreEqual = false;
          if (this.SortingContext == null)
          {
            thisAndOtherSortingsAreEqual = (other.SortingContext == null);
          }
          else
          {
            thisAndOtherSortingsAreEqual = this.SortingContext.Equals(other.SortingContext);
          }

          bool thisAndOtherFilterContextAreEqual = false;
          if (this.FilterContext == null)
          {
            thisAndOtherFilterContextAreEqual = (other.FilterContext == null);
          }
          else
          {
            thisAndOtherFilterContextAreEqual = this.FilterContext.Equals(other.FilterContext);
          }

          if (thisAndOtherFiltersAreEqual && thisAndOtherSortingsAreEqual && thisAndOtherFilterContextAreEqual)
          {
            return true;
          }
          return false;
        }
        return false;
      }

      #region Private members
      /// <summary>
      /// Never null once construction or deserialization finishes, because every path that sets it
      /// uses a new or cloned context.
      /// </summary>
      private NavigationContext m_navigationContext;
      private FilterContext m_filterContext;
      private SortingContext m_sortingContext;
      /// <summary>
      /// Created lazily by CreateDefaultSortingContext and null until the first default sorting is
      /// needed.
      /// </summary>
      private SortingContextFactory m_sortingContextFactory;
      #endregion

    }
}
