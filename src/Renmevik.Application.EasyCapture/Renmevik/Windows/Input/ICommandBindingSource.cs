using System.Windows.Input;

namespace Renmevik.Windows.Input
{
    /// <summary>
    /// A view that holds command bindings of its own, which the command routing asks for the binding
    /// of a command.
    /// </summary>
    public interface ICommandBindingSource
    {
        CommandBinding FindBinding(ICommand command);
    }
}
