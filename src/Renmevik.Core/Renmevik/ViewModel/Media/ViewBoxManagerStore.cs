using System.Collections.Generic;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Keeps the view box state (original view box, zoom and center) of each section view of the
    /// player, so that going back to a section view restores how it was zoomed.
    /// </summary>
    internal class ViewBoxManagerStore
    {
        /// <summary>
        /// The key of a section view; null when there is no section.
        /// </summary>
        public string ComputeKey(int sectionIndex, int viewIndex)
        {
            if(sectionIndex < 0 || viewIndex < 0)
                return null;
            return sectionIndex + "/" + viewIndex;
        }

        /// <summary>
        /// The entry starts from the drawing document's view box, or, when it has none, from the
        /// view box of the media (a medialess view may have neither).
        /// </summary>
        public void CreateEntryIfRequired(string key, IDocument drawingDocument, MediaProperties mediaProperties)
        {
            if(key == null || m_entries.ContainsKey(key))
                return;

            Rect2 viewBox = new Rect2(false);
            if(drawingDocument != null)
                viewBox = drawingDocument.ViewBox;
            if(!viewBox.IsValid && mediaProperties != null)
                viewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(mediaProperties);

            var entry = new ViewBoxManager();
            entry.OriginalViewBox = viewBox;
            m_entries[key] = entry;
        }

        public void Save(string key, IViewBoxManager viewBoxManager)
        {
            if(key == null || viewBoxManager == null)
                return;
            m_entries[key] = (IViewBoxManager)viewBoxManager.Clone();
        }

        /// <summary>
        /// The view port and stretch mode stay those of the player's view box manager.
        /// </summary>
        public void Load(string key, IViewBoxManager viewBoxManager)
        {
            IViewBoxManager entry;
            if(key == null || viewBoxManager == null || !m_entries.TryGetValue(key, out entry))
                return;
            viewBoxManager.OriginalViewBox = entry.OriginalViewBox;
            viewBoxManager.SetZoom(entry.ViewBoxCenter, entry.ZoomFactor, true);
        }

        private readonly Dictionary<string, IViewBoxManager> m_entries = new Dictionary<string, IViewBoxManager>();
    }
}
