using System;
using System.Windows.Input;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Publisher wizard view model interface.
    /// </summary>
    public interface IPublisherWizardViewModel: IMainViewModel
    {
        /// <summary>
        /// Gets the document publisher view model.
        /// </summary>
        /// <value>The document publisher view model.</value>
        IDocumentPublisherViewModel DocumentPublisherViewModel { get; }

        /// <summary>
        /// Gets the channel manager view model.
        /// </summary>
        /// <value>The channel manager view model.</value>
        IChannelManagerViewModel ChannelManagerViewModel { get; }

        /// <summary>
        /// Gets the share item.
        /// </summary>
        /// <value>The share item.</value>
        ILocalShareItem ShareItem { get; }

        /// <summary>
        /// Gets a value indicating whether data is being retrieved.
        /// </summary>
        bool IsRetrievingData { get; }


        /// <summary>
        /// Occurs when publishing started.
        /// </summary>
        event EventHandler PublishingStarted;
        
        /// <summary>
        /// Occurs when publishing cancelled.
        /// </summary>
        event EventHandler PublishingCancelled;
        
        /// <summary>
        /// Occurs when publishing finished.
        /// </summary>
        event EventHandler PublishingFinished;

        /// <summary>
        /// Gets a value indicating whether this instance can cancel publish.
        /// </summary>
        /// <value><c>true</c> if this instance can cancel publish; otherwise, <c>false</c>.</value>
        bool CanCancelPublishing { get; }

        /// <summary>
        /// Cancels the publish.
        /// </summary>
        void CancelPublishing();

        /// <summary>
        /// Gets a value indicating whether this instance can publish.
        /// </summary>
        /// <value><c>true</c> if this instance can publish; otherwise, <c>false</c>.</value>
        bool CanPublish { get; }

        /// <summary>
        /// Uploads the specified item.
        /// </summary>
        void Publish();

        /// <summary>
        /// Gets the current page.
        /// </summary>
        /// <value>The current page.</value>
        object CurrentPage { get; }

        /// <summary>
        /// Gets the previous page.
        /// </summary>
        /// <value>The previous page.</value>
        object PreviousPage { get; }

        /// <summary>
        /// Gets the upload error message.
        /// </summary>
        /// <value>The upload error message.</value>
        string UploadErrorMessage { get; }

        /// <summary>
        /// Gets the publish command.
        /// </summary>
        /// <value>The publish command.</value>
        ICommand PublishCommand { get; }

        /// <summary>
        /// Gets the display channel list command.
        /// </summary>
        /// <value>The display channel list command.</value>
        ICommand DisplayChannelListCommand { get; }

        /// <summary>
        /// Gets the command for displaying collection list.
        /// </summary>
        /// <value>The display collection list command.</value>
        ICommand DisplayCollectionListCommand { get; }
        
        /// <summary>
        /// Gets the command for displaying login view.
        /// </summary>
        /// <value>The command.</value>
        ICommand DisplayLoginCommand { get; }

        /// <summary>
        /// Gets the command for displaying upload destination view.
        /// </summary>
        /// <value>The command.</value>
        ICommand DisplayUploadDestinationViewCommand { get; }

        void DisplayUploadDestinationView();

        bool CanEditKeywords { get; }

        void EditKeywords();

        void EditKeywordItem(Renmevik.ViewModel.Session.ITemplatedKeywordEditViewModel keywordItem);

        /// <summary>
        /// Gets the command for displaying upload share view.
        /// </summary>
        /// <value>The command.</value>
        ICommand DisplayShareViewCommand { get; }

        /// <summary>
        /// Gets the hide channel or collection list command.
        /// </summary>
        /// <value>The hide channel or collection list command.</value>
        ICommand HideChannelOrCollectionListCommand { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance can display channel list.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can display channel list; otherwise, <c>false</c>.
        /// </value>
        bool CanDisplayChannelList { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can display collection list.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can display collection list; otherwise, <c>false</c>.
        /// </value>
        bool CanDisplayCollectionList { get; }
    }
}
