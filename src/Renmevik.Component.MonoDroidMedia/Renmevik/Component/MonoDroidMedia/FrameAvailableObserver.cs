/*
 * Registers itself as a SurfaceTexture's frame-available listener on construction and relays each
 * notification to a callback until Destroy unregisters it and drops both references.
 */
using System;
using Android.Graphics;
using AndroidX.Lifecycle;
using Renmevik.Common;
using Renmevik.Component.MediaCore;
using Java.Lang;

namespace Renmevik.Component.MonoDroidMedia
{
	public class FrameAvailableObserver : Java.Lang.Object, SurfaceTexture.IOnFrameAvailableListener
	{
        private IFrameAvailableCallback m_callback;
        private SurfaceTexture m_surfaceTexture;

        public FrameAvailableObserver(IFrameAvailableCallback callback, SurfaceTexture surfaceTexture)
        {
            m_callback = callback;
            m_surfaceTexture = surfaceTexture;
            m_surfaceTexture.SetOnFrameAvailableListener(this);
        }

        public void Destroy()
        {
            m_surfaceTexture.SetOnFrameAvailableListener(null);
            m_surfaceTexture = null;
            m_callback = null;
        }

        public void OnFrameAvailable(SurfaceTexture surfaceTexture)
        {
            // Once Destroy has cleared the callback, a notification that still arrives is ignored
            // by the null-conditional call.
            m_callback?.OnFrameAvailable(surfaceTexture);
        }        
    }
}
