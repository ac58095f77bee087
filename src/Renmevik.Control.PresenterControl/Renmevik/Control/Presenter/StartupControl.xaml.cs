/*
 * Sets up a startup screen. Init takes the control's own CommandBindings and passes them, with the
 * startup view model, to the base control and to the login and channel selection child controls.
 * It then subscribes to property changes and calls SetDataContext.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.ComponentModel;

namespace Renmevik.Control.Presenter
{
    public partial class StartupControl : DFUserControl
    {
        public StartupControl()
        {
            InitializeComponent();
        }

        public void Init(IStartupViewModel startupViewModel)
        {
            var commandBindings = base.CommandBindings;
            base.Init(startupViewModel, commandBindings);
            // startupViewModel is used here without a null check, so Init needs a non-null view
            // model.
            this.m_loginControl.Init(startupViewModel.LoginViewModel, commandBindings);
            this.m_channelSelectionControl.Init(startupViewModel.ChannelSelectionViewModel, commandBindings);
            startupViewModel.PropertyChanged += new PropertyChangedEventHandler(startupViewModel_PropertyChanged);
            base.SetDataContext();
        }

        void startupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
