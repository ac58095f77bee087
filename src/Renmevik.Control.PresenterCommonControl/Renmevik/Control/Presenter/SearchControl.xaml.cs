/*
 * Code-behind for a search box: Init passes the view model to the base setup, and pressing Enter
 * hands the box's text to the view model's Search.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Renmevik.Control.Common;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Presenter
{
    public partial class SearchControl : DFUserControl
    {
        public SearchControl()
        {
            InitializeComponent();
        }

        public void Init(ISearchViewModel searchViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(searchViewModel, commandBindings);
            base.SetDataContext();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are ignored, and the type test skips the search when the data context is
            // not a search view model.
            if (e.Key == Key.Enter && DataContext is ISearchViewModel)
            {
                ((ISearchViewModel)DataContext).Search(m_searchText.Text);
            }
        }

	}
}
