namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Navigation inside one space of the application (the branded pages, for instance). The
    /// application controller hands it out as BrandedNavigationController and module controllers
    /// receive it on Init; IInnerRemoteNavigation adds the organizer navigation members.
    /// </summary>
    public interface IInnerNavigation
    {
    }
}
