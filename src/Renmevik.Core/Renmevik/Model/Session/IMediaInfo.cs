/*
 * Contract for one media file's path, size and existence, with a settable track index and synch
 * offset, and an Init that takes an optional context defaulting to null.
 */
namespace Renmevik.Model.Session
{
    public interface IMediaInfo
    {
        bool IsInfoRetrieved { get; }
        bool FileExists { get; }
        bool IsPathRooted { get; }
        long SizeInBytes { get; }
        string MediaPath { get; }
        string Filename { get; }
        int TrackIndex { get; set; }
        long SynchOffset { get; set; }
        void Init(object context = null);
    }
}
