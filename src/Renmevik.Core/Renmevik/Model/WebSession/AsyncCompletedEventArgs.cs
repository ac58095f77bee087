using System;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Completion of a web-service call made through the adapters: the typed result, or the error
    /// when the call failed.
    /// </summary>
    public class AsyncCompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs
    {
        private T m_result;

        public AsyncCompletedEventArgs(T result, bool cancelled, object userState)
            : base(null, cancelled, userState)
        {
            m_result = result;
        }

        public AsyncCompletedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
        }

        public T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return m_result;
            }
        }
    }
}
