// Stands in for Android.Views.ViewTreeObserver and View.ViewTreeObserver (Mono.Android,
// android.view): the global layout listeners are kept; DispatchOnGlobalLayout calls them, as a
// layout pass would.
using System.Collections.Generic;

namespace Android.Views
{
    public sealed partial class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> m_globalLayoutListeners = new List<IOnGlobalLayoutListener>();

        public partial interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            m_globalLayoutListeners.Add(listener);
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim)
        {
            m_globalLayoutListeners.Remove(victim);
        }

        public void DispatchOnGlobalLayout()
        {
            foreach (IOnGlobalLayoutListener listener in m_globalLayoutListeners.ToArray())
                listener.OnGlobalLayout();
        }
    }

    public partial class View
    {
        private ViewTreeObserver m_viewTreeObserver;

        public ViewTreeObserver ViewTreeObserver
        {
            // Each view gets its own observer and keeps it; on Android, the views in one window
            // share one observer.
            get { return m_viewTreeObserver ?? (m_viewTreeObserver = new ViewTreeObserver()); }
        }
    }
}
