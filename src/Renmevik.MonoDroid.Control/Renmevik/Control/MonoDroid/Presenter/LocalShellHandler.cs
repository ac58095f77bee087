/*
 * Shows alerts and confirmation dialogs for the presenter on Android and builds error-report
 * emails. Alerts store their text in fields and post AlertOnUIThread to a Handler bound to the
 * constructing thread, so any thread can call them without waiting. Blocking confirmations go
 * through ConfirmationDialogBox, and the overload with a ConfirmHandler runs that blocking call on
 * a new thread and hands the result to ExtendedDispatcher. An alert that carries an exception gets
 * a Report button whose handler mails device and exception details with copies of the log files,
 * shared through a FileProvider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;
using Renmevik.ViewModel;
using System.IO;
using Renmevik.Common;
using System.Threading;

using Android.Content;
using Android.Views;
using Android.Util;
using Android.Content.PM;
using Android.Net;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;

using Renmevik.Control.Presenter.Resources;
using Renmevik.Component.ReporterLib;

using Application = Android.App.Application;
using Dialog = Android.App.Dialog;
using Exception = System.Exception;
using MessageBox = Android.App.AlertDialog;

namespace Renmevik.Control.MonoDroid.Presenter
{
    class LocalShellHandler : ILocalShellHandler
    {
        #region Members

        Context m_activityContext;
        String m_alertString;
        String m_alertTitle;
        Android.OS.Handler m_uiHandler;
        ConfirmationDialogBox m_confirmationDlg;
        /// <summary>
        /// Exception of the most recent alert; OnReportException reads it, and each new alert
        /// overwrites it, including with null.
        /// </summary>
        Exception m_exceptionToReport;
        PresenterUIHandler m_presenterUIHandler;
        /// <summary>
        /// Authority passed to FileProvider.GetUriForFile when sharing log copies; it has to match
        /// a FileProvider declared by the app.
        /// </summary>
        string m_fileProviderAuthorities;
        #endregion

        #region MessageBoxOpened
        public event MessageBoxOpenedHandler MessageBoxOpened;
        #endregion

        #region Constructor, Activation
        public LocalShellHandler(PresenterUIHandler presenterUIHandler, string fileProviderAuthorities)
        {
            m_presenterUIHandler = presenterUIHandler;
            m_fileProviderAuthorities = fileProviderAuthorities;
            // The parameterless Handler binds to the current thread's looper, so the object must
            // be built on the UI thread; ConfirmationDialogBox also uses this looper to detect
            // calls made from the UI thread.
            m_uiHandler = new Android.OS.Handler ();
            
            m_confirmationDlg = new ConfirmationDialogBox(m_uiHandler);
        }

        public Context ActivityContext
        {
            get { return m_activityContext; }
            set 
            { 
                // Also forwarded to the confirmation dialog, which moves an open dialog onto the
                // new context.
                m_activityContext = value;
                m_confirmationDlg.ActivityContext = value;
            }
        }
		#endregion

        #region ILocalShellManager Members

        public void Alert(string s)
        {
            m_alertString = s;
            // Posting lets the caller be any thread and return immediately; the alert is built
            // later on the UI thread.
            m_uiHandler.Post (delegate ()
            {
                AlertOnUIThread(null);
				
            });
        }

        /// <summary>
        /// An alert with a non-null exception also gets the Report button.
        /// </summary>
        public void Alert(string t, string s, Exception ex)
        {
            m_alertString = s;
            m_alertTitle = t;
            m_uiHandler.Post (delegate ()
            {
                AlertOnUIThread(ex);
            });
        }

        public void Alert(string s, Exception ex)
        {
            m_alertString = s;
            m_uiHandler.Post (delegate ()
            {
                AlertOnUIThread(ex);
            });
        }

        public bool Confirm(string confirmText)
        {
            // Raised on the caller's thread before the blocking call, which throws if that thread
            // is the UI thread.
            NotifyMessageBoxOpened();
            return m_confirmationDlg.Confirm(confirmText);
        }

        public bool Confirm(string confirmText, string button1Text, string button2Text)
        {
            NotifyMessageBoxOpened();

            return m_confirmationDlg.Confirm(confirmText, button1Text, button2Text);
        }

        public bool Confirm(string title, string confirmText, string button1Text, string button2Text)
        {
            NotifyMessageBoxOpened();

            return m_confirmationDlg.Confirm (title, confirmText, button1Text, button2Text);
        }

        /// <summary>
        /// Non-blocking form: a new thread runs the blocking Confirm, so this overload may be
        /// called from the UI thread, and the result reaches confirmHandler through
        /// ExtendedDispatcher.Dispatcher.BeginInvoke; with a null handler the dialog is still shown
        /// and the answer is dropped.
        /// </summary>
        public void Confirm(string title, string confirmText, string button1Text, string button2Text, ConfirmHandler confirmHandler)
        {
            NotifyMessageBoxOpened();

            new System.Threading.Thread(delegate()
            {
                bool confirm = m_confirmationDlg.Confirm (title, confirmText, button1Text, button2Text);

                if (confirmHandler != null)
                    ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(delegate()
                    {
                        confirmHandler(confirm);
                    }));
            }
                ).Start();
        }



        public FileInfo FileDialog(bool multiSelect, string filter)
        {
            throw new NotSupportedException();
        }

        #region SetClipboardText

        public bool SetClipboardText(string text)
        {
            throw new NotSupportedException();
        }

        #endregion SetClipboardText

        #region GetClipboardText

        public string GetClipboardText()
        {
            throw new NotSupportedException();
        }

        #endregion GetClipboardText
        /// <summary>
        /// Builds an ACTION_VIEW intent for the URL and returns true when the package manager
        /// resolves it to at least one activity; a missing context or a null or empty URL gives
        /// false without querying.
        /// </summary>
        public bool CanOpenUrl(string url)
        {
            bool canOpen = false;

            if (m_activityContext != null && (!String.IsNullOrEmpty(url)))
            {
                Android.Content.Intent mapIntent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                mapIntent.SetData(Android.Net.Uri.Parse(url));

                // Verify that the intent will resolve to an activity
                if (m_activityContext.PackageManager.QueryIntentActivities(mapIntent, 0).Count > 0)
                {
                    canOpen = true;
                }
            }
            
            return canOpen;
        }

        public void OpenUrl(string url)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Empty because an AlertDialog button closes the dialog by itself after its click handler.
        /// </summary>
        public void OnAlertPositive(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Report button handler: needs both a context and the stored exception, otherwise it does
        /// nothing; it builds a send-multiple text email with the error body, attaches copies of
        /// the log files, opens a chooser and then dismisses the alert.
        /// </summary>
        public void OnReportException(object sender, DialogClickEventArgs e)
        {
            if (m_activityContext == null || m_exceptionToReport == null)
                return;

            // The subject uses the app's non-localized label, falling back to the package name,
            // plus the version name, e.g. label Viewer and version 2.1 give "Viewer 2.1 Error".
            string applicationLabel = m_activityContext.ApplicationInfo.NonLocalizedLabel != null ? m_activityContext.ApplicationInfo.NonLocalizedLabel.ToString () : m_activityContext.ApplicationInfo.PackageName;
			
            string versionName = m_activityContext.PackageManager.GetPackageInfo (m_activityContext.PackageName, 0).VersionName;

			
            Android.Content.Intent emailIntent = new Android.Content.Intent(Android.Content.Intent.ActionSendMultiple);
            // Read permission lets the chosen mail app open the content URIs attached below.
            emailIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
            emailIntent.SetType("text/plain");
            emailIntent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { "error.report@vendor.example" });
            emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, applicationLabel + " " + versionName + " Error");
            emailIntent.PutExtra(Android.Content.Intent.ExtraText, BuildExceptionMessage(m_exceptionToReport));
			
            // Log copies go into a RenmevikLog folder under the app's external files directory,
            // created on first use.
            string renmevikLogDirectoryPath = System.IO.Path.Combine (m_activityContext.ApplicationContext.GetExternalFilesDir (null).AbsolutePath, "RenmevikLog");
            
            if (!System.IO.Directory.Exists (renmevikLogDirectoryPath))
                System.IO.Directory.CreateDirectory (renmevikLogDirectoryPath);
			
            List<Android.Net.Uri> logFileUris = new List<Android.Net.Uri> ();
            if (!string.IsNullOrEmpty (m_presenterUIHandler.FileLoggerPath))
            {
                // Every file in the directory of the current log file is copied, not only that
                // file; existing copies are overwritten, and without a log path the mail has no
                // attachments.
                foreach (var srcPath in System.IO.Directory.GetFiles(new System.IO.FileInfo(m_presenterUIHandler.FileLoggerPath).DirectoryName))
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(srcPath);
                    if (fileInfo.Exists)
                    {
                        string destPath = System.IO.Path.Combine(renmevikLogDirectoryPath, fileInfo.Name);

                        System.IO.File.Copy(srcPath, destPath, true);

                        global::Android.Net.Uri contentUri = AndroidX.Core.Content.FileProvider.GetUriForFile(m_activityContext, m_fileProviderAuthorities, new global::Java.IO.File(destPath));

                        logFileUris.Add(contentUri);

                    }
                }
            }

            Android.OS.IParcelable[] uriarray = logFileUris.ToArray();
            emailIntent.PutParcelableArrayListExtra(Android.Content.Intent.ExtraStream, uriarray);
            
            m_activityContext.StartActivity (Android.Content.Intent.CreateChooser (emailIntent, "Error Reporting..."));

            (sender as AlertDialog).Dismiss ();
        }

        /// <summary>
        /// Body layout: OS, device and model lines, then the top message, the type chain, the inner
        /// messages, all stack traces and the help data; a null exception gives an empty body.
        /// </summary>
        string BuildExceptionMessage(Exception exception)
        {
            if (exception == null)
                return string.Empty;

            string message = string.Empty;

            //device info
            message += "OS version : " + global::Android.OS.Build.VERSION.Release + Environment.NewLine;
            message += "Device : " + global::Android.OS.Build.Device + Environment.NewLine;
            message += "Model (and Product): " + global::Android.OS.Build.Model + " (" + global::Android.OS.Build.Product + ")" + Environment.NewLine + Environment.NewLine;

            //exception info
            message += "Reason : " + exception.Message + Environment.NewLine + Environment.NewLine;
            message += "Type : " + GetType(exception) + Environment.NewLine + Environment.NewLine;
            // Starts at the inner exception because Reason already holds the top message.
            message += "Details : " + GetInnerMessage(exception.InnerException) + Environment.NewLine;
            message += "StackTrace : " + GetInnerStackTrace(exception) + Environment.NewLine;
            message += "Help Data : " + GetHelpData(exception);

            return message;
        }

        /// <summary>
        /// One line per exception down the InnerException chain, each indented two more spaces than
        /// the one before, e.g. an InvalidOperationException wrapping an IOException gives
        /// System.InvalidOperationException and then "  System.IO.IOException".
        /// </summary>
        string GetType(Exception exception)
        {
            string message = string.Empty;

            Exception e = exception;
            string i = "";
            string newLine = "";

            while (e != null)
            {
                message += newLine + i + e.GetType().ToString();
                e = e.InnerException;
                i += "  ";
                newLine = Environment.NewLine;
            }

            return message;
        }

        /// <summary>
        /// Recursive: each level adds its message and a newline, so a chain of two yields two lines
        /// and null yields an empty string.
        /// </summary>
        string GetInnerMessage(Exception ex)
        {
            string message = string.Empty;

            if (ex != null)
                message += ex.Message + Environment.NewLine + GetInnerMessage(ex.InnerException);

            return message;
        }

        /// <summary>
        /// Same recursion for stack traces; a null StackTrace adds just the newline.
        /// </summary>
        string GetInnerStackTrace(Exception ex)
        {
            string message = string.Empty;

            if (ex != null)
                message += ex.StackTrace + Environment.NewLine + GetInnerStackTrace(ex.InnerException);

            return message;
        }
        /// <summary>
        /// For each exception in the chain, writes its type and then the key = value pairs stored
        /// under ExceptionFactory.HELPDATA_INDEX in Data; the entry has to be a
        /// Dictionary&lt;string, string&gt; for the cast to succeed, and a null entry or no entry
        /// prints "no help data".
        /// </summary>
        string GetHelpData(Exception exception)
        {
            string message = string.Empty;
            if (exception == null)
                return message;

            Exception e = exception;
            while (e != null)
            {
                message += e.GetType() + Environment.NewLine;
                if (e.Data.Contains(ExceptionFactory.HELPDATA_INDEX))
                {
                    System.Collections.Generic.Dictionary<string, string> helpData = (System.Collections.Generic.Dictionary<string, string>)e.Data[ExceptionFactory.HELPDATA_INDEX];
                    if (helpData != null)
                    {
                        foreach (System.Collections.Generic.KeyValuePair<string, string> helpDataEntry in helpData)
                        {
                            message += "  " + helpDataEntry.Key + " = " + helpDataEntry.Value + "\n";
                        }
                    }
                    else
                        message += "  no help data\n";
                }
                else
                    message += "  no help data\n";
                e = e.InnerException;
            }
            return message;
        }
		
        //on Android method \\n doesn't work, workaround :
        static string FormatText(string originalText)
        {
            // Turns the two characters backslash and n into a real line break, so the text
            // Line1\nLine2 with a literal backslash becomes two lines.
            return originalText.Replace(@"\n", Environment.NewLine);
        }

        /// <summary>
        /// Raised synchronously on whatever thread calls it: the caller's thread for confirmations,
        /// the UI thread for alerts.
        /// </summary>
        void NotifyMessageBoxOpened()
        {
            if (MessageBoxOpened != null)
                MessageBoxOpened();
        }

        void AlertOnUIThread(Exception ex)
        {
            if (m_activityContext == null)
            {
                Log.Error("Alert", "Cannot open alert box");
                Log.Error("Message was", m_alertString);
                return;
            }

            NotifyMessageBoxOpened();
			
            try
            {
                // Stored before the dialog is built so its Report button can read it.
                m_exceptionToReport = ex;

                // ***********************************************************
                // creates the new alert box

                AlertDialog.Builder builder = new AlertDialog.Builder (m_activityContext);

                if (!string.IsNullOrEmpty (m_alertTitle))
                    builder.SetTitle (m_alertTitle);

                string txt = m_alertString;
                // The exception's ToString, with type, message and stack trace, is appended to the
                // text.
                if (ex != null)
                    txt += Environment.NewLine + ex;
					
                if(!string.IsNullOrEmpty (txt))
                    builder.SetMessage (txt);
                builder.SetCancelable (false);
                builder.SetPositiveButton (PresenterCommonStrings.IDS_OK, new EventHandler<DialogClickEventArgs> (OnAlertPositive));
                // Only alerts carrying an exception get the Report button.
                if (ex != null)
                    builder.SetNegativeButton (PresenterCommonStrings.IDS_REPORT, new EventHandler<DialogClickEventArgs> (OnReportException));
				
                builder.Create ().Show ();
            }
            catch (Java.Lang.Exception e)
            {
                //Somehow lacking log permissions causes a Java.Lang.SecurityException, which is treated as Java.Lang.Exception
                Log.Error ("Unable to display alert dialog", e.Message);
                Log.Error ("Message was", m_alertString);
            }
			
            // Cleared after showing or after a failed attempt.
            m_alertString = null;
        }
        #endregion Private methods
    }
}
