/*
 * Keeps a tree of keyword nodes, one list per level, where each KMKeyword carries its own Childs
 * list and a Keyword is treated as a path of segment strings. The add, lookup and decount methods
 * take an index into that path, match the current segment against node names with
 * Keyword.Compare_CI_AI, and recurse into the matched node's Childs with the index advanced by
 * one. Item counts live on the node reached by the last segment. Structural additions walk the
 * Parent chain to the root and notify a KeywordManager there. The list serializes as a kl element
 * holding one e element per node.
 */
namespace Renmevik.Library.Base {
  using System;
  using System.Collections.Generic;
  
  using System.Xml.Schema;
  using System.Xml;


  public class KMKeywordList : ListWithOwnership<KMKeyword> {
    #region constants
    internal const string TOP_ELEMENT_NAME = "kl";
    internal const string XSD_TYPE_NAME = "kl";
    private const string ITEM_ELEMENT_NAME = "e";

    private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

    /// <summary>
    /// Schema fragment for the list type alone; LOCAL_SCHEMA below and the KeywordManager schema
    /// concatenate it with the KMKeyword fragment to form a complete schema.
    /// </summary>
    internal const string LOCAL_SCHEMA_CORE =
@"<xs:complexType name='kl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='e' type='tns:km' /></xs:sequence></xs:complexType>";

    private const string LOCAL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
LOCAL_SCHEMA_CORE + KMKeyword.LOCAL_SCHEMA_CORE + @"<xs:element name='kl' nillable='true' type='tns:kl' /></xs:schema>";

    #endregion

    #region Public Methods

    // default ctor to serialize ONLY
    public KMKeywordList() : this(DefaultFactory.Instance) { }

    /// <summary>
    /// Searches this level only, without descending into Childs, and returns the first name match;
    /// a null or empty name returns null.
    /// </summary>
    public KMKeyword Lookup(string name)
    {
      if (string.IsNullOrEmpty(name))
        return null;

      foreach(KMKeyword keyword in this)
      {
        if (Keyword.Compare_CI_AI(keyword.Name, name) == 0)
          return keyword;
      }

      return null;
    }

    /// <summary>
    /// Hands the same index to each node's own Lookup and returns the first non-null hit, so
    /// earlier siblings win over later ones.
    /// </summary>
    public KMKeyword Lookup(Keyword keyToSearch, int index)
    {
      // caller lookup on empty value
      if (keyToSearch == null || keyToSearch.Count == 0)
        return null;

      // INTERNAL ERROR
      if (index < 0 || index >= keyToSearch.Count)
        throw new ArgumentOutOfRangeException("index parameter is out of range");

      KMKeyword keyword = null;

      foreach (KMKeyword akm in this)
      {
        keyword = akm.Lookup(keyToSearch, index);
        if (keyword != null)
          return keyword;
      }

      return null;
    }

    // depth first search using required flag
    public bool HasRequiredOrOptionalItemOrSubItem()
    {
      if (this.Count == 0)
        return false;

      foreach (KMKeyword keyword in this)
      {
        // Recursion ends at empty lists, which return false; any node at any depth whose Required
        // is not None makes the whole call true.
        if (keyword.Required != KMKeyword.RequiredEnum.None || keyword.Childs.HasRequiredOrOptionalItemOrSubItem())
          return true;
      }

      return false;
    }

    /// <summary>
    /// Finds or creates one node per segment from index onward; only the node for the last segment
    /// gets its count, and intermediate nodes keep theirs. Example: keyword A/B, totalCount -1,
    /// index 0 finds or creates A here, then B in A.Childs, and B.ItemCount grows by one. A
    /// totalCount of 0 or more replaces the count instead.
    /// </summary>
    public void AddKeywordAndUpdateCount(Keyword keyword, int totalCount, int index)
    {
      // INTERNAL ERROR
      if (keyword == null || index >= keyword.Count) {
        return;
      }

      KMKeyword mkey = null;
      bool addedOrder = false;

      foreach (KMKeyword child in this)
      {
        if (Keyword.Compare_CI_AI(child.Name, keyword[index]) == 0)
        {
          mkey = child;
          break;
        }
      }

      if (mkey == null)
      {
        mkey = m_factory.CreateKMKeyword();
        mkey.Name = keyword[index];
        Add(mkey);
        addedOrder = true;
      }

      // Once index passes the last segment, mkey is the node for the whole keyword; otherwise the
      // rest of the path is handled one level down.
      index++;
 
      // increased the count
      if (index >= keyword.Count)
      {
        // could be recorded from persistency file
        if (totalCount >= 0)
          mkey.ItemCount = totalCount;
        else
          mkey.ItemCount += 1;

        // when some are added need to repaint
        if (addedOrder)
          this.NotifyModifiedOnTopParent();

        return;
      }

      mkey.Childs.AddKeywordAndUpdateCount(keyword, totalCount, index);
    }

