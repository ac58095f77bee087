/*
 * Contract for retrievers holding cached data that callers can discard on demand.
 */
namespace Renmevik.Model.Session
{
    public interface IDataRetrieverCache
    {
        void ClearCache();
    }
}
