// Stands in for AndroidX.AppCompat.App.ActionBar (Xamarin.AndroidX.AppCompat): the activity's action bar;
// its title and home-button settings are kept as values.
namespace AndroidX.AppCompat.App
{
    public partial class ActionBar : Java.Lang.Object
    {

    }
}
