using Renmevik.Component.MediaCore;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// A group of visual objects; its transform and clipping are applied by the DrawingDevice
    /// while the group is drawn, so it holds nothing itself.
    /// </summary>
    public class GroupVisualObject : VisualObjectBase, IGroupVisualObject
    {
        public GroupVisualObject(string id)
            : base(id)
        {
        }

        protected override void DisposeDerived()
        {
        }

        protected override void Invalidate()
        {
        }
    }
}
