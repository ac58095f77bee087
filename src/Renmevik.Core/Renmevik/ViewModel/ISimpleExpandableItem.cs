/*
 * Contract for a settable item of type T, with no expand flag.
 */
namespace Renmevik.ViewModel
{
    public interface ISimpleExpandableItem<T>
    {
        T Item { get; set; }
    }
}
