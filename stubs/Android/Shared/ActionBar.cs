// Stands in for AndroidX.AppCompat.App.ActionBar (Xamarin.AndroidX.AppCompat): the activity's action bar;
// its title and home-button settings are kept as values.
// Stands in for AndroidX.AppCompat.App.ActionBar and AppCompatActivity's support action bar
// (Xamarin.AndroidX.AppCompat): the title and flags are kept as values.
namespace AndroidX.AppCompat.App
{
    public partial class ActionBar : Java.Lang.Object
    {

    }
}

namespace AndroidX.AppCompat.App
{
    public abstract partial class ActionBar : Java.Lang.Object
    {

    }

}

namespace AndroidX.AppCompat.App
{
    public abstract partial class ActionBar
    {
        public bool DisplayUseLogoEnabled { get; private set; }

        public Android.Graphics.Drawables.Drawable Logo { get; private set; }

        public virtual void SetDisplayUseLogoEnabled(bool useLogo)
        {
            DisplayUseLogoEnabled = useLogo;
        }

        public virtual void SetLogo(Android.Graphics.Drawables.Drawable logo)
        {
            Logo = logo;
        }
    }
}
