/*
 * Hosts two keyword definition trees, one for document keywords and one for segment keywords, each
 * tied to a child view model of the define set. Init passes the view model and command bindings to
 * the base, then either initialises each tree or clears its DataContext when its child view model
 * is null, and calls SetDataContext last. The two click handlers switch FilterSource between
 * DocumentKeyword and SegmentKeyword.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
    public partial class FilterDefineSetControl : DFUserControl
    {
        public FilterDefineSetControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// filterDefineSetViewModel must not be null, because its child properties are read
        /// straight after the base call.
        /// </summary>
        public void Init(IFilterDefineSetViewModel filterDefineSetViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(filterDefineSetViewModel, commandBindings);

            if (filterDefineSetViewModel.DocumentKeywordDefineTreeViewModel != null)
            {
                this.m_documentKeywordDefineTreeControl.Init(filterDefineSetViewModel.DocumentKeywordDefineTreeViewModel, commandBindings);
            }
            else
            {
                // With no child view model, the tree is left with no binding source instead of
                // being initialised.
                this.m_documentKeywordDefineTreeControl.DataContext = null;
            }

            if (filterDefineSetViewModel.SegmentKeywordDefineTreeViewModel != null)
            {
                this.m_segmentKeywordDefineTreeControl.Init(filterDefineSetViewModel.SegmentKeywordDefineTreeViewModel, commandBindings);
            }
            else
            {
                this.m_segmentKeywordDefineTreeControl.DataContext = null;
            }

			SetDataContext();
        }

        private void DisplayDocumentKeywordTree_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler acts only when DataContext is an IFilterDefineSetViewModel; any other
            // DataContext makes the click do nothing.
            IFilterDefineSetViewModel filterDefineSetViewModelModel = this.DataContext as IFilterDefineSetViewModel;
            if (filterDefineSetViewModelModel != null)
            {
                filterDefineSetViewModelModel.FilterSource = FilterSourceEnum.DocumentKeyword;
            }
        }

        private void DisplaySegmentKeywordTree_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            IFilterDefineSetViewModel filterDefineSetViewModelModel = this.DataContext as IFilterDefineSetViewModel;
            if (filterDefineSetViewModelModel != null)
            {
                filterDefineSetViewModelModel.FilterSource = FilterSourceEnum.SegmentKeyword;
            }
        }
    }
}
