// Stands in for Android.Util.IAttributeSet (Mono.Android): the XML attributes a view is inflated with.
namespace Android.Util
{
    public partial interface IAttributeSet
    {
    }
}
