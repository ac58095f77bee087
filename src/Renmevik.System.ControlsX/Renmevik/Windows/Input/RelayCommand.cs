using System;
using System.Windows.Input;

namespace Renmevik.Windows.Input
{
    /// <summary>
    /// A command that runs a delegate, enabled while its can-execute delegate says so.
    /// </summary>
    public class RelayCommand : ICommand, IRaiseCanExecuteChanged
    {
        private readonly Action m_execute;
        private readonly Func<bool> m_canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return (m_canExecute == null || m_canExecute());
        }

        public void Execute(object parameter)
        {
            m_execute();
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
