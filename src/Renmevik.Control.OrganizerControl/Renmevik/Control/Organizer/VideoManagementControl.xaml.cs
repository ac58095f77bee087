using System.Windows.Controls;
using Renmevik.ViewModel.Organizer;
using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Common;

namespace Renmevik.Control.Organizer
{
    public partial class VideoManagementControl : DFUserControl
    {
        public VideoManagementControl()
        {
            InitializeComponent();
        }

        #region Public methods

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="presenterItemMatchListerViewModel"></param>
        public void Init(IPresenterItemMatchListerViewModel presenterItemMatchListerViewModel, CommandBindingCollection commandBindings)
        {
            // The view model is null when the list has no match operations. BrowsingHeader then
            // collapses this control.
            base.Init(presenterItemMatchListerViewModel, commandBindings);
            base.SetDataContext();
        }

        #endregion

    }
}
