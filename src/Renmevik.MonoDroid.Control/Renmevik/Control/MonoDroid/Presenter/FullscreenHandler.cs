/*
 * Tracks a fullscreen flag in memory and raises FullscreenChanged when it changes; entering or
 * leaving fullscreen only flips that flag, and FullscreenRect reports the default display size in
 * pixels taken from the activity context.
 */
using Renmevik.ViewModel;
using System.Windows;
using Android.Content;

namespace Renmevik.Control.MonoDroid.Presenter
{
    internal class FullscreenHandler : IFullscreenHandler
    {
        private bool m_isFullscreen = false;
        private Context m_activityContext;

        public FullscreenHandler()
        {
        }

        public Context ActivityContext
        {
            get { return m_activityContext; }
            set { m_activityContext = value; }
        }

        /// <summary>
        /// monitorIndex is ignored; FullscreenMonitorIndex is 0.
        /// </summary>
        public void EnterFullscreen(int monitorIndex)
        {
            IsFullscreen = true;
        }

        public void LeaveFullscreen()
        {
            IsFullscreen = false;
        }

        public bool IsFullscreen
        {
            get { return m_isFullscreen; }
            set
            {
                // Equal values return early, so repeated EnterFullscreen calls raise the event
                // only once.
                if (value == IsFullscreen)
                    return;
                
                m_isFullscreen = value;
                if (FullscreenChanged != null)
                    FullscreenChanged(value);
            }
        }

        /// <summary>
        /// Video fullscreen is not reported, so IsAnyFullscreen equals IsFullscreen.
        /// </summary>
        public bool IsVideoscreen
        {
            get { return false; }
        }

        public bool IsAnyFullscreen
        {
            get { return IsFullscreen; }
        }

        public Rect FullscreenRect
        {
            get
            {
                // A zero rectangle is returned when no context is set or the window service is not
                // an IWindowManager; otherwise a 1080 by 2340 pixel display gives Rect(0, 0, 1080,
                // 2340).
                if (m_activityContext == null)
                    return new Rect (0, 0, 0, 0);

                Android.Views.IWindowManager win = m_activityContext.GetSystemService(Context.WindowService) as Android.Views.IWindowManager;
                if(win != null)
                {
                    Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();
                    win.DefaultDisplay.GetMetrics(displayMetrics);
                    return new Rect(0, 0, displayMetrics.WidthPixels, displayMetrics.HeightPixels);
                }

                return new Rect(0, 0, 0, 0);
            }
        }

        public int FullscreenMonitorIndex
        {
            get { return 0; }
        }

        public event FullscreenChangedHandler FullscreenChanged;
        public event VideoscreenChangedHandler VideoscreenChanged;
    }
}
