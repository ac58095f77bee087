/*
 * Declares DeviceTrackList with no members, so it holds no tracks or logic.
 */
namespace Renmevik.Library.Base
{
    public class DeviceTrackList
    {
    }
}
