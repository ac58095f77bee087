/*
 * Declares one visit method per model element type, for visitors handed to ILocalVisitable.Accept;
 * a new element type needs a method here and in every class implementing this interface.
 */
namespace Renmevik.Library.Base
{
    /// <summary>
    /// Visitor declaration for classes local to this compilation unit
    /// </summary>
    public interface ILocalVisitor
    {
        void VisitAudioComment(AudioComment comment);
        void VisitDocument(Document document);
        void VisitDrawing(Drawing drawing);
        void VisitFileDescriptionItem(FileDescriptionItem fileDescItem);
        void VisitMedia(Media media);
        void VisitScene(Scene scene);
        void VisitSegment(Segment segment);
        void VisitMarker(Marker marker);
        void VisitDeviceTrackProperty(DeviceTrackProperty dtp);
        void VisitGraphicDataOverlay(GraphicDataOverlay go);
    }
}
