/*
 * Tracks whether drawing documents were edited by comparing an XML dump taken at a checkpoint
 * against a fresh dump. DrawingDocumentOwner wraps one fixed document as an owner, with that
 * document at view index 0. DrawingDocumentModificationManager snapshots a single owner's
 * document. MultiViewDrawingDocumentModificationManager keeps one snapshot entry per view of a
 * presenter section, and the section's ViewPropertyChanged event keeps those entries in step when
 * a view's document is replaced or a checkpoint is requested. In every case a null document, or a
 * dump that throws, is recorded as a null string, so those states compare equal to each other.
 */
using System;
using System.Collections.Generic;

using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// Owner of one fixed document: the document passed to the constructor can be read but not
    /// replaced, and HasDrawingDocument reports true even if that document is null.
    /// </summary>
    public class DrawingDocumentOwner : IDrawingDocumentOwner
    {
        IDocument m_drawingDocument;

        public DrawingDocumentOwner(IDocument drawingDocument)
        {
            m_drawingDocument = drawingDocument;
        }

        #region IDrawingDocumentOwner Members

        public IDocument DrawingDocument
        {
            get
            {
                return m_drawingDocument;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool HasDrawingDocument
        {
            get { return true; }
        }

        /// <summary>
        /// The one document, as view 0.
        /// </summary>
        public DrawingDocumentMap DrawingDocumentMap
        {
            get
            {
                // A new map is built on every read, so adding to a returned map never changes this
                // owner.
                DrawingDocumentMap map = new DrawingDocumentMap();
                map.Add(0, m_drawingDocument);
                return map;
            }
        }

        /// <summary>
        /// The document cannot be replaced, so the map never changes.
        /// </summary>
        public event DrawingDocumentMapChangedHandler DrawingDocumentMapChanged
        {
            add { }
            remove { }
        }

        #endregion
    }

    /// <summary>
    /// Change detector for a single owner: SetCheckPoint stores a dump, and
    /// HasDrawingDocumentChanged dumps again and compares. Before the first checkpoint the stored
    /// dump is null, so a non-null document that dumps successfully counts as changed.
    /// </summary>
    public class DrawingDocumentModificationManager
    {
        private IDrawingDocumentOwner m_drawingDocumentOwner;
        private string m_serializedDrawingDocument;
        
        public DrawingDocumentModificationManager(IDrawingDocumentOwner drawingDocumentOwner)
        {
            m_drawingDocumentOwner = drawingDocumentOwner;
            m_serializedDrawingDocument = null;
        }

        public IDrawingDocumentOwner DrawingDocumentOwner
        {
            get
            {
                return m_drawingDocumentOwner;
            }
        }

        public void SetCheckPoint()
        {
            try
            {
                if (m_drawingDocumentOwner.DrawingDocument != null)
                {
                    // The document is read from the owner on each call, so the checkpoint follows
                    // whatever document the owner holds at that moment.
                    m_serializedDrawingDocument = XMLDumper.DumpToString(m_drawingDocumentOwner.DrawingDocument, false, false);
                }
                else
                {
                    m_serializedDrawingDocument = null;
                }
            }
            catch (Exception)
            {
                m_serializedDrawingDocument = null;
            }
        }

        public bool HasDrawingDocumentChanged()
        {
            string newDrawingDocument = null;

            try
            {
                if (m_drawingDocumentOwner.DrawingDocument != null)
                {
                    newDrawingDocument = XMLDumper.DumpToString(m_drawingDocumentOwner.DrawingDocument, false, false);
                }
            }
            catch (Exception)
            {
                newDrawingDocument = null;
            }

            // String inequality compares content, so a document that dumps to the same text
            // reports false even though a new string was built.
            if (newDrawingDocument != m_serializedDrawingDocument)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Per-view record of the document object seen at the last checkpoint and its dump, so a later
    /// replacement of the object can be told apart from an edit to it.
    /// </summary>
    public class SerializedDrawingDocumentEntry
    {
        public int ViewIndex;
        public IDocument DrawingDocument;
        public string SerializedDrawingDocument;
    }

    public class MultiViewDrawingDocumentModificationManager
    {
        private Renmevik.Model.Presenter.IPresenterItemSection m_section;
        private int m_sectionIndex;

        /// <summary>
        /// Set by StartIgnoringDrawingDocumentChanged and cleared nowhere in this class; while set,
        /// "DrawingDocument" events stop updating entries but "DrawingDocument_SetCheckPoint" still
        /// retakes them.
        /// </summary>
        bool m_ignoreDrawingDocumentChanged = false;

        private Dictionary<int /*viewIndex*/, SerializedDrawingDocumentEntry> m_serializedDrawingDocumentMap = new Dictionary<int, SerializedDrawingDocumentEntry>();

        public MultiViewDrawingDocumentModificationManager ( Renmevik.Model.Presenter.IPresenterItemSection section, int sectionIndex )
        {
            m_section = section;
            m_sectionIndex = sectionIndex;

            // Destroy must be called to detach this handler, or the section's event keeps this
            // manager reachable.
            m_section.ViewPropertyChanged += Section_ViewPropertyChanged;
        }

        public void Destroy()
        {
            m_section.ViewPropertyChanged -= Section_ViewPropertyChanged;
        }

        public Renmevik.Model.Presenter.IPresenterItemSection Section
        {
            get
            {
                return m_section;
            }
        }

        /// <summary>
        /// Every view index of the section is checked, with no early exit, and the result is true
        /// if any one view differs from its snapshot.
        /// </summary>
        public bool HasAnyDrawingDocumentChanged()
        {
            bool ret = false;
            foreach (int viewIndex in m_section.ViewIndices)
            {
                if (HasDrawingDocumentChanged(viewIndex))
                    ret = true;
            }
            return ret;
        }

        /// <summary>
        /// A view with no snapshot entry reports false. Example: a view whose document was null at
        /// the checkpoint and is still null serializes to null both times, so the result is false.
        /// </summary>
        public bool HasDrawingDocumentChanged(int viewIndex)
        {
            var drawingDocument = m_section.GetViewDrawingDocument(viewIndex);

            SerializedDrawingDocumentEntry oldEntry = null;
            if (m_serializedDrawingDocumentMap.TryGetValue(viewIndex, out oldEntry))
            {
                if (GetSerialized(drawingDocument) != oldEntry.SerializedDrawingDocument)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops and rebuilds the entry for each view index the section lists now; entries for
        /// indices no longer listed are kept.
        /// </summary>
        public void SetCheckPoint()
        {
            foreach (int viewIndex in m_section.ViewIndices)
            {
                RetakeCheckPoint(viewIndex);
            }
        }

        public void StartIgnoringDrawingDocumentChanged()
        {
            m_ignoreDrawingDocumentChanged = true;
        }

        #region Implementation

        private void SetCheckPoint(int viewIndex)
        {
            SerializedDrawingDocumentEntry entry;

            var currentDrawingDocument = m_section.GetViewDrawingDocument(viewIndex);

            if (!m_serializedDrawingDocumentMap.TryGetValue(viewIndex, out entry))
            {
                entry = new SerializedDrawingDocumentEntry();
                entry.DrawingDocument = currentDrawingDocument;
                entry.SerializedDrawingDocument = GetSerialized(currentDrawingDocument);
                entry.ViewIndex = viewIndex;

                m_serializedDrawingDocumentMap.Add(viewIndex, entry);
            }
            else
            {
                // A change event on an existing entry retakes the snapshot only when the document
                // object itself is replaced; edits to the same object keep the old snapshot.
                if (currentDrawingDocument != entry.DrawingDocument)
                {
                    entry.DrawingDocument = currentDrawingDocument;
                    entry.SerializedDrawingDocument = GetSerialized(currentDrawingDocument);
                }
            }
        }

        /// <summary>
        /// Removing the entry first forces SetCheckPoint into its create branch, so the snapshot is
        /// retaken even when the document object is the same.
        /// </summary>
        private void RetakeCheckPoint(int viewIndex)
        {
            m_serializedDrawingDocumentMap.Remove(viewIndex);
            SetCheckPoint(viewIndex);
        }

        /// <summary>
        /// A null document or any exception during the dump yields null.
        /// </summary>
        private string GetSerialized(IDocument drawingDocument)
        {
            string ret = null;
            try
            {
                if (drawingDocument != null)
                {
                    ret = Renmevik.Model.Drawing.XMLDumper.DumpToString(drawingDocument, false, false);
                }
                else
                    ret = null;
            }
            catch (Exception)
            {
                ret = null;
            }
            return ret;
        }

        private void Section_ViewPropertyChanged(Renmevik.Model.Presenter.IPresenterItemSection section, int viewIndex, string propertyName)
        {
            // For a view already tracked this re-snapshots only when the document object changed;
            // for a view not yet tracked it creates the first entry.
            if (propertyName == "DrawingDocument")
            {
                if (!m_ignoreDrawingDocumentChanged)
                    SetCheckPoint(viewIndex);
            }
            else if (propertyName == "DrawingDocument_SetCheckPoint")
            {
                // A forced snapshot of this one view, taken even while "DrawingDocument" events
                // are being ignored.
                RetakeCheckPoint(viewIndex);
            }
        }

        #endregion
    }
}
