/*
 * Reference-counted variant of the match lock: the match's lock is taken on the first successful
 * acquire and released only when the count returns to zero. Example: two TryAcquireLock calls give
 * a count of 2; the first ReleaseLock drops it to 1 and returns false, and the second calls
 * ReleaseLock2 and returns true. Every state change happens under one lock object, and consistency
 * checks throw exceptions that are caught locally, so callers only ever see false.
 */
using System;

using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
    public class RefCountedPIMatchLocker : Common.DisposableObject, IDocumentLocking
    {
        #region Construction

        public RefCountedPIMatchLocker (IPresenterItemMatch match)
        {
            m_match = match;
        }

        /// <summary>
        /// Disposal resets any held count without calling ReleaseLock2 and drops the match, after
        /// which TryAcquireLock returns true and ReleaseLock returns false, as for a locker built
        /// with no match.
        /// </summary>
        protected override void DisposeDerived ()
        {
            lock (m_lockObject) {
                if (m_match == null)
                    return;

                try {
                    if (m_isMyLock)
                        throw new Exception ("RefCountedPIMatchLocker.DisposeDerived: m_isMyLock. m_refCount == " + m_refCount.ToString ());
                    if (m_refCount != 0)
                        throw new Exception ("RefCountedPIMatchLocker.DisposeDerived: !m_isMyLock. m_refCount == " + m_refCount.ToString ());
                } catch (Exception) { // this is a huge precaution!!!
                    m_isMyLock = false;
                    m_refCount = 0;
                }
                m_match = null; // we don't dispose match because we don't own it
            }
        }

        #endregion

        #region Implementation

        private IPresenterItemMatch m_match = null;
        private int m_refCount = 0;
        private bool m_isMyLock = false;

        private object m_lockObject = new object ();

        #endregion

        #region IDocumentLocking Members

        public bool TryAcquireLock ()
        {
            lock (m_lockObject) {
                if (m_match == null)
                    return true;

                try {
                    if (m_isMyLock) {
                        // A held lock with a count of zero or less is inconsistent; the exception
                        // is caught below and becomes a false return, with no change to the state.
                        if (m_refCount <= 0)
                            throw new Exception ("RefCountedPIMatchLocker.TryAcquireLock: m_isMyLock. m_refCount == " + m_refCount.ToString ());
                        ++m_refCount;
                        return true;
                    }
                    else {
                        var success = m_match.TryAcquireLock2 ();
                        if (success) {
                            m_isMyLock = true;
                            m_refCount = 1;
                        }
                        else {
                            // On failure the state is reset, so the next call retries the match.
                            m_isMyLock = false;
                            m_refCount = 0;
                        }
                        return success;
                    }
                } catch (Exception) {
                    return false;
                }
            }
        }

        public bool ReleaseLock ()
        {
            lock (m_lockObject) {
                if (m_match == null)
                    return false;

                try {
                    if (m_isMyLock) {
                        if (m_refCount <= 0)
                            throw new Exception ("RefCountedPIMatchLocker.Release: m_refCount == " + m_refCount.ToString ());
                        if (m_refCount >= 2) {
                            m_refCount--;
                            // False here means the match stays locked; only the call that actually
                            // releases it returns true.
                            return false;
                        }
                        else {
                            m_match.ReleaseLock2 ();
                            m_refCount = 0;
                            m_isMyLock = false;
                            return true;
                        }
                    }
                    else
                        throw new Exception ("RefCountedPIMatchLocker.Release: !m_isMyLock. m_refCount=" + m_refCount.ToString ());
                } catch (Exception) {
                    return false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Reads the flag without the lock object; it reports false after disposal because the
        /// match is then null.
        /// </summary>
        public bool IsLockedByMe ()
        {
            if (m_match == null)
                return false;

            return m_isMyLock;
        }
    }
}
