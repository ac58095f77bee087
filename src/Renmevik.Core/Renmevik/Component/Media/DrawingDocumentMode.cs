/*
 * Selects whether a drawing document is requested for replay or for live use.
 */
namespace Renmevik.Component.Media
{
    public enum DrawingDocumentMode
    {
        Replay,
        Live,
    }
}
