/*
 * Shows an image loaded from a path as a single textured GL quad. The constructor starts a
 * background task that decodes the image into a bitmap held under m_lock. CreateOrUpdateShape2d
 * runs on the GL thread: it turns that bitmap into a mipmapped texture and a one-quad list, then
 * frees the bitmap. ReleaseGlObjects deletes the texture and, while the object is still alive,
 * fetches the image again so the next CreateOrUpdateShape2d call can rebuild it. DisposeDerived
 * clears m_isAlive, so a fetch that finishes later throws its result away instead of storing it.
 */
namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using System;

	using Android.Graphics;
    using Android.Opengl;
	using Android.Util;

	using Renmevik.Component.MediaCore;
	using Renmevik.Math;

	public class GlImageVisualObject : GlVisualObjectBase, IImageVisualObject
	{
        /// <summary>
        /// Guards m_bitmap, m_isAlive and the check-and-build of m_quadList2d, which the fetch
        /// task, the GL thread and disposal all touch.
        /// </summary>
        private object m_lock;
        private Bitmap m_bitmap;
	    /// <summary>
	    /// Cleared only by DisposeDerived. FetchBitmap and ReleaseGlObjects read it under m_lock
	    /// before they store a bitmap or start a new fetch.
	    /// </summary>
	    private bool m_isAlive;
		private GlQuadList2d m_quadList2d;
        private Rect2 m_destRect;
        /// <summary>
        /// -1 means no texture exists. ReleaseGlObjects deletes only ids of 0 or more and then
        /// resets the field to -1.
        /// </summary>
        private int m_textureId = -1;
        /// <summary>
        /// Kept so that ReleaseGlObjects can fetch the same image again after the texture is
        /// dropped.
        /// </summary>
        private string m_path;

		public GlImageVisualObject(String id, String path, IGlObjectManager glObjectManager) : base (id, glObjectManager)
		{
            m_lock = new object();
            m_isAlive = true;
            m_path = path;

            // Load bitmap async
		    var fetchingTask = new System.Threading.Tasks.Task(() => FetchBitmap(path));
            fetchingTask.Start();
		}

        
		/// <summary>
		/// m_isAlive is cleared in the same lock as the recycle. A fetch that completes afterwards
		/// therefore drops its bitmap, and a later ReleaseGlObjects starts no new fetch.
		/// </summary>
		protected override void DisposeDerived()
		{
            lock (m_lock)
            {
                // Release bitmap, the GL object will be released in release call
                if (m_bitmap != null)
                {
                    m_bitmap.Recycle();
                    m_bitmap.Dispose();
                    m_bitmap = null;
                }
                m_isAlive = false;
            }

			base.DisposeDerived();
		}
		
		protected override void Invalidate()
		{
		}
		
		public override void ReleaseGlObjects()
		{
		    // The texture is deleted outside m_lock, so this must run on the GL thread, like
		    // CreateOrUpdateShape2d.
		    if (m_textureId >= 0)
			{
                GlUtil.deleteTexture(m_textureId);
            }
            
            m_textureId = -1;

            lock (m_lock)
            {
                // The bitmap was released once the texture was built, so load it again to rebuild.
                if (m_quadList2d != null)
                {
                    // A fetch is restarted only when a quad had been built. If the quad was never
                    // built, the bitmap is still held or its fetch is still running or has failed,
                    // so nothing new is started.
                    m_quadList2d = null;
                    if (m_isAlive)
                    {
                        new System.Threading.Tasks.Task(() => FetchBitmap(m_path)).Start();
                    }
                }
            }
		}

		/// <summary>
		/// Returns null until the background fetch has delivered a bitmap, so callers must accept
		/// null and call again later. Once built, the same quad list is returned until
		/// ReleaseGlObjects clears it.
		/// </summary>
		public GlQuadList2d CreateOrUpdateShape2d(Rect2 destRect)
		{
		    lock (m_lock)
		    {
		        // The texture is built once per fetched bitmap. If m_bitmap is null, the fetch is
		        // still pending or has failed, and no GL work is done.
		        if (m_bitmap != null && m_quadList2d == null)
		        {
                    // Create texture and quad on GL thread
                    m_textureId = GlUtil.createTexture(GLES20.GlTexture2d, GLES20.GlLinearMipmapNearest, GLES20.GlLinear);
                    GlUtil.checkGlError("createTexture");
                    // Uploads the bitmap as mip level 0 of the 2D texture target.
                    GLUtils.TexImage2D(GLES20.GlTexture2d, 0, m_bitmap, 0);
                    GlUtil.checkGlError("createTexture");
                    GLES20.GlGenerateMipmap(GLES20.GlTexture2d);
                    GlUtil.checkGlError("GlGenerateMipmap");

                    // Release the bitmap now (security, and because GL object is cached in memory after creation)
                    m_bitmap.Recycle();
                    m_bitmap.Dispose();
                    m_bitmap = null;

                    m_quadList2d = new GlQuadList2d(m_textureId);
                    // Sized for exactly one quad, the whole image.
                    m_quadList2d.ResizeBuffers(1);
                }
            }

            // A quad list that already exists is refreshed whenever destRect differs from
            // m_destRect.
            if (m_quadList2d != null && destRect != m_destRect)
            {
                // Update quad on GL thread (if screen size changed, or texture first loaded)
                var textureRect = new Rect2(0, 0, 1, 1);
                m_quadList2d.UpdateBuffers(destRect, textureRect);
            }
            
			return m_quadList2d;
		}
	    
		/// <summary>
		/// Runs on a thread-pool task. The path is first parsed as an absolute URI, so a relative
		/// or malformed path throws from the Uri constructor. Only Java IOException is caught and
		/// logged here. If BitmapFactory cannot decode the data it returns null, so m_bitmap stays
		/// null and no texture is ever built.
		/// </summary>
		private void FetchBitmap(string path)
		{
            try
            {
                // Fetch bitmap
                var bitmap = BitmapFactory.DecodeStream(new Java.Net.URL(new Uri(path).AbsoluteUri).OpenStream());
                
                lock (m_lock)
	            {
		            // Disposal may have happened while the download ran. In that case the decoded
		            // bitmap is not kept.
		            if (m_isAlive)
		            {
			            m_bitmap = bitmap;
		            }
	            }
	            
                Log.Info("GlImageVisualObject", "Successfully fetched image with path " + path);
            }
            catch (Java.IO.IOException e)
            {
                var msg = $"Failed to load image {path}. Reason: {e.Message}";
                Log.Error("GlImageVisualObject", msg);
            }
		}
	}
}
