namespace Renmevik.ViewModel
{
    /// <summary>
    /// Information about the system the application runs on (ISystemUIHandler.SystemInfo); no
    /// member is read through it yet.
    /// </summary>
    public interface ISystemInfo
    {
    }
}
