/*
 * Settings contract holding login credentials, user and account identifiers, channel and
 * collection defaults and a component logger, plus a method named for setting the channel and
 * collection defaults.
 */
using Renmevik.Component.ReporterLib;

namespace Renmevik.ViewModel
{
    public interface ILoginSettings : ISettings
    {
        string Username { get; set; }
        string Password { get; set; }
        string AutomaticLoginId { get; set; }

        string UniqueUserId { get; set; }
        int AccountId { get; set; }

        long PersonalChannelId { get; set; }
       
        long DefaultChannel { get; set; }
        long DefaultCollection { get; set; }

        void SetDefaultValueForChannelAndCollection();

        IComponentLogger ComponentLogger { get; set; }
    }
}
