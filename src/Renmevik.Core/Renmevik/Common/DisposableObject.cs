/*
 * Base class for objects that must be disposed explicitly. Dispose runs the subclass's
 * DisposeDerived, marks the object disposed and suppresses finalization, and a second Dispose
 * throws ObjectDisposedException. The finalizer therefore runs only for objects whose Dispose
 * never completed, and in either branch it throws InvalidOperationException.
 */
using System;

namespace Renmevik.Common
{
    // Exceptions (C++ style destructor calls)
    // http://msdn.microsoft.com/en-us/library/66x97219.aspx

    // IDisposable interface
    // http://msdn.microsoft.com/en-us/library/system.idisposable.aspx

    // GC.SuppressFinalize(this)
    // http://msdn.microsoft.com/en-us/library/system.gc.suppressfinalize.aspx

    public abstract class DisposableObject : IDisposable
    {
        protected abstract void DisposeDerived();        

        protected bool m_disposed = false;

        ~DisposableObject()
        {
            if (m_disposed)
            {
                // Something very wrong!
                throw new InvalidOperationException("~DisposableObject(): Object already disposed:" + this.GetType());
            }
            else
            {
                // Should not happen
                throw new InvalidOperationException("~DisposableObject(): Object has never been disposed:" + this.GetType() +
                ". Client must explicitly call Dispose() on all DisposableObject objects");
            }
        }

        public virtual void Dispose()
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("DisposableObject.Dispose(): Object already disposed:" + this.GetType());
            }
			// The flag is set only after DisposeDerived returns. If DisposeDerived throws, the
			// object still counts as not disposed, finalization is not suppressed, and a later
			// Dispose runs DisposeDerived again.
			DisposeDerived ();
			m_disposed = true;
			GC.SuppressFinalize (this);
        }

        /// <summary>
        /// Disposes any IDisposable it is given and silently ignores null or objects that do not
        /// implement IDisposable.
        /// </summary>
        public static void TryDispose(Object o)
        {
            var disposableObject = o as IDisposable;
            if (disposableObject != null)
            {
                disposableObject.Dispose();
            }
        }
    }
}
