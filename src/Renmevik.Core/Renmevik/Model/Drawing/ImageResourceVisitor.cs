using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// This visitor sets the path of the image node to the path of the underlying image resource
    /// </summary>
    public class ImageResourceVisitor : GroupVisitor,
        IVisitor<IImageNode>
    {
        /// <summary>
        /// Must not be null: Visit calls it for every image that has a resource id.
        /// </summary>
        private IImageResourceManager m_imageResourceManager;
        public ImageResourceVisitor(IImageResourceManager imageResourceManager)
        {
            m_imageResourceManager = imageResourceManager;
        }

        #region IVisitor<IImageNode> Members

        /// <summary>
        /// An image with no resource id, or an id that does not resolve, keeps its current path.
        /// </summary>
        public void Visit(IImageNode image)
        {
            if(string.IsNullOrEmpty(image.ResourceId))
                return;
            IImageResource res = m_imageResourceManager.GetImageResource(image.ResourceId);
            if (res == null)
                return;
            image.Path = res.Url;
        }

        #endregion
    }
}
