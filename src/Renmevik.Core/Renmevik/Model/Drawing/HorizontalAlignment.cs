/*
 * Lists three horizontal alignments: left, center and right.
 */
namespace Renmevik.Model.Drawing
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
