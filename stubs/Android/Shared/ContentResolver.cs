// Stands in for Android.Content.ContentResolver (Mono.Android): no content provider stands here.
namespace Android.Content
{
    public partial class ContentResolver : Java.Lang.Object
    {
    }
}
