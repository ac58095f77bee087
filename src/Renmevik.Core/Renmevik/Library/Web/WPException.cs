/*
 * Holds a data-contract snapshot of an exception chain: message, stack trace, error code and a
 * nested snapshot of the inner exception. CreateFromException walks an Exception's InnerException
 * chain recursively to build the snapshot. ToException turns a snapshot back into plain
 * Exceptions, and ToString flattens the whole chain into text.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Web
{
    [DataContract]
    public class WPException
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public WPException InnerException { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Rebuilds the chain recursively, carrying only messages; stack traces and ErrorCode are
        /// not passed to the new exceptions.
        /// </summary>
        public Exception ToException()
        {
            if (InnerException != null)
                return new Exception(Message, InnerException.ToException());
            return new Exception(Message);
        }

        public override string ToString()
        {
            // The messages of every level come first, one per line, then the outer stack trace
            // after two newlines, then each inner stack trace in chain order.
            string exMsg = !string.IsNullOrEmpty(Message) ? Message + "\n" : string.Empty;

            var iex = InnerException;
            while (iex != null)
            {
                exMsg += iex.Message + "\n";
                iex = iex.InnerException;
            }

            exMsg += "\n\n" + StackTrace;

            iex = InnerException;
            while (iex != null)
            {
                exMsg += iex.StackTrace + "\n";
                iex = iex.InnerException;
            }

            return exMsg;
        }

        public static WPException CreateFromException(System.Exception ex)
        {
            return CreateFromException(ex, true, true);
        }
        public static WPException CreateFromException(System.Exception ex, bool includeStackTrace)
        {
            return CreateFromException(ex, includeStackTrace, true);
        }
        /// <summary>
        /// Both flags are passed down, so they apply at every level of the recursion. A null ex
        /// yields an empty snapshot rather than null, and ErrorCode is always left at 0.
        /// </summary>
        public static WPException CreateFromException(System.Exception ex, bool includeStackTrace, bool includeInnerException)
        {
            try
            {
                var wpex = new WPException();
                if (ex != null)
                {
                    wpex.Message = ex.Message;
                    if (includeStackTrace)
                    {
                        wpex.StackTrace = ex.StackTrace;
                    }
                    if (includeInnerException && ex.InnerException != null)
                    {
                        wpex.InnerException = WPException.CreateFromException(ex.InnerException, includeStackTrace, includeInnerException);
                    }
                }
                return wpex;
            }
            catch (Exception)
            {
                // A failure while reading the exception also yields an empty snapshot, so callers
                // never receive null.
                return new WPException();
            }
        }
    }
}
