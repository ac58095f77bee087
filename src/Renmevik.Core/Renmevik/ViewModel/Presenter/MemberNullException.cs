/*
 * Exception derived from PresenterViewModelException, built from a message and optionally the
 * inner exception that caused it.
 */
using System;

namespace Renmevik.ViewModel.Presenter
{
    public class MemberNullException : PresenterViewModelException
    {
        public MemberNullException(string message) : base(message)
        {
        }

        public MemberNullException(string message, Exception innerException) : base(message, innerException)
        {
        }    
    }
}
