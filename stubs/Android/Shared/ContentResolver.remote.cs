// Stands in for Android.Content.ContentResolver (Mono.Android): no content provider stands here.
namespace Android.Content
{
    public abstract partial class ContentResolver : Java.Lang.Object
    {
    }
}
