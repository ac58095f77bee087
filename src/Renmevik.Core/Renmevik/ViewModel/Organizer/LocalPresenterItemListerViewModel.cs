/*
 * View model for the local item lister. It owns a query manager, either injected or built around
 * itself, and forwards single-match additions and removals to its match strategy. It also switches
 * editing mode on and off for all items. Whenever the strategy's list changes or
 * LocalPIMatchViewModel reports a new current match, it recomputes the current item with
 * UpdateCurrentItem.
 */
using Renmevik.Common;

using Renmevik.Library.Base;

using Renmevik.Model.Session;
using Renmevik.Model.Presenter;

using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /**
    * View model of the local item lister implements IPresenterItemListerViewModel
    * 
    */
    public class LocalPresenterItemListerViewModel : PresenterItemListerViewModelBase, IEditableViewModel
    {
        /// <summary>
        /// Supplies the SearchContext that DisplayContent passes to the strategy; both constructors
        /// leave it non-null.
        /// </summary>
        private IQueryManager m_queryManager;
        private bool m_isInEditingMode;

        public LocalPresenterItemListerViewModel(IQueryManager queryManager)
        {
            // assersion
            Guard.ArgumentNull(nameof(queryManager), queryManager);

            m_queryManager = queryManager;

            // Both constructors subscribe this handler, so the current item is recomputed whenever
            // LocalPIMatchViewModel reports a new current match.
            LocalPIMatchViewModel.CurrentMatchChanged += () =>
            {
                UpdateCurrentItem();
            };
        }

        public LocalPresenterItemListerViewModel()
        {
            // Without an injected manager, a QueryManagerBase is created with this view model
            // passed in.
            m_queryManager = new QueryManagerBase(this);

            LocalPIMatchViewModel.CurrentMatchChanged += () =>
            {
                UpdateCurrentItem();
            };
        }

        public override void DisplayContent()
        {
            // Does nothing until a strategy has been assigned.
            if (m_strategy != null)
            {
                m_strategy.Refresh(m_queryManager.SearchContext);
            }
        }

        public virtual bool IsInEditingMode
        {
            get
            {
                return m_isInEditingMode;
            }
            protected set
            {
                // The value is stored first, so the PropertyChanged handlers and
                // SetEditableAllItem both see the new state.
                m_isInEditingMode = value;
                RaisePropertyChanged("IsInEditingMode");
                SetEditableAllItem(m_isInEditingMode);
            }
        }

        public void EnterEditingMode()
        {
            IsInEditingMode = true;
        }

        public void LeaveEditingMode()
        {
            // Selection is cleared while items are still editable, before editing mode is switched
            // off.
            DeselectAll();
            IsInEditingMode = false;
        }


        /**
        * Implement IQueryHandler
        * 
        */
        public IQueryManager QueryManager
        {
            get { return m_queryManager; }
        }

        /**
        * Display a content in the list
        * @param piMatch: the item to display
        * 
        */
        public void AddPresenterItemMatch(IPresenterItemMatch piMatch)
        {
            if (m_strategy != null)
            {
                // Requires the strategy to be a LocalPresenterItemListerMatchStrategy; any other
                // strategy type makes this cast throw InvalidCastException, and the same holds in
                // RemovePresenterItemMatch.
                LocalPresenterItemListerMatchStrategy tmpStrategy = (LocalPresenterItemListerMatchStrategy)m_strategy;
                tmpStrategy.AddPresenterItemMatch(piMatch);
            }
        }

        /**
        * Remove a PIMatch from the displayed list
        * 
        */
        public void RemovePresenterItemMatch(IPresenterItemMatch piMatch, int index)
        {
            if (m_strategy != null)
            {
                LocalPresenterItemListerMatchStrategy tmpStrategy = (LocalPresenterItemListerMatchStrategy)m_strategy;
                tmpStrategy.RemovePresenterItemMatch(piMatch, index);
            }
        }


        protected override void PresenterItemListHasChanged()
        {
            base.PresenterItemListHasChanged();
            // Runs after the base handling so the current item is chosen against the updated list.
            UpdateCurrentItem();
        }
    }
}
