// Stands in for the constructors of AndroidX.Fragment.App.Fragment (Xamarin.AndroidX.Fragment):
// the plain one and the JNI one a fragment subclass passes on.
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
