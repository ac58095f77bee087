using System.Threading;

namespace Renmevik.Common
{
    /// <summary>
    /// Dispose releases a reference; the real disposal runs only when the count reaches zero.
    /// </summary>
    public abstract class RefCountedDisposableObject : DisposableObject, IRefCountedDisposable
    {
        public event RefCountedObjectDisposingHandler RefCountedObjectDisposing;
        public event RefCountedObjectDisposedHandler RefCountedObjectDisposed;

        // Represents the number of references currently taken on this DisposableObject
        // It is never assigned explicitly, just incremented and decremented
        protected int m_refCount;

        public RefCountedDisposableObject()
        {
            // Set one reference initially.
            m_refCount = 1;
        }

        public void AddRef()
        {
            Interlocked.Increment(ref m_refCount);
        }

        public override void Dispose()
        {
            // Interlocked keeps the count correct under concurrent AddRef and Dispose; only the
            // call that reaches exactly zero disposes, and further calls only push the count below
            // zero.
            if (Interlocked.Decrement(ref m_refCount) == 0)
            {
                // Disposing fires before DisposeDerived; Disposed fires after the object is marked
                // disposed.
                if (RefCountedObjectDisposing != null)
                    RefCountedObjectDisposing(this);

                base.Dispose();

                if (RefCountedObjectDisposed != null)
                    RefCountedObjectDisposed(this);

            }
        }
    }
}
