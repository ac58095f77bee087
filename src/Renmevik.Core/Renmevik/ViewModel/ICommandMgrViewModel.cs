/*
 * Service view model contract that executes and queries commands by name, lists command names
 * overall or per context, and returns or searches WPF CommandBinding objects by command name.
 */
using Renmevik.ViewModel;
using System.Collections.Generic;
using System.Windows.Input;

namespace Renmevik.ViewModel
{
    public interface ICommandMgrViewModel : IServiceViewModel
    {
        void Execute(string commandName, object parameter);
        bool CanExecute(string commandName, object parameter);
        List<string> GetAllAvailableCommandNames();
        List<string> GetAvailableCommandNames(string context);

        IEnumerable<CommandBinding> GetAllCommandBindings();
        CommandBinding FindCommandBinding(IEnumerable<CommandBinding> commandBindings, string commandName);
    }
}
