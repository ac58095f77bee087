using System;

namespace Renmevik.Common
{
    public interface IRefCountedDisposable : IDisposable
    {
        event RefCountedObjectDisposingHandler RefCountedObjectDisposing;
        event RefCountedObjectDisposedHandler RefCountedObjectDisposed;

        /// <summary>
        /// Each AddRef must be balanced by one Dispose; the object is released when the last
        /// reference is disposed.
        /// </summary>
        void AddRef();
    }

    // The 'Disposing' event is sent before any work is done (NOT in the object's destuctor)
    // It is a good place to release all event handler dependencies between objects
    public delegate void RefCountedObjectDisposingHandler(IRefCountedDisposable o);

    // The 'Disposed' event is sent after all work is done to release the object (still NOT in the object's destructor)
    // It is a good place to de-register the object from global data like 'PropertyChanged.Instance.Deregister(this)'
    public delegate void RefCountedObjectDisposedHandler(IRefCountedDisposable o);
}
