// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the activity's action bar
// view; its title colour is kept as a value.
// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the title colour is kept.
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {

    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {

    }
}
