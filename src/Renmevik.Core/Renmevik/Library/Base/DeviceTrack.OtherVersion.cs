/*
 * Declares DeviceTrack in Renmevik.Library.Base with no members, state or behavior.
 */
namespace Renmevik.Library.Base
{
    public class DeviceTrack
    {
    }
}
