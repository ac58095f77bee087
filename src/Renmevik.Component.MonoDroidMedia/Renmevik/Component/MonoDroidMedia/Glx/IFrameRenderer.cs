using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// A second consumer of the rendered frames (the screen recorder): the render thread hands it
    /// its EGL core and draws each frame again into it after the screen.
    /// </summary>
    public interface IFrameRenderer
    {
        void SetEglCore(EglCore eglCore);

        void EnableRecording(bool enable);

        void SetOrientationProvider(IOrientationProvider orientationProvider);

        void SetBaseFramerate(double baseFramerate);

        /// <summary>
        /// The frame rate it wants, or 0 when it has none.
        /// </summary>
        double GetFramerate();

        Rect2 GetViewPort();

        /// <summary>
        /// True when it drew the frame into its own surface (the screen surface must then be made
        /// current again).
        /// </summary>
        bool DrawFrame(IGlDrawingDevice drawingDevice, IGlFillBufferCallback fillBufferCallback, Rect2 viewBox, long frameTimeNanoSecs);
    }
}
