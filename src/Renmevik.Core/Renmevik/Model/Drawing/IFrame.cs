using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A frame is a group with its own coordinate system, mapping ViewBox onto ViewPort.
    /// </summary>
    public interface IFrame : IGroup
    {
        // Where (i.e. in which coordinate system) the frame is viewed
        // (accepts animation)
        IData<Rect2> ViewPort { get; set; }

        // Which part of the entity tree is viewed in the viewport (via the frame)
        // (accepts animation)
        IData<Rect2> ViewBox { get; set; }

        // The clipping path is applied at rendering time and limits the rendering to a certain area
        // which is normally the viewport. But it can be modified (accepts animation)
        IData<Rect2> ClipViewPort { get; set; }
    }
}
