/*
 * Central UI service contract that is itself an error reporter and component logger and also hands
 * out the shell, fullscreen, browser, server-error, system-info and application-info handlers,
 * plus a settable context and command-handling DependencyObject.
 */
#region

using System.Windows;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;

#endregion

namespace Renmevik.ViewModel
{
    public interface ISystemUIHandler : IErrorReporter, IComponentLogger
    {
        object Context { get; set; }
        DependencyObject CommandHandler { get; set; }

        IServerErrorHandler ServerErrorHandler { get;}
        ILocalShellHandler LocalShellHandler { get; }
        IFullscreenHandler FullscreenHandler { get; }
        
        IBrowserManager BrowserManager { get; }

        ISystemInfo SystemInfo { get; }

        IApplicationInfo ApplicationInfo { get; }
    }
}
