using System;
using System.Windows.Input;

namespace Renmevik.Windows.Input
{
    /// <summary>
    /// The routed command of the command catalogues: WPF's RoutedCommand whose CanExecuteChanged
    /// can be raised on demand (through the command manager, which WPF's RoutedCommand listens to).
    /// </summary>
    public class RoutedCommand : System.Windows.Input.RoutedCommand, IRaiseCanExecuteChanged
    {
        public RoutedCommand(string name, Type ownerType)
            : base(name, ownerType)
        {
        }

        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
