// Stands in for Android.Views.InputMethods.InputMethodManager and HideSoftInputFlags (Mono.Android): the
// soft keyboard, which does not exist here; Context.InputMethodService names it.
namespace Android.Views.InputMethods
{

    public partial class InputMethodManager : Java.Lang.Object
    {

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, int flags)
        {
            return false;
        }
    }
}
