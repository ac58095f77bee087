/*
 * Shows the presenter item count. BrowsingHeader.Init supplies the counter sub-model, which this
 * control passes with the command bindings to the base control before setting its data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;

namespace Renmevik.Control.Organizer
{
    public partial class VideoCountControl : DFUserControl
    {
        public VideoCountControl()
        {
            InitializeComponent();
        }
        #region Public Methods

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="presenterItemCounterViewModel"></param>
        public void Init(IPresenterItemCounterViewModel presenterItemCounterViewModel, CommandBindingCollection commandBindings)
        {
            // Init runs once from BrowsingHeader, so if the counter sub-model is later replaced,
            // this control keeps the old one.
            base.Init(presenterItemCounterViewModel, commandBindings);
            base.SetDataContext();

        }
        #endregion
    }
}
