using System.Windows.Controls;
using Renmevik.ViewModel.Organizer;
using System.Windows.Input;
using Renmevik.Control.Common;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemListerToolsControl : DFUserControl
    {
        public PresenterItemListerToolsControl()
        {
            InitializeComponent();
        }

       
        #region Public methods

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="presenterItemListerViewModel"></param>
        public void Init(IPresenterItemListerViewModel presenterItemListerViewModel, CommandBindingCollection commandBindings)
        {
            // Registers the lister view model and command bindings with the base, then sets the
            // data context. Keep Init ahead of SetDataContext.
            base.Init(presenterItemListerViewModel, commandBindings);
            base.SetDataContext();
        }

        #endregion
    }
}
