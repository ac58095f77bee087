/*
 * Orientation passed with DrawingDocumentMode when a drawing document is requested.
 */
namespace Renmevik.Component.Media
{
    public enum DrawingDocumentOrientation
    {
        Landscape,
        Portrait,
    }
}
