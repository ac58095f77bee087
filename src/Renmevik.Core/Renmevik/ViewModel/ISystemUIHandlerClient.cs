/*
 * Contract for objects that hand out an ISystemUIHandler instance.
 */
namespace Renmevik.ViewModel
{
    public interface ISystemUIHandlerClient
    {
        ISystemUIHandler SystemUIHandler { get; }
    }
}
