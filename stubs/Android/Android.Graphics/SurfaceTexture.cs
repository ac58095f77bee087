// Stands in for Android.Graphics.SurfaceTexture (Mono.Android, android.graphics.SurfaceTexture):
// the stream of frames a decoder or camera renders into an OpenGL ES texture. There is no GPU
// here: no frame ever arrives, so the listener is never called; the transform stays the identity.
namespace Android.Graphics
{
    public partial class SurfaceTexture : Java.Lang.Object
    {
        public partial interface IOnFrameAvailableListener
        {
            void OnFrameAvailable(SurfaceTexture surfaceTexture);
        }

        private IOnFrameAvailableListener m_listener;

        public SurfaceTexture(int texName)
        {
        }

        public long Timestamp
        {
            get { return 0; }
        }

        public void SetOnFrameAvailableListener(IOnFrameAvailableListener listener)
        {
            m_listener = listener;
        }

        public void SetDefaultBufferSize(int width, int height)
        {
        }

        public void UpdateTexImage()
        {
        }

        public void GetTransformMatrix(float[] mtx)
        {
            Android.Opengl.Matrix.SetIdentityM(mtx, 0);
        }

        public void Release()
        {
        }
    }
}
