using System.Windows;

namespace Renmevik.ViewModel
{
    public interface IFullscreenHandler
    {
        /// <summary>
        /// monitorIndex picks the target screen. FullscreenMonitorIndex reports the one in use.
        /// </summary>
        void EnterFullscreen(int monitorIndex);
        void LeaveFullscreen();

        /// <summary>
        /// Gets a value indicating whether the current state of the application 
        /// is fullscreen. The application is currently in default/small screen.
        /// </summary>
        bool IsFullscreen { get; }

        /// <summary>
        /// Gets a value indicating whether the current state of the application 
        /// is videoscreen. The application is currently in default/small screen.
        /// </summary>
        bool IsVideoscreen { get; }

        /// <summary>
        /// True when the application is in either fullscreen or videoscreen state.
        /// </summary>
        bool IsAnyFullscreen { get; }

        /// <summary>
        /// Gets the rectangle banned out by the fullscreen
        /// in the coordinate system of the current window handle.
        /// In general this is the screen rectangle.
        /// </summary>
        Rect FullscreenRect { get; }

        int FullscreenMonitorIndex { get; }

        /// <summary>
        /// Handlers get the new state after a switch.
        /// </summary>
        event FullscreenChangedHandler FullscreenChanged;
        event VideoscreenChangedHandler VideoscreenChanged;
    }

    public delegate void VideoscreenChangedHandler(bool newStateIsVideoscreen);
}
