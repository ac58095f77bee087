using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Account creation reports its outcome through the events below rather than through return
    /// values.
    /// </summary>
    public interface IAccountManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new account
        /// </summary>
        /// <param name="username">username for new account</param>
        /// <param name="email">email address for new user</param>
        /// <param name="password">password for new account</param>
        void CreateAccount(
            string username,
            string email,
            string password,
            CreateAccountOptionalInfo accountInfo,
            ClientAppInfo appInfo
            );

        /// <summary>
        /// Create a new account based on external sign in.
        /// </summary>
        void CreateAccount(
            ExternalLoginInfo externalLoginInfo
            );

        /// <summary>
        /// The first CreateAccount overload reports through this event, and the external sign-in
        /// overload through ExternalAccountCreationCompleted.
        /// </summary>
        event AccountCreationCompletedHandler AccountCreationCompleted;
        event ExternalAccountCreationCompletedHandler ExternalAccountCreationCompleted;
        event AccountCreationFailedHandler AccountCreationFailed;

        IPersonalChannel PersonalChannel
        {
            get;
        }

        /// <summary>
        /// Returns a manager for the given channel id.
        /// </summary>
        IChannelManager GetChannelManager(long channelId);
    }
}
