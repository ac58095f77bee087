/*
 * Base exception for the presenter model, with message-only and message-plus-inner-exception
 * constructors passing straight to System.Exception.
 */
namespace Renmevik.Model.Presenter
{
    public class PresenterModelException : System.Exception
    {
        public PresenterModelException(string message)
            : base(message)
        {
        }
        
        public PresenterModelException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
