// Stands in for AndroidX.Fragment.App.Fragment's JNI constructor, Context, HasOptionsMenu and
// StartActivity, and Activity.InvalidateOptionsMenu (Xamarin.AndroidX.Fragment, Mono.Android): the
// fragment's context is its activity; the options menu is not drawn here.
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Android.Content.Context Context
        {
            get { return Activity; }
        }

        public bool HasOptionsMenu { get; set; }

        public void StartActivity(Android.Content.Intent intent)
        {
            Activity.StartActivity(intent);
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
    }
}
