// Stands in for more of AndroidX.AppCompat.App.AlertDialog (Xamarin.AndroidX.AppCompat): the
// themed Builder, the neutral button, a negative button with a listener, and GetButton (no button
// view exists here); Android.Content's IDialogInterfaceOnClickListener and DialogButtonType.
using System;

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        public Android.Widget.Button GetButton(int whichButton)
        {
            return null;
        }

        public partial class Builder
        {

        }
    }
}

namespace Android.Content
{
    public partial interface IDialogInterfaceOnClickListener
    {
    }

    public enum DialogButtonType
    {
        Negative = -2,
        Neutral = -3,
        Positive = -1,
    }
}
