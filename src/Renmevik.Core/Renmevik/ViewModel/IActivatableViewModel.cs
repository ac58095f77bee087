/*
 * Contract for view models whose activated state is set through Activate.
 */
namespace Renmevik.ViewModel
{
    public interface IActivatableViewModel
    {
        bool IsActivated { get; }
        void Activate(bool isActivated);
    }
}
