using System;

namespace Renmevik.Library.Base
{
  /// <summary>
  /// Default element factory
  /// </summary>
  [ISSImport(IEMTag.ISSImportClass)]  // IEMTag.ISSImportClass: tag to skip ISS code generation
  public class DefaultFactory : IKeywordManagerFactory, IElementFactoryWeb, IElementFactory, ITaggingFactory2, ITaggingFactory
  {

    /// <summary>
    /// Shared default instance
    /// </summary>
    public static readonly DefaultFactory Instance= new DefaultFactory();

    /// <summary>
    /// Default constructor
    /// </summary>
    public DefaultFactory()
    {
    }

    #region "IElementFactoryWeb" 



    #region "Scene related"

    /// <summary>
    /// create an empty match
    /// </summary>
    /// <returns>New element</returns>
    public virtual MatchBasic CreateMatchBasic() 
    {
        // Each created element receives this factory, so a subclass override propagates to
        // everything the element creates later.
        return new MatchBasic(this);    
    }

    /// <summary>
    /// create an empty match
    /// </summary>
    /// <returns>New element</returns>
    public virtual MatchExtended CreateMatchExtended()
    {
        return new MatchExtended(this);    
    }

    /// <summary>
    /// create an empty scene in basic form
    /// </summary>
    /// <returns>New element</returns>
    public virtual SceneBasic CreateSceneBasic()
    {
        return new SceneBasic( this);    
    }

    /// <summary>
    /// create an empty scene in extended form
    /// </summary>
    /// <returns>New element</returns>
    public virtual SceneExtended CreateSceneExtended()
    {
        return new SceneExtended(this);    
    }

    /// <summary>
    /// create an empty segment in basic form
    /// </summary>
    /// <returns>New element</returns>
    public virtual SegmentBasic CreateSegmentBasic()
    {
        return new SegmentBasic(this);    
    }
    /// <summary>
    /// create an empty segment in extended form
    /// </summary>
    /// <returns>New element</returns>
    public virtual SegmentExtended CreateSegmentExtended()
    {
        return new SegmentExtended(this);    
    }
    /// <summary>
    /// create an empty segment in print form
    /// </summary>
    /// <returns>New element</returns>
    public virtual SegmentPrint CreateSegmentPrint()
    {
        return new SegmentPrint(this);
    }

    #endregion 

    #region "Navigation group"
    /// <summary>
    /// create an empty segment used for search 
    /// </summary>
    /// <returns>New element</returns>
    public virtual SegmentSearchInfo CreateSegmentSearchInfo()
    {
        return new SegmentSearchInfo(this);
    }
    /// <summary>
    /// create an empty navigation group element
    /// </summary>
    /// <returns>New element</returns>
    public virtual NavigationGroup CreateNavigationGroup()
    {
          return new NavigationGroup(this);    
    }

    /// <summary>
    /// create an empty navigation tree definition element
    /// </summary>
    /// <returns>New element</returns>
    public virtual NavigationTreeDefinition CreateNavigationTreeDefinition()
    {
      return new NavigationTreeDefinition( this);    
    }

    /// <summary>
    /// create an empty navigation tree definition list element
    /// </summary>
    /// <returns>New element</returns>
    public virtual NavigationTreeDefinitionList CreateNavigationTreeDefinitionList()
    {
      return new NavigationTreeDefinitionList(this);    
    }

    /// <summary>
    /// create an empty navigation tree definition item list element
    /// </summary>
    /// <returns>New element</returns>
    public virtual NavigationTreeDefinitionItemList CreateNavigationTreeDefinitionItemList()
    {
      return new NavigationTreeDefinitionItemList(this);    
    }
    /// <summary>
    /// create a element item for navigation tree definition list element
    /// </summary>
    /// <returns>New element</returns>
    public virtual NavigationTreeDefinitionItem CreateNavigationTreeDefinitionItem()
    {
      return new NavigationTreeDefinitionItem(this);    
    }
    #endregion 

    #endregion

    #region IElementFactory

    #region "Device Track-related"

    /// <summary>
    /// create an empty document element
    /// </summary>
    /// <returns>New element</returns>
    public virtual Document CreateDocument()
    {
        return new Document(this);    
    }
    /// <summary>
    /// create an empty track element
    /// </summary>
    /// <returns>New element</returns>
    public virtual  DeviceTrackList CreateDeviceTrackList()
    {
      return new DeviceTrackList(this);
    }

    /// <summary>
    /// create a device track element
    /// </summary>
    /// <returns>New device track element</returns>
    public virtual DeviceTrack CreateDeviceTrack()
    {
      // Guid.Empty means a device track whose kind has not been set.
      return new DeviceTrack(this, Guid.Empty);    
    }

    /// <summary>
    /// create a device track element based on its kind
    /// </summary>
    /// <param name="kind">Track kind</param>
    /// <returns>New device track element</returns>
    public virtual DeviceTrack CreateDeviceTrack(Guid kind)
    {
      return new DeviceTrack(this, kind);    
    }


    #endregion

    #region "Trimmed media related"
    /// <summary>
    /// create an empty Trimmed Media element
    /// </summary>
    /// <returns></returns>
    public virtual TrimmedMedia CreateTrimmedMedia()
    {
      // Uses the factory constructor, so the clip keeps this factory and not the shared default
      // one.
      return new TrimmedMedia(this);
    }
    /// <summary>
    /// create an empty list the  Trimmed Media element
    /// </summary>
    /// <returns></returns>
    public virtual TrimmedMediaList CreateTrimmedMediaList()
    {
      return new TrimmedMediaList(this);
    }
    #endregion 

