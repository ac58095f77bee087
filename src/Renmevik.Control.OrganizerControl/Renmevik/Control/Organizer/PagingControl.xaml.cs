/*
 * Uses as its data context a new PageIndexerViewModel wrapping the paging model rather than the
 * model itself, so every Init call replaces the wrapper.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
	public partial class PagingControl : DFUserControl
	{
		public PagingControl()
		{
            InitializeComponent();
		}

		public void Init(IPagingViewModel pagingViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
			base.Init(pagingViewModel, commandBindings);
			DataContext = new PageIndexerViewModel() { WrappedPagingViewModel = pagingViewModel };
		}
	}
}
