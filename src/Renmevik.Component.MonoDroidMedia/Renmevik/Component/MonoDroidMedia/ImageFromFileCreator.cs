/*
 * Produces a video frame as a bitmap for a thumbnail, either kept in memory inside an ImageWrapper
 * or written out as a JPEG. Both interface methods turn the URI into a path string and pass the
 * descriptor's position, limits and upscaling flag to CreateBitmap. CreateBitmap uses
 * MediaMetadataRetriever when called on the dispatcher thread for a non-web path, and a one-off
 * ImageExtractor otherwise. It then resizes the frame only when a size limit is positive,
 * recycling the original when a new bitmap comes back.
 */
using System;
using Android.Content;
using Android.Graphics;
using Java.IO;
using Renmevik.Common;
using Renmevik.Component.Media;
using Android.Media;

namespace Renmevik.Component.MonoDroidMedia
{
  class ImageFromFileCreator : DisposableObject, Renmevik.Component.Media.IImageCreator
  {
    private Context m_context;

    public ImageFromFileCreator (Context context)
    {
      m_context = context;
    }

    protected override void DisposeDerived ()
    {
    }

    /// <summary>
    /// Returns a bitmap wrapper that owns the frame, which may be null if extraction fails.
    /// </summary>
    Renmevik.Component.Media.IImage Renmevik.Component.Media.IImageCreator.CreateMemoryImage (Uri mediaPath, 
      FrameRate frameRate,
      VideoOrientationEnum videoOrientation,
      Renmevik.Component.Media.ThumbnailDescriptor thumbnailDescriptor)
    {
      // A file URI yields its local path, and any other URI (content: or http:, for example) is
      // passed as its full string, because CreateBitmap chooses its reader by the string's prefix.
      string imagePath = mediaPath.IsFile ? mediaPath.LocalPath : mediaPath.ToString ();

      Bitmap bitmap = CreateBitmap (imagePath,
        thumbnailDescriptor.Position,
        thumbnailDescriptor.MaxSize,
        thumbnailDescriptor.Size.Width,
        thumbnailDescriptor.Size.Height,
        thumbnailDescriptor.IsUpscalingAllowed,
        videoOrientation);

      ImageWrapper result = new ImageWrapper (bitmap);
      return result;
    }

    /// <summary>
    /// Writes the frame as a JPEG to DestPath and disposes the bitmap afterwards. Returns false if
    /// the write fails.
    /// </summary>
    bool Renmevik.Component.Media.IImageCreator.CreateFileImage (Uri mediaPath,
      FrameRate frameRate,
      VideoOrientationEnum videoOrientation,
      Renmevik.Component.Media.ThumbnailDescriptor thumbnailDescriptor)
    {
      string imagePath = mediaPath.IsFile ? mediaPath.LocalPath : mediaPath.ToString ();

      Bitmap bitmap = CreateBitmap (imagePath,
        thumbnailDescriptor.Position,
        thumbnailDescriptor.MaxSize,
        thumbnailDescriptor.Size.Width,
        thumbnailDescriptor.Size.Height,
        thumbnailDescriptor.IsUpscalingAllowed,
        videoOrientation);

      ImageWrapper image = new ImageWrapper (bitmap);
      using (image)
      {
        // Only a false result from WriteJPG is logged and mapped to false. Exceptions thrown by
        // CreateBitmap, such as a failed retriever source or a null frame, are not caught here and
        // reach the caller.
        if (! image.WriteJPG (thumbnailDescriptor.DestPath, thumbnailDescriptor.Quality))
        {
          Renmevik.Component.Media.Logger.LogError ("Could not save image");
          return false;
        }
      }

      return true;
    }

