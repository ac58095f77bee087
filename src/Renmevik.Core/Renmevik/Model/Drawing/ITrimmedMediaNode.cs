/*
 * Exposes a read-only video rectangle and a settable trimmed-media reference id.
 */
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
    public interface ITrimmedMediaNode
    {
        Rect2 VideoRect { get; }
        int TrimmedMediaReferenceId { get; set; }
    }
}
