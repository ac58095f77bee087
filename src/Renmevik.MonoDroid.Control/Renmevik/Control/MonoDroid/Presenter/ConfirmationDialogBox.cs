/*
 * Shows a two-button Android dialog and blocks the calling worker thread until a button is
 * pressed. Confirm stores the texts in fields, posts Show to the UI handler and waits on a
 * manual-reset event; the button callbacks run on the UI thread, write m_confirm and set the
 * event. Setting ActivityContext to a different context dismisses an open dialog and rebuilds it
 * from the stored texts on the new one, so a pending Confirm keeps waiting across the switch.
 */
using System;
using System.Threading;

using Android.Content;
using Android.Views;
using AndroidX.AppCompat.App;
using Application = Android.App.Application;
using Dialog = Android.App.Dialog;
using MessageBox = Android.App.AlertDialog;

using Renmevik.Control.Presenter.Resources;


namespace Renmevik.Control.MonoDroid.Presenter
{
    class ConfirmationDialogBox
    {
        Context m_activityContext;

        String m_title = null;
        String m_confirmationMsg;
        String m_button1Text;
        String m_button2Text;
        AlertDialog m_confirmDialogBox;
        Android.OS.Handler m_uiHandler;

        /// <summary>
        /// Manual-reset and initially unsignalled; only the button callbacks set it, and Confirm
        /// resets it before each wait.
        /// </summary>
        EventWaitHandle m_confirmationWaitHandle;
        bool m_confirm;


        public ConfirmationDialogBox(Android.OS.Handler uiHandler)
        {
            m_uiHandler = uiHandler;
            m_confirmationWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        public Context ActivityContext
        {
            protected get { return m_activityContext; }
            set
            {
                if (m_activityContext == value)
                    return;
                
                m_activityContext = value;

                SwitchActivityContext();
            }
        }

        public bool Confirm(string confirmText, string button1Text, string button2Text)
        {
            return Confirm (null, confirmText, button1Text, button2Text);
        }

        public bool Confirm(string title, string confirmText, string button1Text, string button2Text)
        {
            // Rejects calls on the UI handler's looper thread: WaitOne would block that thread, so
            // the posted Show and the button callbacks could never run and the call would hang.
            if(((Java.Lang.Object)m_uiHandler.Looper).Equals (Android.OS.Looper.MyLooper()))
                throw new SystemException ("Can not call ConfirmDialogBox.Confirm from UI thread");

            // Stays false when there is no activity context, so the call returns false at once
            // without showing anything.
            m_confirm = false;

            if (ActivityContext != null)
            {
                m_title = title;
                m_confirmationMsg = confirmText;
                m_button1Text = button1Text;
                m_button2Text = button2Text;
                Show();

                m_confirmationWaitHandle.Reset();
                m_confirmationWaitHandle.WaitOne();
            }
            
            return m_confirm;
        }
        public bool Confirm(string confirmText)
        {
            if(((Java.Lang.Object)m_uiHandler.Looper).Equals (Android.OS.Looper.MyLooper()))
                throw new SystemException ("Can not call ConfirmDialogBox.Confirm from UI thread");

            m_confirm = false;

            if (ActivityContext != null)
            {
                m_confirmationMsg = confirmText;
                m_button1Text = PresenterCommonStrings.IDS_Yes;
                m_button2Text = PresenterCommonStrings.IDS_No;

                Show();

                m_confirmationWaitHandle.Reset();
                m_confirmationWaitHandle.WaitOne();
            }

            return m_confirm;
        }

        protected void Show()
        {
            // Runs on the UI thread; any exception while building or showing the dialog is
            // swallowed.
            m_uiHandler.Post (delegate ()
            {
                try
                {
	                // *** confirmation dialog box
	                if (ActivityContext != null)
	                {
	                    AlertDialog.Builder builder = new AlertDialog.Builder(ActivityContext);

                        if (m_title != null)
                            builder.SetTitle(m_title);

	                    builder.SetMessage(m_confirmationMsg);
	                    // Not cancelable, so the back key or a touch outside cannot close it; only
	                    // the buttons end the wait in Confirm.
	                    builder.SetCancelable(false);
	                    builder.SetPositiveButton(m_button1Text, new EventHandler<DialogClickEventArgs>(OnConfirmPositive));
	                    // A null second label gives a single-button dialog whose only answer is
	                    // true.
	                    if(m_button2Text != null)
	                        builder.SetNegativeButton(m_button2Text, new EventHandler<DialogClickEventArgs>(OnConfirmNegative));
	                    m_confirmDialogBox = builder.Create();
	                }
	
	                m_confirmDialogBox.Show();

	            }
	            catch (Exception)
	            {
	            }
            });
        }

        protected void SwitchActivityContext()
        {
            // With no dialog open there is nothing to move to the new context.
            if (m_confirmDialogBox == null)
                return;

            try
            {
                //dismiss the current Dialog
                m_confirmDialogBox.Dismiss();
                // The old reference is dropped only when a new context exists; the finally block
                // then posts Show, which builds a fresh dialog for that context from the stored
                // texts.
                if (ActivityContext != null)
                    m_confirmDialogBox = null;
	        }
            catch (Exception) { }
            finally
            {
                // show the new one
                if (ActivityContext != null)
                    Show();
            }
        }

        /// <summary>
        /// m_confirm is written before Set so the released Confirm reads true; clearing the
        /// reference stops a later context switch from reshowing an answered dialog.
        /// </summary>
        public void OnConfirmPositive(object sender, DialogClickEventArgs e)
        {
            m_confirm = true;
            m_confirmationWaitHandle.Set();
            m_confirmDialogBox = null;
        }

        public void OnConfirmNegative(object sender, DialogClickEventArgs e)
        {
            m_confirm = false;
            m_confirmationWaitHandle.Set();
            m_confirmDialogBox = null;
        }
    }
}
