/*
 * A navigation bar control whose Init hands a navigation view model and command bindings to the
 * base control and then sets its data context.
 */
using System.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter;
using Renmevik.ViewModel.Organizer;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;
using Renmevik.Windows;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationTreeListBarControl : DFUserControl
    {
        public NavigationTreeListBarControl()
        {
            InitializeComponent();
        }

        #region Public method

        /// <summary>
        /// The view model goes to the base Init without any null check here, and there are no child
        /// controls to initialise.
        /// </summary>
        public void Init(INavigationViewModel navigationViewModel, CommandBindingCollection commandBindings)
        {
            // Registers the navigation view model with the base first, then sets the data context.
            base.Init(navigationViewModel, commandBindings);
            base.SetDataContext();
        }

        #endregion
    }

}
