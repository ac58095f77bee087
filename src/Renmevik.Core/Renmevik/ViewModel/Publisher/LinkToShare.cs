namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Whose link a LocalShareItem stands for. The platform's share service has one link per
    /// content, which the item asks for whatever the value; the value tells the share page what
    /// the link is.
    /// </summary>
    public enum LinkToShare
    {
        /// <summary>The link of the content's owner (a publication the user has just made).</summary>
        Owner,
    }
}
