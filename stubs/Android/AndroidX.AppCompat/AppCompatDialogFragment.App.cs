// Stands in for AndroidX.AppCompat.App.AppCompatDialogFragment's constructors (Xamarin.AndroidX.AppCompat).
using System;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatDialogFragment
    {
        public AppCompatDialogFragment()
        {
        }

        protected AppCompatDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
