using System;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Tells who the new account is, so a listener can sign the user in at once.
    /// </summary>
    public class AccountCreationSuccessEventArgs : EventArgs
    {
        public AccountCreationSuccessEventArgs(string userName, string automaticLoginId)
        {
            UserName = userName;
            AutomaticLoginId = automaticLoginId;
        }

        public string UserName { get; private set; }

        public string AutomaticLoginId { get; private set; }
    }
}
