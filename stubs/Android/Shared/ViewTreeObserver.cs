// Stands in for Android.Views.ViewTreeObserver and its IOnGlobalLayoutListener (Mono.Android): listeners
// are kept; DispatchOnGlobalLayout calls them, as a layout pass would.
using System.Collections.Generic;

namespace Android.Views
{
    public sealed partial class ViewTreeObserver : Java.Lang.Object
    {

    }

}
