// Stands in for the Java exceptions bound by Mono.Android (java.lang.Throwable, Exception,
// RuntimeException, IllegalStateException, IllegalArgumentException): .NET exceptions, as there.
namespace Java.Lang
{
    public partial class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The exception that caused this one (java's getCause()).
        /// </summary>
        public Throwable Cause
        {
            get { return InnerException as Throwable; }
        }
    }

    public partial class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message)
            : base(message)
        {
        }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message)
            : base(message)
        {
        }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException()
        {
        }

        public IllegalStateException(string message)
            : base(message)
        {
        }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }
}
