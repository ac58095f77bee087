/*
 * Describes one thumbnail request: where to write it, the media position and capture device path
 * to take it from, its quality and how big to make it. ComputeSize turns an aspect ratio into a
 * width and height from MaxSize or Size, following the same rules as
 * ImageEncodingProfile.GetOutputSize but taking the ratio directly.
 */
using System;
using System.Windows;

namespace Renmevik.Component.Media
{
    public class ThumbnailDescriptor
    {
        /// <summary>
        /// Double.MinValue is the most negative double, not the smallest positive one, so MaxSize
        /// starts out disabled and ComputeSize falls back to Size.
        /// </summary>
        private double m_maxSize = Double.MinValue;
        public double MaxSize
        {
            get { return m_maxSize; }
            set { m_maxSize = value; }
        }

        private Size m_size;

        public Size Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        private Size m_finalSize;

        public Size FinalSize
        {
            get { return m_finalSize; }
            set { m_finalSize = value; }
        }

        private double m_quality = 0.80;

        public double Quality
        {
            get { return m_quality; }
            set { m_quality = value; }
        }
        
        private Uri m_destPath;
        public Uri DestPath
        {
            get { return m_destPath; }
            set { m_destPath = value; }
        }

        private long m_position;
        public long Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        private string m_captureDevicePath;
        public string CaptureDevicePath
        {
            get { return m_captureDevicePath; }
            set { m_captureDevicePath = value; }
        }

        private bool m_isUpscalingAllowed;
        public bool IsUpscalingAllowed
        {
            get { return m_isUpscalingAllowed; }
            set { m_isUpscalingAllowed = value; }
        }

        /// <summary>
        /// ComputeSize does not read IsUpscalingAllowed or set FinalSize; unlike GetOutputSize it
        /// never falls back to a smaller source size.
        /// </summary>
        public Size ComputeSize(double imageAspectRatio)
        {
            // Throws when no size limit is positive or the aspect ratio is not positive, which
            // also keeps the divisions below from dividing by zero.
            if ((m_maxSize <= 0 && m_size.Width <=0 && m_size.Height <= 0) || imageAspectRatio <= 0)
            {
                throw new ArgumentException("ThumbnailDescriptor.ComputeSize");                
            }

            double width = 0;
            double height = 0;

            if (m_maxSize > 0)
            {
                // Example: ratio 0.75 with MaxSize 200 gives 150 by 200; ratio 2 gives 200 by 100.
                if (imageAspectRatio >= 1)
                {
                    width = m_maxSize;
                    height = width/imageAspectRatio;
                }
                else
                {
                    height = m_maxSize;
                    width = height * imageAspectRatio;
                }
            }
            else
            {
                width = m_size.Width;
                height = m_size.Height;
                if (width <= 0)
                {
                    width = imageAspectRatio * height;
                }
                else if (height <= 0)
                {
                    height = width / imageAspectRatio;
                }
            }

            return new Size(width, height);
        }
    }
}
