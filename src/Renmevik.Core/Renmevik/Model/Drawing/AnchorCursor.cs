/*
 * Lists the cursor kinds an anchor can show, one per direction.
 */
namespace Renmevik.Model.Drawing
{
    public enum AnchorCursor
    {
        Standard,
        Horizontal,
        Vertical,
        NE_SW,
        NW_SE
    }
}
