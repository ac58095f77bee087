namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The outcome of drawing one glyph into a font atlas bitmap.
    /// </summary>
    public enum DrawCharToBitmapResult
    {
        Success,
        CharHasZeroWidth,
        CharRejected,
        BitmapFull,
    }
}
