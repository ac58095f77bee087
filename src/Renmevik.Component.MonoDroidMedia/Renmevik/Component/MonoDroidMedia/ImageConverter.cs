/*
 * Decodes an image file into an Android Bitmap, scales it to what an image encoding profile asks
 * for, and writes the result as JPEG at the profile's quality. The public ResizeImage checks its
 * arguments, decodes the input and manages bitmap lifetimes. The internal Bitmap overload only
 * computes the target size. It returns either the input bitmap itself or a new scaled copy, and
 * the caller uses that choice to decide whether the input must be released.
 */
using Android.Graphics;
using Renmevik.Common;
using Renmevik.Component.Media;
using System;
using System.IO;

namespace Renmevik.Component.MonoDroidMedia
{
    internal class ImageConverter : DisposableObject, IImageConverter
    {
        protected override void DisposeDerived()
        {
        }

        #region IImageConverter

        /// <summary>
        /// Null arguments throw MediaComponentException. A file that BitmapFactory cannot decode,
        /// and so yields null, throws FileNotFoundException.
        /// </summary>
        public void ResizeImage(Uri inputPath, Uri outputPath, IImageEncodingProfile encodingProfile)
        {
            if (encodingProfile == null)
            {
                throw new MediaComponentException("ImageConverter.ResizeImage: invalid encoding profile (null)");
            }

            if (inputPath == null)
            {
                throw new MediaComponentException("ImageConverter.ResizeImage: inputPath == null");
            }

            if (outputPath == null)
            {
                throw new MediaComponentException("ImageConverter.ResizeImage: outputPath == null");
            }

            Bitmap inputImage = BitmapFactory.DecodeFile(inputPath.LocalPath);

            if (inputImage == null)
            {
                throw new FileNotFoundException("ImageConverter.ResizeImage " + inputPath);
            }

            Bitmap outputImage;

            // The profile's width and height are truncated to int, so 1279.9 becomes 1279.
            outputImage = ResizeImage(inputImage, encodingProfile.MaxSize, (int)encodingProfile.Size.Width, (int)encodingProfile.Size.Height, encodingProfile.IsUpscalingAllowed);

            using (ImageWrapper imageWrapper = new ImageWrapper(outputImage))
            {
                imageWrapper.WriteJPG(outputPath, encodingProfile.Quality);

                // The input is recycled only when a separate scaled bitmap was produced. When the
                // overload returned the input itself, it is the bitmap being written, so it is
                // left alone here.
                if (outputImage != inputImage)
                {
                    inputImage.Recycle();
                    inputImage.Dispose();
                }
            }
        }

        #endregion

        #region Privates

        #region ResizeImage

        /// <summary>
        /// A positive maxSize wins over width and height. At least one of the three must be
        /// positive, or an ArgumentException is thrown.
        /// </summary>
        internal Bitmap ResizeImage(Bitmap inputImage, int maxSize, int width, int height, bool upscalingAllowed)
        {
            if (maxSize <= 0 && width <= 0 && height <= 0)
            {
                throw new ArgumentException("ImageConverter.ResizeImage: maxSize <= 0 && width <= 0 && height <= 0");
            }

            // Calculate the new sizes first as they may not use up the entire space
            double newWidth = 0.0;
            double newHeight = 0.0;
            double ratio = (double)inputImage.Width / (double)inputImage.Height;
            if (maxSize > 0)
            {
                // maxSize bounds the longer side and keeps the aspect ratio. For example,
                // 4000x3000 with maxSize 1000 gives ratio 1.333, so the width is 1000 and the
                // height 750. A 3000x4000 portrait gives a height of 1000 and a width of 750.
                if (ratio >= 1.0)
                {
                    newWidth = maxSize;
                    newHeight = newWidth / ratio;
                }
                else
                {
                    newHeight = maxSize;
                    newWidth = newHeight * ratio;
                }
            }
            else
            {
                // When maxSize is not positive, a non-positive dimension is derived from the other
                // through the ratio, so 800 by 0 on a 4000x3000 image gives 800x600. When both are
                // positive they are used as given, even if that distorts the aspect.
                newWidth = width;
                newHeight = height;
                if (newWidth <= 0.0)
                {
                    newWidth = ratio * newHeight;
                }
                else if (newHeight <= 0.0)
                {
                    newHeight = newWidth / ratio;
                }
            }

            // Math.Round rounds midpoints to even by default, so 600.5 becomes 600 and 601.5
            // becomes 602.
            int iNewWidth = (int)System.Math.Round(newWidth);
            int iNewHeight = (int)System.Math.Round(newHeight);

            if (iNewWidth == inputImage.Width && iNewHeight == inputImage.Height)
            {
                // Nothing to change
                // There is no need for a memory copy
                return inputImage;
            }

            // Upscaling is refused only when both dimensions would grow. A target that grows one
            // side and shrinks the other is still scaled.
            if (upscalingAllowed == false && inputImage.Width < iNewWidth && inputImage.Height < iNewHeight)
            {
                return inputImage;
            }

            // The final true asks for filtered (smoothed) scaling.
            Bitmap scaledImage = Bitmap.CreateScaledBitmap(inputImage, iNewWidth, iNewHeight, true);

            return scaledImage;
        }

        #endregion

        #endregion
    }
}
