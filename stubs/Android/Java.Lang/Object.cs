// Stands in for Java.Lang.Object (Mono.Android): the base of the bound Java and Android classes.
// Handle is the object's JNI handle; here no Java VM runs, so it is IntPtr.Zero.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
