#region

using System;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///View model with Disposability
    ///</summary>
    public abstract class DisposableViewModelBase : ViewModelBase, IDisposable
    {
        protected bool m_disposed;

        /// <summary>
        /// Finalizer, finalizes this object
        /// </summary>
        ~DisposableViewModelBase()
        {
        }

        ///<summary>
        ///Disposes this object
        ///</summary>
        public void Dispose()
        {
            // Derived cleanup runs before the disposed flag is set, so DisposeDerived can still
            // see m_disposed as false. Calling Dispose twice runs DisposeDerived twice, because
            // nothing checks the flag first.
            DisposeDerived();

            m_disposed = true;

            // Once disposed, the object is taken off the finalization queue, so the empty
            // finalizer does not run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up the derived class when this view model is about to be disposed.
        /// </summary>
        protected virtual void DisposeDerived()
        {
            //Nothing todo by default
        }
    }
}
