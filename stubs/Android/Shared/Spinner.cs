// Stands in for Android.Widget.Spinner (Mono.Android): a drop-down list; its adapter, prompt and selected
// position are kept as values.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class Spinner
    {

        public BaseAdapter Adapter { get; set; }

        public int SelectedItemPosition { get; private set; }

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
        }
    }
}
