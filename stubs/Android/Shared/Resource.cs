// Stands in for Android.Resource.Id.Content (Mono.Android, android.R.id.content): the id of an
// activity's content frame, into which 046's tagger activity puts its fragment.
namespace Android
{
    public sealed partial class Resource : Java.Lang.Object
    {
        public sealed partial class Id : Java.Lang.Object
        {
            public const int Content = 16908290;
        }
    }
}
