/*
 * Plain settable record for one view of a section: index, track, media and preview paths, sync
 * offset, cue range, media-less flag, drawing document and thumbnail. SectionViewMap is an
 * int-keyed dictionary of these records.
 */
using System.Collections.Generic;

namespace Renmevik.Model.Presenter
{
    public class SectionView
    {
        public int ViewIndex { get; set; }

        public int TrackId { get; set; }

        public Renmevik.Library.Base.MediaProperties MediaProperties { get; set; }

        public string MediaPath { get; set; }

        public string PreviewPath { get; set; }

        public string PDPreviewPath { get; set; }

        public long SyncOffset { get; set; }

        public long CueIn { get; set; }

        public long CueOut { get; set; }

        public bool IsMedialess { get; set; }

        public Renmevik.Model.Drawing.IDocument DrawingDocument { get; set; }

        public string ThumbnailPath { get; set; }
    }

    public class SectionViewMap : Dictionary<int, SectionView>
    {
    }
}
