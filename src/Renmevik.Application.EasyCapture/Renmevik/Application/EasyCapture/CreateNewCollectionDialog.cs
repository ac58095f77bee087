/*
 * Shows a dialog in which the user types a name for a new cloud collection, then confirms or
 * cancels. OnCreateDialog builds an AppCompat alert dialog around an inflated layout and keeps its
 * text field in a field. While the fragment is resumed, the field's TextChanged event re-evaluates
 * after every edit whether OK is enabled. Pressing OK with a non-empty name writes the name into
 * ChannelManagerViewModel and asks it to create the collection. Every way the dialog closes also
 * hides the soft keyboard.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;

using AndroidX.AppCompat.App;

using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCapture
{
	public class CreateNewCollectionDialog : AppCompatDialogFragment
	{
		#region Static Member

		public static CreateNewCollectionDialog CreateDialog()
		{
			return new CreateNewCollectionDialog();
		}
		#endregion

		private EditText m_newCollectionNameEditText;

		protected CreateNewCollectionDialog(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public CreateNewCollectionDialog()
		{
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Dialog dialog = null;
			using (View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_newcollection, null))
			{
				m_newCollectionNameEditText = view.FindViewById<EditText>(Resource.Id.dialog_newcollection_text);
				// The hint comes from the shared string resources, so the field is empty when
				// first shown and the OK button starts disabled.
				m_newCollectionNameEditText.Hint = EasyCaptureStrings.IDS_COLLECTION_NAME;
				using (var dialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AlertDialogStyle))
				{
					dialogBuilder.SetTitle(EasyCaptureStrings.IDS_NEW_CLOUD_COLLECTION);
					dialogBuilder.SetView(view);
					dialogBuilder.SetCancelable(true);
					dialogBuilder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (sender, e) =>
						{
							this.CreateCollectionDialog_CancelClicked(sender, e);
						});

					// The alert dialog closes itself after either button is pressed, so the
					// handlers only act on the name and the keyboard.
					dialogBuilder.SetPositiveButton(EasyCaptureStrings.IDS_OK, (sender, e) =>
						{
							this.CreateCollectionDialog_OkClicked(sender, e);
						});

					dialog = dialogBuilder.Create();
				}

				if (dialog != null)
				{
					this.CreateViewModel();
				}

				// Select-all on focus plus a forced-visible soft input opens the keyboard ready
				// for typing; the Window check matters because the input mode is set on it.
				if (null != m_newCollectionNameEditText && null != dialog && null != dialog.Window)
				{
					m_newCollectionNameEditText.SetSelectAllOnFocus(true);
					m_newCollectionNameEditText.RequestFocus();
					dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
				}
			}

			return dialog;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Back presses and taps outside also end here, since the dialog is cancelable, so the
		/// keyboard is hidden even when no button was pressed.
		/// </summary>
		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);
			this.HideSoftKeyboard();
		}

		/// <summary>
		/// The TextChanged handler is hooked before UpdateOKButton runs, so later edits keep the
		/// button in sync with the field from the first frame.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			this.RegisterViewModel();
			this.RegisterUIHandler();
			this.UpdateOKButton();
			this.ViewModelToView();
		}

		/// <summary>
		/// Unhooking while paused means edits made then do not touch the button until OnResume
		/// re-evaluates it.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			this.UnregisterViewModel();
			this.UnregisterUIHandler();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Once the EditText wrapper is disposed and nulled, HideSoftKeyboard, UpdateOKButton and
		/// the OK handler all see null and do nothing.
		/// </summary>
		public override void OnDestroyView()
		{
			this.DestroyViewModel();

			if (m_newCollectionNameEditText != null)
			{
				m_newCollectionNameEditText.Dispose();
				m_newCollectionNameEditText = null;
			}
			
			base.OnDestroyView();
		}

		/// <summary>
		/// The caller must assign this before OK is pressed with a non-empty name, because the OK
		/// handler dereferences it without a null check.
		/// </summary>
		public IChannelManagerViewModel ChannelManagerViewModel { get; set; }

		/// <summary>
		/// OK is enabled only when the field holds at least one character: typing "a" enables it
		/// and deleting it disables it again, while a name of only spaces still counts as
		/// non-empty. The cast relies on OnCreateDialog having returned an AppCompat AlertDialog.
		/// </summary>
		private void UpdateOKButton()
		{
			var appCompatDialog = (AndroidX.AppCompat.App.AlertDialog)Dialog;
			if (appCompatDialog != null)
			{
				using (var okButton = appCompatDialog.GetButton((int)DialogButtonType.Positive))
					if (null != okButton)
						okButton.Enabled = (null != m_newCollectionNameEditText && !string.IsNullOrEmpty(m_newCollectionNameEditText.Text));
			}
		}

		private void CreateViewModel()
		{
		}

		private void RegisterViewModel()
		{
		}

		private void UnregisterViewModel()
		{
		}

		private void DestroyViewModel()
		{
		}

		private void ViewModelToView()
		{
		}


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

		/// <summary>
		/// With an empty name nothing is created, but the keyboard is still hidden.
		/// </summary>
		private void CreateCollectionDialog_OkClicked(object sender, DialogClickEventArgs e)
		{
			if (null != m_newCollectionNameEditText && !string.IsNullOrEmpty(m_newCollectionNameEditText.Text))
			{
				this.ChannelManagerViewModel.CollectionCreationInfo.CollectionName = m_newCollectionNameEditText.Text;
				this.ChannelManagerViewModel.CreateCollection();
			}

			this.HideSoftKeyboard();
		}

		private void CreateCollectionDialog_CancelClicked(object sender, DialogClickEventArgs e)
		{
			this.HideSoftKeyboard();
		}

		/// <summary>
		/// The window token of the text field is used, so this only works while the field still
		/// exists.
		/// </summary>
		private void HideSoftKeyboard()
		{
			if(m_newCollectionNameEditText != null)
				((InputMethodManager)Activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(m_newCollectionNameEditText.WindowToken, 0);
		}

		void NewCollectionNameEditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			this.UpdateOKButton();
		}
	}
}
