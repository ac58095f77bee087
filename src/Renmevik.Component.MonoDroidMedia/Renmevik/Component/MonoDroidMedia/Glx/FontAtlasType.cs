namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The pixel format of a font atlas: one alpha byte per pixel for plain glyphs, full colour
    /// for symbols and emoji.
    /// </summary>
    public enum FontAtlasType
    {
        Alpha8,
        RGBA8888,
    }
}
