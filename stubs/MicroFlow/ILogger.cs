// Stand-in for MicroFlow's ILogger (the MicroFlow package is not served here): the logger a flow
// writes its execution to (Flow.CreateFlowExecutionLogger).
using System;

namespace MicroFlow
{
    public partial interface ILogger
    {
        LogLevel Verbosity { get; set; }

        void Write(LogLevel level, string message);

        void Write(LogLevel level, string format, object arg0);

        void Write(LogLevel level, string format, object arg0, object arg1);

        void Write(LogLevel level, string format, object arg0, object arg1, object arg2);

        void Write(LogLevel level, string format, params object[] args);

        void Exception(Exception exception);

        void Exception(string message, Exception exception);
    }
}
