/*
 * Runs a publishing wizard as a dialog-styled activity that shows one fragment at a time in a
 * single container, chosen to match the wizard view model's current page. The view model is reused
 * from the application view model when one is stored there; otherwise it is built from the queued
 * matches or the currently browsed item and stored back, so it outlives activity re-creation.
 * OnResume creates and activates it and wires each fragment's events, and OnPause unwires them.
 * CurrentPage changes arriving through PropertyChanged drive SwitchFragment and then
 * ViewModelToView. The shared cancel button steps back out of keyword pages, asks before
 * abandoning a running publish, or calls Close, which deactivates and disposes the view model and
 * clears the stored reference.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Library.Publishing;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Publisher;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Model.Presenter;
using Renmevik.MonoDroidControl.Fragments;
using Renmevik.ViewModel.Session;
using Renmevik.MonoDroidControl.Activities;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.MonoX;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Back presses are ignored, so the activity is left only through the cancel/done button or by
	/// cancelling sign-in on the login page.
	/// </summary>
	[Activity(Label = "@string/ApplicationName", Theme = "@style/AppCompatAlertDialogStyle")]			
	public class PublishActivity : FacebookSignInActivity
	{
		private FrameLayout m_fragmentContainer;
		/// <summary>
		/// Same instance as the application view model's PublisherWizardViewModel. It is null until
		/// CreateViewModel runs, and null again after DisposeViewModel.
		/// </summary>
		private IPublisherWizardViewModel m_publisherWizardViewModel;

		/// <summary>
		/// FindOrCreateFragmentByViewModel refreshes these references from SupportFragmentManager
		/// by tag, so after re-creation they point at restored fragments. They are not cleared when
		/// a fragment is replaced, which is why each Unregister method checks only for null.
		/// </summary>
		private LoginDialogFragment m_loginDialogFragment;
		private CreateAccountDialogFragment m_createAccountDialogFragment;
		private UploadDestinationFragment m_uploadDestinationFragment;
		private PublishingJobListFragment m_publishingJobListFragment;
		private KeywordListFragment m_keywordListFragment;
		private KeywordItemEditFragment m_keywordItemEditFragment;
		/// <summary>
		/// These guard the login, create-account and upload-destination subscriptions. Register
		/// runs both from OnResume and from FindOrCreateFragmentByViewModel, and the flag makes it
		/// add each handler once. The matching Unregister method resets the flag.
		/// </summary>
		private bool m_isLoginButtonsRegistered;
		private bool m_isCreateAccountButtonsRegistered;
		private bool m_isUploadDestinationButtonsRegistered;
		private bool m_isPublishingJobButtonsRegistered;
		/// <summary>
		/// The page that the container last showed. SwitchFragment resolves this page's fragment as
		/// the "old" one and compares its type with the new page's fragment, so this field must be
		/// updated after every switch.
		/// </summary>
		private object m_vmCurrentPage;
		/// <summary>
		/// The text of this button moves between cancel and done depending on the page and on
		/// publishing state.
		/// </summary>
		private Button m_cancelButton;
		private Button m_createNewCollectionButton;

		public PublishActivity() : base()
		{
		}

		/// <summary>
		/// Used by the Android runtime to wrap an existing Java instance. The handle and its
		/// ownership go straight to the base class.
		/// </summary>
		protected PublishActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			return;
		}

		#region event handlers

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			//Lock the activity into portrait mode on small screens to avoid rotation problems with the android content picker
			if (ScreenLayout.IsSmallOrNormal(Resources) && (int)Build.VERSION.SdkInt > 27)
				RequestedOrientation = ScreenOrientation.Portrait;

			SetContentView(Resource.Layout.PublishActivity);

			m_fragmentContainer = FindViewById<FrameLayout>(Resource.Id.fragment_container);

			// Register to create a shared source link
			var cat = StatisticsTrackingEventCategory.Shared.ToString();
			// Sends a share event on every OnCreate, including re-creation after rotation. The
			// label is empty.
			var act = StatisticsTrackingEventAction.ShareVideo.ToString();
			var lab = string.Empty;
			((RenmevikExpressApplication)this.Application).SendGoogleAnalyticsEvent(cat, act, lab);

			//create new collection
			m_createNewCollectionButton = FindViewById<Button>(Resource.Id.createNewCollectionButton);
			// The button starts hidden. ViewModelToView shows it only while the upload destination
			// page is current.
			if (m_createNewCollectionButton != null)
			{
				m_createNewCollectionButton.Click += CreateNewCollectionButton_Click;
				m_createNewCollectionButton.Text = EasyCaptureStrings.IDS_ADD_COLLECTION;
				m_createNewCollectionButton.Visibility = ViewStates.Gone;
			}

			//setup the cancel button
			m_cancelButton = FindViewById<Button>(Resource.Id.cancelButton);
			// The click handler navigates back from keyword pages and closes from every other
			// page, so this button doubles as a back button.
			if(m_cancelButton != null)
			{
				m_cancelButton.Click += CancelButton_Click;
				m_cancelButton.Text = EasyCaptureStrings.IDS_CANCEL;
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
				
			// CreateViewModel must run before the Register calls. It installs or finds the
			// fragments they wire, and several Register methods read DocumentPublisherViewModel,
			// which dereferences the wizard view model.
			CreateViewModel();
			// The view model is re-activated on each resume but is deactivated only in Close.
			ActivateViewModel();

			RegisterLoginDialogFragmentEvents();
			RegisterCreateAccountDialogFragmentEvents();
			RegisterUploadDestinationFragmentEvents();
			RegisterPublishingJobListFragmentEvents();
			RegisterKeywordListFragmentEvents();
			RegisterKeywordItemEditFragmentEvents();

			//set style for the dialog activity
			SetFinishOnTouchOutside(false);
		}

		protected override void OnPause()
		{
			// Only fragment handlers are removed here. The view model subscriptions stay in place,
			// and CreateViewModel removes and re-adds them on the next resume, so they do not pile
			// up.
			base.OnPause();
			UnregisterLoginDialogFragmentEvents();
			UnregisterCreateAccountDialogFragmentEvents();
			UnregisterUploadDestinationFragmentEvents();
			UnregisterPublishingJobListFragmentEvents();
			UnregisterKeywordListFragmentEvents();
			UnregisterKeywordItemEditFragmentEvents();
		}

		protected override void OnDestroy()
		{
			// The view model is unhooked but not disposed. Unless Close already disposed it, it
			// remains stored in the application view model for the next instance of this activity.
			base.OnDestroy();

			if (m_createNewCollectionButton != null)
			{
				m_createNewCollectionButton.Click -= CreateNewCollectionButton_Click;
				m_createNewCollectionButton.Dispose();
				m_createNewCollectionButton = null;
			}

			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= CancelButton_Click;
				m_cancelButton.Dispose();
				m_cancelButton = null;
			}

			if (m_publisherWizardViewModel != null)
			{
				m_publisherWizardViewModel.PublishCommand.CanExecuteChanged -= OnPublishCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayChannelListCommand.CanExecuteChanged -= OnDisplayChannelListCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayCollectionListCommand.CanExecuteChanged -= OnDisplayCollectionListCommandCanExecuteChanged;
				m_publisherWizardViewModel.PublishingCancelled -= OnPublishingCancelled;
				m_publisherWizardViewModel.PublishingFinished -= OnPublishingFinished;
				m_publisherWizardViewModel.PublishingStarted -= OnPublishingStarted;
				m_publisherWizardViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			}
		}


		public override void OnBackPressed()
		{
			//do nothing, the activity cannot be cancelled by back button
		}
		#endregion

		#region view management

		/// <summary>
		/// Looks for the wizard view model in this order: this activity's field, then the
		/// application view model, and only then builds a new one. It then shows the matching
		/// fragment and subscribes to the view model's events.
		/// </summary>
		public IMainViewModel CreateViewModel()
		{
			if (m_publisherWizardViewModel == null)
			{
				if(((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PublisherWizardViewModel != null)
				{
					m_publisherWizardViewModel = ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PublisherWizardViewModel;
				}
				else
				{
					var settings = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.LoginViewModel.LoginSettings;
					var ctx = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.RemotePresenterContext;

					// When no matches are queued (null or a count of zero), the wizard publishes
					// the item currently selected in the local browser. The cast throws if that
					// item is not an IPresenterItemMatch.
					if ((((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.PIMatchesToPublish?.Count() ?? 0) == 0) //This section is used to handle matches that are not in the library
					{
						var itemList = (IPresenterItemMatch)((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
						m_publisherWizardViewModel =new PublisherWizardViewModelBase(itemList, ctx, settings);
					}
					else
					{
						// The queued matches are consumed: the list is cleared once the wizard
						// takes it, so a later wizard will not publish the same matches again.
						m_publisherWizardViewModel = new PublisherWizardViewModelBase(((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.PIMatchesToPublish, ctx, settings);
						((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.PIMatchesToPublish = null;
					}
					((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.PublisherWizardViewModel = m_publisherWizardViewModel;
				}
			}

			if (m_publisherWizardViewModel != null)
			{
				// The login page is installed directly. Every other page goes through
				// SwitchFragment's type comparison against m_vmCurrentPage.
				if (!(m_publisherWizardViewModel.CurrentPage is ILoginViewModel))
				{
					SwitchFragment();
					ViewModelToView();
				}
				else
				{
					InstallLoginFragment();
				}

				// The shown page is recorded before subscribing, so a CurrentPage change raised
				// afterwards is compared against it.
				m_vmCurrentPage = m_publisherWizardViewModel.CurrentPage;
				// Each handler is removed before it is added, which leaves exactly one
				// subscription. Removing a handler that is not attached does nothing, and this
				// method runs on every OnResume with the same view model.
				m_publisherWizardViewModel.PublishCommand.CanExecuteChanged -= OnPublishCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayChannelListCommand.CanExecuteChanged -= OnDisplayChannelListCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayCollectionListCommand.CanExecuteChanged -= OnDisplayCollectionListCommandCanExecuteChanged;
				m_publisherWizardViewModel.PublishingCancelled -= OnPublishingCancelled;
				m_publisherWizardViewModel.PublishingFinished -= OnPublishingFinished;
				m_publisherWizardViewModel.PublishingStarted -= OnPublishingStarted;
				m_publisherWizardViewModel.PropertyChanged -= OnViewModelPropertyChanged;
				m_publisherWizardViewModel.PropertyChanged += OnViewModelPropertyChanged;
				m_publisherWizardViewModel.PublishingStarted += OnPublishingStarted;
				m_publisherWizardViewModel.PublishingCancelled += OnPublishingCancelled;
				m_publisherWizardViewModel.PublishingFinished += OnPublishingFinished;
				m_publisherWizardViewModel.DisplayChannelListCommand.CanExecuteChanged += OnDisplayChannelListCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayCollectionListCommand.CanExecuteChanged += OnDisplayCollectionListCommandCanExecuteChanged;
				m_publisherWizardViewModel.PublishCommand.CanExecuteChanged += OnPublishCommandCanExecuteChanged;
			}

			return m_publisherWizardViewModel;
		}

		private void ActivateViewModel()
		{
			if (null != m_publisherWizardViewModel)
			{
				m_publisherWizardViewModel.Activate(true);
			}
		}

		private void DeactivateViewModel()
		{
			if (null != m_publisherWizardViewModel)
			{
				m_publisherWizardViewModel.Activate(false);
			}
		}

		/// <summary>
		/// Both the previous and the current page are resolved inside one transaction. Resolving a
		/// page also rewires fragment handlers, and because the old page is resolved first, the
		/// handlers left attached belong to the new page's fragment.
		/// </summary>
		private void SwitchFragment()
		{
			var oldViewModel = m_vmCurrentPage;

			try
			{
				// Try updating the fragment.
				FragmentTransaction trans = SupportFragmentManager.BeginTransaction();
				Fragment oldFragment = FindOrCreateFragmentByViewModel(oldViewModel, trans);
				Fragment newFragment = FindOrCreateFragmentByViewModel(m_publisherWizardViewModel.CurrentPage, trans);

				// Swap fragments only if it is different
				if (oldFragment == null || oldFragment.GetType() != newFragment.GetType())
				{
					trans.Replace(Resource.Id.fragment_container, newFragment, newFragment.GetType().FullName);
					trans.Commit();
				}
			}

			catch (System.Exception /*ex*/)
			{
				// Install the VM failed because the fragments are not valid or swapping fragments can't be done at that particular time.
				// The call to ViewModelToView() later will retry everything. 
				// So ignore any error there and retry later.
			}
		}

		/// <summary>
		/// Ignored unless a view model exists and reports CanPublish.
		/// </summary>
		private void NewUploadDestinationFragment_PublishClicked()
		{
			if (m_publisherWizardViewModel == null || !m_publisherWizardViewModel.CanPublish)
				return;

			m_publisherWizardViewModel.Publish();
		}

		/// <summary>
		/// The view model passed with the event is not used. The wizard's own EditKeywords decides
		/// what comes next.
		/// </summary>
		private void OnEditKeywordRequested(object sender, ITemplatedKeywordListEditViewModel e)
		{
			if (m_publisherWizardViewModel == null || !m_publisherWizardViewModel.CanEditKeywords)
				return;

			m_publisherWizardViewModel.EditKeywords();
		}

		/// <summary>
		/// Maps a page view model to its fragment by testing interfaces in the order below, so the
		/// first match wins. Null or unmatched objects return null, which SwitchFragment treats as
		/// having no previous fragment. A fragment the manager already holds under its type's tag
		/// is reused; otherwise a new one is created. The transaction parameter is not used here.
		/// </summary>
		private Fragment FindOrCreateFragmentByViewModel(object vm, FragmentTransaction transaction)
		{
			Fragment fragment = null;

			if (vm is ILoginViewModel)
			{
				// check if fragment exists in FragmentManager
				m_loginDialogFragment = (LoginDialogFragment)SupportFragmentManager.FindFragmentByTag(typeof(LoginDialogFragment).FullName);

				if (m_loginDialogFragment == null)
				{
					m_loginDialogFragment = new LoginDialogFragment();
				}

				// Removing all six sets first drops the handlers of whichever fragment was
				// current. Only the selected fragment's set is then added back, so only the
				// selected fragment raises events into this activity.
				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterLoginDialogFragmentEvents();

				fragment = m_loginDialogFragment;
			}
			else if (vm is IUploadDestinationViewModel)
			{
				// check if fragment exists in FragmentManager
				m_uploadDestinationFragment = (UploadDestinationFragment)SupportFragmentManager.FindFragmentByTag(typeof(UploadDestinationFragment).FullName);

				if (m_uploadDestinationFragment == null)
				{
					m_uploadDestinationFragment = new UploadDestinationFragment();
				}

				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterUploadDestinationFragmentEvents();

				fragment = m_uploadDestinationFragment;
			}
			else if (vm is IDocumentPublisherViewModel)
			{
				// check if fragment exists in FragmentManager
				m_publishingJobListFragment = (PublishingJobListFragment)SupportFragmentManager.FindFragmentByTag(typeof(PublishingJobListFragment).FullName);

				if (m_publishingJobListFragment == null)
				{
					m_publishingJobListFragment = new PublishingJobListFragment();
				}

				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterPublishingJobListFragmentEvents();

				fragment = m_publishingJobListFragment;
			}
			else if (vm is ITemplatedKeywordListEditViewModel)
			{
				// check if fragment exists in FragmentManager
				m_keywordListFragment = (KeywordListFragment)SupportFragmentManager.FindFragmentByTag(typeof(KeywordListFragment).FullName);

				if (m_keywordListFragment == null)
				{
					m_keywordListFragment = new KeywordListFragment();
				}

				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterKeywordListFragmentEvents();

				fragment = m_keywordListFragment;
			}
			else if (vm is ITemplatedKeywordEditViewModel)
			{
				// check if fragment exists in FragmentManager
				m_keywordItemEditFragment = (KeywordItemEditFragment)SupportFragmentManager.FindFragmentByTag(typeof(KeywordItemEditFragment).FullName);

				if (m_keywordItemEditFragment == null)
				{
					m_keywordItemEditFragment = new KeywordItemEditFragment();
				}

				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterKeywordItemEditFragmentEvents();

				fragment = m_keywordItemEditFragment;
			}
			else if (vm is IAccountManagerViewModel)
			{
				// check if fragment exists in FragmentManager
				m_createAccountDialogFragment = (CreateAccountDialogFragment)SupportFragmentManager.FindFragmentByTag(typeof(CreateAccountDialogFragment).FullName);

				if (m_createAccountDialogFragment == null)
				{
					m_createAccountDialogFragment = new CreateAccountDialogFragment();
				}

				UnregisterLoginDialogFragmentEvents();
				UnregisterCreateAccountDialogFragmentEvents();
				UnregisterUploadDestinationFragmentEvents();
				UnregisterPublishingJobListFragmentEvents();
				UnregisterKeywordListFragmentEvents();
				UnregisterKeywordItemEditFragmentEvents();
				RegisterCreateAccountDialogFragmentEvents();

				fragment = m_createAccountDialogFragment;
			}

			return fragment;
		}

		/// <summary>
		/// Runs only while no login fragment reference is held, so repeated resumes on the login
		/// page do not replace it again. The login view model comes from the application view
		/// model, not from the wizard's CurrentPage.
		/// </summary>
		private void InstallLoginFragment()
		{
			if (m_loginDialogFragment == null)
			{
				FragmentTransaction trans = SupportFragmentManager.BeginTransaction();

				var vm = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.LoginViewModel;
				m_loginDialogFragment = (LoginDialogFragment)FindOrCreateFragmentByViewModel(vm, trans);

				trans.Replace(Resource.Id.fragment_container, m_loginDialogFragment,
							  m_loginDialogFragment.GetType().FullName);

				trans.Commit();
			}


		}

		/// <summary>
		/// Returns true only when login settings exist and hold a non-empty automatic login id.
		/// Null settings, or a null or empty id, give false.
		/// </summary>
		private bool IsCancelAllowed()
		{
			ILoginSettings settings = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.LoginViewModel.LoginSettings;

			return settings != null && !string.IsNullOrEmpty(settings.AutomaticLoginId);
		}

		#endregion

		#region private and view model event management

		/// <summary>
		/// Publishing is enabled on the upload destination fragment only when both the wizard and
		/// its document publisher allow it. Until that fragment exists, the event is ignored.
		/// </summary>
		private void OnPublishCommandCanExecuteChanged(object sender, EventArgs e)
		{
			if (m_publisherWizardViewModel == null)
				return;

			if (m_uploadDestinationFragment == null)
				return;

			m_uploadDestinationFragment.CanPublish = m_publisherWizardViewModel.CanPublish &&
													 m_publisherWizardViewModel.DocumentPublisherViewModel.CanPublish;
		}

		private void OnDisplayCollectionListCommandCanExecuteChanged(object sender, EventArgs e)
		{
		}

		private void OnDisplayChannelListCommandCanExecuteChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// After publishing finishes the button reads done. Clicking it then takes the normal
		/// CancelButton_Click path, which closes without asking unless the publisher state is
		/// running or cancelled.
		/// </summary>
		private void OnPublishingFinished(object sender, EventArgs e)
		{
			if (m_cancelButton != null)
			{
				m_cancelButton.Text = EasyCaptureStrings.IDS_DONE;
			}
		}

		/// <summary>
		/// The view model is deactivated before it is disposed, so it stops its periodic work
		/// first. Finish then ends the activity, and OnDestroy finds the view model field already
		/// null.
		/// </summary>
		private void Close()
		{
			// Clean state, deactivate periodic updates and all
			DeactivateViewModel();
			DisposeViewModel();
			Finish();
		}

		private void OnPublishingCancelled(object sender, EventArgs e)
		{
		}

		private void OnPublishingStarted(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Besides unhooking and disposing the view model, this clears the application-level
		/// reference, so the next PublishActivity builds a new wizard instead of reusing this one.
		/// </summary>
		public void DisposeViewModel()
		{
			//Remove event handlers
			UnregisterLoginDialogFragmentEvents();
			UnregisterCreateAccountDialogFragmentEvents();
			UnregisterUploadDestinationFragmentEvents();
			UnregisterPublishingJobListFragmentEvents();
			UnregisterKeywordListFragmentEvents();
			UnregisterKeywordItemEditFragmentEvents();

			if (m_publisherWizardViewModel != null)
			{
				m_publisherWizardViewModel.PublishCommand.CanExecuteChanged -= OnPublishCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayChannelListCommand.CanExecuteChanged -= OnDisplayChannelListCommandCanExecuteChanged;
				m_publisherWizardViewModel.DisplayCollectionListCommand.CanExecuteChanged -= OnDisplayCollectionListCommandCanExecuteChanged;
				m_publisherWizardViewModel.PublishingCancelled -= OnPublishingCancelled;
				m_publisherWizardViewModel.PublishingFinished -= OnPublishingFinished;
				m_publisherWizardViewModel.PublishingStarted -= OnPublishingStarted;
				m_publisherWizardViewModel.PropertyChanged -= OnViewModelPropertyChanged;
				m_publisherWizardViewModel.Dispose();
				m_publisherWizardViewModel = null;
			}
			((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.PublisherWizardViewModel = null;

		}

		public void OnKeywordEditRequested(object sender, ITemplatedKeywordEditViewModel vm)
		{
			// A null item view model is ignored, so the wizard never edits a missing keyword.
			if (m_publisherWizardViewModel == null || vm == null)
				return;

			m_publisherWizardViewModel.EditKeywordItem(vm);
		}
		#endregion

		#region view model to view synchronization

		/// <summary>
		/// Only two properties matter here. On a CurrentPage change, the fragment is swapped before
		/// m_vmCurrentPage is updated, because SwitchFragment reads that field as the previous
		/// page; the view is then refreshed. An UploadErrorMessage change updates the fragment's
		/// hint.
		/// </summary>
		public void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (m_publisherWizardViewModel == null)
				return;

			if (BindableObject.IsProperty(sender, e, "CurrentPage"))
			{
				SwitchFragment();
				m_vmCurrentPage = m_publisherWizardViewModel.CurrentPage;
				ViewModelToView();
			}
			else if (BindableObject.IsProperty(sender, e, "UploadErrorMessage"))
			{
				if (m_uploadDestinationFragment != null)
				{
					m_uploadDestinationFragment.NoPublishHint = m_publisherWizardViewModel.UploadErrorMessage;
				}
			}
		}

		/// <summary>
		/// Every target is null-checked, so this can run before any fragment exists. The catch in
		/// SwitchFragment relies on this method as the point where state is pushed again.
		/// </summary>
		public void ViewModelToView()
		{
			if (m_uploadDestinationFragment != null)
			{
				m_uploadDestinationFragment.NoPublishHint = m_publisherWizardViewModel?.UploadErrorMessage;
			}

			if(m_createNewCollectionButton != null && m_publisherWizardViewModel != null)
			{
				if(m_publisherWizardViewModel.CurrentPage is IUploadDestinationViewModel)
				{
					m_createNewCollectionButton.Visibility = ViewStates.Visible;
				}
				else
				{
					m_createNewCollectionButton.Visibility = ViewStates.Gone;
				}
			}
		}


		/// <summary>
		/// The handler removes itself after the first view-created notification, so it runs once
		/// per registration. A later Register call can attach it again.
		/// </summary>
		private void NewUploadDestinationFragment_UploadDestinationFragmentViewCreated(object sender, EventArgs e)
		{
			UploadDestinationFragment udf = sender as UploadDestinationFragment;

			// detach
			if (udf != null)
			{
				udf.UploadDestinationFragmentViewCreated -= NewUploadDestinationFragment_UploadDestinationFragmentViewCreated;
			}
		}

		#region login dialogs

		private void OnLogoutClicked(object sender, EventArgs e)
		{
		}

		private void LoginDialogSignUpClicked(object sender, EventArgs e)
		{
		}

		private void LoginDialogFacebookLoginClicked(object sender, EventArgs e)
		{
			// Starts the sign-in flow inherited from the base activity.
			FacebookSignIn();
		}

		private void LoginDialogFragment_CancelSignInClicked(object sender, EventArgs e)
		{
			// Cancelling sign-in closes the whole wizard and disposes its view model.
			Close();
		}
		#endregion

		#region Create Account Dialog
		private void CreateAccountDialogAccountCreated(object sender, EventArgs e)
		{
		}

		private void CreateAccountDialogCancelClicked(object sender, EventArgs e)
		{
		}

		private void CreateAccountDialogFacebookClicked(object sender, EventArgs e)
		{
			FacebookSignIn();
		}

		#endregion

		private void RegisterLoginDialogFragmentEvents()
		{
			// Requires a fragment reference; if none is held yet, the handlers are attached later,
			// when FindOrCreateFragmentByViewModel resolves the login page.
			if (m_loginDialogFragment != null && !m_isLoginButtonsRegistered)
			{
				m_loginDialogFragment.SignUpClicked += LoginDialogSignUpClicked;
				m_loginDialogFragment.FacebookLoginClicked += LoginDialogFacebookLoginClicked;
				m_loginDialogFragment.CancelSignInClicked += LoginDialogFragment_CancelSignInClicked;
				m_isLoginButtonsRegistered = true;
			}
		}

		private void UnregisterLoginDialogFragmentEvents()
		{
			if (m_loginDialogFragment != null)
			{
				m_loginDialogFragment.SignUpClicked -= LoginDialogSignUpClicked;
				m_loginDialogFragment.FacebookLoginClicked -= LoginDialogFacebookLoginClicked;
				m_loginDialogFragment.CancelSignInClicked -= LoginDialogFragment_CancelSignInClicked;
				m_isLoginButtonsRegistered = false;
			}
		}

		private void RegisterCreateAccountDialogFragmentEvents()
		{
			if (m_createAccountDialogFragment != null && !m_isCreateAccountButtonsRegistered)
			{
				m_createAccountDialogFragment.AccountCreated += CreateAccountDialogAccountCreated;
				m_createAccountDialogFragment.CancelClicked += CreateAccountDialogCancelClicked;
				m_createAccountDialogFragment.SignUpWithFacebookClicked += CreateAccountDialogFacebookClicked;
				m_isCreateAccountButtonsRegistered = true;
			}
		}

		private void UnregisterCreateAccountDialogFragmentEvents()
		{
			if (m_createAccountDialogFragment != null)
			{
				m_createAccountDialogFragment.AccountCreated -= CreateAccountDialogAccountCreated;
				m_createAccountDialogFragment.CancelClicked -= CreateAccountDialogCancelClicked;
				m_createAccountDialogFragment.SignUpWithFacebookClicked -= CreateAccountDialogFacebookClicked;
				m_isCreateAccountButtonsRegistered = false;
			}
		}

#region upload destination fragment handling
		/// <summary>
		/// On every call this hands the document publisher to the fragment and resets the button
		/// text to cancel, even when handlers are already attached; only the subscriptions are
		/// guarded by the flag. Reading DocumentPublisherViewModel dereferences the wizard view
		/// model, so CreateViewModel must have run.
		/// </summary>
		private void RegisterUploadDestinationFragmentEvents()
		{
			if (m_uploadDestinationFragment != null)
			{
				m_uploadDestinationFragment.DocumentPublisherViewModel = DocumentPublisherViewModel;

				if (m_cancelButton != null)
				{
					m_cancelButton.Text = EasyCaptureStrings.IDS_CANCEL;
				}

				if (!m_isUploadDestinationButtonsRegistered)
				{
					m_uploadDestinationFragment.UploadDestinationFragmentViewCreated += NewUploadDestinationFragment_UploadDestinationFragmentViewCreated;
					m_uploadDestinationFragment.PublishClicked += NewUploadDestinationFragment_PublishClicked;
					m_uploadDestinationFragment.EditKeywordRequested += OnEditKeywordRequested;
					m_isUploadDestinationButtonsRegistered = true;
				}
			}
		}
		private void UnregisterUploadDestinationFragmentEvents()
		{
			if (m_uploadDestinationFragment != null)
			{
				// Detaching the document publisher leaves the fragment without a model while
				// another page is current. Register hands it back.
				m_uploadDestinationFragment.DocumentPublisherViewModel =null;
				m_uploadDestinationFragment.UploadDestinationFragmentViewCreated -= NewUploadDestinationFragment_UploadDestinationFragmentViewCreated;
				m_uploadDestinationFragment.PublishClicked -= NewUploadDestinationFragment_PublishClicked;
				m_uploadDestinationFragment.EditKeywordRequested -= OnEditKeywordRequested;
				m_isUploadDestinationButtonsRegistered = false;
			}
		}
#endregion

		private void RegisterPublishingJobListFragmentEvents()
		{
			if (m_publishingJobListFragment != null)
			{
				// The job list fragment receives the same document publisher that the upload
				// destination fragment uses.
				m_publishingJobListFragment.DocumentPublisherViewModel = DocumentPublisherViewModel;

				if (!m_isPublishingJobButtonsRegistered)
				{
					m_isUploadDestinationButtonsRegistered = true;
				}
			}
		}

		private void UnregisterPublishingJobListFragmentEvents()
		{
			if (m_publishingJobListFragment != null)
			{
				m_publishingJobListFragment.DocumentPublisherViewModel = null;
			}
		}

		/// <summary>
		/// Keyword pages turn the button into done, because CancelButton_Click navigates back from
		/// these pages instead of closing. The list model comes from the document publisher's
		/// templated keywords.
		/// </summary>
		private void RegisterKeywordListFragmentEvents()
		{
			if (m_keywordListFragment != null)
			{
				if(m_cancelButton != null)
				{
					m_cancelButton.Text = EasyCaptureStrings.IDS_DONE;
				}
				m_keywordListFragment.TemplatedKeywordListViewModel = DocumentPublisherViewModel.TemplatedKeywordsViewModel;
				m_keywordListFragment.EditKeywordRequested += OnKeywordEditRequested;
			}
		}

		private void UnregisterKeywordListFragmentEvents()
		{
			if(m_keywordListFragment != null)
			{
				m_keywordListFragment.TemplatedKeywordListViewModel = null;
				m_keywordListFragment.EditKeywordRequested -= OnKeywordEditRequested;

			}
		}

		private void RegisterKeywordItemEditFragmentEvents()
		{
			if(m_keywordItemEditFragment != null)
			{
				if (m_cancelButton != null)
				{
					m_cancelButton.Text = EasyCaptureStrings.IDS_DONE;
				}
				// The edit fragment binds to CurrentPage itself. If the current page is some other
				// type, the cast gives null.
				m_keywordItemEditFragment.TemplatedKeywordItemViewModel = m_publisherWizardViewModel.CurrentPage as ITemplatedKeywordEditViewModel;
			}
		}

		private void UnregisterKeywordItemEditFragmentEvents()
		{
			if(m_keywordItemEditFragment != null)
			{
				m_keywordItemEditFragment.TemplatedKeywordItemViewModel = null;
			}
		}

		/// <summary>
		/// Both properties dereference the wizard view model without checking for null, so they
		/// assume CreateViewModel has produced one.
		/// </summary>
		public IUploadDestinationViewModel UploadDestinationViewModel => m_publisherWizardViewModel.DocumentPublisherViewModel.UploadDestinationViewModel;

		public IDocumentPublisherViewModel DocumentPublisherViewModel => m_publisherWizardViewModel.DocumentPublisherViewModel;

#region button handling

		/// <summary>
		/// Works as back navigation. With no document publisher it closes. From the keyword list
		/// page it returns to the upload destination view, and from a keyword item page it calls
		/// EditKeywords. On any other page it closes, asking first while the publisher state is
		/// running or cancelled.
		/// </summary>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			if(m_publisherWizardViewModel?.DocumentPublisherViewModel == null)
			{
				Close();
				return;
			}

			if(m_publisherWizardViewModel.CurrentPage is ITemplatedKeywordListEditViewModel)
			{
				m_publisherWizardViewModel.DisplayUploadDestinationView();
				return;
			}

			if(m_publisherWizardViewModel.CurrentPage is ITemplatedKeywordEditViewModel)
			{
				m_publisherWizardViewModel.EditKeywords();
				return;
			}

			//if publishing is in progress, ask if the user really want to cancel it
			if (m_publisherWizardViewModel.DocumentPublisherViewModel.State == SchedulerState.Running || m_publisherWizardViewModel.DocumentPublisherViewModel.State == SchedulerState.Cancelled)
			{
				var builder = new AlertDialog.Builder(this, Resource.Style.AppCompatAlertDialogStyle);
				builder.SetTitle(EasyCaptureStrings.IDS_PUBLISHING_CANCELTITLE);
				builder.SetMessage(EasyCaptureStrings.IDS_PUBLISHING_CANCELMSG);
				// Continue leaves publishing and the wizard as they are.
				builder.SetNegativeButton(EasyCaptureStrings.IDS_CONTINUE, (sender2, e2) => {
				});
				builder.SetPositiveButton(EasyCaptureStrings.IDS_CANCEL, (sender2, e2) =>
				{
					// Once the user confirms, publishing is cancelled only if the wizard allows
					// it, and the activity closes in either case.
					if (m_publisherWizardViewModel.CanCancelPublishing)
					{
						m_publisherWizardViewModel.CancelPublishing();
					}

					Close();
				});
				builder.Create().Show();

			}
			else
			{
				Close();
			}
		}

		#endregion button handling

		#region toolbar buttons & menu

		/// <summary>
		/// Called when the create new collection button is clicked
		/// </summary>
		private void CreateNewCollectionButton_Click(object sender, EventArgs e)
		{
			// Does nothing without a channel manager, because both the input dialog and the alert
			// depend on it.
			if (m_publisherWizardViewModel == null || m_publisherWizardViewModel.ChannelManagerViewModel == null)
				return;

			// When a collection can be created, an input dialog bound to the channel manager is
			// shown. Otherwise an alert appears, with only a cancel button, and its message
			// depends on whether features can be extended.
			if (m_publisherWizardViewModel.ChannelManagerViewModel.CanCreateCollection == true)
			{
				//display a input dialog
				var dlg = CreateNewCollectionDialog.CreateDialog();
				dlg.ChannelManagerViewModel = m_publisherWizardViewModel.ChannelManagerViewModel;
				// The dialog is shown through the support fragment manager under a fixed tag.
				dlg.Show(SupportFragmentManager, "CreateNewCollectionDialog");
			}
			else
			{
				var builder = new AlertDialog.Builder(this, Resource.Style.AppCompatAlertDialogStyle);
				builder.SetTitle(EasyCaptureStrings.IDS_CANNOT_ADD_COLLECTION_TITLE);
				if(m_publisherWizardViewModel.ChannelManagerViewModel.CanExtendFeatures == true)
				{
					builder.SetMessage(EasyCaptureStrings.IDS_UPGRADE_TO_ADD_COLLECTIONS);
				}
				else
				{
					builder.SetMessage(EasyCaptureStrings.IDS_CANNOT_ADD_COLLECTION);
				}
				builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (sender2, e2) => {
				});
				builder.Create().Show();
			}
		}

		#endregion toolbar buttons & menu

#endregion
	}
}
