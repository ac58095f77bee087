namespace Renmevik.Library.Base
{
    /// <summary>
    /// Factory interface to create the model element (which need a factory, but do not have a web dependency)
    /// </summary>
    public interface IElementFactory
    {
        /// <summary>
        /// Creates a new <see cref="TextualAnnotation"/>
        /// </summary>
        /// <returns>The created instance</returns>
        TextualAnnotation CreateTextualAnnotation();
        /// <summary>
        /// Creates a new TextualAnnotationList.
        /// </summary>
        TextualAnnotationList CreateTextualAnnotationList();
        /// <summary>
        /// Creates a new AuthorSignature.
        /// </summary>
        AuthorSignature CreateAuthorSignature();
        /// <summary>
        /// Creates a new <see cref="MediaProperties"/>
        /// </summary>
        /// <returns>The created instance</returns>
        MediaProperties CreateMediaProperties();
        /// <summary>
        /// Creates a new <see cref="Keyword"/>
        /// </summary>
        /// <returns>The created instance</returns>
        Keyword CreateKeyword();
        /// <summary>
        /// Creates a new <see cref="KeywordList"/>
        /// </summary>
        /// <returns>The created instance</returns>
        KeywordList CreateKeywordList();
        /// <summary>
        /// Creates a new AudioComment.
        /// </summary>
        AudioComment CreateAudioComment();
        /// <summary>
        /// Creates a new AudioCommentList.
        /// </summary>
        AudioCommentList CreateAudioCommentList();

        // The document elements, created by 015's classes through their factory.
        Scene CreateScene();
        SceneList CreateSceneList();
        Segment CreateSegment();
        SegmentList CreateSegmentList();
        Marker CreateMarker();
        Media CreateMedia();
        MediaList CreateMediaList();
        TrimmedMedia CreateTrimmedMedia();
        TrimmedMediaList CreateTrimmedMediaList();
        DeviceTrack CreateDeviceTrack();
        DeviceTrackList CreateDeviceTrackList();
        DeviceTrackProperty CreateDeviceTrackProperty();
        DeviceTrackProperties CreateDeviceTrackProperties();
        /// <summary>
        /// Creates the extension of a device track of this kind, or null when there is none.
        /// </summary>
        IDeviceTrackExtension CreateDeviceTrackExtension(System.Guid kind);
        FileDescriptionItem CreateFileDescriptionItem();
        FileDescriptionList CreateFileDescriptionItemList();
        Drawing CreateDrawing();
        /// <summary>
        /// Creates the drawing document of a drawing, or null when there is none.
        /// </summary>
        IDrawingDocument CreateDrawingDocument();
        GraphicDataOverlay CreateGraphicDataOverlay();
        DDEMediaManager CreateGDOMediaSourceManager();
        /// <summary>
        /// Creates the drawing document of a graphic data overlay, or null when there is none.
        /// </summary>
        IDrawingDocumentExtended CreateDrawingDocumentExtended(DDEMediaManager mediaManager);
    }
}
