using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IImageNode : INode
    {
	    /// <summary>
	    /// The part of the image that is drawn, in image coordinates, mapped onto DestRect.
	    /// </summary>
	    IData<Rect2> SourceRect { get; set; }
	    IData<Rect2> DestRect { get; set; }

        /// <summary>
        /// path of the image without any transformation, translation or other modification
        /// </summary>
	    string Path { get; set; }

        /// <summary>
        /// resource id used to find the image resource.
        /// This is useful for transmitting the unchanged images back to the library
        /// </summary>
        string ResourceId { get; set; }
    }
}
