// Stands in for Android.App.Activity's view lookup and options-menu refresh (Mono.Android): no layout is
// inflated here, so the content view holds no views to find.
namespace Android.App
{
    public partial class Activity
    {

    }
}
