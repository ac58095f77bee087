// Stands in for AndroidX.AppCompat.App.ActionBar (Xamarin.AndroidX.AppCompat): the activity's action bar;
// its title and home-button settings are kept as values.
namespace AndroidX.AppCompat.App
{
    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        public bool HomeButtonEnabled { get; private set; }

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public virtual void SetHomeButtonEnabled(bool enabled)
        {
            HomeButtonEnabled = enabled;
        }

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }
    }
}
