// Stands in for more of AndroidX.AppCompat.App.AlertDialog (Xamarin.AndroidX.AppCompat): the
// themed Builder, the neutral button, a negative button with a listener, and GetButton (no button
// view exists here); Android.Content's IDialogInterfaceOnClickListener and DialogButtonType.
using System;

namespace Android.Content
{

    public enum DialogButtonType
    {
        Negative = -2,
        Neutral = -3,
        Positive = -1,
    }
}
