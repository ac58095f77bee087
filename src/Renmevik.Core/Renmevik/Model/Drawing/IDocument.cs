using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A document is the root group of a drawing.
    /// </summary>
    public interface IDocument : IGroup
    {
        // The view box corresponds to the mirage:viewBox XML element of Mirage 2
        // If a view box is specified, everything has to fit in this box
        // If not specified, the content of the document is automatically scaled to fit
        // in the view box
        Rect2 ViewBox { get; set; }
    }
}
