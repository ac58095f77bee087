// Stands in for Android.Runtime.JniHandleOwnership and the JavaCast extension of Java.Lang.Object
// (Mono.Android): how a wrapper takes a Java handle; casts stay plain .NET casts here.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}

namespace Java.Lang
{
    public static partial class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
        {
            return (TResult)(object)instance;
        }
    }
}
