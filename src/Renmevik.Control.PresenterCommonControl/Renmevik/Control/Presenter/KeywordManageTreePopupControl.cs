/*
 * Popup that holds one keyword manage tree. Init passes the view model and command bindings to the
 * base, then either initialises the tree with the child view model or clears the tree's
 * DataContext when that view model is null, and calls SetDataContext last.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class KeywordManageTreePopupControl : DFUserControl
	{
		public KeywordManageTreePopupControl()
		{
			this.InitializeComponent();
		}

		public void Init(IKeywordManageTreePopupViewModel keywordManageTreePopupViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(keywordManageTreePopupViewModel, commandBindings);

            if (keywordManageTreePopupViewModel.KeywordManageTreeViewModel != null)
            {
                this.m_keywordManageTreeControl.Init(keywordManageTreePopupViewModel.KeywordManageTreeViewModel, commandBindings);
            }
            else
            {
                this.m_keywordManageTreeControl.DataContext = null;
            }

			SetDataContext();
		}
	}
}
