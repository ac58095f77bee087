// Stands in for AndroidX.AppCompat.App.AppCompatActivity's support action bar and
// AndroidX.AppCompat.App.ActionBar (Xamarin.AndroidX.AppCompat): the bar keeps its title and
// home-as-up flag.
namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = new ActionBar();
        }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }
    }
}
