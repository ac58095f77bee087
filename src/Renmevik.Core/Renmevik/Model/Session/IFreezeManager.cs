/*
 * Contract for freezing and unfreezing by context, where CombinedFreezeContext exposes the active
 * contexts as one int that HasAtLeastOneFreezeContext tests.
 */
namespace Renmevik.Model.Session
{
    public interface IFreezeManager
    {
        void Freeze(FreezeContext freezeContext);
        void Unfreeze(FreezeContext freezeContext);
        int CombinedFreezeContext { get; }
        bool HasAtLeastOneFreezeContext(int combinedFreezeContext);
        event FreezeContextChangedHandler FreezeContextChanged;
    }
}
