using System.Linq;
using System.ComponentModel;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Provides configuration settings for the UI which allows the client to specify
    /// which elements should be visible
    /// </summary>
    public interface IApplicationConfiguration : INotifyPropertyChanged
    {
        /// <summary>
        /// Indicates whether the application is branded with tab pages
        /// </summary>
        bool IsBranded { get; }

        /// <summary>
        /// Indicates whether the application is advanced (has unlock button)
        /// or not
        /// </summary>
        bool IsUnlockable { get; }

        /// <summary>
        /// Indicates whether a new user can sign up for a MyRenmevik account
        /// within the Applcation
        /// </summary>
        bool AllowSignUp { get; }

        /// <summary>
        /// Indicates whether a user can use the facebook account within the Applcation
        /// Note, in order to use this feature, you company partnet with facebook
        /// </summary>
        bool AllowFacebookSignIn { get; }

        /// <summary>
        /// Indicates whether anonymous login is allowed.
        /// Note: This is a special login to access certain quasi public features.
        /// </summary>
        bool AllowAnonymousLogin { get; }
        
        /// <summary>
        /// Determines whether this application is forced to connect to MyRenmevik instead of 
        /// using the "native" mode with all files located on the local system
        /// Note: This will also remove the "MyRenmevikButton"
        /// </summary>
        bool ForceMyRenmevik { get; }

        /// <summary>
        /// Indicates whether a user must login to use the app.
        /// </summary>
        bool ForceLogin { get; }

        /// <summary>
        /// Indicates whether the App includes an introduction page or not.
        /// </summary>
        bool ShowIntroduction { get; }

        /// <summary>
        /// Enables/Disables the possibility to login into the application with a MyRenmevik account which
        /// has another problem than then the used Cross-App type
        /// </summary>
        bool CrossAppCredentials { get; }

        /// <summary>
        /// Indicates whether a disclaimer banner should appear in the app.
        /// </summary>
        bool ShowDisclaimer { get; }

        /// <summary>
        /// Text to be displayed in the disclaimer banner. The string can include
        /// an URL pointing to a web page to be displayed when clicking on the banner.
        /// </summary>
        string Disclaimer { get; }

        /// <summary>
        /// Indicates whether the App an End User License Agreement.
        /// </summary>
        bool ShowEula { get; }

        /// <summary>
        /// URL to the MyRenmevik End-User-License-Agreemnet page
        /// </summary>
        string Eula { get; }

        /// <summary>
        /// Determines whether the "Share the App" button is visible or not.
        /// </summary>
        bool AllowShareTheApp { get; }

        /// <summary>
        /// Determines whether the "Scratch-Pad" is available or not.
        /// </summary>
        bool AllowScratchPad { get; }

        /// <summary>
        /// Sets the combination of spaces available. 
        /// </summary>
        int AvailableSpaces { get; }

        /// <summary>
        /// Determines whether the "All Videos" button is visible or not.
        /// </summary>
        bool ShowAllVideosMenu { get; }

        /// <summary>
        /// Determines whether the "Collections" button is visible or not.
        /// </summary>
        bool ShowCollectionsMenu { get; }

        /// <summary>
        /// Determines whether the "Favorites" button is visible or not.
        /// </summary>
        bool ShowFavoritesMenu { get; }

        /// <summary>
        /// Determines whether the "Subscriptions" button is visible or not.
        /// </summary>
        bool ShowSubscriptionsMenu { get; }

        /// <summary>
        /// Determines whether the "Branded Channels" button is visible or not.
        /// </summary>
        bool ShowBrandedMenu { get; }

        /// <summary>
        /// Determines whether the match can be downloaded or not
        /// </summary>
        bool AllowDownload { get; }

        /// <summary>
        /// Determines whether the "Send To TV" button is visible or not.
        /// </summary>
        bool AllowExportToTv { get; }

        /// <summary>
        /// Determines whether the "Share Link" button is visible or not.
        /// </summary>
        bool AllowShareLink { get; }

        /// <summary>
        /// Determines whether Cloud based functionality is enabled or not
        /// </summary>
        bool CloudEnabled { get; }

        /// <summary>
        /// Determines whether the camera live capturing is supported in this app
        /// Note: Please ensure that the Camera feature is correctly recognized or compiled for the current platform
        /// </summary>
        bool CameraEnabled { get; }
    
        /// <summary>
        /// Url of the App Store page from which the "Share the App" link points to
        /// </summary>
        string ShareTheAppLinkiOS { get; }

        /// <summary>
        /// Url of the Google Play page from which the "Share the App" link points to
        /// </summary>
        string ShareTheAppLinkAndroid { get; }

        /// <summary>
        /// Determines whether AllowLaunchApplication
        /// </summary>
        bool AllowLaunchApplication { get; }

        /// <summary>
        /// Indicates whether editing repertoire document is allowed
        /// </summary>
        bool AllowEditRemoteDocument { get; }

        /// <summary>
        /// Determines whether the IP camera is allowed
        /// </summary>
        bool AllowIPCamera { get; }

        /// <summary>
        /// Determines whether import from NAS is supported
        /// </summary>
        bool AllowNASImport { get; }

        /// <summary>
        /// Determines whether metadata stream recording is supported
        /// </summary>
        bool AllowMetadataRecording { get; }

        /// <summary>
        /// Determines whether subscriptions are sold in the app, and which store products they are
        /// </summary>
        bool HasInAppPurchases { get; }
        string[] InAppProductIds { get; }
    }
}
