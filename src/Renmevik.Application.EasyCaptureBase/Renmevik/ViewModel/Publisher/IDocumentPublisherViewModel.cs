using System.Collections.Generic;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Publishes local documents to a channel and collection of the platform, through the
	/// document publisher scheduler, once the user is logged in.
	/// </summary>
	public interface IDocumentPublisherViewModel : IMainViewModel
	{
		/// <summary>
		/// The login settings the login view model uses; they remember the last destination.
		/// </summary>
		ILoginSettings LoginSettings { get; set; }

		/// <summary>
		/// Null until InitPresenterContext.
		/// </summary>
		ILoginViewModel LoginViewModel { get; }

		IUploadDestinationViewModel UploadDestinationViewModel { get; }

		IPresenterItemMatch[] SourceDocuments { get; set; }

		/// <summary>
		/// The state of the publisher scheduler.
		/// </summary>
		SchedulerState State { get; }

		IReadOnlyList<PublishingJobItem> PublishingJobs { get; }

		IDocumentPublisherScheduler PublisherScheduler { get; }

		bool CanPublish { get; }

		/// <summary>
		/// The keywords given to the published documents, one category per keyword template of the
		/// destination channel.
		/// </summary>
		ITemplatedKeywordListEditViewModel TemplatedKeywordsViewModel { get; }

		/// <summary>
		/// Logs in and lists the destinations against the presenter context of the platform.
		/// </summary>
		void InitPresenterContext(IPresenterContext presenterContext);

		void Publish();

		void Cancel();
	}
}
