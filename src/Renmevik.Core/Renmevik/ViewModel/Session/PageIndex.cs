/*
 * Plain holder for one entry of a page-navigation strip: its label, the command to run with its
 * parameter, and first/last flags.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    public sealed class PageIndex
    {
        public string Label { get; internal set; }
        public ICommand SelectPageCommand { get; internal set; }
        public object SelectPageCommandParameter { get; internal set; }
        public bool IsFirst { get; internal set; }
        public bool IsLast { get; internal set; }
    }
}
