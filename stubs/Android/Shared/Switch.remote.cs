// Stands in for Android.Widget.CompoundButton and Switch (Mono.Android): the checked state is kept.
using System;

namespace Android.Widget
{
    public abstract partial class CompoundButton : Button
    {
        public CompoundButton(Android.Content.Context context) : base(context) { }

        public virtual bool Checked { get; set; }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Android.Content.Context context) : base(context) { }
    }
}
