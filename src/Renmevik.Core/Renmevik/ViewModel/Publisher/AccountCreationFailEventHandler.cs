using System;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// The error is the account manager's exception, or an AccountCreationException made from its
    /// status.
    /// </summary>
    public delegate void AccountCreationFailEventHandler(object sender, Exception error);
}
