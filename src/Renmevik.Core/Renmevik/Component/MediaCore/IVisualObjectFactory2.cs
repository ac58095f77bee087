using Renmevik.Common;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Builds the image visual object used to show an image timeline item.
    /// </summary>
    public interface IVisualObjectFactory2
    {	
        /// <summary>
        /// Create a image visual object for the given image timeline object.
        /// </summary>
        /// <param name="imageTimelineObject">Media timeline object instance</param>
        IImageVisualObject CreateImageVisualObject( IImageTimelineObject imageTimelineObject );
    }
}
