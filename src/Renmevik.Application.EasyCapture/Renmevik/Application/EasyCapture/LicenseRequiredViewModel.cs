namespace Renmevik.Application.EasyCapture
{
    using System.ComponentModel;

    using Renmevik.Application.EasyCaptureBase;
    using Renmevik.Common;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Model.Session;
    using Renmevik.ViewModel.Session;

    /// <summary>
    /// Drives the licence screen: which page it shows (promotion, sign-in, sign-up or the in-app
    /// purchase page). The page is None only once access passes the same gate as
    /// ApplicationController.Resume uses for this screen: a signed-in user when myRenmevik is not
    /// forced, or a valid subscription.
    /// </summary>
    public class LicenseRequiredViewModel : BindableObject
    {
        public enum Page
        {
            None,
            Promotion,
            SignIn,
            SignUp,
            InAppPurchase,
            InAppPurchaseReadOnly
        }

        private Page m_currentPage = Page.Promotion;
        private IApplicationViewModel m_applicationViewModel;

        public IApplicationViewModel ApplicationViewModel
        {
            get { return m_applicationViewModel; }
        }

        public ILoginViewModel LoginViewModel
        {
            get { return m_applicationViewModel != null ? m_applicationViewModel.LoginViewModel : null; }
        }

        public ImyRenmevikSubscription myRenmevikSubscription
        {
            get { return m_applicationViewModel != null ? m_applicationViewModel.myRenmevikSubscription : null; }
        }

        public bool IsSignedIn
        {
            get { return LoginViewModel != null && LoginViewModel.IsUserLoggedIn; }
        }

        public Page CurrentPage
        {
            get
            {
                return m_currentPage;
            }
            private set
            {
                if (m_currentPage == value)
                {
                    return;
                }

                m_currentPage = value;
                RaisePropertyChanged("CurrentPage");
            }
        }

        /// <summary>
        /// A signed-in user goes straight to the purchase page (or out, when access is already
        /// granted); anyone else starts on the promotion. The client's details are not needed to
        /// choose a page.
        /// </summary>
        public void Initialize(IApplicationViewModel applicationViewModel, ClientAppInfo clientAppInfo)
        {
            m_applicationViewModel = applicationViewModel;

            if (LoginViewModel != null)
            {
                LoginViewModel.PropertyChanged += OnLoginViewModelPropertyChanged;
            }
            if (myRenmevikSubscription != null)
            {
                myRenmevikSubscription.PropertyChanged += OnmyRenmevikSubscriptionPropertyChanged;
            }

            if (IsSignedIn)
            {
                TryEnterIAPPage();
            }
            else
            {
                EnterPromotionPage();
            }
        }

        public void EnterPromotionPage()
        {
            CurrentPage = Page.Promotion;
        }

        /// <summary>
        /// A signed-in user has nothing to sign in to and is sent on to the purchase page instead.
        /// </summary>
        public bool TryEnterSignInPage()
        {
            if (IsSignedIn)
            {
                return TryEnterIAPPage();
            }

            CurrentPage = Page.SignIn;
            return true;
        }

        public bool TryEnterSignUpPage()
        {
            if (IsSignedIn)
            {
                return TryEnterIAPPage();
            }

            CurrentPage = Page.SignUp;
            return true;
        }

        /// <summary>
        /// Ends the flow (None) when access is granted; otherwise shows the full purchase page to a
        /// visitor and the read-only one, with the account it applies to, to a signed-in user.
        /// </summary>
        public bool TryEnterIAPPage()
        {
            if (HasAccess())
            {
                CurrentPage = Page.None;
                return false;
            }

            CurrentPage = IsSignedIn ? Page.InAppPurchaseReadOnly : Page.InAppPurchase;
            return true;
        }

        private bool HasAccess()
        {
            if (m_applicationViewModel == null)
            {
                return false;
            }

            return (IsSignedIn && !m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik) ||
                (myRenmevikSubscription != null && myRenmevikSubscription.IsValid);
        }

        private void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsUserLoggedIn") && IsSignedIn)
            {
                TryEnterIAPPage();
            }
        }

        private void OnmyRenmevikSubscriptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsValid") && HasAccess())
            {
                CurrentPage = Page.None;
            }
        }
    }
}
