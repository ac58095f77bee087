// Stands in for Android.Content.Res.Resources, Configuration and ScreenLayout (Mono.Android): the
// display metrics and screen size class of the device, here a normal-size screen of density 1.
namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        private readonly Android.Util.DisplayMetrics m_displayMetrics = new Android.Util.DisplayMetrics { Density = 1f };
        private readonly Configuration m_configuration = new Configuration { ScreenLayout = ScreenLayout.SizeNormal };

        public Android.Util.DisplayMetrics DisplayMetrics
        {
            get { return m_displayMetrics; }
        }

        public Configuration Configuration
        {
            get { return m_configuration; }
        }
    }

    public partial class Configuration : Java.Lang.Object
    {
        public ScreenLayout ScreenLayout;
    }

    [System.Flags]
    public enum ScreenLayout
    {
        SizeUndefined = 0,
        SizeSmall = 1,
        SizeNormal = 2,
        SizeLarge = 3,
        SizeXlarge = 4,
        SizeMask = 15,
    }
}
