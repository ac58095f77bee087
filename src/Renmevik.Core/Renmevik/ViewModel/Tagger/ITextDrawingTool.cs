namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// Factorization of the text formatting properties of tools
    /// </summary>
    public interface ITextDrawingTool
    {
        /// <summary>
        /// Gets or sets the text attribute.
        /// </summary>
        /// <value>
        /// The text attribute.
        /// </value>
        Model.Drawing.TextAttribute TextAttribute { get; set; }
    }
}
