// Stands in for Java.Lang.Object's JNI constructor (Mono.Android): a wrapper made for a Java handle.
using System;

namespace Java.Lang
{
    public partial class Object
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }
    }
}
