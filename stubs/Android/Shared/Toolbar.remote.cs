// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the title colour is kept.
using System;

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {

    }
}
