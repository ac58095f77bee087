namespace Renmevik.Library.Base
{
    /// <summary>
    /// A DCPReference seen without its setters.
    /// </summary>
    public interface IReadOnlyDCPReference
    {
    }
}
