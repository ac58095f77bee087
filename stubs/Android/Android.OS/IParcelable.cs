// Stands in for Android.OS.IParcelable (Mono.Android): a value an intent can carry.
namespace Android.OS
{
    public partial interface IParcelable
    {
    }
}
