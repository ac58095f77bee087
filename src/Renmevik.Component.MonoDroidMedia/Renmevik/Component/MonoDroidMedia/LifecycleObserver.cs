/*
 * Subscribes to the process-wide lifecycle on construction and relays app-level resume and pause
 * events to a callback; Destroy unsubscribes and clears the callback.
 */
using System;
using AndroidX.Lifecycle;
using Renmevik.Common;
using Renmevik.Component.MediaCore;
using Java.Lang;

namespace Renmevik.Component.MonoDroidMedia
{
	public class LifecycleObserver : Java.Lang.Object, ILifecycleObserver
	{
        private ILifecycleCallback m_callback;

        public LifecycleObserver(ILifecycleCallback callback)
        {
            m_callback = callback;
            AndroidX.Lifecycle.ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);
        }

        public void Destroy()
        {
            AndroidX.Lifecycle.ProcessLifecycleOwner.Get().Lifecycle.RemoveObserver(this);
            m_callback = null;
        }

        /// <summary>
        /// Export together with the lifecycle event attribute exposes the method to Java, so the
        /// lifecycle runtime can find and call it on that event.
        /// </summary>
        [Java.Interop.Export]
        [AndroidX.Lifecycle.Lifecycle.Event.OnResume]
        public void OnAppResume()
        {
            m_callback?.OnResume();
        }

        [Java.Interop.Export]
        [AndroidX.Lifecycle.Lifecycle.Event.OnPause]
        public void OnAppPause()
        {
            m_callback?.OnPause();
        }
    }

}
