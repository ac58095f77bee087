using System.Windows.Input;

namespace Renmevik.Windows.Input
{
    /// <summary>
    /// A provider of global and local command bindings that a view adds to, and later removes from,
    /// its own CommandBindingCollection.
    /// </summary>
    public interface ICommandBinding
    {
        void AddGlobalCommandsTo(CommandBindingCollection context);
        void AddLocalCommandsTo(CommandBindingCollection context);
        void RemoveGlobalCommandsFrom(CommandBindingCollection context);
        void RemoveLocalCommandsFrom(CommandBindingCollection context);

        void RaiseAllCanExecuteChanged();
    }
}
