// Stands in for Android.Widget.ExpandableListView, IExpandableListAdapter and BaseExpandableListAdapter
// (Mono.Android): a two-level list; its adapter and expanded groups are kept, the click events are raised
// by the caller (no touch here).
using System.Collections.Generic;
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{

    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        protected BaseExpandableListAdapter() { }
        protected BaseExpandableListAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

    }

    public partial class ExpandableListView : ListView
    {

        public partial class ChildClickEventArgs : EventArgs
        {

        }

        public partial class GroupClickEventArgs : EventArgs
        {

        }
    }
}
