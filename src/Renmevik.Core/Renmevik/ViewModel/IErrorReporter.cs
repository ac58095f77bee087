using System;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// Reports exceptions to the user (and the server); ConfirmException also asks the user and
    /// tells the answer through UserExceptionConfirmed, with the caller's userState.
    /// </summary>
    public interface IErrorReporter
    {
        void ReportException(Exception ex);
        void ConfirmException(Exception ex);
        void ConfirmException(Exception ex, object userState);

        event EventHandler<UserExceptionConfirmationEventArgs> UserExceptionConfirmed;
    }
}
