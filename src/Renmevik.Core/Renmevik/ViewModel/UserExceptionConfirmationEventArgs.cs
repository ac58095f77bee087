using System;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// Carries the user's answer to ConfirmException and the userState passed to it.
    /// </summary>
    public class UserExceptionConfirmationEventArgs : EventArgs
    {
        public UserExceptionConfirmation Confirmation { get; set; }
        public object UserState { get; set; }
    }
}
