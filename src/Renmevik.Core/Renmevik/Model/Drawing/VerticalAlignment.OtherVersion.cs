/*
 * Lists three vertical alignments: top, center and bottom.
 */
namespace Renmevik.Model.Drawing
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
