/*
 * Lets the user edit either the name or the description of the item the hosting activity reports
 * as current. Create stores the kind in the fragment arguments, and OnCreateDialog reads it back.
 * The text box is preloaded from the item and bound to a syntax validator whose change events
 * enable or disable the OK button; OnResume sets that button's first state. OK writes changed text
 * back to the item and its database, then notifies the synchronization scheduler when the item is
 * already synchronized. OnDestroyView unhooks the validator and releases the views.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.MonoX;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Renmevik.Application.EasyCapture
{
    public class DocHubEditDialog : DialogFragment
    {
        /// <summary>
        /// The kind goes into the arguments bundle rather than a field, because a fragment
        /// recreated by the system is built through the parameterless constructor and gets its
        /// Arguments restored.
        /// </summary>
        static public DocHubEditDialog Create(DialogKindEnum kind)
        {
            var frag = new DocHubEditDialog();
            var args = new Bundle();
            args.PutInt(DLG_KIND_VALUE, (int)kind);
            frag.Arguments = args;
            return frag;
        }

        const string DLG_KIND_VALUE = "DialogKind";
        /// <summary>
        /// Default only; OnCreateDialog overwrites it from the arguments before OnStart, OnResume
        /// or the button handlers read it.
        /// </summary>
        DialogKindEnum m_dlgKind = DialogKindEnum.EditName;

        /// <summary>
        /// Binds m_editText to m_editSyntaxValidator. Both stay null when the activity has no
        /// matching current item, which the later null checks allow for.
        /// </summary>
        EditTextSyntaxValidator m_editTextValidator;
        SyntaxValidator m_editSyntaxValidator;
        EditText m_editText;

        public enum DialogKindEnum
        {
            EditName,
            EditDescription,
        }

        public DocHubEditDialog()
        {
        }

        protected DocHubEditDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Arguments must be set, as Create does. A missing key reads as 0, which maps to
            // EditName.
            m_dlgKind = (DialogKindEnum)Arguments.GetInt(DLG_KIND_VALUE);

            var builder = new AlertDialog.Builder(Activity, Renmevik.Application.EasyCapture.Resource.Style.AppThemeLauncher);
            // Get the layout inflater
            var view = Activity.LayoutInflater.Inflate(Renmevik.Application.EasyCapture.Resource.Layout.docHub_edit_text_layout, null);
            builder.SetView(view);
            m_editText = view.FindViewById<EditText>(Renmevik.Application.EasyCapture.Resource.Id.editText);
            if (m_editText != null)
            {
                m_editText.Hint = EasyCaptureStrings.IDS_HINT_TYPESOMETEXT;

                // The hosting activity must implement IDocHubCurrentItem or this cast throws. An
                // item that is not an IPresenterItemMatch leaves the box empty and creates no
                // validator.
                var currentItem = ((IDocHubCurrentItem)Activity).GetCurrentItem() as IPresenterItemMatch;
                if (currentItem != null)
                {
                    // Initialize syntax validator
                    m_editSyntaxValidator = new SyntaxValidator();
                    // Unsubscribed in OnDestroyView so the validator no longer calls into a
                    // fragment whose views are gone.
                    m_editSyntaxValidator.PropertyChanged += EditSyntaxValidator_PropertyChanged;
                    m_editTextValidator = new EditTextSyntaxValidator(m_editText, m_editSyntaxValidator);

                    if (m_dlgKind == DialogKindEnum.EditName)
                    {
                        // The negative lookahead rejects text that is empty or only whitespace: ""
                        // and "   " fail, " a" passes.
                        m_editSyntaxValidator.AddRule(new SyntaxRule("^(?!\\s*$).+", null));
                        m_editSyntaxValidator.AddRule(new SyntaxRule(SyntaxRule.MaxLengthToPattern(128), null));

                        m_editText.Text = currentItem.Name;
                        // Names are kept to one line; descriptions keep the line mode the layout
                        // gives the box.
                        m_editText.SetSingleLine(true);
                    }
                    else if (m_dlgKind == DialogKindEnum.EditDescription)
                    {
                        // Descriptions may be empty, so only the length limit applies.
                        m_editSyntaxValidator.AddRule(new SyntaxRule(SyntaxRule.MaxLengthToPattern(16384), null));

                        m_editText.Text = currentItem.Description;
                    }
                }
            }

            if (m_dlgKind == DialogKindEnum.EditName)
            {
                builder.SetTitle(EasyCaptureStrings.IDS_EDIT_NAME);
            }
            else if (m_dlgKind == DialogKindEnum.EditDescription)
            {
                builder.SetTitle(EasyCaptureStrings.IDS_EDIT_DESCRIPTION);
            }

            builder.SetPositiveButton(EasyCaptureStrings.IDS_OK, OnPositiveClick);
            builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, OnNegativeClick);

            // Create the AlertDialog object and return it
            var result = builder.Create();
            // Select-all on focus makes typing replace the preloaded text, and the soft-input mode
            // opens the keyboard together with the dialog.
            if (m_editText != null && result != null && result.Window != null)
            {
                m_editText.SetSelectAllOnFocus(true);
                m_editText.RequestFocus();
                result.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            }

            return result;
        }

        public override void OnStart()
        {
            base.OnStart();

            var alertDialog = Dialog as AlertDialog;
            // Only the description editor is stretched to fill the screen, giving long text room.
            // This runs after base.OnStart, when the dialog's window is in place.
            if (alertDialog != null && m_dlgKind == DialogKindEnum.EditDescription)
            {
                alertDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            }
        }

        /// <summary>
        /// Teardown runs in reverse of setup: the validator event is unhooked first so a late
        /// change cannot touch the button, then the text-box binding and the text box itself are
        /// released.
        /// </summary>
        public override void OnDestroyView()
        {
            if (m_editSyntaxValidator != null)
            {
                m_editSyntaxValidator.PropertyChanged -= EditSyntaxValidator_PropertyChanged;
                m_editSyntaxValidator = null;
            }

            if (m_editTextValidator != null)
            {
                m_editTextValidator.Dispose();
                m_editTextValidator = null;
            }

            if (m_editText != null)
            {
                m_editText.Dispose();
                m_editText = null;
            }

            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();

            // AlertDialog buttons exist only once the dialog is shown, so the first OK state is
            // set here rather than in OnCreateDialog. For EditName, a blank preloaded name
            // therefore starts with OK disabled.
            if (m_dlgKind == DialogKindEnum.EditName && m_editSyntaxValidator != null)
            {
                using (var button = ((AlertDialog)Dialog).GetButton((int)DialogButtonType.Positive))
                {
                    if (button != null)
                        button.Enabled = m_editSyntaxValidator.IsValid;
                }
            }

        }

        public override void OnPause()
        {
            base.OnPause();
        }

        private void EditSyntaxValidator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dialog is null before creation and after teardown, so validity changes arriving then
            // are ignored.
            if (m_editSyntaxValidator != null && Dialog != null)
            {
                using (var button = ((AlertDialog)Dialog).GetButton((int)DialogButtonType.Positive))
                {
                    if (button != null)
                        button.Enabled = m_editSyntaxValidator.IsValid;
                }
            }
        }

        /// <summary>
        /// Nothing is written when the text is unchanged. A no-op edit therefore causes no database
        /// update and no scheduler notification.
        /// </summary>
        private void OnPositiveClick(object sender, EventArgs e)
        {
            if (Dialog is AndroidX.AppCompat.App.AlertDialog && m_editText != null)
            {
                var currentItem = ((IDocHubCurrentItem)Activity).GetCurrentItem() as IPresenterItemMatch;
                if (currentItem != null)
                {
                    bool bModified = false;
                    if (m_dlgKind == DialogKindEnum.EditName)
                    {
                        if (currentItem.Name != m_editText.Text)
                        {
                            currentItem.Name = m_editText.Text;
                            currentItem.UpdateDB(PresenterItemPropertyEnum.Name);
                            bModified = true;
                        }
                    }
                    else if (m_dlgKind == DialogKindEnum.EditDescription)
                    {
                        if (currentItem.Description != m_editText.Text)
                        {
                            currentItem.Description = m_editText.Text;
                            currentItem.UpdateDB(PresenterItemPropertyEnum.Description);
                            bModified = true;
                        }
                    }

                    // Only a document that is in a synchronized collection and has been
                    // synchronized before is reported to the scheduler as modified.
                    if (bModified)
                    {
                        var docSync = currentItem as IPresenterItemSynchronization;
                        if (docSync != null)
                        {
                            if (docSync.IsInSyncCollection && docSync.HasBeenSynchronized)
                            {
                                SynchronizationScheduler.Instance.DocumentModified(currentItem);
                            }
                        }
                    }
                }
            }
        }

        private void OnNegativeClick(object sender, EventArgs e)
        {
            Dismiss();
        }

    }

}
