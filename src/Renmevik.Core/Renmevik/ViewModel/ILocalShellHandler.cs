/*
 * Contract for interaction with the local user environment: message alerts, yes/no confirmations,
 * file picking, clipboard text and URL opening, with an event for message boxes being opened.
 */
using System.IO;

namespace Renmevik.ViewModel
{
    public delegate void MessageBoxOpenedHandler();

    public interface ILocalShellHandler
    {
        event MessageBoxOpenedHandler MessageBoxOpened;

        void Alert(string s);
        void Alert(string s, System.Exception ex);
        void Alert(string title, string s, System.Exception ex);

        bool Confirm(string confirmText);
        bool Confirm(string confirmText, string button1Text, string button2Text);
        bool Confirm(string title, string confirmText, string button1Text, string button2Text);
        /// <summary>
        /// Unlike the other Confirm overloads this one returns nothing; the answer reaches the
        /// caller through the ConfirmHandler callback instead.
        /// </summary>
        void Confirm(string title, string confirmText, string button1Text, string button2Text, ConfirmHandler confirmHandler);

        FileInfo FileDialog(bool multiSelect, string filter);
        
        bool SetClipboardText(string text);
        string GetClipboardText();

        bool CanOpenUrl(string url);
        void OpenUrl(string url);
    }
}
