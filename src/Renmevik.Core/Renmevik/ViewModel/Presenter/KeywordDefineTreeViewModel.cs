/*
 * Presents the keywords of a document or segment keyword manager as an editable tree and sends
 * each edit back to the manager through the holder. Init stores the presenter context and holder,
 * subscribes to the holder's retrieved, updated and error events for the chosen manager type, and
 * tries to build the tree; nothing is built until Activate(true). Create, rename, delete, promote
 * and option changes save the expanded and selected keywords, mark an update as running and call
 * the holder. The holder's updated or retrieved event then sets a flag, GetKeywordManager re-reads
 * the manager, and BuildKeywordTree rebuilds the tree, restores the saved state and clears the
 * flags. A retrieve and an update are kept from overlapping by the guards in the Set* helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Session.Resources;
using Renmevik.ViewModel.Presenter.Resources;
using KeywordManager = Renmevik.Model.Session.KeywordManager;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Filters, FlatFilters, SelectedFilter, the busy-state overloads and local command bindings
    /// used below belong to FilterTreeViewModelBase; this class decides when and in what order they
    /// are used.
    /// </summary>
    public class KeywordDefineTreeViewModel : FilterTreeViewModelBase, IKeywordDefineTreeViewModel
    {
        /// <summary>
        /// Edit set passed to Init, read back through FilterEditSet; it stays OrganizerSet until
        /// Init runs.
        /// </summary>
        private FilterEditSetEnum m_filterEditSet;
        /// <summary>
        /// Supplies the keyword manager and raises the retrieved, updated and error events; methods
        /// that need it throw MemberNullException when it is still null.
        /// </summary>
        private IKeywordManagerHolder m_keywordManagerHolder;
        /// <summary>
        /// Chooses the Document or Segment variant of each holder call; every switch on it falls
        /// back to Document for any other value.
        /// </summary>
        private KeywordManagerType m_keywordManagerType;
        /// <summary>
        /// Manager the tree is built from. The InitDocument/InitSegment methods reset it to null
        /// before asking the holder, so null after a fetch means the holder had none to give.
        /// </summary>
        private KeywordManager m_keywordManager;
        /// <summary>
        /// Set by the retrieved event and cleared in BuildKeywordTree. SetDataRetrieved refuses to
        /// set it while an update is flagged or running, and SetDataUpdated does the same the other
        /// way, so at most one of these two flags is true.
        /// </summary>
        private bool m_keywordManagerRetrieved;
        /// <summary>
        /// Set by the updated event and cleared in BuildKeywordTree; if the tab is inactive it
        /// stays set, so the next Activate(true) rebuilds the tree through GetKeywordManager.
        /// </summary>
        private bool m_keywordManagerUpdated;
        /// <summary>
        /// Tab state; GetKeywordManager and RetrieveKeywordManager do nothing while it is false.
        /// </summary>
        private bool m_isActivated;
        /// <summary>
        /// Keyword to reselect after the next rebuild, not the live selection (that is
        /// SelectedKeyword); ApplySavedKeywordTreeState consumes it and sets it back to null.
        /// </summary>
        private Keyword m_selectedKeyword;
        /// <summary>
        /// Keywords to re-expand after the next rebuild, filled by SaveKeywordTreeState and emptied
        /// by ApplySavedKeywordTreeState.
        /// </summary>
        private KeywordList m_expandedKeywordList;
        /// <summary>
        /// Mirrors whether the selected keyword is part of the template: 1 when it is, 0 when it is
        /// not.
        /// </summary>
        private int m_switchKeywordAsPartOfTemplateState;
        /// <summary>
        /// Set by MoveKeywordToRoot so the PromotedKeyword branch of OnFiltersPropertyChanged drops
        /// the saved selection; it is cleared only inside that branch's confirmed path.
        /// </summary>
        private bool m_isMovingKeywordToRoot;

        /// <summary>
        /// Leaves holder, manager and context unset; Init must follow before a tree can be built,
        /// but the commands are bound here so their CanExecute handlers are in place from
        /// construction.
        /// </summary>
        public KeywordDefineTreeViewModel()
        {
            m_filterEditSet = FilterEditSetEnum.OrganizerSet;
            m_keywordManagerHolder = null;
            m_keywordManager = null;
            m_keywordManagerRetrieved = false;
            m_keywordManagerUpdated = false;
            m_isActivated = false;
            m_selectedKeyword = null;
            m_expandedKeywordList = new KeywordList();
            m_switchKeywordAsPartOfTemplateState = 0;
            m_isMovingKeywordToRoot = false;

            // Initialize command bindings
            this.InitCommandBindings();
        }

        #region ICreateKeywordCommand Members

        /// <summary>
        /// The command properties hand out the shared PresenterCommands instances;
        /// InitCommandBindings ties each one to this instance's Execute and CanExecute handlers.
        /// </summary>
        public ICommand CreateKeywordCommand
        {
            get { return PresenterCommands.CreateKeywordCommand; }
        }
        /// <summary>
        /// Creation is queued on the dispatcher instead of running inline, unlike the other Execute
        /// handlers, so it happens after the current command routing returns.
        /// </summary>
        private void CreateKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            BindableObject.Dispatcher.BeginInvoke((Action)delegate() { this.CreateKeyword(); });
        }
        private void CreateKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanCreateKeyword;
        }

        #endregion ICreateKeywordCommand Members

        #region IEditKeywordCommand Members

        public ICommand EditKeywordCommand
        {
            get { return PresenterCommands.EditKeywordCommand; }
        }
        private void EditKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Only switches the selected item into in-place editing; the rename reaches the
            // manager later through the EditedName branch of OnFiltersPropertyChanged.
            this.EditKeyword();
        }
        private void EditKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanEditKeyword;
        }

        #endregion IEditKeywordCommand Members

        #region IDeleteKeywordCommand Members

        public ICommand DeleteKeywordCommand
        {
            get { return PresenterCommands.DeleteKeywordCommand; }
        }
        private void DeleteKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.DeleteKeyword();
        }
        private void DeleteKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanDeleteKeyword;
        }

        #endregion IDeleteKeywordCommand Members

        #region IMoveKeywordToRootCommand Members

        public ICommand MoveKeywordToRootCommand
        {
            get { return PresenterCommands.MoveKeywordToRootCommand; }
        }
        private void MoveKeywordToRoot_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.MoveKeywordToRoot();
        }
        private void MoveKeywordToRoot_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanMoveKeywordToRoot;
        }

        #endregion IMoveKeywordToRootCommand Members

        #region ISwitchKeywordAsPartOfTemplateCommand Members

        public ICommand SwitchKeywordAsPartOfTemplateCommand
        {
            get { return PresenterCommands.SwitchKeywordAsPartOfTemplateCommand; }
        }
        private void SwitchKeywordAsPartOfTemplate_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.SwitchKeywordAsPartOfTemplate();
        }
        private void SwitchKeywordAsPartOfTemplate_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanSwitchKeywordAsPartOfTemplate;
        }

        #endregion ISwitchKeywordAsPartOfTemplateCommand Members

        #region IDeleteUnassignedKeywordsCommand Members

        public ICommand DeleteUnassignedKeywordsCommand
        {
            get { return PresenterCommands.DeleteUnassignedKeywordsCommand; }
        }
        private void DeleteUnassignedKeywords_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.DeleteUnassignedKeywords();
        }
        private void DeleteUnassignedKeywords_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanDeleteUnassignedKeywords;
        }

        #endregion IDeleteUnassignedKeywordsCommand Members

        #region IKeywordDefineTreeViewModel Members

        public FilterEditSetEnum FilterEditSet
        {
            get { return m_filterEditSet; }
        }

        /// <summary>
        /// True only when Init was given KeywordManagerType.Document; a segment manager makes it
        /// false.
        /// </summary>
        public bool IsKeywordManagerTypeDocument
        {
            get { return m_keywordManagerType == KeywordManagerType.Document; }
        }

        /// <summary>
        /// Each keyword view model receives this value when it is constructed in InitKeywordTree or
        /// GetOrAddKeyword, so a change in rights shows in the items only after the next rebuild.
        /// </summary>
        public bool IsSwitchKeywordAsPartOfTemplateVisible
        {
            get
            {
                // No channel info available
                if (UserChannelRights == null)
                    return false;

                return this.IsKeywordManagerTypeDocument && UserChannelRights.CanModifyKeywordOption;
            }
        }

        /// <summary>
        /// The selection must be a real keyword that is not in creation, and shallow enough: a
        /// keyword at Level 3 may get a child, while Level 4 or deeper disables the command.
        /// </summary>
        public bool CanCreateKeyword
        {
            get
            {
                return this.SelectedKeyword != null
                    && !this.SelectedKeyword.IsRootDropping
                    && !this.SelectedKeyword.IsRootCreating
                    && !this.SelectedKeyword.IsCreating
                    && this.SelectedKeyword.Level < 4;
            }
        }

        /// <summary>
        /// Unlike the other checks this one does not exclude the root-dropping item by itself; it
        /// relies on IsNameEditable and only rules out the creating items.
        /// </summary>
        public bool CanEditKeyword
        {
            get
            {
                return this.SelectedKeyword != null
                    && this.SelectedKeyword.IsNameEditable
                    && !this.SelectedKeyword.IsRootCreating
                    && !this.SelectedKeyword.IsCreating;
            }
        }

        /// <summary>
        /// Any real keyword may be deleted, with or without children; the two placeholder items and
        /// an item still being created are excluded.
        /// </summary>
        public bool CanDeleteKeyword
        {
            get
            {
                return this.SelectedKeyword != null
                    && !this.SelectedKeyword.IsRootDropping
                    && !this.SelectedKeyword.IsRootCreating
                    && !this.SelectedKeyword.IsCreating;
            }
        }

        /// <summary>
        /// A keyword without a parent is already at root level, so HasParent is required in
        /// addition to the usual placeholder and creation exclusions.
        /// </summary>
        public bool CanMoveKeywordToRoot
        {
            get
            {
                return this.SelectedKeyword != null
                    && !this.SelectedKeyword.IsRootDropping
                    && !this.SelectedKeyword.IsRootCreating
                    && !this.SelectedKeyword.IsCreating
                    && this.SelectedKeyword.HasParent;
            }
        }

        /// <summary>
        /// Only root-level keywords qualify. The last clause reduces to HasChildren or
        /// IsPartOfTemplate, so a childless root keyword can be switched off the template but not
        /// onto it; a root keyword with children can be switched either way.
        /// </summary>
        public bool CanSwitchKeywordAsPartOfTemplate
        {
            get
            {
                return this.SelectedKeyword != null
                    && !this.SelectedKeyword.IsRootDropping
                    && !this.SelectedKeyword.IsRootCreating
                    && !this.SelectedKeyword.IsCreating
                    && !this.SelectedKeyword.HasParent
                    && (this.SelectedKeyword.HasChildren || (this.SelectedKeyword.IsPartOfTemplate && !this.SelectedKeyword.HasChildren));
            }
        }

        /// <summary>
        /// Always enabled; the user decides through the confirmation in DeleteUnassignedKeywords.
        /// </summary>
        public bool CanDeleteUnassignedKeywords
        {
            get { return true; }
        }

        public int SwitchKeywordAsPartOfTemplateState
        {
            get { return m_switchKeywordAsPartOfTemplateState; }
            // Raises the change on every assignment, including when the value does not change.
            set
            {
                m_switchKeywordAsPartOfTemplateState = value;
                RaisePropertyChanged("SwitchKeywordAsPartOfTemplateState");
            }
        }

        /// <summary>
        /// Order matters: the context and holder must be in place before GetKeywordManager, which
        /// needs the holder and, when active, builds a tree from its manager.
        /// </summary>
        public void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, KeywordManagerType keywordManagerType)
        {
            m_filterEditSet = filterEditSet;

            this.InitPresenterContext(presenterContext);

            this.InitKeywordManagerHolder(keywordManagerHolder, keywordManagerType);

            // Hook up to own property changes
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnKeywordDefineTreeViewModelPropertyChanged);

            // Try to initialize immediately the keyword tree
            this.GetKeywordManager();
        }

        /// <summary>
        /// Adds an unnamed child under the selected keyword, selects it and opens it for naming;
        /// the manager is not touched until the name is committed in OnFiltersPropertyChanged.
        /// </summary>
        public void CreateKeyword()
        {
            if (this.SelectedKeyword != null)
            {
                // A null result means no child was created and the method ends without changing
                // selection or expansion.
                IKeywordDefineViewModel newChildVM = this.SelectedKeyword.CreateNewChild(string.Empty);
                if (newChildVM != null)
                {
                    // Expand parent ...
                    newChildVM.Parent.ExpandCollapse(true);

                    // ... beginning of the creation process (new filters do not suffer from retrieving/updating operations)
                    newChildVM.IsCreating = true;

                    // Fill expanded keyword and selected keyword lists to reselect the current filter and expand
                    // its hierarchy after the keyword tree rebuild.
                    m_selectedKeyword = newChildVM.Keyword;
                    // The flat list is rebuilt first so ApplySavedKeywordTreeState can find the
                    // new child and select it; if the child is not found there, the selection is
                    // reset and the in-place edit below is skipped.
                    this.SetFlatFilters();
                    this.ApplySavedKeywordTreeState();

                    // Edit the new child in-place
                    if (this.SelectedKeyword != null)
                        this.SelectedKeyword.IsEditing = true;
                }
            }
        }

        public void EditKeyword()
        {
            if (this.SelectedKeyword != null)
                this.SelectedKeyword.IsEditing = true;
        }

        /// <summary>
        /// Chooses the confirmation text by navigation use: a keyword that a navigation tree uses,
        /// or whose parent is used while the keyword is that parent's only child, gets the
        /// navigation warning; any other keyword gets the plain delete prompt.
        /// </summary>
        public void DeleteKeyword()
        {
            if (this.SelectedKeyword != null)
            {
                bool confirmDelete = false;

                if (this.IsKeywordUsedInNavigation(this.SelectedKeyword))
                {
                    confirmDelete = this.ConfirmDeleteIfUsedInNavigation();
                }
                else if (this.IsKeywordParentUsedInNavigation(this.SelectedKeyword))
                {
                    confirmDelete = this.ConfirmDeleteIfUsedInNavigation();
                }
                else
                {
                    confirmDelete = this.ConfirmDeleteSelectedKeyword();
                }

                // The neighbour chosen by GetSelectedKeywordAfterDelete is saved before the delete
                // request, because once the manager reports the update the tree is rebuilt without
                // the deleted keyword.
                if (confirmDelete)
                {
                    // Deleting operation under progress (retrieving/updating operations are frozen)
                    this.SetIsUpdatingData(true);

                    // Fill expanded keyword and selected keyword lists to reselect the current filter and expand its
                    // hierarchy after the keyword tree rebuild.
                    this.SaveKeywordTreeState(this.GetSelectedKeywordAfterDelete(), false);

                    // Deleting operation
                    this.KeywordManagerDeleteKeywordTree(this.SelectedKeyword.Keyword);
                }
            }
        }

        /// <summary>
        /// Only flags the move and asks the view model to promote itself with no new parent; saving
        /// state, confirming and calling the manager all happen in the PromotedKeyword branch of
        /// OnFiltersPropertyChanged.
        /// </summary>
        public void MoveKeywordToRoot()
        {
            if (this.SelectedKeyword != null)
            {
                m_isMovingKeywordToRoot = true;
                // The flag is set first so it is already set when the PromotedKeyword change
                // reaches OnFiltersPropertyChanged.
                this.SelectedKeyword.PromoteKeyword(null);
            }
        }

        /// <summary>
        /// Changing IsPartOfTemplate on the view model is what persists the switch: the
        /// IsPartOfTemplate branch of OnFiltersPropertyChanged sends the item's Required value to
        /// the manager.
        /// </summary>
        public void SwitchKeywordAsPartOfTemplate()
        {
            if (this.SelectedKeyword != null)
            {
                this.SelectedKeyword.IsPartOfTemplate = !this.SelectedKeyword.IsPartOfTemplate;
                this.SwitchKeywordAsPartOfTemplateState = this.SelectedKeyword.IsPartOfTemplate ? 1 : 0;
            }
        }

        /// <summary>
        /// Unlike single deletion, no neighbour is computed: the current selection is saved as is
        /// and is simply not reselected if the manager removes it.
        /// </summary>
        public void DeleteUnassignedKeywords()
        {
            if (this.ConfirmDeleteUnassignedKeywords())
            {
                // Deleting operation under progress (retrieving/updating operations are frozen)
                this.SetIsUpdatingData(true);

                // Fill expanded keyword and selected keyword lists to reselect the current filter and expand its
                // hierarchy after the keyword tree rebuild.
                this.SaveKeywordTreeState(this.SelectedKeyword == null ? null : this.SelectedKeyword.Keyword, false);

                // Deleting unassigned operation
                this.KeywordManagerDeleteUnassignedKeywords();
            }
        }

        #endregion IKeywordDefineTreeViewModel Members

        #region IRefreshableViewModel Members

        // Can Refresh condition
        public bool CanRefresh
        {
            // Refresh is refused while the tab is inactive or while a retrieve or update is marked
            // as running, so a manual refresh cannot overlap either operation.
            get { return this.IsActivated && !this.IsRetrievingData && !this.IsUpdatingData; }
        }

        // On refresh, retrieve again the data
        public void Refresh()
        {
            // Starts a new retrieve through the holder; the tree is rebuilt later, when the
            // retrieved event arrives.
            if (this.CanRefresh)
                this.RetrieveKeywordManager();
        }

        #endregion IRefreshableViewModel Members

        #region IActivatableViewModel Members

        public bool IsActivated
        {
            get { return m_isActivated; }
        }

        /// <summary>
        /// Acts only on a real change of state. On deactivation GetKeywordManager does nothing,
        /// since it checks IsActivated, which is already false.
        /// </summary>
        public void Activate(bool isActive)
        {
            if (m_isActivated != isActive)
            {
                m_isActivated = isActive;

                // Try to initialize the keyword tree when tab activated
                this.GetKeywordManager();

                // Init user channel rights here only because tab activation is always called before any command
                // can be executed by the user
                this.InitUserChannelRights(isActive);

                // Visibility depends on the current user's rights
                RaisePropertyChanged("IsSwitchKeywordAsPartOfTemplateVisible");
            }
        }

        #endregion IActivatableViewModel Members

        #region FilterTreeViewModelBase overrides

        /// <summary>
        /// Reacts to three kinds of change raised by keyword items: a committed name (creation or
        /// rename), a promotion (new parent or root), and a template or required option.
        /// </summary>
        protected override void OnFiltersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "EditedName"))
            {
                // Edited keyword
                IKeywordDefineViewModel editedKeywordVM = sender as IKeywordDefineViewModel;
                // Name changes are ignored while nothing is selected, because the saved state
                // below is read from the selection.
                if (editedKeywordVM != null && this.SelectedKeyword != null)
                {
                    // New-item branch: an empty name cancels the creation, any other name adds the
                    // keyword to the manager. The parent of a child being created is selected
                    // before the tree state is saved.
                    if (editedKeywordVM.IsRootCreating || editedKeywordVM.IsCreating)
                    {
                        // Select parent
                        if (editedKeywordVM.IsCreating && editedKeywordVM.HasParent)
                            editedKeywordVM.Parent.IsSelected = true;

                        // Fill expanded keyword and selected keyword lists to reselect the current filter and expand
                        // its hierarchy after the keyword tree rebuild.
                        this.SaveKeywordTreeState(this.SelectedKeyword.EditedKeyword, this.SelectedKeyword.IsExpanded);

                        // Only the view model is removed, without a manager call, because the
                        // keyword was never added.
                        if (string.IsNullOrEmpty(editedKeywordVM.EditedName))
                        {
                            // Cancelling filter creation
                            editedKeywordVM.IsCreating = false;

                            // Remove ViewModel
                            IKeywordDefineViewModel parentKeywordVM = editedKeywordVM.Parent as IKeywordDefineViewModel;
                            if (parentKeywordVM != null)
                            {
                                parentKeywordVM.Children.Remove(editedKeywordVM);

                                // Reselect the current filter and expand its hierarchy after the keyword tree rebuild
                                m_selectedKeyword = parentKeywordVM.Keyword;
                                this.SetFlatFilters();
                                this.ApplySavedKeywordTreeState();
                            }
                        }
                        else
                        {
                            // Creating operation under progress (retrieving/updating operations are frozen)
                            this.SetIsUpdatingData(true);

                            // Adding operation (CanWriteKeywordManager supposed to be true)
                            this.KeywordManagerAddKeyword(editedKeywordVM.EditedKeyword);
                        }
                    }
                    else if (!editedKeywordVM.EditedName.Equals(editedKeywordVM.Name))
                    {
                        // Requesting modifying operation
                        bool confirmModify = false;

                        // Rename branch, reached only when EditedName differs from Name. Only the
                        // keyword's own navigation use is checked here, not its parent's as in
                        // deletion; the prefix change moves the keyword together with everything
                        // under it.
                        if (this.IsKeywordUsedInNavigation(editedKeywordVM))
                        {
                            confirmModify = this.ConfirmModifyIfUsedInNavigation();
                        }
                        else
                        {
                            confirmModify = true;
                        }

                        if (confirmModify)
                        {
                            // Modifying operation under progress (retrieving/updating operations are frozen)
                            this.SetIsUpdatingData(true);

                            // Fill expanded keyword and selected keyword lists to reselect the current filter and expand its
                            // hierarchy after the keyword tree rebuild.
                            this.SaveKeywordTreeState(this.SelectedKeyword.EditedKeyword, this.SelectedKeyword.IsExpanded);

                            // Modifying operation (CanWriteKeywordManager supposed to be true)
                            this.KeywordManagerModifyKeywordPrefix(editedKeywordVM.Keyword, editedKeywordVM.EditedKeyword);
                        }

                        // Cleared whether the rename was confirmed or declined, so a declined
                        // rename leaves the item with its old name.
                        editedKeywordVM.EditedName = string.Empty;
                    }
                }
            }
            else if (BindableObject.IsProperty(sender, e, "PromotedKeyword"))
            {
                // Promoted keyword
                IKeywordDefineViewModel promotedKeywordVM = sender as IKeywordDefineViewModel;
                // Promotion asks for confirmation under the same navigation rules as deletion; the
                // keyword and its subtree move by rewriting their prefix from Keyword to
                // PromotedKeyword.
                if (promotedKeywordVM != null)
                {
                    bool confirmModify = false;

                    if (this.IsKeywordUsedInNavigation(promotedKeywordVM))
                    {
                        confirmModify = this.ConfirmModifyIfUsedInNavigation();
                    }
                    else if (this.IsKeywordParentUsedInNavigation(promotedKeywordVM))
                    {
                        confirmModify = this.ConfirmModifyIfUsedInNavigation();
                    }
                    else
                    {
                        confirmModify = true;
                    }

                    // Order inside the confirmed path: save state with the promoted keyword as the
                    // selection, drop that selection for a move to root, reset a template keyword
                    // to NotRequired under its old name, then change the prefix.
                    if (confirmModify)
                    {
                        // Promoting operation under progress (retrieving/updating operations are frozen)
                        this.SetIsUpdatingData(true);

                        // Fill expanded keyword and selected keyword lists to reselect the current filter and expand its
                        // hierarchy after the keyword tree rebuild.
                        this.SaveKeywordTreeState(promotedKeywordVM.PromotedKeyword, promotedKeywordVM.IsExpanded);

                        // After a move to root no keyword is reselected, so
                        // ApplySavedKeywordTreeState ends by resetting the selection.
                        if (m_isMovingKeywordToRoot)
                        {
                            m_selectedKeyword = null;
                            m_isMovingKeywordToRoot = false;
                        }

                        // If the keyword is part of the template, then reset its option to not required
                        if (promotedKeywordVM.IsPartOfTemplate)
                            this.KeywordManagerSetOptions(promotedKeywordVM.Keyword, KMKeyword.RequiredEnum.NotRequired);

                        // Promoting operation (CanWriteKeywordManager supposed to be true)
                        this.KeywordManagerModifyKeywordPrefix(promotedKeywordVM.Keyword, promotedKeywordVM.PromotedKeyword);
                    }
                }
            }
            else if (BindableObject.IsProperty(sender, e, "IsPartOfTemplate") || BindableObject.IsProperty(sender, e, "IsRequired"))
            {
                // Partial keyword
                IKeywordDefineViewModel partialKeywordVM = sender as IKeywordDefineViewModel;
                // Option changes need no confirmation; the item's current Required value is
                // written as is, and its expansion is kept across the rebuild.
                if (partialKeywordVM != null)
                {
                    // Setting operation under progress (retrieving/updating operations are frozen)
                    this.SetIsUpdatingData(true);

                    // Fill expanded keyword and selected keyword lists to reselect the current filter and expand its
                    // hierarchy after the keyword tree rebuild.
                    this.SaveKeywordTreeState(partialKeywordVM.Keyword, partialKeywordVM.IsExpanded);

                    // Setting operation (CanWriteKeywordManager supposed to be true)
                    this.KeywordManagerSetOptions(partialKeywordVM.Keyword, partialKeywordVM.Required);
                }
            }
        }
        #endregion FilterTreeViewModelBase overrides

        #region Private properties

        // Selected keyword from the keyword tree
        private IKeywordDefineViewModel SelectedKeyword
        {
            // Null when nothing is selected or the selection is not a keyword define view model.
            get { return this.SelectedFilter as IKeywordDefineViewModel; }
        }

        private FilterSourceEnum FilterSource
        {
            get
            {
                // Segment type maps to SegmentKeyword; Document or any other value maps to
                // DocumentKeyword.
                return m_keywordManagerType.Equals(KeywordManagerType.Segment) ? FilterSourceEnum.SegmentKeyword : FilterSourceEnum.DocumentKeyword;
            }
        }

        #endregion Private properties

        #region Private methods

        /// <summary>
        /// Each of the six commands gets an Execute handler that calls the public method and a
        /// CanExecute handler that reads the matching Can property.
        /// </summary>
        private void InitCommandBindings()
        {
            this.AddLocalCommandBinding(
               PresenterCommands.CreateKeywordCommand,
               new ExecutedRoutedEventHandler(this.CreateKeyword_Execute),
               new CanExecuteRoutedEventHandler(this.CreateKeyword_CanExecute)
               );

            this.AddLocalCommandBinding(
               PresenterCommands.EditKeywordCommand,
               new ExecutedRoutedEventHandler(this.EditKeyword_Execute),
               new CanExecuteRoutedEventHandler(this.EditKeyword_CanExecute)
               );

            this.AddLocalCommandBinding(
               PresenterCommands.DeleteKeywordCommand,
               new ExecutedRoutedEventHandler(this.DeleteKeyword_Execute),
               new CanExecuteRoutedEventHandler(this.DeleteKeyword_CanExecute)
               );

            this.AddLocalCommandBinding(
               PresenterCommands.MoveKeywordToRootCommand,
               new ExecutedRoutedEventHandler(this.MoveKeywordToRoot_Execute),
               new CanExecuteRoutedEventHandler(this.MoveKeywordToRoot_CanExecute)
               );

            this.AddLocalCommandBinding(
               PresenterCommands.SwitchKeywordAsPartOfTemplateCommand,
               new ExecutedRoutedEventHandler(this.SwitchKeywordAsPartOfTemplate_Execute),
               new CanExecuteRoutedEventHandler(this.SwitchKeywordAsPartOfTemplate_CanExecute)
               );

            this.AddLocalCommandBinding(
               PresenterCommands.DeleteUnassignedKeywordsCommand,
               new ExecutedRoutedEventHandler(this.DeleteUnassignedKeywords_Execute),
               new CanExecuteRoutedEventHandler(this.DeleteUnassignedKeywords_CanExecute)
               );
        }

        private void InitPresenterContext(IPresenterContext presenterContext)
        {
            // A null context is rejected through Guard before it is stored.
            Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);

            this.PresenterContext = presenterContext;
        }

        /// <summary>
        /// Also called again with a new holder and type; raising both properties lets bindings see
        /// a type change such as a switch between document and segment managers.
        /// </summary>
        private void InitKeywordManagerHolder(IKeywordManagerHolder keywordManagerHolder, KeywordManagerType keywordManagerType)
        {
            Guard.ArgumentNull<IKeywordManagerHolder>("keywordManagerHolder", keywordManagerHolder);

            m_keywordManagerHolder = keywordManagerHolder;
            m_keywordManagerType = keywordManagerType;

            // In case of session reset
            this.RaisePropertyChanged("IsKeywordManagerTypeDocument");
            this.RaisePropertyChanged("IsSwitchKeywordAsPartOfTemplateVisible");

            // Subscribes to only one family of events, so a segment tree never reacts to document
            // manager changes and the other way round.
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    this.InitDocumentKeywordManagerHolder();
                    return;

                case KeywordManagerType.Segment:
                    this.InitSegmentKeywordManagerHolder();
                    return;
            }

            // By default init document keyword manager holder
            this.InitDocumentKeywordManagerHolder();
        }

        /// <summary>
        /// All four handlers are shared with the segment subscription; they tell the two sources
        /// apart only through m_keywordManagerType.
        /// </summary>
        private void InitDocumentKeywordManagerHolder()
        {
            if (m_keywordManagerHolder == null)
                throw new MemberNullException("m_keywordManagerHolder");

            // Hook up to KeywordManagerRetrieved event
            m_keywordManagerHolder.DocumentKeywordManagerRetrieved += this.OnKeywordManagerRetrieved;

            // Hook up to KeywordManagerRetrieveError event
            m_keywordManagerHolder.DocumentKeywordManagerRetrieveError += this.OnKeywordManagerRetrieveError;

            // Hook up to KeywordManagerUpdated event
            m_keywordManagerHolder.DocumentKeywordManagerUpdated += this.OnKeywordManagerUpdated;

            // Hook up to KeywordManagerUpdateError event
            m_keywordManagerHolder.DocumentKeywordManagerUpdateError += this.OnKeywordManagerUpdateError;
        }

        private void InitSegmentKeywordManagerHolder()
        {
            if (m_keywordManagerHolder == null)
                throw new MemberNullException("m_keywordManagerHolder");

            // Hook up to KeywordManagerRetrieved event
            m_keywordManagerHolder.SegmentKeywordManagerRetrieved += this.OnKeywordManagerRetrieved;

            // Hook up to KeywordManagerRetrieveError event
            m_keywordManagerHolder.SegmentKeywordManagerRetrieveError += this.OnKeywordManagerRetrieveError;

            // Hook up to KeywordManagerUpdated event
            m_keywordManagerHolder.SegmentKeywordManagerUpdated += this.OnKeywordManagerUpdated;

            // Hook up to KeywordManagerUpdateError event
            m_keywordManagerHolder.SegmentKeywordManagerUpdateError += this.OnKeywordManagerUpdateError;
        }

        /// <summary>
        /// Re-reads the manager from the holder without starting a retrieve; when the holder has
        /// none, m_keywordManager ends up null.
        /// </summary>
        private void InitKeywordManager()
        {
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    this.InitDocumentKeywordManager();
                    return;

                case KeywordManagerType.Segment:
                    this.InitSegmentKeywordManager();
                    return;
            }

            // By default init document keyword manager
            this.InitDocumentKeywordManager();
        }

        private void InitDocumentKeywordManager()
        {
            if (m_keywordManagerHolder == null)
                throw new MemberNullException("m_keywordManagerHolder");

            m_keywordManager = null;

            // The holder's Get method returns whether a manager is available; only then is the
            // holder's property read.
            if (m_keywordManagerHolder.GetDocumentKeywordManager())
                m_keywordManager = m_keywordManagerHolder.DocumentKeywordManager;
        }

        private void InitSegmentKeywordManager()
        {
            if (m_keywordManagerHolder == null)
                throw new MemberNullException("m_keywordManagerHolder");

            m_keywordManager = null;

            if (m_keywordManagerHolder.GetSegmentKeywordManager())
                m_keywordManager = m_keywordManagerHolder.SegmentKeywordManager;
        }

        /// <summary>
        /// Runs only while active, and only when there is no manager yet or a retrieve or update
        /// has just been flagged; otherwise the current tree is kept as is.
        /// </summary>
        private void GetKeywordManager()
        {
            if (this.IsActivated)
            {
                if (m_keywordManager == null || m_keywordManagerRetrieved || m_keywordManagerUpdated)
                {
                    // Try (again) to get keyword manager
                    this.InitKeywordManager();

                    // With no manager, the state is only marked as retrieving; the tree is built
                    // when the holder's retrieved event leads back here.
                    if (m_keywordManager == null)
                    {
                        // If not yet available, then retrieve keyword manager
                        this.SetIsRetrievingData(true);
                    }
                    else
                    {
                        // The flag set by the event is mirrored into the matching busy state
                        // unless it is already set. The tree build is then delayed by 200 ms on
                        // the dispatcher, and BuildKeywordTree is what clears both.
                        if (m_keywordManagerRetrieved && !this.IsRetrievingData)
                        {
                            // When keyword manager is the result of a retrieving operation, then start retrieving operation
                            this.SetIsRetrievingData(true);
                        }
                        else if (m_keywordManagerUpdated && !this.IsUpdatingData)
                        {
                            // When keyword manager is the result of an updating operation, then start updating operation
                            this.SetIsUpdatingData(true);
                        }

                        // Postpone keyword tree init until the end of method execution to let keyword tree state setting updated
                        BindableObject.Dispatcher.TimedInvoke(200, new Action(() => this.BuildKeywordTree()));
                    }
                }
            }
        }

        /// <summary>
        /// Runs from the delayed dispatcher call in GetKeywordManager; the busy states stay on
        /// until the tree has been rebuilt from the current manager.
        /// </summary>
        private void BuildKeywordTree()
        {
            this.InitKeywordTree();

            // Each flag is cleared before its busy state: SetIsRetrievingData and
            // SetIsUpdatingData check the other operation's flag, and clearing the retrieved flag
            // first lets the update block below end its busy state.
            if (m_keywordManagerRetrieved)
            {
                this.SetDataRetrieved(false);
                this.SetIsRetrievingData(false);
            }

            if (m_keywordManagerUpdated)
            {
                this.SetDataUpdated(false);
                this.SetIsUpdatingData(false);
            }

            // Notify that keyword filters (all or updated ones) are available
            this.RaisePropertyChanged("HasFilters");
        }

        /// <summary>
        /// Throws when no holder is set even while inactive; when active it marks the retrieve as
        /// running before asking the holder.
        /// </summary>
        private void RetrieveKeywordManager()
        {
            if (m_keywordManagerHolder == null)
                throw new MemberNullException("m_keywordManagerHolder");

            if (this.IsActivated)
            {
                this.SetIsRetrievingData(true);

                switch (m_keywordManagerType)
                {
                    case KeywordManagerType.Document:
                        m_keywordManagerHolder.RetrieveDocumentKeywordManager();
                        return;

                    case KeywordManagerType.Segment:
                        m_keywordManagerHolder.RetrieveSegmentKeywordManager();
                        return;
                }
                
                // By default retrieve document keyword manager
                m_keywordManagerHolder.RetrieveDocumentKeywordManager();
            }
        }

        /// <summary>
        /// Ignored while an update is flagged or running, so a retrieve can neither start nor end
        /// its freeze in the middle of an update; CanRefresh is re-raised only when the state is
        /// actually passed on.
        /// </summary>
        private void SetIsRetrievingData(bool isRetrievingData)
        {
            if (!m_keywordManagerUpdated && !this.IsUpdatingData)
            {
                this.SetIsRetrievingData(isRetrievingData, FreezeContext.RetrievingKeywordManager);

                // Notify that Refresh properties can change their value now or after retrieving operation end.
                this.RaisePropertyChanged("CanRefresh");
            }
        }

        /// <summary>
        /// Mirror of SetIsRetrievingData: ignored while a retrieve is flagged or running, so an
        /// edit started during a retrieve does not get the updating freeze.
        /// </summary>
        private void SetIsUpdatingData(bool isUpdatingData)
        {
            if (!m_keywordManagerRetrieved && !this.IsRetrievingData)
            {
                this.SetIsUpdatingData(isUpdatingData, FreezeContext.UpdatingKeywordManager);

                // Notify that Refresh properties can change their value now or after updating operation end.
                this.RaisePropertyChanged("CanRefresh");
            }
        }

        /// <summary>
        /// Passing false always clears the flag; passing true sets it only when no update is
        /// flagged or running.
        /// </summary>
        private void SetDataRetrieved(bool isDataRetrieved)
        {
            if (isDataRetrieved && !m_keywordManagerUpdated && !this.IsUpdatingData)
                m_keywordManagerRetrieved = true;
            else
                m_keywordManagerRetrieved = false;
        }

        /// <summary>
        /// Passing false always clears the flag; passing true sets it only when no retrieve is
        /// flagged or running.
        /// </summary>
        private void SetDataUpdated(bool isDataUpdated)
        {
            if (isDataUpdated && !m_keywordManagerRetrieved && !this.IsRetrievingData)
                m_keywordManagerUpdated = true;
            else
                m_keywordManagerUpdated = false;
        }

        /// <summary>
        /// Rebuilds Filters from scratch: the two placeholder items first, then one path of view
        /// models per manager item, merged by name at each level.
        /// </summary>
        private void InitKeywordTree()
        {
            if (m_keywordManager == null)
                throw new MemberNullException("m_keywordManager");

            this.Filters.Clear();

            // Create viewmodel keywords and add them to keyword tree
            IKeywordDefineViewModel firstItemKeywordVM = new KeywordDefineViewModel(GetRootDroppingKeywordName(), KMKeyword.RequiredEnum.NotRequired, this.IsSwitchKeywordAsPartOfTemplateVisible, FilterTypeEnum.RootDropping, FilterSource);
            // The root-dropping and root-creating items always sit at the top of Filters, ahead of
            // every real keyword.
            this.Filters.Add(firstItemKeywordVM);

            IKeywordDefineViewModel secondItemKeywordVM = new KeywordDefineViewModel(GetKeywordCreatingHint(), KMKeyword.RequiredEnum.NotRequired, this.IsSwitchKeywordAsPartOfTemplateVisible, FilterTypeEnum.RootCreating, FilterSource);
            this.Filters.Add(secondItemKeywordVM);

            // Null and empty keywords from the manager are skipped.
            foreach (KeywordManagerItem keywordManagerItem in m_keywordManager)
            {
                Keyword keyword = keywordManagerItem.ToBaseKeyword();

                if (keyword != null && !keyword.IsEmpty)
                {
                    if (!keyword.HasMultiValues)
                    {
                        // Add keyword with one value only
                        this.GetOrAddKeyword(null, this.Filters, keyword, keywordManagerItem);
                    }
                    else
                    {
                        // Add multivalued keyword one value at a time
                        IKeywordDefineViewModel childKeywordVM = this.GetOrAddKeyword(null, this.Filters, keyword.GetHeadSubKeyword(1), keywordManagerItem);
                        // Each pass replaces the keyword with GetSubKeywordFromEnd(Count - 1) and
                        // adds the result under the previous item, going one level deeper. With
                        // Count 3 the first pass asks for 2 values and the next for 1, and the
                        // loop ends once HasMultiValues is false.
                        while (keyword.HasMultiValues)
                        {
                            keyword = keyword.GetSubKeywordFromEnd(keyword.Count - 1);
                            childKeywordVM = this.GetOrAddKeyword(childKeywordVM, childKeywordVM.Children, keyword, keywordManagerItem);
                        }
                    }
                }
            }

            // Notify the source to update the flat tree
            this.SetFlatFilters();

            // Reselect the current filter and expand its hierarchy after the keyword tree rebuild
            this.ApplySavedKeywordTreeState();
        }

        /// <summary>
        /// Finds an item by the name GetFilterName gives the keyword, or creates it, so manager
        /// items with a common prefix share the same upper view models.
        /// </summary>
        private IKeywordDefineViewModel GetOrAddKeyword(IKeywordDefineViewModel parentKeywordVM, IFilterListViewModel keywordVMList, Keyword keyword, KeywordManagerItem keywordItem)
        {
            // A null list is replaced by a new, empty list, so the lookup finds nothing and a new
            // item is created.
            if (keywordVMList == null)
                keywordVMList = new FilterListViewModel();

            string filterName = GetFilterName(keyword);

            IKeywordDefineViewModel keywordVM = keywordVMList.GetFilter(filterName) as IKeywordDefineViewModel;

            if (keywordVM == null)
            {
                KMKeyword.RequiredEnum requiredOption = KMKeyword.RequiredEnum.NotRequired;

                // The manager item's option is applied only to items created here; an item found
                // by name keeps the option it was created with.
                if (keywordItem.RequiredOption.HasValue)
                    requiredOption = keywordItem.RequiredOption.Value;

                if (parentKeywordVM != null)
                    keywordVM = parentKeywordVM.AddChild(filterName, requiredOption);
                else
                {
                    keywordVM = new KeywordDefineViewModel(filterName, requiredOption, this.IsSwitchKeywordAsPartOfTemplateVisible, FilterTypeEnum.Normal, FilterSource);
                    keywordVMList.AddUnique(keywordVM);
                }

                // New items follow the expand-all state: they open when
                // ExpandCollapseAllFilterState is 1 and stay closed for any other value.
                keywordVM.ExpandCollapse(this.ExpandCollapseAllFilterState == 1);
            }

            return keywordVM;
        }

        /// <summary>
        /// This method and the three write helpers after it pick the document or segment holder
        /// call from m_keywordManagerType. None returns a result; completion arrives as the
        /// holder's updated or update-error event.
        /// </summary>
        private void KeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    m_keywordManagerHolder.DocumentKeywordManagerSetOptions(keyword, requiredOption);
                    return;

                case KeywordManagerType.Segment:
                    m_keywordManagerHolder.SegmentKeywordManagerSetOptions(keyword, requiredOption);
                    return;
            }

            // By default modify document keyword manager option
            m_keywordManagerHolder.DocumentKeywordManagerSetOptions(keyword, requiredOption);
        }

        private void KeywordManagerAddKeyword(Keyword newKeyword)
        {
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    m_keywordManagerHolder.DocumentKeywordManagerAddKeyword(newKeyword);
                    return;

                case KeywordManagerType.Segment:
                    m_keywordManagerHolder.SegmentKeywordManagerAddKeyword(newKeyword);
                    return;
            }

            // By default add document keyword manager keyword
            m_keywordManagerHolder.DocumentKeywordManagerAddKeyword(newKeyword);
        }

        private void KeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete)
        {
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    m_keywordManagerHolder.DocumentKeywordManagerDeleteKeywordTree(keywordPrefixToDelete);
                    return;

                case KeywordManagerType.Segment:
                    m_keywordManagerHolder.SegmentKeywordManagerDeleteKeywordTree(keywordPrefixToDelete);
                    return;
            }

            // By default delete document keyword manager tree
            m_keywordManagerHolder.DocumentKeywordManagerDeleteKeywordTree(keywordPrefixToDelete);
        }

        private void KeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
        {
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    m_keywordManagerHolder.DocumentKeywordManagerModifyKeywordPrefix(oldKeywordPrefix, newKeywordPrefix);
                    return;

                case KeywordManagerType.Segment:
                    m_keywordManagerHolder.SegmentKeywordManagerModifyKeywordPrefix(oldKeywordPrefix, newKeywordPrefix);
                    return;
            }

            // By default modify document keyword manager prefix
            m_keywordManagerHolder.DocumentKeywordManagerModifyKeywordPrefix(oldKeywordPrefix, newKeywordPrefix);
        }

        private void KeywordManagerDeleteUnassignedKeywords()
        {
            // Default
            bool isUndoableDelete = false;

            // isUndoableDelete stays false on every path, so all three calls request a delete that
            // is not undoable.
            switch (m_keywordManagerType)
            {
                case KeywordManagerType.Document:
                    m_keywordManagerHolder.DocumentKeywordManagerDeleteUnassignedKeywords(isUndoableDelete);
                    return;

                case KeywordManagerType.Segment:
                    m_keywordManagerHolder.SegmentKeywordManagerDeleteUnassignedKeywords(isUndoableDelete);
                    return;
            }

            // By default delete unassigned document keyword manager keywords
            m_keywordManagerHolder.DocumentKeywordManagerDeleteUnassignedKeywords(isUndoableDelete);
        }

        /// <summary>
        /// Picks the keyword to select once the selection is deleted. With siblings A, B, C:
        /// deleting B gives C, deleting C gives B, an only child gives its parent. At root level
        /// the sibling list is Filters, so the fallback can land on a placeholder item.
        /// </summary>
        private Keyword GetSelectedKeywordAfterDelete()
        {
            if (this.SelectedFilter != null)
            {
                bool selectedFilter = false;
                IKeywordDefineViewModel otherFilter = null;

                // Before the selected item is reached, otherFilter tracks the previous sibling;
                // the first item after it overwrites that and ends the loop.
                foreach (IKeywordDefineViewModel filter in this.SelectedFilter.HasParent ? this.SelectedFilter.Parent.Children : this.Filters)
                {
                    if (selectedFilter)
                    {
                        otherFilter = filter;
                        break;
                    }

                    if (filter == this.SelectedFilter)
                        selectedFilter = true;

                    if (!selectedFilter)
                        otherFilter = filter;
                }

                if (otherFilter != null)
                    return otherFilter.Keyword;

                // Reached only when the selection has no sibling before or after it in its list.
                if (this.SelectedFilter.HasParent)
                {
                    IKeywordDefineViewModel parentKeywordVM = this.SelectedFilter.Parent as IKeywordDefineViewModel;
                    if (parentKeywordVM != null)
                        return parentKeywordVM.Keyword;
                }
            }

            return null;
        }

        /// <summary>
        /// Records the keywords as they will read after the pending operation, because the rebuilt
        /// tree will use the new names.
        /// </summary>
        private void SaveKeywordTreeState(Keyword selectedKeyword, bool addSelectedKeywordInExpandedList)
        {
            m_expandedKeywordList.Clear();

            foreach (IKeywordDefineViewModel filter in this.FlatFilters)
            {
                if (filter.IsExpanded)
                {
                    // An item being promoted is recorded under its promoted keyword and an item
                    // being renamed under its edited keyword; any other expanded item keeps its
                    // current keyword.
                    if (filter.Keyword.CompareTo(filter.PromotedKeyword) != 0)
                        m_expandedKeywordList.Add(filter.PromotedKeyword);
                    else if (filter.Keyword.CompareTo(filter.EditedKeyword) != 0)
                        m_expandedKeywordList.Add(filter.EditedKeyword);
                    else
                        m_expandedKeywordList.Add(filter.Keyword);
                }
            }

            // Save selected keyword
            m_selectedKeyword = selectedKeyword;

            // Optionally expand the selected keyword too
            if (addSelectedKeywordInExpandedList && m_selectedKeyword != null)
                m_expandedKeywordList.Add(m_selectedKeyword);
        }

        /// <summary>
        /// Walks the rebuilt flat list once, re-expanding saved keywords and reselecting the saved
        /// one; the saved state is cleared at the end, so each save is applied at most once.
        /// </summary>
        private void ApplySavedKeywordTreeState()
        {
            bool isSelected = false;

            // Matching expanded keyword
            Keyword found = null;

            // Re-expand only keyword matching when expanding
            // Re-select only keyword matching when selecting
            foreach (IKeywordDefineViewModel filter in this.FlatFilters)
            {
                if (m_expandedKeywordList.Count > 0)
                {
                    foreach (Keyword keyword in m_expandedKeywordList)
                    {
                        if (keyword.CompareTo(filter.Keyword) == 0)
                        {
                            found = keyword;
                            // Only expandable items are opened; a saved keyword whose item has no
                            // children is matched but left closed.
                            filter.IsExpanded = filter.IsExpandable;
                            break;
                        }
                    }

                    // Each match is removed so the loop can stop early once the list is empty and
                    // the selection has been handled.
                    m_expandedKeywordList.Remove(found);
                    found = null;
                }

                if (m_selectedKeyword != null && m_selectedKeyword.CompareTo(filter.Keyword) == 0)
                {
                    // In search mode the keyword is reselected only if it is found or visible
                    // anyway; otherwise it is not selected and the selection is reset below.
                    if (!this.IsInSearchMode || (this.IsInSearchMode && (filter.IsFound || filter.IsVisibleAnyway)))
                    {
                        filter.IsSelected = true;
                        isSelected = true;
                    }

                    // Cleared even when the item could not be selected, so only the first matching
                    // item is ever considered.
                    m_selectedKeyword = null;
                }

                if ((m_selectedKeyword == null) && (m_expandedKeywordList.Count <= 0))
                    break;
            }

            // When the saved keyword is missing, hidden by search or was null, the base class
            // resets the selection.
            if (!isSelected)
                this.ResetSelectedFilter();

            // Reset member variables
            m_selectedKeyword = null;
            m_expandedKeywordList.Clear();
        }

        private string GetRootDroppingKeywordName()
        {
            return PresenterCommonViewModelStrings.IDS_TxtRootDroppingKeywordName;
        }

        private string GetKeywordCreatingHint()
        {
            return PresenterCommonViewModelStrings.IDS_TxtKeywordCreatingHint;
        }

        /// <summary>
        /// Segment keywords map to the Segment search source and every other source to Document.
        /// </summary>
        private NavigationTreeDefinitionItem.SearchSourceEnum GetSearchSource(FilterSourceEnum filterSource)
        {
            return filterSource.Equals(FilterSourceEnum.SegmentKeyword) ? NavigationTreeDefinitionItem.SearchSourceEnum.Segment : NavigationTreeDefinitionItem.SearchSourceEnum.Document;
        }

        /// <summary>
        /// True when any level of any navigation tree definition equals this keyword and searches
        /// the same source; a keyword with the same name in the other source does not count.
        /// </summary>
        private bool IsKeywordUsedInNavigation(IKeywordDefineViewModel modifiedKeyword)
        {
            if (this.PresenterContext.NavigationManager.NavigationSettings.HasNavigationTreeDefinitionList)
            {
                foreach (NavigationTreeDefinition navigationTreeDefinition in this.PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionList)
                {
                    foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in navigationTreeDefinition.Levels)
                    {
                        if (navigationTreeDefinitionItem.Level.Equals(modifiedKeyword.Keyword))
                        {
                            if (navigationTreeDefinitionItem.SearchSource.Equals(this.GetSearchSource(modifiedKeyword.FilterSource)))
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsKeywordParentUsedInNavigation(IKeywordDefineViewModel modifiedKeyword)
        {
            // Checks the parent only for an only child; a keyword with siblings is reported as
            // unused here even when its parent appears in a navigation tree.
            if (!modifiedKeyword.HasBrothers)
            {
                IKeywordDefineViewModel parentKeywordVM = modifiedKeyword.Parent as IKeywordDefineViewModel;
                if (parentKeywordVM != null)
                {
                    if (this.PresenterContext.NavigationManager.NavigationSettings.HasNavigationTreeDefinitionList)
                    {
                        foreach (NavigationTreeDefinition navigationTreeDefinition in this.PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionList)
                        {
                            foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in navigationTreeDefinition.Levels)
                            {
                                if (navigationTreeDefinitionItem.Level.Equals(parentKeywordVM.Keyword))
                                {
                                    if (navigationTreeDefinitionItem.SearchSource.Equals(this.GetSearchSource(parentKeywordVM.FilterSource)))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each Confirm helper returns the user's answer to a prompt from the shell handler; false
        /// leaves the tree and the manager untouched.
        /// </summary>
        private bool ConfirmDeleteSelectedKeyword()
        {
            return this.SystemUIHandler.LocalShellHandler.Confirm(PresenterCommonViewModelStrings.IDS_ConfirmDeleteSelectedKeyword);
        }

        private bool ConfirmDeleteIfUsedInNavigation()
        {
            return this.SystemUIHandler.LocalShellHandler.Confirm(PresenterCommonViewModelStrings.IDS_ConfirmDeleteIfUsedInNavigation);
        }

        private bool ConfirmModifyIfUsedInNavigation()
        {
            return this.SystemUIHandler.LocalShellHandler.Confirm(PresenterCommonViewModelStrings.IDS_ConfirmModifyIfUsedInNavigation);
        }

        private bool ConfirmDeleteUnassignedKeywords()
        {
            return this.SystemUIHandler.LocalShellHandler.Confirm(PresenterCommonViewModelStrings.IDS_ConfirmDeleteUnassignedKeywords);
        }

        #endregion Private methods

        #region Private event handlers

        /// <summary>
        /// A selection change refreshes the template switch state from the new selection and
        /// re-queries every command's CanExecute.
        /// </summary>
        private void OnKeywordDefineTreeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "SelectedFilter"))
            {
                if (this.SelectedKeyword != null)
                    this.SwitchKeywordAsPartOfTemplateState = this.SelectedKeyword.IsPartOfTemplate ? 1 : 0;

                // Delayed notifying the command can be executed or tested
                BindableObject.Dispatcher.TimedInvoke(100, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.CreateKeywordCommand)));
                // The six refreshes are spread from 100 to 350 ms in 50 ms steps on the dispatcher
                // instead of being raised together.
                BindableObject.Dispatcher.TimedInvoke(150, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.EditKeywordCommand)));
                BindableObject.Dispatcher.TimedInvoke(200, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.DeleteKeywordCommand)));
                BindableObject.Dispatcher.TimedInvoke(250, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.MoveKeywordToRootCommand)));
                BindableObject.Dispatcher.TimedInvoke(300, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.SwitchKeywordAsPartOfTemplateCommand)));
                BindableObject.Dispatcher.TimedInvoke(350, new Action(() => base.RaiseCanExecuteChanged(PresenterCommands.DeleteUnassignedKeywordsCommand)));
            }
        }

        /// <summary>
        /// The flag is set before GetKeywordManager so that method sees it and rebuilds; while
        /// inactive the flag waits for Activate(true).
        /// </summary>
        private void OnKeywordManagerRetrieved()
        {
            this.SetDataRetrieved(true);

            // Try to initialize the keyword tree
            this.GetKeywordManager();
        }

        /// <summary>
        /// Any exception passed in is reported whether or not the tab is active; the retrieve then
        /// ends without a rebuild.
        /// </summary>
        private void OnKeywordManagerRetrieveError(Exception e)
        {
            // Report
            if (e != null)
                this.SystemUIHandler.ReportException(e);

            // End operation
            this.SetIsRetrievingData(false);
        }

        /// <summary>
        /// The filter manager is notified even when the tab is inactive and the tree is not rebuilt
        /// yet.
        /// </summary>
        private void OnKeywordManagerUpdated()
        {
            this.SetDataUpdated(true);

            // Try to initialize the keyword tree
            if (this.IsActivated)
                this.GetKeywordManager();

            // Notify that the filters have been modified
            this.PresenterContext.FilterManager.NotifyFiltersModified();
        }

        /// <summary>
        /// Unlike retrieve errors, update errors are reported only while the tab is active; the
        /// updating freeze ends in both cases.
        /// </summary>
        private void OnKeywordManagerUpdateError(Exception e)
        {
            // Report error only when the tab is activated
            if (this.IsActivated && e != null)
                this.SystemUIHandler.ReportException(e);

            // End operation
            this.SetIsUpdatingData(false);
        }

        #endregion Private event handlers
    }
}
