// Stands in for AndroidX.AppCompat.App.ActionBar and AppCompatActivity's support action bar
// (Xamarin.AndroidX.AppCompat): the title and flags are kept as values.
namespace AndroidX.AppCompat.App
{
    public abstract partial class ActionBar : Java.Lang.Object
    {
        public virtual string Title { get; set; }

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public bool HomeButtonEnabled { get; private set; }

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }

        public virtual void SetHomeButtonEnabled(bool enabled)
        {
            HomeButtonEnabled = enabled;
        }
    }

    internal sealed partial class ToolbarActionBar : ActionBar
    {
    }

    public partial class AppCompatActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ToolbarActionBar();
        }

        public virtual void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
        {
        }

        public virtual void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
        }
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
