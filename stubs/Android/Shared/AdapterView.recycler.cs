// Stands in for Android.Widget.AdapterView with its ItemClick and ItemSelected events (Mono.Android): a view
// whose children come from an adapter; the events are raised by the caller (no touch here).
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {

        public partial class ItemClickEventArgs : EventArgs
        {

        }

        public partial class ItemSelectedEventArgs : EventArgs
        {

        }
    }
}
