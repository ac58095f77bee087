/*
 * Change-notifying contract for anything with a settable expanded flag.
 */
using System.ComponentModel;

namespace Renmevik.ViewModel
{
    public interface IExpandable : INotifyPropertyChanged
    {
        bool IsExpanded { get ; set ; }
    }
}
