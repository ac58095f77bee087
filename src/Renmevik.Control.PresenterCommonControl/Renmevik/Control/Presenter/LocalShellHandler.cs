using System;
using System.IO;
using System.Windows;
using System.Windows.Browser;

using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// In-browser message boxes, confirmations and clipboard access; file picking is not offered
    /// here.
    /// </summary>
    public class LocalShellHandler : ILocalShellHandler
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
            // Raised before showing, because MessageBox.Show blocks until the box is dismissed.
            NotifyMessageBoxOpened();
            AlertStatic(s);
        }

        /// <summary>
        /// Displays a message box will clickable buttons
        /// </summary>
        public void Alert(string t, string s, Exception ex)
        {
            // The title and exception are not shown; only the message text reaches the box.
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
            // OK gives true; Cancel or closing the box gives false.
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
        /// Not available in the browser; always returns null
        /// </summary>
        /// <param name="multiSelect">If the dialog allows the user to select more than one file</param>
        /// <param name="filter">The selection filter i.e. *.jpg, etc...</param>
        /// <returns>Always null</returns>
        public FileInfo FileDialog(bool multiSelect, string filter)
        {
            return null;
        }

        /// <summary>
        /// Copies text to the cliiboard
        /// </summary>
        public bool SetClipboardText(string text)
        {
            return SetClipboardTextStatic(text);
        }

        /// <summary>
        /// Gets the text from the clipboard
        /// </summary>
        /// <returns>Text on the clipboard</returns>
        public string GetClipboardText()
        {
            return GetClipboardTextStatic();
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
            // FormatText throws on null, so s must not be null. Unlike Alert, this does not raise
            // MessageBoxOpened.
            var messageBoxResult = MessageBox.Show(FormatText(s), Resources.PresenterCommonStrings.IDS_TxtMessageBoxHeader, MessageBoxButton.OK);
            if (messageBoxResult == MessageBoxResult.None) // Avoid having an alert box shown after a messagebox, resulting not seeing the datagrid behind
                HtmlPage.Window.Alert(FormatText(s));
        }

        private static string FormatText(string originalText)
        {
            // Turns the two characters backslash and n into a real line break, e.g. text stored as
            // Line1\nLine2 shows on two lines.
            return originalText.Replace("\\n", Environment.NewLine);
        }

        /// <summary>
        /// Copies text to the cliiboard
        /// </summary>
        public static bool SetClipboardTextStatic(string text)
        {
            // Only browsers exposing window.clipboardData take this path; elsewhere the method
            // returns false without any message.
            var clipboardData = HtmlPage.Window.GetProperty("clipboardData") as ScriptObject;
            if (clipboardData != null)
            {
                bool isSuccess = (bool)clipboardData.Invoke("setData", new[] { "text", text });
                // A refused copy both alerts the user and returns false.
                if (!isSuccess)
                    AlertStatic("Unable to copy the text");
                return isSuccess;
            }

            return false;
        }

        /// <summary>
        /// Gets the text from the clipboard
        /// </summary>
        /// <returns>Text on the clipboard</returns>
        public static string GetClipboardTextStatic()
        {
            string text = string.Empty;
            // Without clipboardData the user is alerted and an empty string is returned.
            var clipboardData = HtmlPage.Window.GetProperty("clipboardData") as ScriptObject;
            if (clipboardData != null)
            {
                text = (string)clipboardData.Invoke("getData", new[] { "text" });
            }
            else
            {
                LocalShellHandler.AlertStatic("Clipboard is unavailable");
            }

            return text;
        }

        private void NotifyMessageBoxOpened()
        {
            if (MessageBoxOpened != null)
                MessageBoxOpened();
        }

        #endregion
    }
}
