/*
 * Declares the category, label and page enums for app tracking events. Each enum gives every
 * member an explicit value, starting at zero with no gaps.
 */
namespace Renmevik.Common.Statistics
{
    /// <summary>
    /// Separate from StatisticsWebTrackingEventCategory. Shared names carry different numbers, for
    /// example Edited is 4 here and 6 there, so values cannot be cast between the two enums.
    /// </summary>
    public enum StatisticsTrackingEventCategory
    {
    	Favorite = 0,
		Shared = 1,
		Published = 2,
		Downloaded = 3,
		Edited = 4,
		Deleted = 5,
		Account = 6,
		AutoRenewal = 7,
		Sponsor = 8,
		VideoAdded = 9,
		VideoAddedStandalone = 10,
		VideoTranferred = 11,
		StillShotShared = 12,
		SplitScreen = 13,
		Synchronization = 14,
		License = 15,
		CameraWhenLoggedin = 16,
		CameraWhenInVitro = 17,
		LocalProCapture = 18,
		LocalFreeCapture = 19
    }

	/// <summary>
	/// Labels cover sign-in, sign-up, share targets, purchase and sync outcomes. Name is 3 here but
	/// 0 in StatisticsWebTrackingEventLabel, so numbers from the two enums cannot be swapped. Names
	/// such as myRenmevik and Synchronization_Click_Requested appear exactly as spelled when turned
	/// into text.
	/// </summary>
	public enum StatisticsTrackingEventLabel
	{
		myRenmevik = 0,
		myRenmevikPremium = 1,
		myRenmevikPremiumTrial = 2,
		Name = 3,
		Description = 4,
		Keywords = 5,
		Collection = 6,
		Video = 7,
		AddedToCloud = 8,
		AddedToLocal = 9,
		MovedToCloud = 10,
		Success = 11,
		Failure = 12,
		Automatic = 13,
		ByUser = 14,
		CameraRoll = 15,
		AirDrop = 16,
		CopyToClipboard = 17,
		Printer = 18,
		Email = 19,
		Message = 20,
		Facebook = 21,
		Twitter = 22,
		OpenInSafari = 23,
		WhatsApp = 24,
		Dropbox = 25,
		Evernote = 26,
		Messenger = 27,
		GMail = 28,
		MoveToCloudRequired = 29,
		NotYetSynced = 30,
		FromLocal = 31,
		FromCloud = 32,
		ExpressPlanRequired = 33,
		ExpressPlanExpired = 34,
		QuotaExceeded = 35,
		FromSignIn = 36,
		FromCarousel = 37,
		FromPromoInDFExpress = 38,
		FreeTrialCarousel = 39,
		SigninCarousel = 40,
		CloseCarousel = 41,
		SigninSuccess = 42,
		SigninFailure = 43,
		CloseSignIn = 44,
		SigninQuestionAccess = 45,
		FBSigninSuccess = 46,
		FBSigninFailure = 47,
		SigninForm = 48,
		SignupSuccess = 49,
		SignUpFailure = 50,
		CloseSignUp = 51,
		FBSignupSuccess = 52,
		FBSignupFailure = 53,
		AppleSignupSuccess = 54,
		AppleSignupFailure = 55,
		SignupForm = 56,
		FreeTrialSuccess = 57,
		FailureAppStore = 58,
		FailureRenmevik = 59, 
		FailureTryAgain = 60,
		ClosePurchase = 61,
		CreateVideoInUserCollection = 62,
		CreateVideoInGlobalCollection = 63,
		GalleryImportToFolder = 64,
		GalleryImportToNewFolder = 65,
		Synchronization_Click_Requested = 66
	}

	/// <summary>
	/// Screen identifiers with explicit numbers. ORGANIZER_ITEM_DETAIL keeps its spelling, so
	/// ToString or Enum.GetName produces exactly that text. A new member should take a new number,
	/// since existing numbers may be stored or compared.
	/// </summary>
	public enum StatisticsTrackingEventPage
	{
		AllVideos = 0,
		AllVideosSearch = 1,
		Collections = 2,
		CollectionContent = 3,
		Favorites = 4,
		Subscriptions = 5,
		SubscriptionContent = 6,
		Settings = 7,
		CameraSettings = 8,
		Capture = 9,
        Import = 10,
		Publish = 11,
		CloudManagement = 12,
		Hub = 13,
		Player = 14,
		SignIn = 15,
		NavigationGroups = 16,
		NavigationTreeRoot = 17,
		Purchase = 18,
		SignUp = 19,
		Carousel = 20,
		ORGANIZER_ITEM_DETAIL = 21,
		CameraInitialSetup = 22,
		OSVideoPicker = 23
	}
}
