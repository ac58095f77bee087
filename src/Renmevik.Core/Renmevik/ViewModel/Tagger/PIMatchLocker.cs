/*
 * Holds a presenter item match's lock for one owner, with a flag so repeated acquires do not call
 * TryAcquireLock2 again; a single ReleaseLock frees it however many acquires came before. With no
 * match, acquire always succeeds and release always returns false.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
    public class PIMatchLocker : IDocumentLocking
    {
        public PIMatchLocker (IPresenterItemMatch match)
        {
            m_match = match;
        }

        private IPresenterItemMatch m_match = null;
        private bool m_isMyLock = false;

        private object m_lockObject = new object ();

        #region IDocumentLocking Members

        public bool TryAcquireLock ()
        {
            if (m_match == null)
                return true;

            lock (m_lockObject) {
                if (m_isMyLock)
                    return true;

                // A failed attempt leaves the flag false, so the next call tries the match again.
                m_isMyLock = m_match.TryAcquireLock2 ();
                return m_isMyLock;
            }
        }

        public bool ReleaseLock ()
        {
            if (m_match == null)
                return false;

            lock (m_lockObject) {
                if (m_isMyLock) {
                    m_match.ReleaseLock2 ();
                    m_isMyLock = false;
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        #endregion
    }
}
