/*
 * Holds a view's index, drawing document and thumbnail path, and declares an integer-keyed
 * dictionary type whose values are these views.
 */
using System.Collections.Generic;

using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    public class SectorView
    {
        public int ViewIndex { get; set; }
        public IDocument DrawingDocument { get; set; }
        public string ThumbnailPath { get; set; }
    }

    public class SectorViewMap : Dictionary<int, SectorView>
    {
    }
}
