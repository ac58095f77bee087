/*
 * Canvas contract: visuals are read through a read-only list and changed only through these
 * methods.
 */
using Renmevik.Model.Drawing;

namespace Renmevik.Component.Drawing
{
    public interface IDrawingCanvas
    {
        ReadOnlyNodeVisualList VisualList { get; }

        void AddVisual(INodeVisual visual);
        void InsertVisual(int index, INodeVisual visual);
        void RemoveVisual(INodeVisual visual);
	}
}
