/*
 * Drives tree-based browsing for a remote organizer by changing the presenter context's navigation
 * context and navigation manager. Commands bound in the constructor call the navigation methods.
 * Each method checks its Can… method, changes the path, header or current tree, then calls
 * DisplayNavigation. That call either lists the groups of the new level or switches the organizer
 * to browsing. Init must run before any other member, since nearly every property goes through
 * m_presenterContext. Event subscriptions wait for FollowNavigation, on the first navigation or
 * activation. From then on they keep the tree list, its current-tree flags and the command states
 * up to date.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Organizer.Resources;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Navigation mode of a remote organizer: the channel's navigation trees (from the navigation
    /// settings), and the groups of the current level of the presenter context's navigation
    /// context. A tree starts at its first level; going forward into a group adds it to the path
    /// and goes to the next level, and after the last level the organizer browses the videos of
    /// the path; going back drops the path from the given item.
    /// </summary>
    public class NavigationViewModel : OrganizerModuleViewModelBase, INavigationViewModel
    {
        /// <summary>
        /// Page size of the group lister's paging.
        /// </summary>
        private const long NAVIGATION_GROUP_PER_PAGE = 60;

        private readonly IRemoteOrganizerViewModel m_organizerViewModel;
        private IPresenterContext m_presenterContext;
        private RemoteNavigationGroupListerViewModel m_navigationGroupListerViewModel;
        private readonly ObservableCollection<NavigationTreeDefinitionViewModel> m_navigationTreeIndexList = new ObservableCollection<NavigationTreeDefinitionViewModel>();
        /// <summary>
        /// Keeps FollowNavigation from adding the handlers more than once.
        /// </summary>
        private bool m_isFollowingNavigation;

        public NavigationViewModel(IRemoteOrganizerViewModel organizerViewModel)
        {
            m_organizerViewModel = Guard.ArgumentNull("organizerViewModel", organizerViewModel);

            // Parameters are cast with as, so a parameter of another type becomes null.
            // CanNavigateForward refuses null, while NavigateRoot treats null as the current or
            // default tree.
            AddLocalCommandBinding(NavigateForwardCommand,
                (sender, e) => { NavigateForward(e.Parameter as NavigationGroupViewModel); e.Handled = true; },
                (sender, e) => { e.CanExecute = CanNavigateForward(e.Parameter as NavigationGroupViewModel); });
            // A NavigationPathItem parameter goes back to that item. Any other parameter, null
            // included, goes back one level.
            AddLocalCommandBinding(NavigateBackCommand,
                (sender, e) => { if (e.Parameter is NavigationPathItem) NavigateBack((NavigationPathItem)e.Parameter); else NavigateBack(); e.Handled = true; },
                (sender, e) => { e.CanExecute = e.Parameter is NavigationPathItem ? CanNavigateBack((NavigationPathItem)e.Parameter) : CanNavigateBack(); });
            AddLocalCommandBinding(NavigateRootCommand,
                (sender, e) => { NavigateRoot(e.Parameter as NavigationTreeDefinition); e.Handled = true; },
                (sender, e) => { e.CanExecute = CanNavigateRoot(e.Parameter as NavigationTreeDefinition); });
        }

        #region Init

        /// <summary>
        /// The groups come from the presenter context's navigation group retriever; the trees
        /// follow the navigation settings.
        /// </summary>
        public void Init(OrganizerInitParams organizerInitParams)
        {
            m_presenterContext = organizerInitParams.PresenterContext;

            // A new lister, paging and retriever are built on each Init call. The lister gets the
            // presenter context before its retriever.
            m_navigationGroupListerViewModel = new RemoteNavigationGroupListerViewModel();
            m_navigationGroupListerViewModel.PagingViewModel = new PagingViewModel(m_navigationGroupListerViewModel, NAVIGATION_GROUP_PER_PAGE);
            m_navigationGroupListerViewModel.InitPresenterContext(m_presenterContext);
            m_navigationGroupListerViewModel.InitNavigationGroupListDataRetriever(m_presenterContext.LibraryDataRetrieverFactory.CreateNavigationGroupListDataRetriever());
        }

        /// <summary>
        /// The navigation manager and the search context come with the presenter context's Init,
        /// after the organizer's: they are followed from the first navigation or activation on.
        /// </summary>
        private void FollowNavigation()
        {
            if (m_isFollowingNavigation)
                return;

            m_isFollowingNavigation = true;
            // All three sources are reached through m_presenterContext, so this works only after
            // Init. UpdateNavigationTreeIndexList then fills the list from whatever the settings
            // already hold.
            NavigationManager.PropertyChanged += NavigationManager_PropertyChanged;
            NavigationManager.NavigationSettings.PropertyChanged += NavigationSettings_PropertyChanged;
            NavigationContext.PropertyChanged += NavigationContext_PropertyChanged;
            UpdateNavigationTreeIndexList();
        }

        #endregion

        #region Properties

        public ICommand NavigateForwardCommand { get { return OrganizerCommands.NavigateForwardCommand; } }
        public ICommand NavigateBackCommand { get { return OrganizerCommands.NavigateBackCommand; } }
        public ICommand NavigateRootCommand { get { return OrganizerCommands.NavigateRootCommand; } }

        public IPresenterContext PresenterContext { get { return m_presenterContext; } }
        public INavigationGroupListerViewModel NavigationGroupListerViewModel { get { return m_navigationGroupListerViewModel; } }
        public NavigationContext NavigationContext { get { return m_presenterContext.SearchContext.NavigationContext; } }
        public NavigationTreeDefinition CurrentNavigationTree { get { return NavigationManager.CurrentNavigationTree; } }

        public NavigationHeader PreviousNavigationHeader
        {
            // The header of the last path item, the level the user came from. Null while the path
            // is empty.
            get { return NavigationContext.NavigationPath.Count > 0 ? NavigationContext.NavigationPath[NavigationContext.NavigationPath.Count - 1].NavigationHeader : null; }
        }

        public ObservableCollection<NavigationTreeDefinitionViewModel> NavigationTreeIndexList { get { return m_navigationTreeIndexList; } }

        public bool IsRetrievingNavigationTreeIndexList
        {
            get { return NavigationManager.NavigationSettings.IsRetrievingNavigationDefinitionTreeList; }
        }

        private INavigationManager NavigationManager { get { return m_presenterContext.NavigationManager; } }

        #endregion

        #region Navigation

        /// <summary>
        /// A group of a level that has a header: its topic is added to the path.
        /// </summary>
        public bool CanNavigateForward(NavigationGroupViewModel navigationGroup)
        {
            // An empty keyword header means the path is past the last level, where there are no
            // groups to open.
            return navigationGroup != null && !IsFrozen && !NavigationContext.NavigationHeader.KeywordHeader.IsEmpty;
        }

        public void NavigateForward(NavigationGroupViewModel navigationGroup)
        {
            if (!CanNavigateForward(navigationGroup))
                return;

            NavigationTreeDefinition tree = CurrentNavigationTree;
            // Example: at NavigationLevel 0 in a tree of 3 levels, nextLevel is 1 and the header
            // is built from Levels[1]. At level 2, nextLevel 3 is not below Count 3, so no header
            // is passed, just as with no tree or no levels.
            int nextLevel = NavigationContext.NavigationPath.NavigationLevel + 1;
            NavigationHeader nextHeader = tree != null && tree.Levels != null && nextLevel < tree.Levels.Count ? new NavigationHeader(tree.Levels[nextLevel]) : null;
            NavigationContext.GoNavigationPathForward(navigationGroup.GroupTopic, nextHeader);
            DisplayNavigation();
        }

        public bool CanNavigateBack()
        {
            return NavigationContext.NavigationPath.Count > 0 && !IsFrozen;
        }

        public void NavigateBack()
        {
            // Going back one level means going back to the last item of the path.
            if (CanNavigateBack())
                NavigateBack(NavigationContext.NavigationPath[NavigationContext.NavigationPath.Count - 1]);
        }

        public bool CanNavigateBack(NavigationPathItem navigationPathItem)
        {
            return navigationPathItem != null && !IsFrozen && NavigationContext.NavigationPath.Contains(navigationPathItem);
        }

        public void NavigateBack(NavigationPathItem navigationPathItem)
        {
            if (!CanNavigateBack(navigationPathItem))
                return;

            // The item must be in the path, which CanNavigateBack checks. What is kept of the path
            // around it is up to the navigation context.
            NavigationContext.NavigateBack(navigationPathItem);
            DisplayNavigation();
        }

        public bool CanNavigateRoot(NavigationTreeDefinition navigationTree)
        {
            return !IsFrozen && GetRootNavigationTree(navigationTree) != null;
        }

        public void NavigateRoot(NavigationTreeDefinition navigationTree)
        {
            if (!CanNavigateRoot(navigationTree))
                return;

            NavigationTreeDefinition tree = GetRootNavigationTree(navigationTree);
            // The tree is made current before the path is reset, and the reset header is built
            // from that same tree, so the first level shown belongs to it.
            NavigationManager.CurrentNavigationTree = tree;
            NavigationContext.ResetNavigationPath(NavigationHeader.CreateDefaultNavigationHeader(tree));
            DisplayNavigation();
        }

        /// <summary>
        /// Without a tree, the current one, else the channel's default tree.
        /// </summary>
        private NavigationTreeDefinition GetRootNavigationTree(NavigationTreeDefinition navigationTree)
        {
            // A null argument falls back to the current tree, then to the channel default.
            // CanNavigateRoot is false only when frozen or when all three are null.
            return navigationTree ?? CurrentNavigationTree ?? NavigationManager.NavigationSettings.DefaultNavigationTreeDefinition;
        }

        public void NavigateToDefault()
        {
            NavigateRoot(NavigationManager.NavigationSettings.DefaultNavigationTreeDefinition);
        }

        /// <summary>
        /// No tree and no navigation: the videos of the whole channel.
        /// </summary>
        public void NavigateToAllVideos()
        {
            NavigationManager.CurrentNavigationTree = null;
            NavigationContext.ResetNavigationPathAndHeader(NavigationHeader.NavigationSourceEnum.DocumentNavigationSource, false);
            DisplayNavigation();
        }

        public bool IsCurrentNavigationTree(NavigationTreeDefinition navigationTreeDefinition)
        {
            return CurrentNavigationTree == navigationTreeDefinition;
        }

        public bool LoadNavigationContext(NavigationContext navigationContext)
        {
            // Returns false only for null. Any other context is applied to the current one and
            // displayed.
            if (navigationContext == null)
                return false;

            NavigationContext.UpdateNavigationPathAndHeader(navigationContext);
            DisplayNavigation();
            return true;
        }

        /// <summary>
        /// A level with a header lists its groups; past the last level, the organizer in
        /// navigation mode browses the videos of the path.
        /// </summary>
        private void DisplayNavigation()
        {
            // Called here as well as on activation, so navigation started by a command or by
            // LoadNavigationContext also begins following the events.
            FollowNavigation();
            if (!NavigationContext.NavigationHeader.KeywordHeader.IsEmpty)
            {
                // The lister is reset before it displays content, so the new level's groups are
                // fetched afresh instead of showing the previous level's items and page.
                m_navigationGroupListerViewModel.Reset();
                m_navigationGroupListerViewModel.DisplayContent();
            }
            else if (m_organizerViewModel.IsOrganizerModeNavigation)
            {
                // Only in navigation mode; otherwise the organizer's mode is left as it is.
                m_organizerViewModel.EnterOrganizerMode(OrganizerModeEnum.Browsing);
                m_organizerViewModel.Refresh();
            }
        }

        #endregion

        #region IOrganizerModuleViewModel

        /// <summary>
        /// The activation retrieves the channel's trees when there are none yet, and shows the
        /// current level: past the last level, the level before; with no navigation, the root of
        /// the default tree.
        /// </summary>
        public override void Activate(bool isActivated)
        {
            base.Activate(isActivated);
            if (!isActivated)
            {
                // On deactivation only the group lister is deactivated; the event subscriptions
                // stay in place.
                m_navigationGroupListerViewModel.Activate(false);
                return;
            }

            FollowNavigation();
            // A retrieval starts only when there is no tree list and none is running. When the
            // list arrives, NavigationSettings_PropertyChanged rebuilds the tree list and shows
            // the level. If a retrieval is already running, ShowCurrentLevel runs right away with
            // the present state.
            if (!NavigationManager.NavigationSettings.HasNavigationTreeDefinitionList && !IsRetrievingNavigationTreeIndexList)
                NavigationManager.NavigationSettings.RetrieveNavigationTreeDefinitionList();
            else
                ShowCurrentLevel();
        }

        private void ShowCurrentLevel()
        {
            // There are three cases. A level with a header reactivates the lister. Past the last
            // level with a non-empty path, the view goes back one level. Otherwise it starts at
            // the root of the default tree.
            if (!NavigationContext.NavigationHeader.KeywordHeader.IsEmpty)
                m_navigationGroupListerViewModel.Activate(true);
            else if (CanNavigateBack())
                NavigateBack();
            else
                NavigateToDefault();
        }

        #endregion

        #region Events

        private void UpdateNavigationTreeIndexList()
        {
            // Rebuilt from scratch each time, and left empty while the settings hold no tree list.
            m_navigationTreeIndexList.Clear();
            INavigationSettings navigationSettings = NavigationManager.NavigationSettings;
            if (!navigationSettings.HasNavigationTreeDefinitionList)
                return;

            // The "all videos" root entry comes first, then one entry per tree, each flagged if it
            // is the current tree. For example, 2 trees give 3 entries.
            m_navigationTreeIndexList.Add(new NavigationTreeDefinitionRootViewModel(OrganizerViewModelStrings.IDS_NAVIGATION_ALL_VIDEOS, NavigateRootCommand));
            foreach (NavigationTreeDefinition navigationTree in navigationSettings.NavigationTreeDefinitionList)
                m_navigationTreeIndexList.Add(new NavigationTreeDefinitionViewModel(navigationTree, NavigateRootCommand) { IsCurrentNavigationTree = IsCurrentNavigationTree(navigationTree) });
        }

        private void NavigationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "NavigationTreeDefinitionList"))
            {
                UpdateNavigationTreeIndexList();
                // Only an activated module shows the level, because showing it can navigate or
                // switch the organizer's mode.
                if (IsActivated)
                    ShowCurrentLevel();
            }
            else if (BindableObject.IsProperty(sender, e, "IsRetrievingNavigationDefinitionTreeList"))
            {
                RaisePropertyChanged("IsRetrievingNavigationTreeIndexList");
            }
        }

        private void NavigationManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "CurrentNavigationTree"))
            {
                // The root entry is skipped. Its definition is null, so IsCurrentNavigationTree
                // would flag it whenever no tree is current.
                foreach (NavigationTreeDefinitionViewModel navigationTreeViewModel in m_navigationTreeIndexList.Where(t => !t.IsRoot))
                    navigationTreeViewModel.IsCurrentNavigationTree = IsCurrentNavigationTree(navigationTreeViewModel.NavigationTreeDefinition);
                RaisePropertyChanged("CurrentNavigationTree");
                RaiseCanExecuteChanged(NavigateRootCommand);
            }
        }

        private void NavigationContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked: any context change may move the path, so the
            // path-derived properties and both back and forward commands are re-evaluated.
            RaisePropertyChanged("NavigationContext");
            RaisePropertyChanged("PreviousNavigationHeader");
            RaiseCanExecuteChanged(NavigateBackCommand);
            RaiseCanExecuteChanged(NavigateForwardCommand);
        }

        #endregion
    }
}
