namespace Renmevik.Library
{
    /// <summary>
    /// Old legacy kind of drawing document interface
    /// </summary>
    public interface IDrawingDocument : Base.IDrawingDocument
    {
        /// <summary>
        /// Base.IDrawingDocument is a distinct type in the Base namespace. This interface only
        /// exposes it.
        /// </summary>
        Base.IDrawingDocument Document { get; }
    }
}
