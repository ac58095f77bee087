// Stands in for Android.Runtime.JNIEnv (Mono.Android): the JNI environment of the calling thread.
// No Java VM runs here, so its handle is IntPtr.Zero.
using System;

namespace Android.Runtime
{
    public static partial class JNIEnv
    {
        public static IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }
    }
}
