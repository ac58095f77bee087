using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// An image drawn from a file or URL; the bitmap is loaded on the first draw and kept.
    /// </summary>
    public class ImageVisualObject : VisualObjectBase, IImageVisualObject
    {
        private string m_path;
        private ImageSource m_imageSource;

        public ImageVisualObject(string id, string path)
            : base(id)
        {
            m_path = path;
        }

        protected override void DisposeDerived()
        {
            m_imageSource = null;
        }

        protected override void Invalidate()
        {
        }

        public ImageSource ImageSource
        {
            get
            {
                if (m_imageSource == null)
                {
                    m_imageSource = new BitmapImage(new Uri(m_path, UriKind.RelativeOrAbsolute));
                }
                return m_imageSource;
            }
        }
    }
}
