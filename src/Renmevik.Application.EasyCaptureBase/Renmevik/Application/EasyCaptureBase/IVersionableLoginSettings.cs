using Renmevik.ViewModel;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Login settings that the XML settings persister loads, validates and saves (LoginSettings).
    /// </summary>
    public interface IVersionableLoginSettings : ILoginSettings, IVersionableSettings
    {
    }
}
