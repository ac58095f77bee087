/*
 * Contract for objects exposing a settable frozen flag named IsFrozen.
 */
namespace Renmevik.ViewModel
{
    public interface IFreezableViewModel
    {
        bool IsFrozen { get; set; }
    }
}
