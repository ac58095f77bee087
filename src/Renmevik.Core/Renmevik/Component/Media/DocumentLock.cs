/*
 * Scopes a document lock to an object's lifetime: the constructor locks through IDocumentLocking
 * and disposal unlocks the same object, so a using block keeps the document locked for the length
 * of the block. A null IDocumentLocking makes both steps do nothing.
 */
using Renmevik.Common;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.Media
{
    public class DocumentLock : DisposableObject
    {
        #region Constructors

        public DocumentLock(IDocumentLocking documentLocking)
            : this(documentLocking, null)
        { }

        public DocumentLock(IDocumentLocking documentLocking, IObjectBase obj)
        {
            m_documentLocking = documentLocking;
            m_object = obj;
            if (m_documentLocking != null)
            {
                m_documentLocking.LockDocument(obj);
            }
        }

        #endregion Constructors

        #region disposing

        protected override void DisposeDerived()
        {
            if (m_documentLocking != null)
            {
                m_documentLocking.UnlockDocument(m_object);
            }
            // Clearing the fields means a second DisposeDerived call finds no locking object and
            // cannot unlock twice.
            m_documentLocking = null;
            m_object = null;
        }

        #endregion disposing

        #region Private members

        private IDocumentLocking m_documentLocking;
        private IObjectBase m_object;

        #endregion Private members
    }
}
