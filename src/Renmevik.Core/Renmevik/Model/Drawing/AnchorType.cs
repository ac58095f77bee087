/*
 * Lists the two anchor shapes: square or round.
 */
namespace Renmevik.Model.Drawing
{
    public enum AnchorType
    {
        Square,
        Round
    }
}
