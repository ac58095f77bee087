// Stands in for Android.Runtime.IJavaObject (Mono.Android): the mark of a Java-backed object.
namespace Android.Runtime
{
    public partial interface IJavaObject
    {
    }
}
