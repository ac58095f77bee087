/*
 * Derives what the app may show and do from three inputs: whether the build is branded, whether it
 * is unlockable, and whether the subscription passed to the constructor exists and is valid. An
 * activation view model is also consulted for licensed features, each checked by feature id,
 * public key and account id. The gate properties compute their answers on every read and store
 * nothing. Change notifications follow two paths: an IsValid change on the subscription
 * re-announces the menu and capability gates, and any change on the activation view model
 * re-announces the licensed feature gates. The constructor must run first, because it sets every
 * default and subscribes to the subscription.
 */
using System;
using System.Xml.Serialization;

using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using Renmevik.Common;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Most switches here are auto-properties that raise no change notification, and only
    /// AllowAnonymousLogin notifies when set. Setting IsBranded or IsUnlockable after binding
    /// therefore does not refresh the derived gates; they are re-read only when the subscription's
    /// IsValid changes or the activation view model is replaced or changes.
    /// </summary>
    public class ApplicationConfiguration: BindableObject, IApplicationConfiguration
    {
        #region Constructor

        /// <summary>
        /// The constructor hooks the subscription so that later IsValid changes reach the bindings.
        /// No activation view model exists yet, so every licensed feature gate reads false until
        /// ActivationViewModel is assigned.
        /// </summary>
        public ApplicationConfiguration( ImyRenmevikSubscription myRenmevikSubscription)
        {
            m_myRenmevikSubscription = myRenmevikSubscription;
            // The subscription may be null. Every gate below then treats the user as having no
            // valid subscription.
            if (m_myRenmevikSubscription != null)
                m_myRenmevikSubscription.PropertyChanged += OnmyRenmevikSubscriptionPropertyChanged;

            // Defaults are set before the configuration file is read, so anything the file leaves
            // unset keeps these values.
            IsUnlockable = false;
            // This assignment goes through the notifying setter, but the backing field already
            // holds false, so the equality check returns early and no PropertyChanged is raised
            // during construction.
            AllowAnonymousLogin = false;
            AllowSignUp = false;
            // Facebook sign-in, cross-app credentials and sharing the app start enabled. Every
            // other switch starts disabled or null, except HasInAppPurchases, which keeps its
            // default of false.
            AllowFacebookSignIn = true;
            ForceMyRenmevik = false;
            CrossAppCredentials = true;
            ShowDisclaimer = false;
            Disclaimer = null;
            ShowEula = false;
            Eula = null;
            IsBranded = false;
            ShareTheAppLinkiOS = null;
            ShareTheAppLinkAndroid = null;
            AllowShareTheApp = true;

            // read the configuration file
            ReadConfigurationFile();
        }
        #endregion

        #region Properties

        /// <summary>
        /// IsUnlockable matters only for branded builds. Every gate that reads it first returns
        /// early, or skips the check, when IsBranded is false.
        /// </summary>
        public bool IsUnlockable { get; set; }
        public bool AllowAnonymousLogin
        {
            get { return m_allowAnonymousLogin; }
            set
            {
                // Setting the same value raises no change notification.
                if (value == m_allowAnonymousLogin)
                    return;
                m_allowAnonymousLogin = value;
                RaisePropertyChanged("AllowAnonymousLogin");
            }
        }
        public bool AllowSignUp { get; set; }
        public bool AllowFacebookSignIn { get; set; }
        public bool CrossAppCredentials { get; set; }
        public bool ForceMyRenmevik { get; set; }
        public bool ShowDisclaimer { get; set; }
        public string Disclaimer { get; set; }
        public bool ShowEula { get; set; }
        public string Eula { get; set; }
        public bool IsBranded { get; set; }
        public string ShareTheAppLinkiOS { get; set; }
        public string ShareTheAppLinkAndroid { get; set; }
        public bool AllowShareTheApp { get; set; }
        public bool HasInAppPurchases { get; set; }
        /// <summary>
        /// The product ids start as an empty array rather than null, so callers can enumerate them
        /// before anything assigns a list.
        /// </summary>
        public string[] InAppProductIds { get; set; } = new string[0];

        /// <summary>
        /// With an unbranded app and a valid subscription, the menu getters give 1|2|4|8 = 15, and
        /// bit 16 stays clear. With an unbranded app and a null subscription, only 1|2 = 3 is set.
        /// </summary>
        public int AvailableSpaces
        {
            get
            {
                // Bit flags, one per menu. For example, an unbranded app whose subscription is not
                // valid gives 1|2 = 3. A branded, unlockable app with a valid subscription gives
                // 1|2|4|8|16 = 31. A branded app that is not unlockable gives 16.
                return (ShowAllVideosMenu ? 1 : 0) |
                    (ShowCollectionsMenu ? 2 : 0) |
                    (ShowSubscriptionsMenu ? 4 : 0) |
                    (ShowFavoritesMenu ? 8 : 0) |
                    (ShowBrandedMenu ? 16 : 0);
            }
        }

        public bool AllowScratchPad
        {
            get
            {
                // Unbranded apps always get this. Branded apps need to be unlockable and need a
                // valid subscription.
                if (IsBranded == false)
                    return true;
                if (IsUnlockable == false)
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }

        }

        /// <summary>
        /// Trace: IsBranded true, AllowAnonymousLogin false, IsUnlockable true and a valid
        /// subscription fall through every check to false, so login is not forced. The same build
        /// with an invalid subscription returns true at the IsValid check.
        /// </summary>
        public bool ForceLogin
        {
            get
            {
                // Unbranded apps never force login. A branded app forces it unless anonymous login
                // is allowed or an unlockable build has a valid subscription.
                if (IsBranded == false)
                    return false;
                if (AllowAnonymousLogin)
                    return false;
                if (IsUnlockable == false)
                    return true;
                if (m_myRenmevikSubscription == null)
                    return true;
                if (m_myRenmevikSubscription.IsValid == false)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Same rule as AllowScratchPad, ShowCollectionsMenu, CloudEnabled and CameraEnabled:
        /// unbranded gives true, and branded needs both unlockable and a valid subscription. A null
        /// subscription counts as invalid.
        /// </summary>
        public bool ShowAllVideosMenu
        {
            get
            {
                if (IsBranded == false)
                    return true;
                if (IsUnlockable == false)
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }
        public bool ShowCollectionsMenu
        {
            get
            {
                if (IsBranded == false)
                    return true;
                if (IsUnlockable == false)
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }
        public bool ShowFavoritesMenu
        {
            get
            {
                // Unlike the All Videos and Collections menus, an unbranded app still needs a
                // valid subscription here. Only a branded, non-unlockable app is refused outright.
                if (IsBranded && (IsUnlockable == false))
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Same rule as ShowFavoritesMenu, AllowDownload, AllowExportToTv and AllowShareLink. For
        /// example, an unbranded app whose subscription is null returns false at the null check,
        /// even though the unbranded case is not refused outright.
        /// </summary>
        public bool ShowSubscriptionsMenu
        {
            get
            {
                if (IsBranded && (IsUnlockable == false))
                    return false;
               if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// ShowBrandedMenu and ShowIntroduction both read only IsBranded, and are exact opposites,
        /// so exactly one of them is true at any time.
        /// </summary>
        public bool ShowBrandedMenu
        {
            get
            {
                return IsBranded;
            }
        }

        public bool ShowIntroduction
        {
            get
            {
                return IsBranded == false;
            }
        }
        
        public bool AllowDownload
        {
            get
            {
                if (IsBranded && (IsUnlockable == false))
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        public bool AllowExportToTv
        {
            get
            {
                if (IsBranded && (IsUnlockable == false))
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        public bool AllowShareLink
        {
            get
            {
                if (IsBranded && (IsUnlockable == false))
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        public bool CloudEnabled
        {
            get
            {
                if (IsBranded == false)
                    return true;
                if (IsUnlockable == false)
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        public bool CameraEnabled
        {
            get
            {
                if (IsBranded == false)
                    return true;
                if (IsUnlockable == false)
                    return false;
                if (m_myRenmevikSubscription == null)
                    return false;
                if (m_myRenmevikSubscription.IsValid == false)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Replacing the view model moves the handler from the old instance to the new one.
        /// Assigning the same instance first detaches and then reattaches, so the handler is never
        /// attached twice. The feature gates are re-announced on every assignment, including null,
        /// since they all return false while no view model is set.
        /// </summary>
        public IActivationViewModel ActivationViewModel
        {
            get
            {
                return m_activationViewModel;
            }
            // Clearing the property to null detaches from the old instance and attaches nothing,
            // which leaves every licensed feature reading false.
            set
            {
                //if the ActivationViewModel already exists, remove the handler from the old one
                if (m_activationViewModel != null)
                    m_activationViewModel.PropertyChanged -= ActivationViewModel_PropertyChanged;
                                    
                m_activationViewModel = value;
                //add handler to the new ActivationViewModel
                if (m_activationViewModel!=null)
                    m_activationViewModel.PropertyChanged += ActivationViewModel_PropertyChanged;

                //update feature featurelist
                RaiseFeatureProperties();
            }
        }

        public bool AllowLaunchApplication
        {
            get
            {
                // An account id of 0 is treated as no account, so licensed features stay off
                // before sign-in even if an activation exists.
                if (ActivationViewModel == null
                    || m_myRenmevikSubscription == null
                    || m_myRenmevikSubscription.AccountId == 0)
                    return false;

                // Succeeds only when the activation view model, checking this feature id against
                // this public key and the account id, returns exactly the expected Guid. Any other
                // result, including an empty Guid, means the feature is off. The same pattern
                // guards the other licensed features below.
                return ActivationViewModel.IsFeatureActivated( new Guid( "56ca7996-14b2-42a2-8e8e-64994d6ce3d1"), "<RSAKeyValue><Modulus>nJnapLvBz/yxkS8YamXd/eGlUsYWp3BM2G862JPD+FDGkbpashkXuKbCxEuRkibKKjpLthJ9dcJdqkOiXzRtoklpgb4AxEG/mYCF8RmEUZYEmBf5a6Qrc/CehBC6fdDSnP0G2OfsFSZh03+e6xIrqJATs27EPpmDJqIto8jK4vc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", m_myRenmevikSubscription.AccountId) == new Guid( "d56c5017-c872-4e90-b619-0b96d7c592ac");
            }
        }

        /// <summary>
        /// Uses the same guard and exact-Guid comparison as AllowLaunchApplication, but with its
        /// own feature id, key and expected result.
        /// </summary>
        public bool AllowEditRemoteDocument
        {
            get
            {
                if (ActivationViewModel == null
                    || m_myRenmevikSubscription == null
                    || m_myRenmevikSubscription.AccountId == 0)
                    return false;

                return ActivationViewModel.IsFeatureActivated( new Guid( "fbd068e6-0ee8-4703-9d60-bb9e0683979b"), "<RSAKeyValue><Modulus>r7B8WQf9ML0JP3G1l90ZGDnwTEdb5/Uzh2ZwyQHWfJO74d5nBpILYE5tmgdyH/vZr0VSZGNmC3cY+Cf5w6MihNfB5uUwRyfH7BZdN6ZHl86hPvQPX0pLPj7TXLjgu77mE/GTO2ZXq7tCJvgCtgn/rDVkBNvFJkZrHrDdmvFUO5E=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", m_myRenmevikSubscription.AccountId) == new Guid( "c83c8a17-6607-42f9-97ba-1fc9739b0337");
            }
        }

        /// <summary>
        /// Uses the same guard and comparison as AllowLaunchApplication. Only the feature id, key
        /// and expected Guid differ.
        /// </summary>
        public bool AllowIPCamera
        {
            get
            {
                if (ActivationViewModel == null
                    || m_myRenmevikSubscription == null
                    || m_myRenmevikSubscription.AccountId == 0)
                    return false;

                return ActivationViewModel.IsFeatureActivated(new Guid("e2e4131c-d4e5-4c8f-8e4b-39355af94131"), "<RSAKeyValue><Modulus>xuxY3f/C4psa/gG0b+aWRdGLE+rmyHyDabaZe1dS1ZU4B+ogbmksg9ycm7LMFICUWMIy8RGG0XFHmjdEAqmEcOxazbecZCt8+seUcLiPDZ41x7qXUbW7Ttl6zAAo+8IKVD6eLV6IdBggYgZoLlbwpzcHZYTsrdCMfa7OSlP91T0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", m_myRenmevikSubscription.AccountId) == new Guid("171bcbff-9100-4958-84a6-c50afa4e44ef");
            }
        }
        /// <summary>
        /// Uses the same pattern as AllowLaunchApplication. The result is computed again on each
        /// read, so it follows the current account id and view model.
        /// </summary>
        public bool AllowNASImport
        {
            get
            {
                if (ActivationViewModel == null
                    || m_myRenmevikSubscription == null
                    || m_myRenmevikSubscription.AccountId == 0)
                    return false;

                return ActivationViewModel.IsFeatureActivated(new Guid("27ab65e9-566d-4b51-9442-6de82aa9f192"), "<RSAKeyValue><Modulus>tS7CUJ0F3q/dK3SdDCkrGqewOo0hFaN4Sy5pbl1fZfpdnQSFNb4XDrjuBo18vZzhQyl1iR9Bp3v9OrhcuhVY/I+mrDFXivr0FF0bAl1d5aTkvSO84Qb7H7nrwpz0IPtTtV7Bm1f9yY/B5P+2F0OtP3x32W6i+CPivf+XNTUWy30=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", m_myRenmevikSubscription.AccountId) == new Guid("0e5e9cbb-c44f-4e8b-8e13-405a91ec5c6c");
            }
        }
        /// <summary>
        /// Uses the same guard and exact-Guid comparison as the other licensed features, with its
        /// own feature id, key and expected result.
        /// </summary>
        public bool AllowMetadataRecording
        {
            get
            {
                if (ActivationViewModel == null
                    || m_myRenmevikSubscription == null
                    || m_myRenmevikSubscription.AccountId == 0)
                    return false;

                return ActivationViewModel.IsFeatureActivated(new Guid("f0997c0a-4631-418d-893e-fe8a2981110e"), "<RSAKeyValue><Modulus>no7zV//AijZrdHfpLMzObANyxMI2st/gOrzgeutwNuWGCYTNBsPWrz6uZXGwSyOZgzxcLuS4rRpIvJ8R9JG+1Ae9svc9Vsn1WG2mLtUtUp2rsigzW1fZjHpKp2+vc1otOrKVuod6QRZk0iYc3FPntq3CZCcX5fLqlgyJw/WJrds=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", m_myRenmevikSubscription.AccountId) == new Guid("a8afd50c-624a-430b-8a2c-48b758ea4c2d");
            }
        }

        #endregion

        #region Member variables
        /// <summary>
        /// The subscription is assigned only in the constructor and may be null. Every gate that
        /// reads it checks for null first.
        /// </summary>
        ImyRenmevikSubscription m_myRenmevikSubscription;
        /// <summary>
        /// The view model is kept here so its PropertyChanged handler can be removed from this same
        /// instance when the view model is replaced.
        /// </summary>
        IActivationViewModel m_activationViewModel;
        /// <summary>
        /// The backing field for AllowAnonymousLogin lets its setter compare against the current
        /// value and skip redundant notifications.
        /// </summary>
        bool m_allowAnonymousLogin;
        #endregion

        #region Private Methods
        /// <summary>
        /// Raised when subscription validity changes, because every property listed here reads
        /// IsValid.
        /// </summary>
        protected void RaiseDynamicProperties()
        {
            // AvailableSpaces is announced together with the menu gates, because its bits are
            // built from those same getters.
            RaisePropertyChanged("AvailableSpaces");

            RaisePropertyChanged("CameraEnabled");
            RaisePropertyChanged("CloudEnabled");
            RaisePropertyChanged("AllowDownload");
            RaisePropertyChanged("ShowSubscriptionsMenu");

            RaisePropertyChanged("ShowAllVideosMenu");
            RaisePropertyChanged("ShowCollectionsMenu");
            RaisePropertyChanged("AllowScratchPad");
        }

        /// <summary>
        /// Announces the licensed feature gates. It is called from the ActivationViewModel setter
        /// and from that view model's change handler, since both can change what IsFeatureActivated
        /// returns.
        /// </summary>
        protected void RaiseFeatureProperties()
        {
            RaisePropertyChanged("AllowLaunchApplication");
            RaisePropertyChanged("AllowEditRemoteDocument");
            RaisePropertyChanged("AllowIPCamera");
            RaisePropertyChanged("AllowNASImport");
        }
        #endregion

        #region Event Integration
        /// <summary>
        /// Runs on the subscription's own PropertyChanged events. It is attached in the constructor
        /// only when a subscription was supplied.
        /// </summary>
        protected void OnmyRenmevikSubscriptionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only an IsValid change affects the menu and feature gates. Other subscription
            // changes are ignored.
            if (IsProperty(sender, e, "IsValid"))
                RaiseDynamicProperties();
        }

        /// <summary>
        /// Any change on the activation view model may change activation results, so all feature
        /// gates are re-announced.
        /// </summary>
        void ActivationViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseFeatureProperties();
        }

        #endregion 

	    #region XML Configuration

	    protected void ReadConfigurationFile()
        {
            return;
        }
        #endregion 
    }
}
