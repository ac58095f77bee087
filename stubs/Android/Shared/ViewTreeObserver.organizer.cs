// Stands in for Android.Views.ViewTreeObserver and its IOnGlobalLayoutListener (Mono.Android): listeners
// are kept; DispatchOnGlobalLayout calls them, as a layout pass would.
using System.Collections.Generic;

namespace Android.Views
{
    public sealed partial class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> m_globalLayoutListeners = new List<IOnGlobalLayoutListener>();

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
            foreach (var listener in m_globalLayoutListeners.ToArray())
                listener.OnGlobalLayout();
        }

        public partial interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }
    }

    public partial class View
    {
        private ViewTreeObserver m_viewTreeObserver;

        public ViewTreeObserver ViewTreeObserver
        {
            get { return m_viewTreeObserver ?? (m_viewTreeObserver = new ViewTreeObserver()); }
        }
    }
}
