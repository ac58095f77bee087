// Stands in for Android.Views.ShowAsAction (Mono.Android): where a menu item shows in the action bar.
using System;

namespace Android.Views
{
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8,
    }
}
