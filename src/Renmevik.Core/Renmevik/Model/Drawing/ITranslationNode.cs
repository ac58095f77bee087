/*
 * A transformation node whose offset is a settable Vector2 Translation held as data.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface ITranslationNode : ITransformationNode
    {
        IData<Vector2> Translation { get; set; }
    }
}
