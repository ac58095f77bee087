using System;

using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// The user's personal channel, as AccountManagerViewModel shows it.
    /// </summary>
    public interface IPersonalChannelViewModel : IDisposable
    {
        IPersonalChannel PersonalChannel { get; }

        /// <summary>
        /// Why the last creation of the personal channel failed; null when it did not.
        /// </summary>
        Exception Error { get; }
    }
}
