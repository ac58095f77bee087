// Stands in for Android.Views.Choreographer (Mono.Android, android.view.Choreographer): the vsync
// frame callbacks of the calling thread's looper. There is no display here, so no vsync comes:
// posted callbacks are kept and never called.
using System.Collections.Generic;

namespace Android.Views
{
    public sealed partial class Choreographer : Java.Lang.Object
    {
        public partial interface IFrameCallback
        {
            void DoFrame(long frameTimeNanos);
        }

        [System.ThreadStatic]
        private static Choreographer s_instance;

        private readonly List<IFrameCallback> m_callbacks = new List<IFrameCallback>();

        private Choreographer()
        {
        }

        public static Choreographer Instance
        {
            get { return s_instance ?? (s_instance = new Choreographer()); }
        }

        public void PostFrameCallback(IFrameCallback callback)
        {
            m_callbacks.Add(callback);
        }

        public void RemoveFrameCallback(IFrameCallback callback)
        {
            m_callbacks.RemoveAll(c => c == callback);
        }
    }
}
