/*
 * A dialog fragment that asks for a new collection name and, on OK, creates a synchronized
 * collection through a collection-lister view model. OnCreateDialog builds the alert and the view
 * model, and OnResume hooks the text field so OK is enabled only while the name is non-empty;
 * OnPause unhooks it. The OK handler rejects names already used, ignoring case and diacritics, and
 * requires a valid subscription that allows creation. The keyboard is forced visible on open and
 * hidden on OK, Cancel and dismiss.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using System.Linq;
using Renmevik.ViewModel.Presenter;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// OrganizerCollListCreateNewCollectionDialog
	/// </summary>
	public class OrganizerCollListCreateNewCollectionDialog : AndroidX.AppCompat.App.AppCompatDialogFragment
	{
		/// <summary>
		/// Created in OnCreateDialog and disposed in OnDestroyView; the OK handler reads its
		/// collection list to detect name clashes.
		/// </summary>
		private IPresenterItemCollectionListerViewModel m_collectionListerViewModel = null;
		private EditText m_newCollectionNameEditText = null;

		public static OrganizerCollListCreateNewCollectionDialog CreateDialog()
		{
			return new OrganizerCollListCreateNewCollectionDialog();
		}

		#region Dialog

		protected OrganizerCollListCreateNewCollectionDialog(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{

		}

		public OrganizerCollListCreateNewCollectionDialog() : base()
		{

		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Android.App.Dialog dlg = null;

			View view = Activity.LayoutInflater.Inflate(Resource.Layout.organizercollectionlistcreatenewcollectiondialog, null);

			m_newCollectionNameEditText = view.FindViewById<EditText>(Resource.Id.organizer_collection_list_create_new_collection_dialog_new_collection_name_edittext);
			m_newCollectionNameEditText.Hint = EasyCaptureStrings.IDS_COLLECTION_NAME;

			using (var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AppCompatAlertDialogStyle))
			{
				alert.SetTitle(EasyCaptureStrings.IDS_NEW_CLOUD_COLLECTION);
				alert.SetView(view);
				alert.SetCancelable(true);
				alert.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (x, y) => { CreateCollectionDialog_CancelClicked(x,y); });
				alert.SetPositiveButton(EasyCaptureStrings.IDS_OK, (x, y) => { CreateCollectionDialog_OkClicked(x,y); });
				dlg = alert.Create();
			}
			view.Dispose();

			if (dlg != null)
			{
				// The view model is built only when a dialog was actually produced, so a failed
				// Create leaves the lister view model null.
				CreateViewModel();
			}

			if ((m_newCollectionNameEditText != null) && (dlg != null) && (dlg.Window != null))
			{
				m_newCollectionNameEditText.SetSelectAllOnFocus(true);
				m_newCollectionNameEditText.RequestFocus();
				// The keyboard pops up as soon as the window gains focus, and any existing text is
				// selected so the first keystroke replaces it.
				dlg.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
			}

			return dlg;
		}

		#endregion

		#region Lifetime management

		/// <summary>
		/// Called when the fragment is first created.
		/// </summary>
		/// <param name="savedInstanceState"></param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Called when closing any kind of dialog.
		/// </summary>
		/// <param name="dialog">ignored</param>
		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);
			HideSoftKeyboard();
		}

		public override void OnResume()
		{
			base.OnResume();  
			RegisterViewModel();
			RegisterUIHandler();
			// The positive button exists only once the dialog has been shown, which a dialog
			// fragment does in OnStart before OnResume, so an empty field starts with OK disabled.
			UpdateOKButton();
			ViewModelToView();
		}

		/// <summary>
		/// After this call process can be killed at any time.
		/// Must save data for a potential [onResume]
		/// </summary> 
		public override void OnPause()
		{
			base.OnPause();
			// Handlers are removed on pause and re-added on resume, so TextChanged never
			// accumulates duplicate subscriptions across pause and resume cycles.
			UnregisterViewModel();
			UnregisterUIHandler();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnDestroyView()
		{
			// The view model is disposed before the base teardown, and the edit text reference is
			// cleared so later HideSoftKeyboard calls become no-ops.
			DestroyViewModel();

			if (m_newCollectionNameEditText != null)
			{
				m_newCollectionNameEditText.Dispose();
				m_newCollectionNameEditText = null;
			}
			base.OnDestroyView();
		}

		#endregion


		#region User interface

		void UpdateOKButton()
		{
			if (Dialog != null)
			{
				// GetButton returns null before the dialog is shown, hence the check; the using
				// releases the managed wrapper obtained here.
				using (Button button = ((AndroidX.AppCompat.App.AlertDialog)Dialog).GetButton((int)DialogButtonType.Positive))
				{
					if (button != null)
					{
						// Enabled only for non-empty text: typing 'a' enables OK, deleting it
						// disables OK again; whitespace-only text still counts as non-empty.
						button.Enabled = m_newCollectionNameEditText != null && !string.IsNullOrEmpty(m_newCollectionNameEditText.Text);
					}
				}
			}
		}

		#endregion

		#region ViewModel

		void CreateViewModel()
		{
			if (m_collectionListerViewModel == null)
			{
				var collectionListerViewModel = new PresenterItemCollectionListerViewModel();

				var applicationViewModel = ((RenmevikExpressApplication)(Activity).Application).ApplicationController.ApplicationViewModel;

				// Init
				collectionListerViewModel.Init(applicationViewModel.PresenterContext, applicationViewModel.PresenterContext.PresenterItemRetrieverFactory);
				// Activate(true) is called once, after Init with the application's presenter
				// context and retriever factory; the field is assigned last so the guard above
				// sees null until setup is done.
				collectionListerViewModel.Activate(true);
				m_collectionListerViewModel = collectionListerViewModel;
			}
		}

		void RegisterViewModel()
		{
		}

		void UnregisterViewModel()
		{
		}

		void DestroyViewModel()
		{
			if (m_collectionListerViewModel != null)
			{
				m_collectionListerViewModel.Dispose();
				m_collectionListerViewModel = null;
			}
		}

		void ViewModelToView()
		{

		}

		#endregion

		#region UI logic

		private void RegisterUIHandler()
		{
			if (m_newCollectionNameEditText != null)
			{
				m_newCollectionNameEditText.TextChanged += NewCollectionNameEditText_TextChanged;
			}
		}

		private void UnregisterUIHandler()
		{
			if (m_newCollectionNameEditText != null)
			{
				m_newCollectionNameEditText.TextChanged -= NewCollectionNameEditText_TextChanged;
			}
		}

		#endregion

		#region ViewModel event handling

		void CollectionListViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{

		}

		#endregion

		#region Dialog UI event handling

		void CreateCollectionDialog_OkClicked(object sender, DialogClickEventArgs e)
		{
			if ((m_newCollectionNameEditText != null) && !string.IsNullOrEmpty(m_newCollectionNameEditText.Text))
			{
				var newCollectionName = m_newCollectionNameEditText.Text;
				var newCollectionNameWithoutDiacritics = Renmevik.Common.DataFormatter.RemoveDiacritics(newCollectionName);
				// Both names pass through RemoveDiacritics and ToLowerInvariant before comparison,
				// so typing 'TRIPS' matches an existing 'trips'; the first match, if any, blocks
				// creation.
				var sameNameCollection = m_collectionListerViewModel.PresenterItemCollectionList.FirstOrDefault(x => Common.DataFormatter.RemoveDiacritics(x.Name).ToLowerInvariant() == newCollectionNameWithoutDiacritics.ToLowerInvariant());
				if (sameNameCollection != null)
				{
					using (var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AppCompatAlertDialogStyle))
					{
						alert.SetTitle(EasyCaptureStrings.IDS_NEW_CLOUD_COLLECTION);
						alert.SetMessage(EasyCaptureStrings.IDS_COLLECTION_NAME_ALREADY_IN_USE);
						alert.SetCancelable(false);
						alert.SetPositiveButton(Renmevik.Control.Presenter.Resources.PresenterCommonStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
						var dialog = alert.Create();
						// This error alert is a separate dialog; the creation dialog closes after
						// its button is clicked, so another name needs a new dialog.
						dialog.Show();
					}
				}
				else
				{
					var sync = SynchronizationScheduler.Instance.myRenmevikSubscription;
					// Creation goes ahead only when a subscription exists, is valid and permits
					// creating collections; otherwise an explanatory alert is shown instead.
					if ((sync != null) && sync.IsValid && sync.CanCreateCollection)
					{
						if (m_collectionListerViewModel != null)
						{
							// The name is passed as typed, with its diacritics and case intact,
							// then the scheduler is told a collection was created.
							m_collectionListerViewModel.CreateNewSynchronizedCollection(m_newCollectionNameEditText.Text);
							SynchronizationScheduler.Instance.CollectionCreated(null);
						}
					}
					else
					{
						using (var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AppCompatAlertDialogStyle))
						{
							alert.SetTitle(EasyCaptureStrings.IDS_SHARE_NOTSYNC_NOMYRENMEVIK_TITLE);
							alert.SetMessage(EasyCaptureStrings.IDS_SHARE_NOTSYNC_NOMYRENMEVIK);
							alert.SetCancelable(false);
							alert.SetPositiveButton(Renmevik.Control.Presenter.Resources.PresenterCommonStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
							var dialog = alert.Create();
							dialog.Show();
						}
					}
				}
			}

			// Reached on every OK click, including empty names and after an alert is shown, so the
			// forced-visible keyboard is hidden whenever the field still exists.
			HideSoftKeyboard();
		}

		void CreateCollectionDialog_CancelClicked(object sender, DialogClickEventArgs e)
		{
			HideSoftKeyboard();
		}

		private void HideSoftKeyboard()
		{
			if (m_newCollectionNameEditText != null)
			{
				var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
				inputMethodManager.HideSoftInputFromWindow(m_newCollectionNameEditText.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
			}
		}

		private void NewCollectionNameEditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			UpdateOKButton();
		}

		#endregion
	}
}
