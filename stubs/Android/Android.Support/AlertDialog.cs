// Stands in for Android.Support.V7.App.AlertDialog (Xamarin.Android.Support.v7.AppCompat): the
// support library's AlertDialog, which AndroidX's AppCompat AlertDialog replaced; it is that one
// under its former name.
namespace Android.Support.V7.App
{
    public partial class AlertDialog : AndroidX.AppCompat.App.AlertDialog
    {
        protected AlertDialog(Android.Content.Context context)
            : base(context)
        {
        }

        public new class Builder : AndroidX.AppCompat.App.AlertDialog.Builder
        {
            public Builder(Android.Content.Context context)
                : base(new AlertDialog(context))
            {
            }

            public new AlertDialog Create()
            {
                return (AlertDialog)base.Create();
            }
        }
    }
}