    /// <summary>
    /// Walks the same path as the add methods; a missing segment at any level yields NoFound.
    /// </summary>
    public DecountEnum DecCountAndDelKeywordIfRequired(Keyword keyword, int index)
    {
      // INTERNAL ERROR
      if (keyword == null || index >= keyword.Count) {
        return DecountEnum.NoFound;
      }

      KMKeyword mkey = null;
      foreach (KMKeyword child in this)
      {
        if (Keyword.Compare_CI_AI(child.Name, keyword[index]) == 0)
        {
          mkey = child;
          break;
        }
      }

      if (mkey == null)
        return DecountEnum.NoFound;

      index++;
 
      // decounted the count
      if (index >= keyword.Count)
      {
        // A count above one is decremented, so 3 becomes 2; a count of 1 or 0 becomes 0, and every
        // branch at this level reports FoundNoDelete.
        if (mkey.ItemCount <= 1)
        {
          mkey.ItemCount = 0;
          if (mkey.Required != KMKeyword.RequiredEnum.None)
            return DecountEnum.FoundNoDelete;

          // approximation -> could keyword may no deleted -> need to recount the keyword manager need to first far
          if (mkey.Childs.HasRequiredOrOptionalItemOrSubItem())
            return DecountEnum.FoundNoDelete;

          // don't delete anymore since no navigation group may update that keyword
          return DecountEnum.FoundNoDelete;
        }

        mkey.ItemCount--;
        return DecountEnum.FoundNoDelete;
      }

      // NoFound and FoundNoDelete pass upward unchanged, so a parent is considered for removal
      // only when its child reports FoundDelete.
      DecountEnum result = mkey.Childs.DecCountAndDelKeywordIfRequired(keyword, index);
      switch(result)
      {
        case DecountEnum.NoFound :
        case DecountEnum.FoundNoDelete :
          return result;
      }
 
      // found and delete

      // approximation -> could keyword may no deleted -> need to recount the keyword manager need to first far
      if (mkey.Required != KMKeyword.RequiredEnum.None)
        return DecountEnum.FoundNoDelete;

      // approximation -> could keyword may no deleted -> need to recount the keyword manager need to first far
      if (mkey.Childs.HasRequiredOrOptionalItemOrSubItem())
        return DecountEnum.FoundNoDelete;

      // Reached only when the child reported FoundDelete and this node has no Required flag on
      // itself or any descendant.
      Remove(mkey);
      return DecountEnum.FoundDelete;

    }
    /// <summary>
    /// Outcome of DecCountAndDelKeywordIfRequired: path missing, path found and kept, or path found
    /// and the node removed.
    /// </summary>
    public enum DecountEnum
    {
      NoFound,
      FoundNoDelete,
      FoundDelete
    }

    /// <summary>
    /// Orders this level only, by name, with nulls first; child lists keep their order.
    /// </summary>
    public void Sort()
    {
      Sort(new ElementComparer());
    }

    /// <summary>
    /// Makes this level match kl: each node of kl is paired with the first unpaired local node
    /// whose SynchWith accepts it; unpaired local nodes are removed and unpaired nodes of kl are
    /// deep-copied into new nodes appended at the end.
    /// </summary>
    public void SynchWith(KMKeywordList kl)
    {
      List<KMKeyword> missingelement = new List<KMKeyword>();
      // A working copy, so pairing can drop candidates without changing the list itself, and each
      // local node is paired at most once.
      List<KMKeyword> deleteelement = new List<KMKeyword>(this);


      for (int i = 0 ; i < kl.Count ; i++) {
        bool notfound = true;
        for (int j = 0 ; j < deleteelement.Count ; j++)
        {
          if (deleteelement[j].SynchWith(kl[i])) {
            deleteelement.RemoveAt(j);
            notfound = false;
            break;
          }
        }
 
        if (notfound) {
          missingelement.Add(kl[i]);
        }
      }


      // delete
      foreach (KMKeyword delitem in deleteelement) {
        Remove(delitem);
      }

      // add
      foreach (KMKeyword additem in missingelement) {
        KMKeyword keyword = m_factory.CreateKMKeyword();
        additem.DeepCopyTo(keyword);
        Add(keyword);
      }

    }

    /// <summary>
    /// Clears target first and builds copies with the target's factory, so the copies are the node
    /// type that the target's factory creates.
    /// </summary>
    public void DeepCopyTo(KMKeywordList target)
    {
      target.Clear();
      foreach (KMKeyword keyword in this)
      {
        KMKeyword copyKeyword = target.m_factory.CreateKMKeyword();
        keyword.DeepCopyTo(copyKeyword);
        target.Add(copyKeyword);
      }
    }

    #endregion

    #region Internal Methods

    internal void ClearAllCount()
    {
      foreach(KMKeyword keyword in this)
      {
        keyword.ClearAllCount();
      }
    }

