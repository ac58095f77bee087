// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor and its neutral button and
// listener overloads (Xamarin.AndroidX.AppCompat); the buttons are not drawn, their handlers are not kept.
using System;

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        public partial class Builder
        {

        }
    }
}
