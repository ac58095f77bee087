namespace Renmevik.Library.Base {

  using System;
  using System.Collections.Generic;
  
  using System.Xml.Schema;
  using System.Xml;

  using System.IO;
  using System.Text;

  #region KeywordManager
  /// <summary>
  /// Owns the root keyword level and is the top of the Parent chain, since its Parent is always
  /// null. It raises OnModified for any change announced below, and forwards edits to the optional
  /// processor and updater.
  /// </summary>
  public class KeywordManager : IParentHood {
    // this is the top node element name
    internal const string TOP_ELEMENT_NAME = "km";
    internal const string XSD_TYPE_NAME = "km";
    private const string KEYWORD_LIST_ELEMENT_NAME = "kl";

    private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

    internal const string LOCAL_SCHEMA_CORE =
@"<xs:complexType name='km'><xs:sequence><xs:element name='kl' type='tns:kl' /></xs:sequence></xs:complexType>";

    private const string LOCAL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
LOCAL_SCHEMA_CORE + KMKeywordList.LOCAL_SCHEMA_CORE + KMKeyword.LOCAL_SCHEMA_CORE + @"<xs:element name='km' nillable='true' type='tns:km' /></xs:schema>";

    #region Public Class Methods
    // usages
    // 1. NavMoment editing -> imp: pass non null default
    // 2. PlayListMergin -> null OK
    // 3. Media Items list -> imp: pass non null default
    public KeywordManager() : this((IKeywordManagerFactory)DefaultFactory.Instance) { }

    #endregion
    #region Public Methods

    /// <summary>
    /// Either argument may be null. The edit methods then skip navigation-group updates or
    /// persistence.
    /// </summary>
    public void Initialize(IKeywordProcessor processor, IKeywordManagerUpdater updater)
    {
      m_processor = processor;
      m_updater = updater;
    }

    public void ClearAllCounts()
    {
      KeywordList.ClearAllCount();
      NotifyModified();
    }

    // will trigger an user event for adjusting the navigation group count (else item added to NavGroup)
    public KMKeyword AddKeywordNoCount(Keyword keyword)
    {
      if (keyword == null || keyword.Count == 0)
        return null;

      return m_keywordList.AddKeywordNoCountWithIndex(keyword, 0);
    }

    public KMKeywordList KeywordList
    {
      get { return m_keywordList; }
    }

    // create from scratch usage : mediaitem update
    public void Create(IEnumerable<NavigationGroup> navigationGroups)
    {
      m_keywordList.Clear();
      AddNavigationGroups(navigationGroups);
    }

    // add new navigation groups to the exisiting one
    // usage : user added new nav group from nav moment editing
    public void AddNavigationGroups(IEnumerable<NavigationGroup> navigationGroups)
    {
      // INTERNAL ERROR
      if (navigationGroups == null)
      {
        throw new ArgumentNullException("navigationsGroups is null in KeywordManager.Create");
      }

      foreach (NavigationGroup ng in navigationGroups)
      {
        m_keywordList.AddKeywordAndUpdateCount(ng.GroupTopic, ng.TotalItemCount, 0);
      }
    }

    // NavigationMomentPrivate
    public void UpdateCount(KeywordList oldKeywords, KeywordList newKeywords)
    {
      // remove from old that intersect and -> recover keyword manager
      if (oldKeywords != null)
      {
        oldKeywords.RemoveBothIntersect(newKeywords);
        foreach (Keyword keyword in oldKeywords)
        {
          this.KeywordList.DecCountAndDelKeywordIfRequired(keyword, 0);
        }
      }

      if (newKeywords != null) {
        foreach (Keyword keyword in newKeywords)
        {
          m_keywordList.AddKeywordAndUpdateCount(keyword, -1, 0);
        }
      }
    }

    /// <summary>
    /// Flush must run before ToArray, otherwise buffered output would be missing from the bytes.
    /// </summary>
    public byte[] ToBytes()
    {
      MemoryStream memoryStream = new MemoryStream();
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.ConformanceLevel = ConformanceLevel.Document;
      settings.Encoding = Encoding.UTF8;

      XmlWriter writer = XmlWriter.Create(memoryStream, settings);
      try
      {
        this.WriteXml(writer);
        writer.Flush();
        return memoryStream.ToArray();
      }
      finally
      {
        // Writer will be closed even if there is an exception
        writer.Close();
      }
    }

    /// <summary>
    /// Replaces the whole tree from XML made by ToBytes, then raises OnModified. Null or empty data
    /// throws before any state changes.
    /// </summary>
    public void FromBytes(byte[] data)
    {
      // required by ctor since a null CANNOT be result in a KeywordManager at this stage
      if (data == null || data.Length == 0)
        throw new ArgumentException("data parameter is null or length == 0 in KeywordManager.Frombytes");

      MemoryStream memoryStream = new MemoryStream(data, false);

      XmlReaderSettings settings = new XmlReaderSettings();
      settings.ConformanceLevel = ConformanceLevel.Document;
      XmlReader reader = XmlReader.Create(memoryStream, settings);

      try
      {
        this.ReadXml(reader);
      }
      finally
      {
        // Reader will be closed even if there is an exception
        reader.Close();
      }

      NotifyModified();
    }

    public KMKeyword Lookup(Keyword keyToSearch)
    {
      // caller lookup on empty value
      if (keyToSearch == null || keyToSearch.Count == 0)
        return null;

      return m_keywordList.Lookup(keyToSearch, 0);
    }

    /// <summary>
    /// Iterative pre-order walk. Children are pushed in reverse so they pop in list order. It is
    /// lazy, so changing the tree while enumerating affects what is returned.
    /// </summary>
    public IEnumerable<KMKeyword> RequiredKeyword
    {
      get
      {
        Stack<KMKeyword> stack = new Stack<KMKeyword>();

        // initialize
        for (int i = m_keywordList.Count - 1 ; i >= 0 ; i--)
        {
          stack.Push(m_keywordList[i]);
        }

        KMKeyword keyword = null;
        while (stack.Count != 0)
        {
          keyword = stack.Pop();
          if (keyword.Required != NavigationGroup.KeywordType.Common)
          {
            yield return keyword;
          }

          // shovel the child
          if (keyword.Childs != null && keyword.Childs.Count != 0)
          {
            for (int i = keyword.Childs.Count - 1 ; i >= 0 ; i--)
            {
              stack.Push(keyword.Childs[i]);
            }
          }
        }
      }
    }

    /// <summary>
    /// Same pre-order walk as RequiredKeyword, but it yields nodes for which HasChild is false.
    /// </summary>
    public IEnumerable<KMKeyword> GetLeafNodesEnumerator()
    {
      Stack<KMKeyword> stack = new Stack<KMKeyword>();

      // initialize
      for (int i = m_keywordList.Count - 1; i >= 0; i--)
      {
        stack.Push(m_keywordList[i]);
      }

      KMKeyword keyword = null;
      while (stack.Count != 0)
      {
        keyword = stack.Pop();
        if (!keyword.HasChild)
        {
          yield return keyword;
        }

        // shovel the child
        if (keyword.Childs != null && keyword.Childs.Count != 0)
        {
          for (int i = keyword.Childs.Count - 1; i >= 0; i--)
          {
            stack.Push(keyword.Childs[i]);
          }
        }
      }
    }

 #endregion

    #region Internal Methods

    public void DeepCopyTo(KeywordManager target)
    {
      if (target == null)
        throw new ArgumentNullException("target parameter is null in KeywordManager.DeepCopyTo");

      KeywordList.DeepCopyTo(target.KeywordList);
    }
 
    // allow a child object to notify to refresh itself
    public void NotifyModified()
    {
      if (OnModified != null)
        OnModified(this, null);
    }

    // usage : workspace right click edit : "delete" menu
    // returns 0 if the navigation group is found (suppose we could remove on the NavMoments
    public int EditDeleteKeyword(KMKeyword itemToDelete)
    {
      if (itemToDelete == null || itemToDelete.Parent == null)
        return 0;

      KMKeywordList parent = itemToDelete.Parent as KMKeywordList;
      if (parent == null)
        return 0;

      Keyword deleteKeyword = new Keyword();
      itemToDelete.FillKeyword(deleteKeyword);

      parent.Remove(itemToDelete);

      // Note : the persistence don't care about the total count, it recount the items and rebuild the keywords

      int total = 0;

      // update navigation groups -> only found if the effect is on the MediaItems level (vs PlayList editing)
      if (m_processor != null)
        total = m_processor.DeleteWithPrefix(deleteKeyword);

      // update persistency
      if (m_updater != null)
        m_updater.UpdatePersistence(this, false);

      // update idea of count and repaint tree
      NotifyModified();
      
      return total;
    }

    // update persistency : called by caller which added the navigation group
    public void EditAddKeyword(Keyword keyword)
    {
      // update ourself : since caller will rebuild the navigation group
      AddKeywordNoCount(keyword);

      // update persistency
      if (m_updater != null)
        m_updater.UpdatePersistence(this, false);
    }

    // EditMedia and Playlist
    // returns 0 if the navigation group is FOUND (suppose we could remove on the NavMoments)
    // need to be called before renaming
    public int EditRenamePrefix(Keyword oldPrefix, Keyword newPrefix)
    {
      // INTERNAL ERROR
      if (oldPrefix == null || oldPrefix.Count == 0)
      {
        return 0;
      }

      KMKeyword keyword = Lookup(oldPrefix);
      if (keyword == null)
        return 0;

      bool renameUpToTopLevel = (oldPrefix.CompareTo(newPrefix) == 0) ? true : false;

      // rename current and subtree -> can't loose anything
      if (renameUpToTopLevel) {
        keyword.RenameUpToParent(newPrefix);
      } else {
        // remove subtree and scan parent up to keep count >= 1 or lost navigation group
        // also scind all subtree items starting by self keyword name
        MoveMergeSubtree(keyword, newPrefix);
      }

      // update navigation groups Mediaitems level only
      int total = 0;
      if (m_processor != null)
        total = m_processor.RenamePrefix(oldPrefix, newPrefix);

      // update persistency and rebuild our keyword manager (only rename case we could not detect) 
      if (m_updater != null)
      {
        // usage : MediaItemEdit
        KeywordManager km = m_updater.UpdatePersistence(this, !renameUpToTopLevel);

        // rebuid our keyword manager after the player rebuilded the navigation groups
        Resynch(km);
      }

      return total;
    }


    public void Resynch(KeywordManager km)
    {
      KeywordList.SynchWith(km.KeywordList);
    }

    // ctor used ONLY by subclass, the subclass needs to explictly set KMKeyword list parent
    protected internal KeywordManager(IKeywordManagerFactory factory)
    {
      if (factory == null)
        throw new ArgumentNullException("factory is null in KeywordManager ctor");

      m_factory = factory;
      m_keywordList = factory.CreateKMKeywordList();
      m_keywordList.SetParent(this);
    }

    protected IKeywordProcessor Processor { get { return m_processor; } }
    #endregion

    #region Events
    public delegate void ModifiedHandler(object sender, EventArgs fe);

    public event ModifiedHandler OnModified;
    #endregion

    #region IXmlSerializable Members

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
    }

    public IParentHood Parent
    {
      get { return null; }
    }

    #endregion

    public void WriteXml(XmlWriter writer)
    {
      // <km>
      writer.WriteStartElement(TOP_ELEMENT_NAME);

      this.WriteXmlAsEmbedded(writer);

      // </km>
      writer.WriteEndElement();
    }

    public void ReadXml(XmlReader xmlReader)
    {
      // <km>
      if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
        throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));

      xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

      ReadXmlAsEmbedded(xmlReader);

      // </km>
      xmlReader.ReadEndElement();
    }

    internal void WriteXmlAsEmbedded(XmlWriter writer)
    {
      // <KeywordList>
      writer.WriteStartElement(KEYWORD_LIST_ELEMENT_NAME);

      m_keywordList.WriteXmlAsEmbedded(writer);

      writer.WriteFullEndElement();
    }

    /// <summary>
    /// Unknown sibling elements are skipped, so extra content can be read. The loop stops at the
    /// first non-start node, which is &lt;/km&gt;.
    /// </summary>
    internal void ReadXmlAsEmbedded(XmlReader xmlReader)
    {
      InitializeMembers();

      while (true)
      {
        if (xmlReader.IsStartElement(KEYWORD_LIST_ELEMENT_NAME))
        {
          // <KeywordList>
          xmlReader.ReadStartElement();

          m_keywordList.ReadXmlAsEmbedded(xmlReader);

          xmlReader.ReadEndElement();
        }
        else if (xmlReader.IsStartElement())
        {
          // skip unknown elements
          xmlReader.Skip();
        }
        else
          break;
      }
    }

    private void InitializeMembers()
    {
      m_keywordList.Clear();
    }

    /// <summary>
    /// The destination is found or created before the source is detached, so the children always
    /// have somewhere to go. Required is copied across, the children are merged by name, and then
    /// the emptied source node is removed from its parent level.
    /// </summary>
    private void MoveMergeSubtree(KMKeyword source, Keyword destination)
    {
      KMKeyword target = AddKeywordNoCount(destination);

      target.Required = source.Required;
      source.Childs.MoveItemsTo(target.Childs);

      ((KMKeywordList)source.Parent).Remove(source);
    }

    #region Private Members

    private IKeywordProcessor m_processor;
    private IKeywordManagerUpdater m_updater;

    private IKeywordManagerFactory m_factory;

    // aggregation of keywords
    KMKeywordList m_keywordList;
    #endregion

  }

  #endregion KeywordManager

}
