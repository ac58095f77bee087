// Stand-in for MicroFlow's IFaultHandlerActivity (the MicroFlow package is not served here): the
// activity a flow runs when a node faults, given the exception (null when a condition leads to it).
using System;

namespace MicroFlow
{
    public partial interface IFaultHandlerActivity
    {
        Exception Exception { get; set; }
    }
}