    /// <summary>
    /// Same walk as AddKeywordAndUpdateCount but leaves ItemCount untouched and returns the node
    /// for the last segment; a null keyword or an index past its end returns null.
    /// </summary>
    internal KMKeyword AddKeywordNoCountWithIndex(Keyword keyword, int index)
    {
      // INTERNAL ERROR
      if (keyword == null || index >= keyword.Count)
      {
        return null;
      }

      KMKeyword mkey = null;
      bool addedOrder = false;

      foreach (KMKeyword child in this)
      {
        if (Keyword.Compare_CI_AI(child.Name, keyword[index]) == 0)
        {
          mkey = child;
          break;
        }
      }

      if (mkey == null)
      {
        mkey = m_factory.CreateKMKeyword();
        mkey.Name = keyword[index];
        Add(mkey);
        addedOrder = true;
      }

      index++;
 
      // increased the count
      if (index >= keyword.Count)
      {
        // when some are added need to repaint
        if (addedOrder)
          this.NotifyModifiedOnTopParent();

        return mkey;
      }

      return mkey.Childs.AddKeywordNoCountWithIndex(keyword, index);
    }


    /// <summary>
    /// Merges this level into target: a node whose name already exists there has its children
    /// merged recursively and stays here, while any other node is removed and appended to target.
    /// </summary>
    internal void MoveItemsTo(KMKeywordList target)
    {
      int i = 0;
      while (i < Count) {

        bool notfound = true;
        for (int j = 0 ; j < target.Count ; j++) {
          if (Keyword.Compare_CI_AI(this[i].Name, target[j].Name) == 0) {
            this[i].Childs.MoveItemsTo(target[j].Childs);
            notfound = false;
            break;
          }
        }

        if (notfound) {
          KMKeyword mkey = this[i];
          // i is not advanced, because RemoveAt shifts the next node into position i.
          RemoveAt(i);
          target.Add(mkey);
          this.NotifyModifiedOnTopParent();
        } else {
          i++;
        }
      }
    }

    #endregion

    #region IXmlSerializable Members

    /// <summary>
    /// WriteFullEndElement keeps an empty list as an explicit start and end tag.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      // <kl>
      writer.WriteStartElement(TOP_ELEMENT_NAME);

      this.WriteXmlAsEmbedded(writer);

      // </kl>
      writer.WriteFullEndElement();
    }

    public XmlSchema GetSchema()
    {
      throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
    }

    public void ReadXml(XmlReader xmlReader)
    {
      // <kl>
      if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
        throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));

      // An empty kl is consumed without calling ReadXmlAsEmbedded, so items already in the list
      // are not cleared.
      if (xmlReader.IsEmptyElement) {
        xmlReader.ReadStartElement();
        return;
      }
      
      xmlReader.ReadStartElement();

      this.ReadXmlAsEmbedded(xmlReader);

      // </kl>
      xmlReader.ReadEndElement();
    }

    #endregion
  
    internal void WriteXmlAsEmbedded(XmlWriter writer)
    {
      // note that <kl> and </kl> was written out by caller
      foreach (KMKeyword keyword in this)
      {
        // <e>
        writer.WriteStartElement(ITEM_ELEMENT_NAME);

        keyword.WriteXmlAsEmbedded(writer);

        // </e>
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Clears the list, then reads each e element; a node whose name has leading or trailing
    /// whitespace, for example " A", is read but discarded with everything read into it.
    /// </summary>
    internal void ReadXmlAsEmbedded(XmlReader xmlReader)
    {
      this.Clear();

      while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
      {
        xmlReader.ReadStartElement();
        KMKeyword keyword = m_factory.CreateKMKeyword();
        keyword.ReadXmlAsEmbedded(xmlReader);

        string name = keyword.Name.Trim();
        if (name.Length == keyword.Name.Length)
        {
          this.Add(keyword);
        }

        // The closing e tag is consumed whether or not the node was kept, so the reader stays
        // aligned for the next element.
        xmlReader.ReadEndElement();
      }
    }

    private class ElementComparer : IComparer<KMKeyword>
    {
      #region IComparer Members

      public int Compare(KMKeyword x, KMKeyword y)
      {
        if (x == null)
        {
          if (y == null) return 0;  // both same
          return -1;                // item is less
        }
        if (y == null) 
          return 1;                 // y is less

        return Keyword.Compare_CI_AI(x.Name, y.Name);
      }

      #endregion
    }

    // ctor used ONLY by subclass, the subclass needs to explictly set KMKeyword list parent
    protected internal KMKeywordList(IKeywordManagerFactory factory)
    {
      // The factory is required because every node this list creates comes from it.
      if (factory == null)
        throw new ArgumentNullException("factory is null in KMKeywordList ctor");

      m_factory = factory;
    }

    protected IKeywordManagerFactory Factory { get { return m_factory; } }

    #region Private Methods
    /// <summary>
    /// Climbs to the node whose Parent is null and notifies it only if it is a KeywordManager; a
    /// list without such a root notifies nobody.
    /// </summary>
    private void NotifyModifiedOnTopParent()
    {
      IParentHood parent = this.Parent;

      while (parent != null && parent.Parent != null)
        parent = parent.Parent;

      KeywordManager keywordManager = parent as KeywordManager;
      if (keywordManager != null)
        keywordManager.NotifyModified();
    }
    #endregion

    #region Private Members
    IKeywordManagerFactory m_factory;
    #endregion
  }
}