    internal Bitmap CreateBitmap (
      string filePath, 
      long position, 
      double maxSize,
      double width,
      double height,
      bool isUpscalingAllowed,
      VideoOrientationEnum videoOrientation)
    {
      Bitmap bitmap = null;
      // The prefix test is case-sensitive, so only lowercase "http:" and "https:" paths are sent
      // to the extractor.
      var startsWithHttpOrHttps = filePath.StartsWith ("http:") || filePath.StartsWith ("https:");
      // MediaMetadataRetriever is used only on the dispatcher thread and for non-web paths.
      // Everything else goes through the decoder-based ImageExtractor.
      if (Common.ExtendedDispatcher.Dispatcher.CheckAccess() && !startsWithHttpOrHttps)
      {
        // Positions are in reference time at ten units per microsecond, so 10,000,000 becomes
        // 1,000,000 microseconds.
        var positionUsecs = position / 10; // RefTime vs usecs

        MediaMetadataRetriever mediaMetadataRetriever = new MediaMetadataRetriever ();
        if (mediaMetadataRetriever == null)
        {
          throw new MediaComponentException ("mediaMetadataRetriever == null");
        }
        try
        {
          // A content URI is rewritten by GetFixedContentPath and opened through the application
          // context. Every other path string goes straight to SetDataSource.
          if (filePath.StartsWith ("content:"))
          {
            Context context = global::Android.App.Application.Context;
            filePath = MediaPropertiesRetriever.GetFixedContentPath(filePath);
            mediaMetadataRetriever.SetDataSource (context, Android.Net.Uri.Parse (filePath));
          }
          else
          {
            mediaMetadataRetriever.SetDataSource (filePath);
          }
        }
        catch (Exception e)
        {
          mediaMetadataRetriever.Release ();
          mediaMetadataRetriever = null;
          Renmevik.Component.Media.Logger.LogError ("ImageFromFileCreator.CreateBitmap: MediaMetadataRetriever.SetSource failed for " + filePath + " with exception " + e.Message);

          // The retriever is released before the original exception is rethrown, so this path
          // fails loudly instead of returning null the way the extractor path does.
          throw;
        }

        // Closest may return null on some sources, and ClosestSync is tried next.
        var option = Android.Media.Option.Closest;
        try
        {
          bitmap = mediaMetadataRetriever.GetFrameAtTime (positionUsecs, option);
          if (bitmap == null)
          {
            // Fallback to closest keyframe
            bitmap = mediaMetadataRetriever.GetFrameAtTime (positionUsecs, Android.Media.Option.ClosestSync);
            if (bitmap == null)
            {
              Renmevik.Component.Media.Logger.LogError ("MediaMetadataRetriever.GetFrameAtTime returned a null bitmap for path " + filePath);
              throw new MediaComponentException ("bitmap == null");
            }
          }
        }
        finally
        {
          // The retriever is released here whether a frame came back or the null-bitmap exception
          // is on its way out.
          mediaMetadataRetriever.Release ();
        }
      }
      else
      {
        // ImageExtractor catches its own failures and returns null, so on this path a bad source
        // yields a null bitmap rather than an exception.
        bitmap = ExtractImage (filePath, position, videoOrientation);
      }

      // With no size constraint, the frame is returned as extracted, possibly null.
      if (maxSize <= 0 && width <= 0 && height <= 0)
      {
        return bitmap;
      }

      // When any limit is set, a missing frame ends here as null before ResizeImage is called.
      if (bitmap == null)
      {
        return null;
      }

      ImageConverter imageConverter = new ImageConverter ();
      // The double limits are truncated toward zero, so a maximum size of 99.9 is passed as 99.
      Bitmap resizedBitmap = imageConverter.ResizeImage (bitmap, (int)(maxSize), (int)(width), (int)(height), isUpscalingAllowed);
      if (resizedBitmap == null)
      {
        Renmevik.Component.Media.Logger.LogError ("ImageConverter.ResizeImage returned a null bitmap for path " + filePath + "(width " + width + " height " + height);
        throw new MediaComponentException ("resizedBitmap == null");
      }

      // ResizeImage may return the same bitmap, and it must not be recycled in that case.
      if (resizedBitmap != bitmap)
      {
        bitmap.Recycle ();
        bitmap.Dispose ();
      }
      bitmap = null;

      imageConverter.Dispose ();
      imageConverter = null;

      return resizedBitmap;
    }

    private Bitmap ExtractImage (string filePath, long position, VideoOrientationEnum videoOrientation)
    {
      // Each call builds its own extractor, so calls on different threads don't share its per-call
      // state. That matters because one ImageExtractor instance allows only one ExtractImage at a
      // time.
      ImageExtractor imageExtractor = new ImageExtractor ();
      var result = imageExtractor.ExtractImage (filePath, position, videoOrientation);
      imageExtractor.Dispose ();

      return result;
    }
  }
}
