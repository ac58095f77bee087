// Stands in for Android.Views.Surface (Mono.Android, android.view.Surface): a buffer queue that a
// producer (decoder, EGL window surface) draws into. There is no compositor here: it holds nothing.
namespace Android.Views
{
    public partial class Surface : Java.Lang.Object
    {
        public Surface(Android.Graphics.SurfaceTexture surfaceTexture)
        {
        }

        public bool IsValid
        {
            get { return false; }
        }

        public void Release()
        {
        }
    }
}
