using System;
using System.Diagnostics;
using System.Threading;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Event data used to notify new logging event
    /// </summary>
    public class LoggingEventArgs : EventArgs
    {
        //
        // M E M B E R S
        //

        //
        // F I E L D S
        //
        private string m_message;
        private LoggingLevel m_level;
        /// <summary>
        /// Field initialisers run on the thread that builds the event, so the thread logged is the
        /// one calling the logger.
        /// </summary>
        private int m_threadId = Thread.CurrentThread.ManagedThreadId;
        private string m_threadName = Thread.CurrentThread.Name;
        private string m_filename;
        private int m_lineNumber;
        private string m_methodName;



        //
        // P R O P E R T I E S
        //



        /// <summary>
        /// The thread name
        /// </summary>
        public virtual string ThreadName => m_threadName;

        /// <summary>
        /// The thread id
        /// </summary>
        public virtual int ThreadId => m_threadId;

        /// <summary>
        /// Method name
        /// </summary>
        public virtual string MethodName => m_methodName;

        /// <summary>
        /// Line Number
        /// </summary>
        public virtual int LineNumber => m_lineNumber;

        /// <summary>
        /// The filename where the log was generated
        /// </summary>
        public virtual String Filename => m_filename;

        /// <summary>
        /// The log level
        /// </summary>
        public virtual LoggingLevel Level => m_level;

        /// <summary>
        /// The main message
        /// </summary>
        public virtual string Message
        {
            get => m_message;
            set => m_message = value;
        }



        //
        // C O N S T R U C T O R S
        //

        //
        // Log messages using a Stackframe as parameter
        //
        /// <summary>
        /// Constructor for the LoggingEventArgs class
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>
        /// <param name="stackFrame"></param>
        public LoggingEventArgs(string message, LoggingLevel level, StackFrame stackFrame)
        {
            m_message = message;
            m_level = level;
            // A frame beyond the stack depth has no method; that case falls to the "Unknown"
            // branch.
            if (stackFrame != null && stackFrame.GetMethod() != null)
            {
                m_filename = stackFrame.GetFileName();
                // FileComponentLogger treats "Unknown" as no file and prints the method name
                // instead of a file and line.
                if (string.IsNullOrEmpty(m_filename))
                {
                    m_filename = "Unknown";
                }
                m_lineNumber = stackFrame.GetFileLineNumber();
                if (string.IsNullOrEmpty(m_message))
                {
                    m_message = "No message";
                }

                // Front Editor issue : is must be possible now to log a message without an instance.
                if (stackFrame.GetMethod().DeclaringType != null)
                {
                    m_methodName = stackFrame.GetMethod().DeclaringType.FullName + "." + stackFrame.GetMethod().Name;
                }
                else
                {
                    m_methodName = stackFrame.GetMethod().Name;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(m_message))
                {
                    m_message = "No message";
                }
                m_filename = "Unknown";
                m_methodName = "Unknown";
            }
        }

        /// <summary>
        /// Constructor for the LoggingEventArgs class
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>
        /// <param name="filename"></param>
        /// <param name="lineNumber"></param>
        public LoggingEventArgs(string message, LoggingLevel level, string filename, int lineNumber)
        {
            // This overload applies none of the defaults, so message, filename and method name may
            // stay null.
            m_message = message;
            m_level = level;
            m_filename = filename;
            m_lineNumber = lineNumber;
        }
    }
}
