// Stands in for Android.Views.ShowAsAction (Mono.Android): where a menu item shows in the action bar.
using System;

namespace Android.Views
{
}
