/*
 * Declares a brush that can produce a copy of itself through Clone.
 */
namespace Renmevik.Model.Drawing
{
    public interface IBrush
    {
        IBrush Clone();
    }
}
