/*
 * Base exception for presenter view model errors, so catching it also catches MemberNullException,
 * which derives from it.
 */
using System;

namespace Renmevik.ViewModel.Presenter
{
    public class PresenterViewModelException : Exception
    {
        public PresenterViewModelException(string message) : base(message)
        {
        }

        public PresenterViewModelException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
