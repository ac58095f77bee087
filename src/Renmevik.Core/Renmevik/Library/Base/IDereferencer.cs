namespace Renmevik.Library.Base
{
    /// <summary>
    /// Passed along with the parent when a drawing document is attached; the owners pass none.
    /// </summary>
    public interface IDereferencer
    {
    }
}
