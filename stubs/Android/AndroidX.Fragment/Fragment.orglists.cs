// Stands in for AndroidX.Fragment.App.Fragment's JNI constructor, Context, HasOptionsMenu and
// StartActivity, and Activity.InvalidateOptionsMenu (Xamarin.AndroidX.Fragment, Mono.Android): the
// fragment's context is its activity; the options menu is not drawn here.
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {

    }
}

namespace Android.App
{
    public partial class Activity
    {
    }
}
