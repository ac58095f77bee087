// Stands in for Android.Media.MediaExtractor (Mono.Android, android.media.MediaExtractor): the
// platform demuxer. There is none here: opening a source throws NotSupportedException, and an
// extractor with no source has no tracks and no samples.
using System;
using System.Collections.Generic;
using Java.Nio;

namespace Android.Media
{
    public enum MediaExtractorSeekTo
    {
        PreviousSync = 0,
        NextSync = 1,
        ClosestSync = 2,
    }

    [Flags]
    public enum MediaExtractorSampleFlags
    {
        None = 0,
        SyncFrame = 1,
        Encrypted = 2,
    }

    public sealed partial class MediaExtractor : Java.Lang.Object
    {
        public void SetDataSource(string path)
        {
            throw new NotSupportedException("MediaExtractor: no media framework on this machine");
        }

        public void SetDataSource(string path, IDictionary<string, string> headers)
        {
            SetDataSource(path);
        }

        public void SetDataSource(Android.Content.Context context, Android.Net.Uri uri, IDictionary<string, string> headers)
        {
            SetDataSource(uri == null ? null : uri.ToString());
        }

        public int TrackCount
        {
            get { return 0; }
        }

        public int SampleTrackIndex
        {
            get { return -1; }
        }

        public long SampleTime
        {
            get { return -1; }
        }

        public MediaExtractorSampleFlags SampleFlags
        {
            get { return MediaExtractorSampleFlags.None; }
        }

        /// <summary>
        /// Whether the network cache holds the source up to its end; there is no cache here.
        /// </summary>
        public bool HasCacheReachedEndOfStream
        {
            get { return false; }
        }

        public long CachedDuration
        {
            get { return -1; }
        }

        public MediaFormat GetTrackFormat(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public void SelectTrack(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public void UnselectTrack(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public void SeekTo(long timeUs, MediaExtractorSeekTo mode)
        {
        }

        public bool Advance()
        {
            return false;
        }

        public int ReadSampleData(ByteBuffer byteBuf, int offset)
        {
            return -1;
        }

        public void Release()
        {
        }
    }
}
