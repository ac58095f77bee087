/*
 * Visitor whose audio-annotation Visit does nothing, so visiting those nodes leaves them
 * unchanged.
 */
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
    public class InstrumentDrawingDocumentVisitor : GroupVisitor, IVisitor<IAudioAnnotationNode>
    {
        public InstrumentDrawingDocumentVisitor()
        {
        }

        public void Visit(IAudioAnnotationNode audioCommentNode)
        {
        }
    }
}
