using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Desktop-mode counterpart: the same message boxes, plus a file picker and the Silverlight
    /// clipboard.
    /// </summary>
    public class OutOfBrowserLocalShellHandler : ILocalShellHandler
    {
        #region ILocalShell Members

        /// <summary>
        /// Raised when a message box is opened
        /// </summary>
        public event MessageBoxOpenedHandler MessageBoxOpened;

        /// <summary>
        /// Displays a message box will clickable buttons
        /// </summary>
        public void Alert(string s)
        {
            NotifyMessageBoxOpened();
            AlertStatic(s);
        }

        /// <summary>
        /// Displays a message box will clickable buttons
        /// </summary>
        public void Alert(string t, string s, Exception ex)
        {
            Alert(s);
        }

        /// <summary>
        /// Displays a message box will clickable buttons
        /// </summary>
        public void Alert(string s, Exception ex)
        {
            Alert(s);
        }

        /// <summary>
        /// Asks a question in a modal window, allowing the user to anwser it via yes and no buttons
        /// </summary>
        /// <param name="confirmText">The text to be displayed in the modal window</param>
        /// <returns>True if the user select yes. False, if the user selected no</returns>
        public bool Confirm(string confirmText)
        {
            NotifyMessageBoxOpened();
            var messageBoxResult = MessageBox.Show(FormatText(confirmText), Resources.PresenterCommonStrings.IDS_TxtMessageBoxHeader, MessageBoxButton.OKCancel);
            return (messageBoxResult == MessageBoxResult.OK);
        }

        /// <summary>
        /// Asks a question in a modal window, allowing the user to anwser it via yes and no buttons
        /// </summary>
        /// <param name="confirmText">The text to be displayed in the modal window</param>
        /// <returns>True if the user select yes. False, if the user selected no</returns>
        public bool Confirm(string confirmText, string button1Text, string button2Text)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Asks a question in a modal window, allowing the user to anwser it via yes and no buttons
        /// </summary>
        /// <param name="confirmText">The text to be displayed in the modal window</param>
        /// <returns>True if the user select yes. False, if the user selected no</returns>
        public bool Confirm(string title, string confirmText, string button1Text, string button2Text)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Asks as the four-argument Confirm does and hands the answer to the handler.
        /// </summary>
        public void Confirm(string title, string confirmText, string button1Text, string button2Text, ConfirmHandler confirmHandler)
        {
            bool confirm = Confirm(title, confirmText, button1Text, button2Text);
            if (confirmHandler != null)
                confirmHandler(confirm);
        }

        /// <summary>
        /// Opens a modal window allowing the user to select a specific file from their local machine
        /// </summary>
        /// <param name="multiSelect">If the dialog allows the user to select more than one file</param>
        /// <param name="filter">The selection filter i.e. *.jpg, etc...</param>
        /// <returns>The selected files</returns>
        public FileInfo FileDialog(bool multiSelect, string filter)
        {
            // Raised before the dialog, because ShowDialog blocks. Silverlight only allows opening
            // the dialog from a user-initiated action.
            NotifyMessageBoxOpened();
            var ofd = new OpenFileDialog();
            ofd.Multiselect = multiSelect;
            // A null filter keeps the dialog's default.
            if (filter != null)
                ofd.Filter = filter;

            var result = ofd.ShowDialog();
            // A cancelled dialog gives false and returns null. Only ofd.File is returned, which is
            // the first file when several are selected.
            if (result.GetValueOrDefault() && result.HasValue)
                return ofd.File;
            else
                return null;
        }

        /// <summary>
        /// Copies text to the cliiboard
        /// </summary>
        public bool SetClipboardText(string text)
        {
            try
            {
                // Silverlight may ask the user for clipboard access; a refusal or any other
                // failure returns false.
                System.Windows.Clipboard.SetText(text);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the text from the clipboard
        /// </summary>
        /// <returns>Text on the clipboard</returns>
        public string GetClipboardText()
        {
            try
            {
                // Any failure returns an empty string, the same result as an empty clipboard.
                return System.Windows.Clipboard.GetText();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public bool CanOpenUrl(string url)
        {
            throw new NotImplementedException();
        }

        public void OpenUrl(string url)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Static

        /// <summary>
        /// Displays a message box will clickable buttons
        /// </summary>
        public static void AlertStatic(string s)
        {
            // There is no HTML alert fallback here, as the HTML bridge is not available out of the
            // browser. s must not be null.
            MessageBox.Show(FormatText(s), Resources.PresenterCommonStrings.IDS_TxtMessageBoxHeader, MessageBoxButton.OK);
        }

        private static string FormatText(string originalText)
        {
            // Same backslash-n to line break conversion as the in-browser handler.
            return originalText.Replace("\\n", Environment.NewLine);
        }

        #endregion

        #region Private

        private void NotifyMessageBoxOpened()
        {
            if (MessageBoxOpened != null)
                MessageBoxOpened();
        }

        #endregion
    }
}
