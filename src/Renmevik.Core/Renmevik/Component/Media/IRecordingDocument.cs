using System.Collections.Generic;

namespace Renmevik.Component.Media
{
    #region Public interfaces

    public interface IRecordingDocument
    {
        // Maximum recording duration (in frames).
        // If the recording duration reaches this limit, a RecordingStopped is automatically triggered.
        // A zero value means no limit.
        long MaxRecordingDuration { get; set; }

        /// <summary>
        /// Destination files keyed by an int index.
        /// </summary>
        IDictionary<int, RecordingDestFileDescriptor> DestFileDescriptorMap { get; }
        ThumbnailDescriptor ThumbnailDescriptor { get; set; }
    }

    #endregion
}
