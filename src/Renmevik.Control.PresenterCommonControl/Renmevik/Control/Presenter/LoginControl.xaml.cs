/*
 * Login view code-behind that passes the password to an ILoginViewModel by hand and turns Return
 * and Escape in either input into login and cancel requests. It also moves focus to the user-name
 * box when the view model asks for it. Init must be called to attach the view model, subscribe to
 * its property changes and set the data context.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
    public partial class LoginControl : DFUserControl
    {
        public LoginControl()
        {
            this.InitializeComponent();

            // Both inputs share one handler, so Return or Escape behaves the same whichever box
            // has focus.
            m_userNameTextBox.KeyDown += new KeyEventHandler(OnKeyDown);
            m_passwordBox.KeyDown += new KeyEventHandler(OnKeyDown);

            m_passwordBox.PasswordChanged += new RoutedEventHandler(m_passwordBox_PasswordChanged);
        }

        /// <summary>
        /// WPF's PasswordBox cannot bind its password, so it is handed to the view model here.
        /// </summary>
        void m_passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // A soft cast is used, so nothing is forwarded while the DataContext is not an
            // ILoginViewModel.
            ILoginViewModel loginViewModel = base.DataContext as ILoginViewModel;
            if (loginViewModel != null)
                loginViewModel.Password = m_passwordBox.Password;
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            ILoginViewModel loginViewModel = (ILoginViewModel)base.DataContext;

            // Escape is ignored unless the view model reports CanCancelLogin, and other keys pass
            // through untouched.
            if (e.Key == Key.Return)
            {
                loginViewModel.TryLogin();
            }
            else if (e.Key == Key.Escape && 
                     loginViewModel.CanCancelLogin)
            {
                loginViewModel.CancelLogin();
            }
        }

        public void Init(ILoginViewModel loginViewModel,
                         CommandBindingCollection commandBindings)
        {
            base.Init(loginViewModel, commandBindings);

            loginViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(loginViewModel_PropertyChanged);

            base.SetDataContext();
        }

        private void loginViewModel_PropertyChanged(object sender,
                                                    System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (DFUserControl.IsProperty(sender, e, "FocusProperty"))
            {
                IFocusableViewModel focusableViewModel = base.DataContext as IFocusableViewModel;

                if (focusableViewModel != null)
                {
                    // Only the "UserName" focus request is acted on, and any other FocusProperty
                    // value leaves focus where it is.
                    if (focusableViewModel.FocusProperty == "UserName")
                    {
                        m_userNameTextBox.Focus();
                    }
                }
            }
        }
    }
}
