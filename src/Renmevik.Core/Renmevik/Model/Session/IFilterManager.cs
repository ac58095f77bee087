/*
 * Contract pairing NotifyFiltersModified with the FiltersModified event that subscribers listen
 * to.
 */
namespace Renmevik.Model.Session
{
    public interface IFilterManager
    {
        void NotifyFiltersModified();
        event FiltersModifiedHandler FiltersModified;
    }
}
