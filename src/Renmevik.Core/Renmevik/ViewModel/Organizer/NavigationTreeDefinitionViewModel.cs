/*
 * Wraps one tree definition as an entry of a tree list, with its label, a current-tree flag the
 * owner sets, and the shared navigate-to-root command. The root subclass passes a null definition.
 * It therefore overrides Label with its own text and reports IsRoot, while the base Label falls
 * back to an empty string for a null definition. The command is only handed out here; this class
 * never runs it.
 */
using System.Windows.Input;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// One navigation tree of the channel, as the organizer offers it to navigate.
    /// </summary>
    public class NavigationTreeDefinitionViewModel : ViewModelBase, INavigationTreeDefinitionViewModel
    {
        private readonly NavigationTreeDefinition m_navigationTreeDefinition;
        private readonly ICommand m_navigateRootCommand;
        /// <summary>
        /// Set from outside when the current tree changes. Each set raises the change, even when
        /// the value stays the same.
        /// </summary>
        private bool m_isCurrentNavigationTree;

        public NavigationTreeDefinitionViewModel(NavigationTreeDefinition navigationTreeDefinition, ICommand navigateRootCommand)
        {
            m_navigationTreeDefinition = navigationTreeDefinition;
            m_navigateRootCommand = navigateRootCommand;
        }

        public NavigationTreeDefinition NavigationTreeDefinition
        {
            get { return m_navigationTreeDefinition; }
        }

        public virtual string Label
        {
            // A null definition, as in the root entry, gives an empty label instead of throwing.
            get { return m_navigationTreeDefinition != null ? m_navigationTreeDefinition.Name : string.Empty; }
        }

        public bool IsCurrentNavigationTree
        {
            get { return m_isCurrentNavigationTree; }
            set
            {
                m_isCurrentNavigationTree = value;
                RaisePropertyChanged("IsCurrentNavigationTree");
            }
        }

        public virtual bool IsRoot
        {
            get { return false; }
        }

        public ICommand NavigateRootCommand
        {
            get { return m_navigateRootCommand; }
        }
    }

    /// <summary>
    /// The entry above the navigation trees ("all videos"): it has no tree definition.
    /// </summary>
    public class NavigationTreeDefinitionRootViewModel : NavigationTreeDefinitionViewModel
    {
        /// <summary>
        /// Used instead of a tree name, since the root entry has no definition.
        /// </summary>
        private readonly string m_label;

        public NavigationTreeDefinitionRootViewModel(string label, ICommand navigateRootCommand)
            : base(null, navigateRootCommand)
        {
            m_label = label;
        }

        public override string Label
        {
            get { return m_label; }
        }

        public override bool IsRoot
        {
            get { return true; }
        }
    }
}
