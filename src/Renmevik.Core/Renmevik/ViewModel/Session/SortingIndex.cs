/*
 * Plain bindable entry: a sort command with its parameter, and flags marking the first and last
 * position.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    public sealed class SortingIndex
    {
        // Actions

        public ICommand SortCommand { get; set; }

        public object SortCommandParameter { get; set; }

        // Bindings

        public bool IsFirst { get; set; }
        public bool IsLast { get; set; }
    }
}
