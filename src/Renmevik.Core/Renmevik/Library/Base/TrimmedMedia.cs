using System;
using System.Xml;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
  /// <summary>
  /// A container able to expose two features:<para />
  /// - a start time and a stop times (in nanoseconds) <para />
  /// - an association/link to sole video stream (if such a stream is part of the associated <see cref="Renmevik.Library.Base.Media"/>.<para />
  /// </summary>
  [Serializable]
  [ISSImport(IEMTag.ISSImportClass)]  // IEMTag.ISSImportClass: tag to skip ISS code generation
  public class TrimmedMedia : IOwnership, IParentHood
  {
    #region "XML Serialization"
    
    /// <summary>
    /// XmlSchema type name
    /// </summary>
    internal const string TOP_ELEMENT_NAME= "tm";

    /// <summary>
    /// Type name
    /// </summary>
    internal const string XSD_TYPE_NAME= "tm";

    /// <summary>
    /// Element name Cue In
    /// </summary>
    internal const string CUEINT_ELEMENT_NAME= "i";

    /// <summary>
    /// Element name Cue Out
    /// </summary>
    internal const string CUEOUT_ELEMENT_NAME= "o";

    /// <summary>
    /// Element name media
    /// </summary>
    internal const string MEDIA_ELEMENT_NAME= "m";

    /// <summary>
    /// Element name ReferenceId
    /// </summary>
    internal const string REFID_ELEMENT_NAME= "ri";

    /// <summary>
    /// XML serializer
    /// </summary>
    /// <param name="writer">XML writer</param>
    public void WriteXml(XmlWriter writer)

    {
      // start
      writer.WriteStartElement(TOP_ELEMENT_NAME);

      // content
      this.WriteXmlAsEmbedded(writer);

      // end
      writer.WriteEndElement();
    }

    /// <summary>
    /// XML de-serializer
    /// </summary>
    /// <param name="xmlReader">XML reader</param>
    public void ReadXml(XmlReader xmlReader)
    {
      // The reader must sit on the "tm" start tag; any other position is rejected rather than
      // skipped.
      if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
      {
        throw new XmlException(string.Format("Expected element missing: {0} element expected",TOP_ELEMENT_NAME));
      }
      xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

      this.ReadXmlAsEmbedded(xmlReader);

      xmlReader.ReadEndElement();
    }

    /// <summary>
    /// Portion of the XML serializer beyond the top level element.
    /// </summary>
    /// <remark>This enables a complex object (embedding others and avoid top level xml definition for each XML type)</remark>
    /// <param name="writer">XML writer</param>
    internal void WriteXmlAsEmbedded(XmlWriter writer)
    {
      // reference Id
      writer.WriteStartElement(REFID_ELEMENT_NAME);
      // The reference id is written first, but the reader accepts the three value elements in any
      // order.
      writer.WriteValue(this.m_referenceId);
      writer.WriteEndElement();
      
      // Cue In
      writer.WriteStartElement(CUEINT_ELEMENT_NAME);
      writer.WriteValue(this.CueIn);
      writer.WriteEndElement();

      // Cue Out
      writer.WriteStartElement(CUEOUT_ELEMENT_NAME);
      writer.WriteValue(this.CueOut);
      writer.WriteEndElement();

      // Associated media (php side, we had here a string Source)
      if (this.m_media!=null)
      {
        // find the index of the media
        IParentHood priviledged= this.m_parent;
        // Climbs to the topmost ancestor; only that root is asked for the media index, never an
        // intermediate parent.
        while (  (priviledged!=null)&&(priviledged.Parent!=null) )
        {
          priviledged= priviledged.Parent;  
        }
        IMediaLocatorIndexer medialocator= priviledged as IMediaLocatorIndexer;
        // A linked media cannot be saved without an indexing root, because the file stores an
        // index rather than the media itself.
        if (medialocator==null)
        {
          throw (new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL,"In current TrimmedMedia instance, there is a linked/referenced media and no root instance implementing IMediaLocatorIndexer (TrimmedMedia.WriteXmlASEmbedded): the instance cannot be saved"));
        }
        int media_index= medialocator.FindIndexOfMedia(this.m_media);
        // A media that is not in the root's list has no index to write, so saving fails instead of
        // writing a dangling link.
        if (media_index==-1)
        {
          throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_FIND_MEDIA);
        }

        // write the index
        writer.WriteStartElement(MEDIA_ELEMENT_NAME);
        // Only the position in the root's media list is stored; reordering that list before
        // loading links the clip to a different media.
        writer.WriteValue(media_index);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Portion of the XML de-serializer beyond the top level element.
    /// </summary>
    /// <remark>This enables a complex object (embedding others and avoid top level xml definition for each XML type)</remark>
    /// <param name="xmlReader">XML reader</param>
    public void ReadXmlAsEmbedded(XmlReader xmlReader)
    {
      // initialize members
      this.InitializeMembers();

      // start viewing
      // note: actually forward aound the next element occurence encountered which is relevant
      // this enable us to call this method also from derived class with content in addtiong to the 
      // ones handled by hier-archical relationships
      while(true)
      {
        // The loop accepts the child elements in any order; a repeated element simply overwrites
        // the earlier value.
        if (xmlReader.IsStartElement(CUEINT_ELEMENT_NAME))
        {
          this.CueIn= xmlReader.ReadElementContentAsLong();
        }
        else if (xmlReader.IsStartElement(CUEOUT_ELEMENT_NAME))
        {
          this.CueOut= xmlReader.ReadElementContentAsLong();
        }
        else if (xmlReader.IsStartElement(REFID_ELEMENT_NAME))
        {
          // The stored id is taken as is and no new id is generated while loading.
          this.m_referenceId= xmlReader.ReadElementContentAsInt();
        }
        else if (xmlReader.IsStartElement(MEDIA_ELEMENT_NAME))
        {
          // get the media index
          int media_index= xmlReader.ReadElementContentAsInt();

          // convert this index to a media instance: this is possible only
          // if the ancestor supports media indexing of a media list member
          IParentHood priviledged= this.m_parent;
          // The same climb to the root as when writing; the parent must be set before loading, or
          // a media element cannot be resolved.
          while (  (priviledged!=null)&&(priviledged.Parent!=null) )
          {
            priviledged= priviledged.Parent;  
          }
          IMediaLocatorIndexer media_files= priviledged as IMediaLocatorIndexer;
          if (media_files==null)
          {
            throw (new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL, "Cannot deserialize Media in TrimmedMedia instance: not root instance implementing IMediaLocatorIndexer interface (ReadXmlAsEmbedded)"));
          }
          Media media= media_files.LocateMediaByIndex(media_index);
          // An index outside the root's media list is treated as a broken file and aborts the
          // load.
          if (media==null)
          {
            throw (new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INTERNAL_ASS_FAIL, "Cannot find linked deserialized media in TrimmedMedia instance (ReadXmlAsEmbedded)"));
          }
          this.m_media= media;
        }
        else if (xmlReader.IsStartElement()) // skip if in different namespace
        {
          // Unknown elements are skipped whole, so extra content (for example from derived types)
          // does not stop the loop.
          xmlReader.Skip();
        }
        else // leave
        {
          // The loop ends at the first non-start node, normally the end tag of the enclosing
          // element, which the caller consumes.
          break;
        }
      } // end -- while

    }

    #endregion

    #region "IOwnership"

    /// <summary>
    /// Associated parent
    /// </summary>
    /// <remarks>Enable to control reference id consistency</remarks>
    public IParentHood Parent
    {
      get { return m_parent; }
    }

    /// <summary>
    /// Sets the associated parent
    /// </summary>
    /// <param name="parent">New parent (null to detach)</param>
    public void SetParent(IParentHood parent)
    {
      // Detaching clears the reference id, so attaching again later draws a fresh one.
      if (parent==null)
      {
        m_parent= parent;
        m_referenceId= 0;
        return;
      }
      IParentHood priviledged= parent;
      while (  (priviledged!=null)&&(priviledged.Parent!=null) )
      {
        priviledged= priviledged.Parent;
      }
      IMediaLocatorIndexer medialocator= priviledged as IMediaLocatorIndexer;
      // Attaching is refused when the linked media is not in the new root's media list; with no
      // indexing root the check is not made.
      if (m_media!=null && medialocator!=null && medialocator.FindIndexOfMedia(m_media)==-1)
      {
        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_NOT_LINKED);
      }
      m_parent= parent;
      // An id already set (for example read from XML) is kept; a new one is only drawn when the id
      // is 0.
      if (m_referenceId==0)
      {
        // If the parent does not generate ids, the id stays 0.
        CreateReferenceId(parent as IReferenceIdGenerator);
      }
    }
    #endregion 

    #region "Properties"

    /// <summary>
    /// Reference id
    /// </summary>
    public int ReferenceId
    {
      get { return m_referenceId; }
      protected set { m_referenceId= value; }
    }

    /// <summary>
    /// Start time (in nanoseconds)
    /// </summary>
    public long CueIn
    {
      get;
      set;
    }

    /// <summary>
    /// Stop time (in nanoseconds)
    /// </summary>
    public long CueOut
    {
      get;
      set;
    }

    /// <summary>
    /// Linked media; must be part of the root media list if any
    /// </summary>
    public Media Media
    {
      get { return m_media; }
      set
      {
        if (value==null)
        {
          m_media= value;
          return;
        }
        IParentHood priviledged= m_parent;
        while (  (priviledged!=null)&&(priviledged.Parent!=null) )
        {
          priviledged= priviledged.Parent;
        }
        IMediaLocatorIndexer medialocator= priviledged as IMediaLocatorIndexer;
        // The check is only possible once attached under an indexing root; a detached clip accepts
        // any media.
        if (medialocator!=null && medialocator.FindIndexOfMedia(value)==-1)
        {
          throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_NOT_LINKED);
        }
        m_media= value;
      }
    }
    #endregion

    #region "Constructors"

    /// <summary>
    /// Default constructor using the default Element factory
    /// </summary>
    public TrimmedMedia(): this(DefaultFactory.Instance)
    {
    }

    /// <summary>
    /// Constructor to use in special case when mutiple <see cref="IElementFactory"/>-derived and sharing identical <see cref="Renmevik.Library.Base.TrimmedMedia"/> are used concurrently.
    /// </summary>
    /// <param name="factory">Element factory</param>
    protected internal TrimmedMedia(IElementFactory factory) 
    {
      if (factory==null)
      {
        // Every created element must keep a factory, since lists use it to create their items.
        throw new ArgumentNullException();
      }
      m_factory= factory;
      this.InitializeMembers();
    }

    /// <summary>
    /// Access to the elements factory
    /// </summary>
    protected IElementFactory ElementFactory 
    {
      get
      {
        return m_factory;
      }
    }

    #endregion

    #region "DeepCopyTo members"

    /// <summary>
    /// Makes a deep copy into target
    /// </summary>
    /// <param name="target">Target object for the deep copy</param>
    /// <param name="mediaMapper">Correspondence table between old and new medias</param>
    public void DeepCopyTo(TrimmedMedia target, MediaMapper mediaMapper)
    {
      target.CueIn= this.CueIn;
      target.CueOut= this.CueOut;
      if (mediaMapper==null)
      {
        // Without a mapper the copy shares the same media instance as the source.
        target.Media= this.Media;
        return;
      }
      // The source media is looked up even when it is null; the mapped result replaces the
      // target's link.
      Media mappedMedia= mediaMapper.Lookup(this.Media);
      if (target!=null)
      {
        // The target setter re-checks the mapped media against the target's own root.
        target.Media= mappedMedia;
      }
    }
    #endregion // DeepCopyTo members

    #region "Internal methods"

    internal bool CheckConsistency(IMediaLocatorIndexer mediaIndexer)
    {
      // With no indexer or no linked media there is nothing to check, so the clip counts as
      // consistent.
      if(mediaIndexer==null||m_media==null)
        return true;
      else if (mediaIndexer.FindIndexOfMedia(m_media)==-1)
        return false;
      else
        return true;
    }

    internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
    {
      if (idGenerator==null)
      {
        m_referenceId= 0;
      }
      else
      {    
      // Always replaces the id, even a non-zero one; a null generator resets it to 0.
      m_referenceId= idGenerator.GenerateNewId();
      }
    }
        
    /// <summary>     
    /// Following MSDN recommendations <see cref="http://msdn.microsoft.com/msdnmag/issues/06/04/DataContracts/"/> 
    /// this method is used to read deserialized references from an independent queue 
    /// </summary>  
    /// <param name="input">Deserialized input values for references</param>
    /// <param name="generate">True if we must find a new reference id</param>
    internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
    {
      if (generate)
      {
        // Generate mode only records the current id in the queue; the id itself is unchanged.
        input.Enqueue(this.ReferenceId);
      }
      else
      {
        // Reads ids back in the same traversal order they were queued; a shorter queue throws from
        // Dequeue.
        this.m_referenceId= input.Dequeue();
      }
    }
    #endregion

    #region " Private member functions "

    private void InitializeMembers()
    {
      this.CueIn= 0;
      this.CueOut= 0;
      // Reading resets the media link first, so a clip with no "m" element ends up with no media.
      this.m_media= null;
      this.m_referenceId= 0;
    }
    private void CreateReferenceId(IReferenceIdGenerator idGenerator)
    {
      m_referenceId= 0;
      // No id is drawn while detached, which keeps 0 as the "unassigned" marker.
      if (idGenerator==null||m_parent==null)
        return;
      m_referenceId= idGenerator.GenerateNewId();
    }
    #endregion    

    #region "Private members"

    /// <summary>
    /// Element factory.
    /// </summary>
    private IElementFactory m_factory;

    /// <summary>
    /// Associated parent.
    /// </summary>
    private IParentHood m_parent;

    /// <summary>
    /// Reference id.
    /// </summary>
    private int m_referenceId;

    /// <summary>
    /// Linked media.
    /// </summary>
    private Media m_media;
    #endregion
  }

  #region "TrimmedMediaList"

  /// <summary>
  /// List of trimmed media
  /// </summary>
  [Serializable]
  [ISSImport(IEMTag.ISSImportClass)]  // IEMTag.ISSImportClass: tag to skip ISS code generation
  public class TrimmedMediaList: ListWithOwnership<TrimmedMedia>
  {
    #region "XML Serialization"
    
    /// <summary>
    /// XmlSchema type name
    /// </summary>
    internal const string TOP_ELEMENT_NAME= "tml";

    /// <summary>
    /// Type name
    /// </summary>
    internal const string XSD_TYPE_NAME= "tml";

    /// <summary>
    /// Item element
    /// </summary>
    internal const string ITEM_ELEMENT_NAME= "i";

    /// <summary>
    /// XML serializer
    /// </summary>
    /// <param name="writer">XML writer</param>
    public void WriteXml(XmlWriter writer)

    {
      // start
      writer.WriteStartElement(TOP_ELEMENT_NAME);

      // content
      this.WriteXmlAsEmbedded(writer);

      // end
      writer.WriteEndElement();
    }

    /// <summary>
    /// XML de-serializer
    /// </summary>
    /// <param name="xmlReader">XML reader</param>
    public void ReadXml(XmlReader xmlReader)
    {
      // As for a single clip, the reader must already sit on the "tml" start tag.
      if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
      {
        throw new XmlException(string.Format("Expected element missing: {0} element expected",TOP_ELEMENT_NAME));
      }
      bool isEmpty= xmlReader.IsEmptyElement;
      xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
      if (isEmpty)
      {
        this.Clear();
        return;
      }

      this.ReadXmlAsEmbedded(xmlReader);

      xmlReader.ReadEndElement();
    }
    
    /// <summary>
    /// Portion of the XML serializer beyond the top level element.
    /// </summary>
    /// <remark>This enables a complex object (embedding others and avoid top level xml definition for each XML type)</remark>
    /// <param name="writer">XML writer</param>
    internal void WriteXmlAsEmbedded(XmlWriter writer)
    {
      // Each item is wrapped in "i"; inside a clip, "i" also names the cue-in element, so only
      // nesting level tells them apart.
      foreach (TrimmedMedia media in this)
      {
        // new item element
        writer.WriteStartElement(ITEM_ELEMENT_NAME);

        // write media content
        media.WriteXmlAsEmbedded(writer);

        // close the item
        writer.WriteEndElement();
      }
    }
    
    /// <summary>
    /// Portion of the XML de-serializer beyond the top level element.
    /// </summary>
    /// <remark>This enables a complex object (embedding others and avoid top level xml definition for each XML type)</remark>
    /// <param name="xmlReader">XML reader</param>
    public void ReadXmlAsEmbedded(XmlReader xmlReader)
    {
      // Loading replaces the whole list content; it never appends to it.
      this.Clear();
      while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
      {
        xmlReader.ReadStartElement();
        // Items are added to the list before they are read, so their parent and root are known
        // when their media index is resolved.
        TrimmedMedia tmedia= m_factory.CreateTrimmedMedia();
        this.Add(tmedia);
        tmedia.ReadXmlAsEmbedded(xmlReader);
        xmlReader.ReadEndElement();
      }
    }
    #endregion

    #region "Internals"

    internal bool CheckConsistency(IMediaLocatorIndexer mediaIndexer)
    {
      if (mediaIndexer==null)
        return true;

      foreach(object o in this)
      {
        // Stops at the first clip whose media is missing from the indexer.
        if (!(((TrimmedMedia)o).CheckConsistency(mediaIndexer)))
          return false;
      }
      return true;
    }

    internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
    {
      foreach(object o in this)
      {
        ((TrimmedMedia)o).PropagateChangeReferenceIds(idGenerator);
      }
    }
    #endregion

    #region "Constructors"

    const string NAMESPACE= "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

    #region "Constructors"
    /// <summary>
    /// Constructor using the default Element factory
    /// </summary>
    public TrimmedMediaList():base()
    {
      // The parameterless constructor binds the list to the shared default factory.
      m_factory=DefaultFactory.Instance;
    }

    /// <summary>
    /// Constructor to use in special case when mutiple <see cref="IElementFactory"/>-derived and sharing identical <see cref="Renmevik.Library.Base.TrimmedMediaList"/> are used concurrently.
    /// </summary>
    /// <param name="factory">Element factory</param>
    protected internal TrimmedMediaList(IElementFactory factory): base() 
    {
      if (factory==null)
      {
        throw new ArgumentNullException();
      }
      m_factory= factory;
      // Ensures a new list starts empty.
      this.Clear();
    }
    #endregion
    #endregion

    #region "Internals states"
    /// <summary>
    /// Retrieves the factory used to generate all elements in this instance.
    /// </summary>
    protected IElementFactory ElementFactory
    {
      get
      {
        return m_factory;
      }
    }

    #endregion
        
    #region DC-related-methods
    /// <summary>     
    /// Following MSDN recommendations <see cref="http://msdn.microsoft.com/msdnmag/issues/06/04/DataContracts/"/> 
    /// this method is used to read deserialized references from an independent queue 
    /// </summary>  
    /// <param name="input">Deserialized input values for references</param>
    /// <param name="generate">True if we must find a new reference id</param>
    internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
    {
      foreach(object o in this)
      {
        ((TrimmedMedia)o).ReconcileReferenceIdsForDC(ref input,generate);
      }
    }
    #endregion

    #region "DeepCopyTo members"      
    
    /// <summary>
    /// Makes a deep copy into target
    /// </summary>
    /// <param name="target">Target object for the deep copy</param>
    /// <param name="mediaMapper">Correspondence table between old and new medias</param>
    public void DeepCopyTo(TrimmedMediaList target, MediaMapper mediaMapper)
    {
      // The target's previous content is discarded.
      target.Clear();
      foreach(TrimmedMedia source in this)
      {
        // Items come from the target's own factory, so the copy keeps the target's element types.
        TrimmedMedia tmedia= target.m_factory.CreateTrimmedMedia();
        // Added before copying so the media assignment is checked against the target's root.
        target.Add(tmedia);
        source.DeepCopyTo(tmedia, mediaMapper);
      }
    }
    #endregion // DeepCopyTo members

    #region "Private members'

    /// <summary>
    /// Element factory.
    /// </summary>
    private IElementFactory m_factory;
    #endregion 
  }
  #endregion 
}
