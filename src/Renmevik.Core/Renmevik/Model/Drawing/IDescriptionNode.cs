/*
 * Extends a text node with an integer description id.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IDescriptionNode : ITextNode
    {
        int DescriptionId { get; set; }
    }
}
