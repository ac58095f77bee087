/*
 * Event arguments that carry a typed upload result along with the standard error, cancellation and
 * user-state fields.
 */
using System;
using System.ComponentModel;

namespace Renmevik.BackgroundTransferService.MonoDroid
{
    public class UploadFileAsyncCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly T m_result;

        public UploadFileAsyncCompletedEventArgs(T result, bool cancelled, object userState)
            : base(null, cancelled, userState)
        {
            m_result = result;
        }

        public UploadFileAsyncCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            m_result = default(T);
        }

        public T Result
        {
            get
            {
                // Throws if the call failed or was cancelled, so reading Result never silently
                // yields default(T).
                RaiseExceptionIfNecessary();
                return m_result;
            }
        }
    }
}
