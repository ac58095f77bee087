using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Publisher;
using Renmevik.ViewModel.Tagger;
using Renmevik.Library.Base;


namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Provides access to the main view models and the presenter context
    /// </summary>
    public interface IApplicationViewModel
    {
        /// <summary>
        /// Accesses the local presenter context
        /// </summary>
        IPresenterContext PresenterContext { get; }

        /// <summary>
        /// Accesses the remote or explained presenter context
        /// </summary>
        IPresenterContext RemotePresenterContext { get; }

        /// <summary>
        /// Provides access to the synchronization scheduler for publishing. This
        /// component can currently only be used by one instance
        /// </summary>
        ISynchronizationScheduler SynchronizationScheduler { get; }

        /// <summary>
        /// Provides access to the MyRenmevik subscription, holding information about the 
        /// current login username and subscription state etc.
        /// </summary>
        ImyRenmevikSubscription myRenmevikSubscription { get; }

        /// <summary>
        /// Provides access to the overall view model for the remote organizer UI (scene and library browsing)
        /// This view model coordinates the view of the following child view models: scene organizer, remote
        /// library browsing, library navigation and the library search
        /// </summary>
        IRemoteOrganizerViewModel RemoteOrganizerViewModel { get; }

        /// <summary>
        /// Provides access to the view model for the MyRenmevik login
        /// </summary>
        ILoginViewModel LoginViewModel { get; }

        /// <summary>
        /// Provides access to the view model for the subscription list
        /// </summary>
        IUserSubscriptionsViewModel UserSubscriptionViewModel { get; }

        /// <summary>
        /// Provides access to the global configuration object defining settings for
        /// advanced accounts, application start mode etc.
        /// </summary>
        IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Provides access to the tagger, playback and analysis controller
        /// (session view model)
        /// </summary>
        ITaggerViewModel TaggerViewModel { get; set; }

        /// <summary>
        /// Publisher wizard for download and channel / collection uploading
        /// </summary>
        IPublisherWizardViewModel PublisherWizardViewModel { get; set; }

        /// <summary>
        /// Makes the specified match available offline or not
        /// </summary>
        /// <param name="match">The match.</param>
        /// <param name="available">If set to <c>true</c> makes the match available offline.</param>
        void MakeMediaAvailableOffline(IPresenterItemMatch match, bool available);

        /// <summary>
        /// Determines whether [can make media available offline] [the specified match].
        /// </summary>
        /// <param name="match">The match.</param>
        /// <param name="available">If set to <c>true</c> makes the match available offline.</param>
        /// <returns></returns>
        bool CanMakeMediaAvailableOffline(IPresenterItemMatch match, bool available);

        /// <summary>
        /// Deletes the specified document
        /// </summary>
        /// <param name="presenterItemMatch">The presenter item match.</param>
        void DeleteDocument(IPresenterItemMatch presenterItemMatch);

        /// <summary>
        /// Determines whether the specified document can be deleted.
        /// </summary>
        /// <param name="presenterItemMatch">The presenter item match.</param>
        /// <returns></returns>
        bool CanDeleteDocument(IPresenterItemMatch presenterItemMatch);}
}
