/*
 * Declares the view model of one navigation tree definition. It wraps the model object, gives a
 * label and a root flag, holds a settable current-tree flag, and offers a command to navigate to
 * the root.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// ViewModel of a NavigationTreeDefinition.
    /// </summary>
    public interface INavigationTreeDefinitionViewModel : INotifyPropertyChanged
    {
        // Model
        NavigationTreeDefinition NavigationTreeDefinition { get; }

        // Properties
        string Label { get; }
        bool IsCurrentNavigationTree { get; set; }
        bool IsRoot { get; }

        // Navigation commands
        ICommand NavigateRootCommand { get; }
    }
}
