/*
 * Declares two members that an implementer supplies, each taking an exception.
 */
#nullable enable

namespace Renmevik.ViewModel
{
    public interface IMessageComposeHandler
    {
        void ReportError(System.Exception ex);

        void RequestSupport(System.Exception ex);
    }
}
