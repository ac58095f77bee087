/*
 * Contract for view models that can enter and leave an editing mode.
 */
namespace Renmevik.ViewModel
{
    public interface IEditableViewModel
    {
        bool IsInEditingMode { get; }
        void EnterEditingMode();
        void LeaveEditingMode();
    }
}