    #region "Scene-related"
    /// <summary>
    /// create an empty scene list element
    /// </summary>
    /// <returns></returns>
    public virtual Scene CreateScene()
    {
      return new Scene(this);
    }

    /// <summary>
    /// create an empty scene
    /// </summary>
    /// <returns>New element</returns>
    public virtual SceneList CreateSceneList()
    {
      return new SceneList(this);
    }
    #endregion 

    #region "Media-related"
    /// <summary>
    /// create an empty media
    /// </summary>
    /// <returns>New element</returns>
    public virtual Media CreateMedia()
    {
      return new Media(this);
    }
    /// <summary>
    /// create an empty media list
    /// </summary>
    /// <returns>New element</returns>
    public virtual  MediaList CreateMediaList()
    {
      return new MediaList(this);
    }



    #endregion

    #region "Segment-related"

    /// <summary>
    /// create an empty segment
    /// </summary>
    /// <returns>New element</returns>
    public virtual Segment CreateSegment()
    {
      return new Segment(this);    
    }

    /// <summary>
    /// create an empty segment list
    /// </summary>
    /// <returns>New element</returns>
    public virtual SegmentList CreateSegmentList()
    {
      return new SegmentList(this);
    }

    /// <summary>
    /// create an empty marker
    /// </summary>
    /// <returns>New element</returns>
    public virtual Marker CreateMarker()
    {
      return new Marker(this);
    }
    #endregion

    #region "File Description"

    /// <summary>
    /// create an empty FileDescriptionItem
    /// </summary>
    /// <returns>New element</returns>
    public virtual FileDescriptionItem CreateFileDescriptionItem()
    {
      return new FileDescriptionItem(this);
    }

    /// <summary>
    /// create an empty FileDescriptionItemList
    /// </summary>
    /// <returns>New element</returns>
    public virtual FileDescriptionList CreateFileDescriptionItemList()
    {
        return new FileDescriptionList(this);
    }

    #endregion
    
    /// <summary>
    /// Like the other creators, the drawing is bound to this factory.
    /// </summary>
    public virtual Drawing CreateDrawing()
    {
      return new Drawing(this);
    }

    public virtual DeviceTrackProperty CreateDeviceTrackProperty()
    {
      return new DeviceTrackProperty(this);    
    }
    public virtual DeviceTrackProperties CreateDeviceTrackProperties()
    {
      return new DeviceTrackProperties(this);    
    }
    

    public virtual IDrawingDocument CreateDrawingDocument()
    {
      // The default factory provides no drawing document; callers must handle null or use a
      // derived factory.
      return null;
    }

    
    public virtual IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind)
    {
      // No track extension exists by default, whatever the kind; a derived factory can supply one.
      return null;
    }
    
    public virtual SelfContainedDeviceTracks CreateSelfContainedDeviceTracks()
    {
      return new SelfContainedDeviceTracks(this);    
    }
    
    public virtual GraphicDataOverlay CreateGraphicDataOverlay()
    {
      return new GraphicDataOverlay(this);    
    }
    public virtual DDEMediaManager CreateGDOMediaSourceManager()
    {
      // Unlike the other creators, this manager is not given the factory.
      return new DDEMediaManagerDefault();    
    }
    public virtual IDrawingDocumentExtended CreateDrawingDocumentExtended(DDEMediaManager mediaManager)
    {
      // The media manager argument is ignored and null is returned.
      return null;
    }

    #region IElementFactory Members
    
    #region "Comment-related"

    

    public virtual Keyword CreateKeyword()
    {
        return new Keyword(this);
    }

    public virtual KeywordList CreateKeywordList()
    {
        return new KeywordList(this);
    }

    public virtual AudioComment CreateAudioComment()
    {
        return new AudioComment(this);
    }

    public virtual AudioCommentList CreateAudioCommentList()
    {
        return new AudioCommentList(this);
    }

    public virtual MediaProperties CreateMediaProperties()
    {
        return new MediaProperties(this);
    }

    public virtual TextualAnnotation CreateTextualAnnotation()
    {
        return new TextualAnnotation(this);
    }

    public virtual TextualAnnotationList CreateTextualAnnotationList()
    {
        return new TextualAnnotationList(this);
    }

    public virtual AuthorSignature CreateAuthorSignature()
    {
        return new AuthorSignature(this);
    }

    #endregion

    #endregion

    #endregion

    #region IKeywordManagerFactory Members

    /// <summary>
    /// create a KeywordManager
    /// </summary>
    /// <returns>New instance</returns>
    public virtual KeywordManager CreateKeywordManager()
    {
        return new KeywordManager(this);
    }

    /// <summary>
    /// create a KeywordManager Keyword
    /// </summary>
    /// <returns>New instance</returns>
    public virtual KMKeyword CreateKMKeyword()
    {
        return new KMKeyword(this);
    }

    /// <summary>
    /// create a List of KeywordManager Keyword
    /// </summary>
    /// <returns>New instance</returns>
    public virtual KMKeywordList CreateKMKeywordList()
    {
        return new KMKeywordList(this);
    }
    #endregion


    #region ITaggingElementFactory2 Members

    public virtual TaggingTemplate CreateTaggingTemplate()
    {
      // The template does not get this factory.
      return new TaggingTemplate();
    }

    public virtual ITaggingPanel CreateTaggingPanel()
    {
      // No tagging panel by default; callers must expect null.
      return null;
    }

    public virtual TaggingTemplate CreateTaggingTemplate(TaggingTemplateKindEnum kind)
    {
      // The kind is ignored; every kind gets the same empty template.
      return new TaggingTemplate();
    }

    public virtual ITaggingPanel CreateTaggingPanel(TaggingTemplateKindEnum kind)
    {
      // The kind is ignored and null is returned.
      return null;
    }

    #endregion

  }
}
