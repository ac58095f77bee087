/*
 * Shows an image from a URI. The image is loaded on a background task started by the constructor,
 * and the drawable is published only after decoding succeeds. Until then, or after a failed load,
 * Drawable returns null. The lock and the alive flag let the loader and disposal run on different
 * threads: the loader publishes only while the object is alive, and disposal recycles the bitmap
 * under the same lock.
 */
using System;
using MediaComponentCore = Renmevik.Component.MediaCore;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Graphics;
using Renmevik.Math;
using System.Threading.Tasks;

namespace Renmevik.Component.MonoDroidMedia
{
  public class ImageVisualObject : Component.MediaCore.VisualObjectBase, MediaComponentCore.IImageVisualObject, IVisualObjectInternal
  {
      private const string TAG = "ImageVisualObject";

      public ImageVisualObject(string id, string path)
          : base(id)
      {
          m_lock = new object();
          m_isAlive = true;

          // The task starts immediately, so the constructor returns before the bitmap exists.
          Task task = new Task(() => { FetchBitmap(path); });
          task.Start();
      }

      protected override void DisposeDerived()
      {
          // Setting m_isAlive to false under the lock means a load that finishes later cannot
          // publish a drawable over this disposed object.
          lock (m_lock)
          {
              if (m_bitmapDrawable != null && m_bitmapDrawable.Bitmap != null)
              {
                  m_bitmapDrawable.Bitmap.Recycle();
                  m_bitmapDrawable.Bitmap.Dispose();
                  m_bitmapDrawable.Dispose();
              }
              m_bitmapDrawable = null;
              m_isAlive = false;
          }
      }

    #region IVisualObject Members

      protected override void Invalidate()
      {
      }


      public GroupVisualObject ParentVisualObject
      {
          get { return m_parentVisualObject; }
          set { m_parentVisualObject = value; }
      }

      public Drawable Drawable
      {
          get { return m_bitmapDrawable; }
      }

      public BitmapDrawable BitmapDrawable
      {
          get { return m_bitmapDrawable; }
      }
    #endregion

        /// <summary>
        /// Fetches the image URI at the specified location.
        /// </summary>
        /// <param name="path">The URI of the image</param>
        private void FetchBitmap(string path)
        {
            try
            {
                // The path is first normalized through System.Uri to an absolute URI, then opened
                // as a Java URL stream and decoded.
                var bitmap = BitmapFactory.DecodeStream(new Java.Net.URL(new System.Uri(path).AbsoluteUri).OpenStream());
                lock (m_lock)
                {
                    if (m_isAlive)
                    {
                        m_bitmapDrawable = new Android.Graphics.Drawables.BitmapDrawable(bitmap);
                    }
                }

                Android.Util.Log.Info(TAG ,"Successfully fetched image with path " + path);
            }
            catch (Java.IO.IOException e)
            {
                string message = string.Format("Failed to load image {0}. Reason: {1}", path, e.Message);
                Android.Util.Log.Error(TAG, message);
            }
        }
      
      private GroupVisualObject m_parentVisualObject;
      private BitmapDrawable m_bitmapDrawable;

      private object m_lock;
      private bool m_isAlive;
  }
}
