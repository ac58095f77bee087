// Stands in for Android.Media.MediaMetadataRetriever with its Option and MetadataKey enums
// (Mono.Android, android.media.MediaMetadataRetriever). There is no media framework here: setting
// a source throws NotSupportedException.
using System;

namespace Android.Media
{
    public enum Option
    {
        PreviousSync = 0,
        NextSync = 1,
        ClosestSync = 2,
        Closest = 3,
    }

    public enum MetadataKey
    {
        Duration = 9,
        VideoWidth = 18,
        VideoHeight = 19,
        VideoRotation = 24,
    }

    public partial class MediaMetadataRetriever : Java.Lang.Object
    {
        public void SetDataSource(string path)
        {
            throw new NotSupportedException("MediaMetadataRetriever: no media framework on this machine");
        }

        public void SetDataSource(Android.Content.Context context, Android.Net.Uri uri)
        {
            SetDataSource(uri == null ? null : uri.ToString());
        }

        public string ExtractMetadata(MetadataKey keyCode)
        {
            return null;
        }

        public Android.Graphics.Bitmap GetFrameAtTime(long timeUs, Option option)
        {
            return null;
        }

        public void Release()
        {
        }
    }
}
