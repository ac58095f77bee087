/*
 * Wraps an Android bitmap as a reference-counted IImage that can be saved as JPEG; PNG output is
 * not supported. The wrapper owns the bitmap it is given: disposal recycles and disposes it.
 */
using System;
using System.IO;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia
{
  internal class ImageWrapper : RefCountedDisposableObject, global::Renmevik.Component.Media.IImage, global::Renmevik.Common.IRefCountedDisposable
  {
    Android.Graphics.Bitmap mBitmap;

    public ImageWrapper (Android.Graphics.Bitmap bitmap)
    {
      mBitmap = bitmap;
    }

    protected override void DisposeDerived ()
    {
      if (mBitmap != null)
      {
        mBitmap.Recycle ();
        mBitmap.Dispose ();
        // Clearing the field makes a repeated disposal, and any later WriteJPG call, skip the
        // bitmap.
        mBitmap = null;
      }
    }

    /// <summary>
    /// Quality from 0 to 1 is scaled to the 0 to 100 range of Compress, so 0.85 gives 85. The file
    /// at the path's local path is created or overwritten; returns false when the bitmap is gone or
    /// writing throws, and the stream is closed either way.
    /// </summary>
    public bool WriteJPG (Uri path, double quality)
    {
      if (mBitmap != null)
      {
        FileStream fileStream = null;
        try
        {
          fileStream = new FileStream (path.LocalPath, FileMode.Create);
          mBitmap.Compress (Android.Graphics.Bitmap.CompressFormat.Jpeg, (int)(100.0 * quality), fileStream);
          return true;
        }
        catch (Exception e)
        {
          Renmevik.Component.Media.Logger.LogError ("Got exception in WriteJPG" + e.StackTrace);
        }
        finally
        {
          if (fileStream != null)
          {
            fileStream.Close ();
            fileStream = null;
          }
        }
      }

      return false;
    }

    public bool WritePNG (Uri path)
    {
      throw new NotSupportedException ();
    }
  }
}
