/*
 * Hosts a collection list and two keyword manage trees, for document and segment keywords, each
 * tied to a child view model of the manage set. Init passes the view model and command bindings to
 * the base, then either initialises each child or clears its DataContext when its view model is
 * null, and calls SetDataContext last. The click handlers switch FilterSource between
 * DocumentKeyword and Collection; no handler here selects SegmentKeyword.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
    public partial class FilterManageSetControl : DFUserControl
    {
        public FilterManageSetControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// filterManageSetViewModel must not be null, because its three child properties are read
        /// directly.
        /// </summary>
        public void Init(IFilterManageSetViewModel filterManageSetViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(filterManageSetViewModel, commandBindings);

            if (filterManageSetViewModel.CollectionManageListViewModel != null)
            {
                m_collectionManageListControl.Init(filterManageSetViewModel.CollectionManageListViewModel, commandBindings);
            }
            else
            {
                // A null child view model leaves the list with no binding source instead of an
                // initialised one.
                m_collectionManageListControl.DataContext = null;
            }

            if (filterManageSetViewModel.DocumentKeywordManageTreeViewModel != null)
            {
                m_documentKeywordManageTreeControl.Init(filterManageSetViewModel.DocumentKeywordManageTreeViewModel, commandBindings);
            }
            else
            {
                m_documentKeywordManageTreeControl.DataContext = null;
            }

            if (filterManageSetViewModel.SegmentKeywordManageTreeViewModel != null)
            {
                m_segmentKeywordManageTreeControl.Init(filterManageSetViewModel.SegmentKeywordManageTreeViewModel, commandBindings);
            }
            else
            {
                m_segmentKeywordManageTreeControl.DataContext = null;
            }

			SetDataContext();
        }

        private void DisplayKeywordTree_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler does nothing unless DataContext is an IFilterManageSetViewModel.
            IFilterManageSetViewModel filterManageSetViewModel = this.DataContext as IFilterManageSetViewModel;
            if (filterManageSetViewModel != null)
            {
                filterManageSetViewModel.FilterSource = FilterSourceEnum.DocumentKeyword;
            }
        }

        private void DisplayCollectionList_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            IFilterManageSetViewModel filterManageSetViewModel = this.DataContext as IFilterManageSetViewModel;
            if (filterManageSetViewModel != null)
            {
                // The Collection source is set here. The list is shown through the markup's
                // visibility bindings, not by this handler.
                filterManageSetViewModel.FilterSource = FilterSourceEnum.Collection;
            }
        }
    }
}
