// Stands in for AndroidX.AppCompat.App.AppCompatActivity's support action bar (Xamarin.AndroidX.AppCompat):
// setting a toolbar gives the activity an action bar.
namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity
    {

    }
}
