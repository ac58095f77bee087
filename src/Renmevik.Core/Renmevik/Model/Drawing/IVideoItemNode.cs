namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A library item that is also a frame. DeviceTrackReferenceId is set only at runtime.
    /// </summary>
    public interface IVideoItemNode : ILibraryItemNode, IFrame
    {
        /// <summary>
        /// The device track reference id is the Id of the grouped video item that
        /// is used by another device track in the same document
        /// NOT PERSISTENT
        /// </summary>
        int DeviceTrackReferenceId { get; set; }
    }
}
