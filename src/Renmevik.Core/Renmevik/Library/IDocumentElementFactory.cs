namespace Renmevik.Library
{
    /// <summary>
    /// An interface describing the factory to give to a document at construction so that it can create instances
    /// of document objects it needs. Have a look at DefaultFactory class for the basic implementation
    /// of documentelementfactory mechanisms.
    /// </summary>
    public interface IDocumentElementFactory
    {
        /// <summary>
        /// Initializes the factory for document external drawing (aka "Drawing document")
        /// </summary>
        /// <param name="dcFactory">an implementor for IDrawingDocumentFactory to allow for late-binding kind of programming</param>
        void InitializeFactoryForDrawingDocument(IDrawingDocumentFactory dcFactory);

        /// <summary>
        /// Initializes the factory for GDO
        /// </summary>        
        /// <param name="gdoFactory">an implementor for IGraphicDataOverlayFactory to allow for late-binding kind of programming</param>
        void InitializeFactoryForDataOverlay(IGraphicDataOverlayFactory gdoFactory);

        /// <summary>
        /// Initializes the factory for DeviceTrackExtension objects
        /// </summary>                
        /// <param name="dtFactory">an implementor for IDeviceTrackExtensionFactory to allow for late-binding kind of programming</param>
        void InitializeFactoryForDeviceTrackExtension(IDeviceTrackExtensionFactory dtFactory);

        /// <summary>
        /// initializes the factory for TaggingPanel objects
        /// </summary>
        /// <param name="teFactory">An ITaggingFactory implementor to allow for late-binding</param>
        void InitializeFactoryForTaggingElements(ITaggingFactory teFactory);

        /// <summary>
        /// Initializes the factory with an external logger
        /// </summary>
        /// <param name="externalLogger">An optional external logger interface for recording the document engine operations</param>
        void InitializeLogger(IExternalLogger externalLogger);

        IDocument CreateDocument();
        
        IScene CreateScene();
        ISceneList CreateSceneList();
        
        IDeviceTrack CreateDeviceTrack();
        /// <summary>
        /// The Guid uses the same kind space as IDeviceTrack.Kind and
        /// IDeviceTrackExtensionFactory.CreateDeviceTrackExtension.
        /// </summary>
        IDeviceTrack CreateDeviceTrack(System.Guid kind);
        IDeviceTrackList CreateDeviceTrackList();
        
        ITrimmedMediaList CreateTrimmedMediaList();
        ITrimmedMedia CreateTrimmedMedia();
        
        IMedia CreateMedia();
        IMediaList CreateMediaList();

        ISegment CreateSegment();
        ISegmentList CreateSegmentList();

        /// <summary>
        /// Names sit one level below their return types. CreateKeyword returns an IKeywordList, and
        /// CreateKeywordList returns an IKeywordListList.
        /// </summary>
        IKeywordList CreateKeyword();
        IKeywordListList CreateKeywordList();
        
        IAttachedFile CreateAttachedFile();
        IAttachedFileList CreateAttachedFileList();

        IAudioComment CreateAudioComment();
        IAudioCommentList CreateAudioCommentList();

        IDrawing CreateDrawing();
        /// <summary>
        /// This returns the Renmevik.Library wrapper. IDrawingDocumentFactory returns the
        /// Base.IDrawingDocument it wraps.
        /// </summary>
        IDrawingDocument CreateDrawingDocument();

        IDeviceTrackProperty CreateDeviceTrackProperty();
        IDeviceTrackPropertyList CreateDeviceTrackPropertyList();

        ITaggingTemplate CreateTaggingTemplate();
        /// <summary>
        /// The kind parameter is the same TaggingTemplateKindEnum that
        /// ITaggingFactory2.CreateTaggingPanel accepts.
        /// </summary>
        ITaggingTemplate CreateTaggingTemplate( Base.TaggingTemplateKindEnum kind );

        IGraphicDataOverlay CreateGraphicDataOverlay();
    }
}
