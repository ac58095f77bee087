
/*
 * Adapts a Base.IDrawingDocumentExtended to the library's IDrawingDocumentExtended by forwarding
 * each call, and allows the wrapped document to be null. In that case SetParent and WriteXml do
 * nothing, ReadXml skips the element's content, and a deep copy runs only between two adapters
 * that both hold a document. GraphicDataOverlay builds its base with DocumentFactory.Instance and
 * re-exposes the base media manager and the cast extended drawing document for
 * IGraphicDataOverlay.
 */
namespace Renmevik.Library
{
    internal class DrawingDocumentExtendedAdapter : IDrawingDocumentExtended
    {
        public DrawingDocumentExtendedAdapter (Base.IDrawingDocumentExtended drawingDocument)
        {
            m_drawingDocumentExt = drawingDocument;
        }

        public Base.IDrawingDocumentExtended Document {
            get {
                return m_drawingDocumentExt;
            }
        }

        public void SetParent (IParentHood parent, Base.IDereferencer dereferencer)
        {
            m_drawingDocumentExt?.SetParent (parent, dereferencer);
        }

        public void WriteXml (System.Xml.XmlWriter writer)
        {
            m_drawingDocumentExt?.WriteXml (writer);
        }

        public void ReadXml (System.Xml.XmlReader reader)
        {
            if (m_drawingDocumentExt != null) {
                m_drawingDocumentExt.ReadXml (reader);
            } else {
                // The inner XML is consumed even with nothing to fill, so the reader ends past
                // this element.
                reader.ReadInnerXml ();
            }
        }

        public void DeepCopyTo (Base.IDrawingDocument target)
        {
            if (m_drawingDocumentExt != null) {
                // A target that is not an adapter is left untouched.
                var targetExt = target as DrawingDocumentExtendedAdapter;
                if (targetExt != null) {
                    m_drawingDocumentExt.DeepCopyTo (targetExt.m_drawingDocumentExt);
                }
            }
        }

        private Base.IDrawingDocumentExtended m_drawingDocumentExt;
    }

    internal class GraphicDataOverlay : Base.GraphicDataOverlay, IGraphicDataOverlay
    {
        public GraphicDataOverlay ()
            : base (DocumentFactory.Instance)
        {
        }

        public new Base.DDEMediaManager MediaManager {
            get {
                return base.MediaManager;
            }
        }

        public new IDrawingDocumentExtended DrawingDocumentExtended {
            get {
                return (IDrawingDocumentExtended) base.DrawingDocumentExtended;
            }
        }
    }
}
