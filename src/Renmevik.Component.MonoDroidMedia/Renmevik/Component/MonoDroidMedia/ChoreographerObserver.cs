/*
 * Forwards Choreographer frame ticks to a callback by re-posting itself on every frame; Resume
 * starts the cycle, Pause and Destroy remove the pending frame callback, and Destroy also drops
 * the callback so any later tick does nothing.
 */
using System;
using Android.Views;
using Renmevik.Common;

namespace Renmevik.Component.MonoDroidMedia
{
	public class ChoreographerObserver : Java.Lang.Object, Choreographer.IFrameCallback
	{
        private IChoreographerCallback m_callback;
        private bool m_running;

        public ChoreographerObserver(IChoreographerCallback callback)
        {
            m_callback = callback;
            m_running = false;
        }

        public void Destroy()
        {
            m_callback = null;
            Choreographer.Instance.RemoveFrameCallback(this);
        }

        public void DoFrame(long frameTimeNanos)
        {
            // A posted frame callback fires once, so re-posting here keeps the per-frame loop
            // alive.
            Choreographer.Instance.PostFrameCallback(this);
            m_callback?.DoFrame(frameTimeNanos);
        }

        public void Resume()
        {
            m_running = true;
            Choreographer.Instance.PostFrameCallback(this);
        }

        public void Pause()
        {
            m_running = false;
            Choreographer.Instance.RemoveFrameCallback(this);
        }
    }

}
