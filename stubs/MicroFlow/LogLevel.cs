// Stand-in for MicroFlow's LogLevel (the MicroFlow package is not served here): the levels a flow
// execution logger is given; a logger's Verbosity is a combination of them.
using System;

namespace MicroFlow
{
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Error = 1,
        Info = 2,
        All = Error | Info,
    }
}
