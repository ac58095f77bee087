/*
 * Describes JPEG output images and derives their pixel size from an input size. Both constructors
 * fix the container to JPG, so Extension comes out as .jpg through the base class. GetOutputSize
 * picks a target either from MaxSize, which bounds the longer side, or from Size, filling a
 * missing dimension from the input aspect ratio, and then optionally refuses to enlarge.
 */
using System;
using System.Windows;

namespace Renmevik.Component.Media
{
    public class ImageEncodingProfile: 
        EncodingProfileBase, 
        IImageEncodingProfile
    {
        public ImageEncodingProfile(
            string id, 
            string name, 
            int width,
            int height,
            int maxSize,
            bool isUpscalingAllowed,
            double quality)
            :
            base(id, name, MediaContainerType.JPG)
        {
            this.m_size = new Size(width, height);
            this.m_maxSize = maxSize;
            this.m_isUpscalingAllowed = isUpscalingAllowed;
            this.m_quality = quality;
        }

        /// <summary>
        /// Every sizing value is zero here, so GetOutputSize throws for such a profile until
        /// MaxSize or Size is given a positive value.
        /// </summary>
        public ImageEncodingProfile(string id, string name)
            : this(id, name, 0, 0, 0, false, 0)
        { }


        #region Size

        private Size m_size;

        public Size Size
        {
            get { return m_size; }
            set { m_size = value; }
        }
        
        #endregion

        #region MaxSize

        private int m_maxSize;

        public int MaxSize
        {
            get { return m_maxSize; }
            set { m_maxSize = value; }
        }

        #endregion

        #region IsUpscalingAllowed
        
        private bool m_isUpscalingAllowed;

        public bool IsUpscalingAllowed
        {
            get { return m_isUpscalingAllowed; }
            set { m_isUpscalingAllowed = value; }
        }

        #endregion

        #region Quality
        
        private double m_quality;

        public double Quality
        {
            get { return m_quality; }
            set { m_quality = value; }
        }
        #endregion

        #region GetOutputSize
        
        public Size GetOutputSize(Size inputSize)
        {
            // Needs MaxSize or at least one Size dimension above zero; otherwise there is nothing
            // to scale to.
            if (m_maxSize <= 0 && m_size.Width <= 0 && m_size.Height <= 0)
            {
                throw new ArgumentException("ImageEncodingProfile.GetOutputSize(): m_maxSize <= 0 && m_size.Width <= 0 && m_size.Height <= 0");
            }

            if (inputSize.Width <= 0 || inputSize.Height <= 0)
            {
                throw new ArgumentException("ImageEncodingProfile.GetOutputSize(): inputSize.Width <= 0 || inputSize.Height <= 0");
            }

            double newWidth = 0;
            double newHeight = 0;
            // Example: 1920 by 1080 gives 1.777..., and MaxSize 640 then gives 640 by 360; a 1080
            // by 1920 input gives 360 by 640.
            double inputAspectRatio = inputSize.Width / inputSize.Height;

            if (m_maxSize > 0)
            {
                if (inputAspectRatio >= 1)
                {
                    newWidth = m_maxSize;
                    newHeight = newWidth / inputAspectRatio;
                }
                else
                {
                    newHeight = m_maxSize;
                    newWidth = newHeight * inputAspectRatio;
                }
            }
            else
            {
                // With both dimensions positive they are used as given, so the output can have a
                // different aspect ratio from the input.
                newWidth = m_size.Width;
                newHeight = m_size.Height;
                if (newWidth <= 0)
                {
                    newWidth = inputAspectRatio * newHeight;
                }
                else if (newHeight <= 0)
                {
                    newHeight = newWidth / inputAspectRatio;
                }
            }

            // Only when the target is larger in both dimensions is the input size returned; a
            // target larger in just one dimension is kept.
            if (!m_isUpscalingAllowed && inputSize.Width < newWidth && inputSize.Height < newHeight)
            {
                return inputSize;
            }

            return new Size(newWidth, newHeight);            
        }


        #endregion
    }
}
