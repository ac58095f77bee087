/*
 * Adds a settable item of type T to the expandable contract.
 */
namespace Renmevik.ViewModel
{
    public interface IExpandableItem<T> : IExpandable
    {
        T Item { get; set; }
    }
}
