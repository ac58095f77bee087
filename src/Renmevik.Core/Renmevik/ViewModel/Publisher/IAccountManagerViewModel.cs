using System;
using System.ComponentModel;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Creates an account from the sign-up form; the outcome comes through AccountCreated or
    /// AccountCreationFailed.
    /// </summary>
    public interface IAccountManagerViewModel : INotifyPropertyChanged, IDisposable
    {
        event AccountCreationSuccessEventHandler AccountCreated;
        event AccountCreationFailEventHandler AccountCreationFailed;

        IAccountInfoViewModel AccountInfoViewModel { get; }

        bool IsCreatingAccount { get; }

        bool CanCreateAccount { get; }

        void CreateAccount();
    }
}
