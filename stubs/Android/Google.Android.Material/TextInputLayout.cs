// Stands in for Google.Android.Material.TextField.TextInputLayout (Xamarin.Google.Android.Material): a
// layout around an EditText with a hint; 046 imports the namespace only.
using System;
using Android.Content;
using Android.Util;

namespace Google.Android.Material.TextField
{
    public partial class TextInputLayout : global::Android.Widget.LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
    }
}
