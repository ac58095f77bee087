/*
 * Defines a data graph shape: a box between two animated corners with a list of data channels,
 * text styling, past and future durations, and a sync button whose rendered box is stored on the
 * node. The two flag enums hold options and cache state for each channel.
 */
using System;
using System.Collections.ObjectModel;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    [Flags]
    public enum DataGraphChannelFlags
    {
        /// <summary>
        /// Each value is its own bit, so options combine. For example, Enabled | ApplyAutoDataRange
        /// is 0x0003.
        /// </summary>
        Enabled                     = 0x0001,
        ApplyAutoDataRange          = 0x0002,
        ValueScalePlacementLeft     = 0x0004,
        ValueScalePlacementRight    = 0x0008
    }

    [Flags]
    public enum DataGraphChannelTempFlags
    {
        OffsetModified =    0x00000001,
        ResetCache =        0x00000002
    }

    public interface IDataGraph : IShape
    {
        IData<Vector2> P0 { get; set; }
        IData<Vector2> P1 { get; set; }

        void AddChannel(DataGraphChannel channel);
        int ChannelCount { get; }
        ReadOnlyCollection<DataGraphChannel> Channels { get; }

        TextAttribute TextAttribute { get; set; }

        long PastDuration { get; set; }
        long FutureDuration { get; set; }

        string SyncButtonText { get; set; }
        TextAttribute SyncButtonTextAttribute { get; set; }
        /// <summary>
        /// HitTestRectVisitor reads this box to let the sync button be picked as special zone 0.
        /// </summary>
        Rect2 RenderedSyncButtonBoundingBox { get; set; }
    }
}
