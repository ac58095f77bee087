namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Where a LocalShareItem stands in getting the share link of its item.
    /// </summary>
    public enum State
    {
        None,
        /// <summary>No item, or an item with no content reference to share.</summary>
        Empty,
        Processing,
        /// <summary>The share link has been asked for.</summary>
        Content_Retrieving,
        /// <summary>The share link is in ShareCode.</summary>
        Ready,
        /// <summary>The link could not be had.</summary>
        Error,
    }
}
