/*
 * Single shared element factory for the local library. The base overrides build the concrete
 * element types, and the explicit IDocumentElementFactory members call those same overrides and
 * cast the result, so both paths give the same kind of object. Extension points depend on
 * factories stored by the Initialize methods: before those calls, drawing documents, device track
 * extensions, tagging panels and extended drawing documents come back null, while the GDO media
 * source manager falls back to the base class. Each Initialize method only stores its argument, so
 * a later call replaces the earlier one for everything created afterwards, across the whole
 * process since there is one instance.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// The local library's element factory (Factory.Document): every element a document, scene,
    /// segment or template creates is this library's own type. Drawing documents, device track
    /// extensions, tagging panels and graphic overlays come from the factories the application
    /// hands in; the library logs through the application's logger.
    /// </summary>
    internal class DocumentFactory : DefaultFactory, IDocumentElementFactory, IElementFactory
    {
        /// <summary>
        /// The private constructor below makes this field the only instance.
        /// </summary>
        public static readonly DocumentFactory Instance = new DocumentFactory();

        private IDrawingDocumentFactory m_drawingDocumentFactory;
        private IGraphicDataOverlayFactory m_dataOverlayFactory;
        private IDeviceTrackExtensionFactory m_deviceTrackExtensionFactory;
        private ITaggingFactory m_taggingFactory;
        /// <summary>
        /// Starts as an adapter over null so that Logger has a value even before InitializeLogger
        /// is called.
        /// </summary>
        private IInternalLogger m_logger = new LoggerExternalAdapter(null);

        private DocumentFactory()
        {
        }

        public IInternalLogger Logger
        {
            get { return m_logger; }
        }

        #region IDocumentElementFactory initialisation

        /// <summary>
        /// Passing null here makes CreateDrawingDocument return null again; the other Initialize
        /// methods behave the same way for their own extension points.
        /// </summary>
        public void InitializeFactoryForDrawingDocument(IDrawingDocumentFactory dcFactory)
        {
            m_drawingDocumentFactory = dcFactory;
        }

        public void InitializeFactoryForDataOverlay(IGraphicDataOverlayFactory gdoFactory)
        {
            m_dataOverlayFactory = gdoFactory;
        }

        public void InitializeFactoryForDeviceTrackExtension(IDeviceTrackExtensionFactory dtFactory)
        {
            m_deviceTrackExtensionFactory = dtFactory;
        }

        public void InitializeFactoryForTaggingElements(ITaggingFactory teFactory)
        {
            m_taggingFactory = teFactory;
        }

        /// <summary>
        /// Builds a new adapter on each call, so code that read Logger earlier keeps its reference
        /// to the previous adapter.
        /// </summary>
        public void InitializeLogger(IExternalLogger externalLogger)
        {
            m_logger = new LoggerExternalAdapter(externalLogger);
        }

        #endregion

        #region Base.IElementFactory: the library's own elements

        public override Base.Document CreateDocument() { return new Document(); }
        public override Base.Scene CreateScene() { return new Scene(); }
        public override Base.SceneList CreateSceneList() { return new SceneList(); }
        public override Base.Segment CreateSegment() { return new Segment(); }
        public override Base.SegmentList CreateSegmentList() { return new SegmentList(); }
        public override Base.Marker CreateMarker() { return new Marker(); }
        public override Base.Media CreateMedia() { return new Media(); }
        public override Base.MediaList CreateMediaList() { return new MediaList(); }
        /// <summary>
        /// The parameterless overload makes a track whose kind is Guid.Empty.
        /// </summary>
        public override Base.DeviceTrack CreateDeviceTrack() { return new DeviceTrack(Guid.Empty); }
        public override Base.DeviceTrack CreateDeviceTrack(Guid kind) { return new DeviceTrack(kind); }
        public override Base.DeviceTrackList CreateDeviceTrackList() { return new DeviceTrackList(); }
        public override Base.TrimmedMedia CreateTrimmedMedia() { return new TrimmedMedia(); }
        public override Base.TrimmedMediaList CreateTrimmedMediaList() { return new TrimmedMediaList(); }
        public override Base.Keyword CreateKeyword() { return new Keyword(); }
        public override Base.KeywordList CreateKeywordList() { return new KeywordList(); }
        public override Base.AudioComment CreateAudioComment() { return new AudioComment(); }
        public override Base.AudioCommentList CreateAudioCommentList() { return new AudioCommentList(); }
        public override FileDescriptionItem CreateFileDescriptionItem() { return new AttachedFile(); }
        public override FileDescriptionList CreateFileDescriptionItemList() { return new AttachedFileList(); }
        public override Base.Drawing CreateDrawing() { return new Drawing(); }
        /// <summary>
        /// The property made here implements IDeviceTrackProperty, which is what lets
        /// DeviceTrackPropertyList cast its items to the interface.
        /// </summary>
        public override Base.DeviceTrackProperty CreateDeviceTrackProperty() { return new DeviceTrackProperty(); }
        public override DeviceTrackProperties CreateDeviceTrackProperties() { return new DeviceTrackPropertyList(); }
        public override Base.GraphicDataOverlay CreateGraphicDataOverlay() { return new GraphicDataOverlay(); }
        public override Base.TaggingTemplate CreateTaggingTemplate() { return new TaggingTemplate(); }
        public override Base.TaggingTemplate CreateTaggingTemplate(TaggingTemplateKindEnum kind) { return new TaggingTemplate(kind); }

        /// <summary>
        /// The caller must handle null, because no drawing document exists until a factory is
        /// handed in.
        /// </summary>
        public override Base.IDrawingDocument CreateDrawingDocument()
        {
            // No drawing document until the application hands in its factory.
            return m_drawingDocumentFactory == null ? null : m_drawingDocumentFactory.CreateDrawingDocument();
        }

        public override IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind)
        {
            return m_deviceTrackExtensionFactory == null ? null : m_deviceTrackExtensionFactory.CreateDeviceTrackExtension(kind);
        }

        public override ITaggingPanel CreateTaggingPanel()
        {
            return m_taggingFactory == null ? null : m_taggingFactory.CreateTaggingPanel();
        }

        /// <summary>
        /// Unlike the other extension points, this one never returns null for lack of a factory; it
        /// falls back to the base class's manager.
        /// </summary>
        public override DDEMediaManager CreateGDOMediaSourceManager()
        {
            return m_dataOverlayFactory == null ? base.CreateGDOMediaSourceManager() : m_dataOverlayFactory.CreateGDOMediaSourceManager();
        }

        /// <summary>
        /// Without the overlay factory this returns null even though CreateGDOMediaSourceManager
        /// still returned a manager from the base class.
        /// </summary>
        public override Base.IDrawingDocumentExtended CreateDrawingDocumentExtended(DDEMediaManager mediaManager)
        {
            return m_dataOverlayFactory == null ? null : m_dataOverlayFactory.CreateDrawingDocumentExtended(mediaManager);
        }

        #endregion

        #region IDocumentElementFactory: the same elements through the library's interfaces

        /// <summary>
        /// Each member here calls the matching override and casts its result; a result that does
        /// not implement the interface throws InvalidCastException.
        /// </summary>
        IDocument IDocumentElementFactory.CreateDocument() { return (IDocument)CreateDocument(); }
        IScene IDocumentElementFactory.CreateScene() { return (IScene)CreateScene(); }
        ISceneList IDocumentElementFactory.CreateSceneList() { return (ISceneList)CreateSceneList(); }
        IDeviceTrack IDocumentElementFactory.CreateDeviceTrack() { return (IDeviceTrack)CreateDeviceTrack(); }
        IDeviceTrack IDocumentElementFactory.CreateDeviceTrack(Guid kind) { return (IDeviceTrack)CreateDeviceTrack(kind); }
        IDeviceTrackList IDocumentElementFactory.CreateDeviceTrackList() { return (IDeviceTrackList)CreateDeviceTrackList(); }
        ITrimmedMediaList IDocumentElementFactory.CreateTrimmedMediaList() { return (ITrimmedMediaList)CreateTrimmedMediaList(); }
        ITrimmedMedia IDocumentElementFactory.CreateTrimmedMedia() { return (ITrimmedMedia)CreateTrimmedMedia(); }
        IMedia IDocumentElementFactory.CreateMedia() { return (IMedia)CreateMedia(); }
        IMediaList IDocumentElementFactory.CreateMediaList() { return (IMediaList)CreateMediaList(); }
        ISegment IDocumentElementFactory.CreateSegment() { return (ISegment)CreateSegment(); }
        ISegmentList IDocumentElementFactory.CreateSegmentList() { return (ISegmentList)CreateSegmentList(); }
        IKeywordList IDocumentElementFactory.CreateKeyword() { return (IKeywordList)CreateKeyword(); }
        IKeywordListList IDocumentElementFactory.CreateKeywordList() { return (IKeywordListList)CreateKeywordList(); }
        IAttachedFile IDocumentElementFactory.CreateAttachedFile() { return (IAttachedFile)CreateFileDescriptionItem(); }
        IAttachedFileList IDocumentElementFactory.CreateAttachedFileList() { return (IAttachedFileList)CreateFileDescriptionItemList(); }
        IAudioComment IDocumentElementFactory.CreateAudioComment() { return (IAudioComment)CreateAudioComment(); }
        IAudioCommentList IDocumentElementFactory.CreateAudioCommentList() { return (IAudioCommentList)CreateAudioCommentList(); }
        IDrawing IDocumentElementFactory.CreateDrawing() { return (IDrawing)CreateDrawing(); }
        /// <summary>
        /// When no drawing document factory has been set, the null from CreateDrawingDocument
        /// passes through the cast unchanged.
        /// </summary>
        IDrawingDocument IDocumentElementFactory.CreateDrawingDocument() { return (IDrawingDocument)CreateDrawingDocument(); }
        IDeviceTrackProperty IDocumentElementFactory.CreateDeviceTrackProperty() { return (IDeviceTrackProperty)CreateDeviceTrackProperty(); }
        IDeviceTrackPropertyList IDocumentElementFactory.CreateDeviceTrackPropertyList() { return (IDeviceTrackPropertyList)CreateDeviceTrackProperties(); }
        ITaggingTemplate IDocumentElementFactory.CreateTaggingTemplate() { return (ITaggingTemplate)CreateTaggingTemplate(); }
        ITaggingTemplate IDocumentElementFactory.CreateTaggingTemplate(TaggingTemplateKindEnum kind) { return (ITaggingTemplate)CreateTaggingTemplate(kind); }
        IGraphicDataOverlay IDocumentElementFactory.CreateGraphicDataOverlay() { return (IGraphicDataOverlay)CreateGraphicDataOverlay(); }

        #endregion
    }
}
