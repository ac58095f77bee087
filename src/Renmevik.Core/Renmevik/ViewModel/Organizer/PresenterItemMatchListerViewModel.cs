/*
 * Adds match edition to the remote search lister: removing the selected matches from the
 * collection, deleting them from the pool, and promoting or unpromoting them. InitPresenterContext
 * installs a PresenterItemListerMatchEditionStrategy. Every edition action and its command go
 * through that strategy, after the session view model's rights, the freeze state and, for
 * promotion, a selection are checked. Any change on the session view model, and any selection
 * change, re-raises the tool visibility, the Can properties and the four commands' CanExecute.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Remote lister of matches, with the edition of the selected matches (remove from the
    /// collection, delete from the pool, promote) as far as the session's rights allow.
    /// </summary>
    public class PresenterItemMatchListerViewModel : PresenterItemListerViewModel, IPresenterItemMatchListerViewModel, IPresenterItemMatchEditionViewModel
    {
        /// <summary>
        /// Its rights decide which tools show and gate every edition action.
        /// </summary>
        private readonly IOrganizerSessionViewModel m_organizerSessionViewModel;

        public PresenterItemMatchListerViewModel(IPresenterItemCounterViewModel presenterItemCounterViewModel, IOrganizerSessionViewModel organizerSessionViewModel)
            : base(presenterItemCounterViewModel)
        {
            m_organizerSessionViewModel = Guard.ArgumentNull("organizerSessionViewModel", organizerSessionViewModel);
            // Any property change counts; the handler does not look at the name.
            m_organizerSessionViewModel.PropertyChanged += OrganizerSessionViewModel_PropertyChanged;

            // Each command is bound with the matching Can check as its CanExecute.
            AddLocalCommandBinding(DeleteFromPoolCommand, DeleteFromPool_Execute, DeleteFromPool_CanExecute);
            AddLocalCommandBinding(RemoveFromCollectionCommand, RemoveFromCollection_Execute, RemoveFromCollection_CanExecute);
            AddLocalCommandBinding(PromoteCommand, Promote_Execute, Promote_CanExecute);
            AddLocalCommandBinding(UnpromoteCommand, Unpromote_Execute, Unpromote_CanExecute);
        }

        #region IPresenterItemListerViewModel

        //!\ For internal use only
        public override void InitPresenterContext(IPresenterContext presenterContext)
        {
            base.InitPresenterContext(presenterContext);
            // Applied after the base has bound the search context, replacing any strategy set
            // before.
            ApplyStrategy(new PresenterItemListerMatchEditionStrategy(this, presenterContext));
        }

        #endregion

        #region IPresenterItemMatchListerViewModel

        //!\ For internal use only: the edition strategy creates its retriever and updater.
        public void InitPresenterItemMatchListDataRetriever(IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever)
        {
        }

        //!\ For internal use only
        public void InitPresenterItemMatchListDataUpdater(IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater)
        {
        }

        #endregion

        #region IPresenterItemMatchEditionViewModel

        public ICommand DeleteFromPoolCommand { get { return OrganizerCommands.DeleteFromPoolCommand; } }
        public ICommand RemoveFromCollectionCommand { get { return OrganizerCommands.RemoveFromCollectionCommand; } }
        public ICommand PromoteCommand { get { return PresenterCommands.PromoteCommand; } }
        public ICommand UnpromoteCommand { get { return PresenterCommands.UnpromoteCommand; } }

        /// <summary>
        /// Tool visibility follows the session rights only, not the selection or the freeze state.
        /// </summary>
        public bool ShowPromoteTool { get { return m_organizerSessionViewModel.CanPromoteMatchInCollection; } }
        public bool ShowDeleteFromPoolTool { get { return m_organizerSessionViewModel.CanDeleteMatchFromPool; } }
        public bool ShowRemoveFromCollectionTool { get { return m_organizerSessionViewModel.CanRemoveMatchFromCollection; } }

        public bool CanRemoveFromCollection
        {
            // Unlike promotion, no selection is required here; the edition strategy decides.
            get { return ShowRemoveFromCollectionTool && !IsFrozen && EditionStrategy != null && EditionStrategy.CanRemoveFromCollection(); }
        }

        public bool CanPromote
        {
            // Needs a selection as well as the strategy's consent; CanUnpromote below follows the
            // same rule.
            get { return ShowPromoteTool && !IsFrozen && HasItemSelected && EditionStrategy != null && EditionStrategy.CanPromote(); }
        }

        public bool CanUnpromote
        {
            get { return ShowPromoteTool && !IsFrozen && HasItemSelected && EditionStrategy != null && EditionStrategy.CanUnpromote(); }
        }

        public void RemoveFromCollection()
        {
            // Rechecked on each call, so calling while not allowed does nothing.
            if (CanRemoveFromCollection)
                EditionStrategy.RemoveFromCollection();
        }

        public void DeleteFromPool()
        {
            if (CanDeleteFromPool())
                EditionStrategy.DeleteFromPool();
        }

        public void DeleteFromPool(List<IPresenterItemMatch> presenterItemMatchList)
        {
            // The given list goes to the strategy for both the check and the deletion.
            if (CanDeleteFromPool(presenterItemMatchList))
                EditionStrategy.DeleteFromPool(presenterItemMatchList);
        }

        public bool CanDeleteFromPool()
        {
            // Rights, freeze state and strategy are checked in that order, so the strategy is
            // asked only when the first two allow.
            return ShowDeleteFromPoolTool && !IsFrozen && EditionStrategy != null && EditionStrategy.CanDeleteFromPool();
        }

        public bool CanDeleteFromPool(List<IPresenterItemMatch> presenterItemMatchList)
        {
            return ShowDeleteFromPoolTool && !IsFrozen && EditionStrategy != null && EditionStrategy.CanDeleteFromPool(presenterItemMatchList);
        }

        public void Promote()
        {
            if (CanPromote)
                EditionStrategy.Promote();
        }

        public void Unpromote()
        {
            if (CanUnpromote)
                EditionStrategy.Unpromote();
        }

        #endregion

        #region Private

        private PresenterItemListerMatchEditionStrategy EditionStrategy
        {
            // Null when another kind of strategy is applied, which turns every Can check false.
            get { return m_strategy as PresenterItemListerMatchEditionStrategy; }
        }

        protected override void RaiseSelectionChanged()
        {
            base.RaiseSelectionChanged();
            // Promotion depends on HasItemSelected, so every selection change re-evaluates the
            // edition state.
            RaiseEditionChanged();
        }

        private void RaiseEditionChanged()
        {
            // CanDeleteFromPool is a method and has no property to raise; its command is
            // re-queried below.
            RaisePropertyChanged("CanRemoveFromCollection");
            RaisePropertyChanged("CanPromote");
            RaisePropertyChanged("CanUnpromote");
            RaiseCanExecuteChanged(DeleteFromPoolCommand);
            RaiseCanExecuteChanged(RemoveFromCollectionCommand);
            RaiseCanExecuteChanged(PromoteCommand);
            RaiseCanExecuteChanged(UnpromoteCommand);
        }

        private void OrganizerSessionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The show flags are raised before the Can states that depend on them.
            RaisePropertyChanged("ShowPromoteTool");
            RaisePropertyChanged("ShowDeleteFromPoolTool");
            RaisePropertyChanged("ShowRemoveFromCollectionTool");
            RaiseEditionChanged();
        }

        private void DeleteFromPool_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteFromPool();
            // Marked handled even when the check refused the delete.
            e.Handled = true;
        }

        private void DeleteFromPool_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanDeleteFromPool();
        }

        private void RemoveFromCollection_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            RemoveFromCollection();
            e.Handled = true;
        }

        private void RemoveFromCollection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanRemoveFromCollection;
        }

        private void Promote_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Promote();
            e.Handled = true;
        }

        private void Promote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanPromote;
        }

        private void Unpromote_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Unpromote();
            e.Handled = true;
        }

        private void Unpromote_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanUnpromote;
        }

        #endregion
    }
}
