/*
 * Drives publishing local documents: it combines a login view model, an upload destination, the
 * destination channel's manager and keyword templates into CanPublish, and hands each document to
 * the shared publisher scheduler. InitPresenterContext must run first, because it creates the
 * login view model and the channel lister that everything else reads. Each collaborator's change
 * notification funnels into a fresh CanPublish notification. Changing the destination channel
 * swaps the channel manager subscription and refetches the keyword templates. The scheduler's
 * state and jobs are mirrored by re-raising them whenever its State changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Schedules the publication of the source documents to the destination channel and collection
	/// on the document publisher scheduler, and mirrors the scheduler's state and jobs.
	/// </summary>
	public class DocumentPublisherViewModel : DisposableViewModelBase, IDocumentPublisherViewModel
	{
		private readonly DocumentPublisherScheduler m_scheduler;
		private readonly UploadDestinationViewModel m_uploadDestinationViewModel;
		private LoginViewModel m_loginViewModel;
		private ILoginSettings m_loginSettings;
		private IPresenterItemMatch[] m_sourceDocuments;
		private IChannelManagerViewModel m_channelManagerViewModel;
		private bool m_isActive;
		private readonly TemplatedKeywordListEditViewModel m_templatedKeywordsViewModel = new TemplatedKeywordListEditViewModel();
		private ISessionContext m_sessionContext;

		public DocumentPublisherViewModel()
		{
			// The scheduler is the shared DocumentPublisherScheduler.Instance, so State,
			// PublishingJobs and Cancel act on that one instance. Disposal only unsubscribes from
			// it.
			m_scheduler = DocumentPublisherScheduler.Instance;
			m_scheduler.PropertyChanged += OnSchedulerPropertyChanged;
			m_uploadDestinationViewModel = new UploadDestinationViewModel();
			m_uploadDestinationViewModel.PropertyChanged += OnUploadDestinationPropertyChanged;
			m_templatedKeywordsViewModel.PropertyChanged += OnTemplatedKeywordsPropertyChanged;
		}

		public bool IsActive
		{
			get { return m_isActive; }
		}

		/// <summary>
		/// Activating a logged-in publisher lists the destinations, when they are not listed yet.
		/// </summary>
		public void Activate(bool isActive)
		{
			// Deactivating just records the flag. Activating lists destinations at once if the
			// user is already logged in.
			m_isActive = isActive;
			if (m_isActive)
			{
				RetrieveDestinationsIfLoggedIn();
			}
		}

		public ILoginSettings LoginSettings
		{
			get { return m_loginSettings; }
			set
			{
				// The settings are stored even before a login view model exists.
				// InitPresenterContext hands them over when it creates one.
				m_loginSettings = value;
				if (m_loginViewModel != null)
				{
					m_loginViewModel.LoginSettings = value;
				}
			}
		}

		public ILoginViewModel LoginViewModel
		{
			get { return m_loginViewModel; }
		}

		public IUploadDestinationViewModel UploadDestinationViewModel
		{
			get { return m_uploadDestinationViewModel; }
		}

		public IPresenterItemMatch[] SourceDocuments
		{
			get { return m_sourceDocuments; }
			set
			{
				m_sourceDocuments = value;
				RaisePropertyChanged("SourceDocuments");
				// CanPublish depends on the document array, so it is raised together with it.
				RaisePropertyChanged("CanPublish");
			}
		}

		public SchedulerState State
		{
			get { return m_scheduler.State; }
		}

		public IReadOnlyList<PublishingJobItem> PublishingJobs
		{
			get { return m_scheduler.PublishingJobs; }
		}

		public IDocumentPublisherScheduler PublisherScheduler
		{
			get { return m_scheduler; }
		}

		/// <summary>
		/// A logged-in user, documents to publish, a destination collection in a channel of the
		/// platform (not the trial proxy) whose status allows uploading, and every required keyword
		/// of the channel's templates given.
		/// </summary>
		public bool CanPublish
		{
			get
			{
				IUploadableChannelViewModel channel = m_uploadDestinationViewModel.DestinationChannel;
				// Each condition is listed in order. For example, a logged-in user with two
				// documents but the trial proxy as destination channel gets false, and so does a
				// channel whose manager is still null.
				return m_loginViewModel != null && m_loginViewModel.IsUserLoggedIn
					&& m_sourceDocuments != null && m_sourceDocuments.Length > 0
					&& channel != null && !channel.IsTrialProxy
					&& m_uploadDestinationViewModel.DestinationCollection != null
					&& m_channelManagerViewModel != null && m_channelManagerViewModel.CanUploadTo
					&& m_templatedKeywordsViewModel.IsValid;
			}
		}

		public ITemplatedKeywordListEditViewModel TemplatedKeywordsViewModel
		{
			get { return m_templatedKeywordsViewModel; }
		}

		public void InitPresenterContext(IPresenterContext presenterContext)
		{
			Guard.ArgumentNull("presenterContext", presenterContext);
			// Re-initialising unhooks and disposes the previous login view model first, so its
			// events stop reaching this object.
			if (m_loginViewModel != null)
			{
				m_loginViewModel.PropertyChanged -= OnLoginViewModelPropertyChanged;
				m_loginViewModel.Dispose();
			}
			m_loginViewModel = new LoginViewModel(presenterContext);
			m_loginViewModel.LoginSettings = m_loginSettings;
			m_loginViewModel.PropertyChanged += OnLoginViewModelPropertyChanged;
			// The destination view model builds a new channel lister on this context. The context
			// is also kept for the keyword template retrieval.
			m_uploadDestinationViewModel.InitPresenterContext(presenterContext);
			m_sessionContext = presenterContext;
			RaisePropertyChanged("LoginViewModel");
		}

		/// <summary>
		/// Remembers the destination as the default one of the login settings, then schedules one
		/// publication per source document; a document that is not loaded yet is scheduled when it
		/// is.
		/// </summary>
		public void Publish()
		{
			// The check is repeated so that a direct call with an incomplete setup does nothing.
			if (!CanPublish)
				return;

			long channelId = m_uploadDestinationViewModel.DestinationChannel.Id;
			long collectionId = m_uploadDestinationViewModel.DestinationCollection.Id;
			// The chosen channel and collection are written back as defaults, so a later
			// SetDefaultDestination from these settings can select them again.
			if (m_loginSettings != null)
			{
				m_loginSettings.DefaultChannel = channelId;
				m_loginSettings.DefaultCollection = collectionId;
			}

			// The keywords given on the keyword pages are added to each document's own keywords
			KeywordList keywords = m_templatedKeywordsViewModel.Keywords;
			foreach (IPresenterItemMatch match in m_sourceDocuments)
			{
				if (keywords != null)
				{
					// A document without keywords gets a new list. Example: document keywords [a]
					// and page keywords [b] become [a, b] on that document.
					KeywordList documentKeywords = match.KeywordList ?? new KeywordList();
					documentKeywords.AddRange(keywords);
					match.KeywordList = documentKeywords;
				}
				// Matches that are not PIMatch become null here and are skipped by
				// SchedulePublishing.
				SchedulePublishing(match as Renmevik.Model.LocalPresenter.PIMatch, collectionId, channelId);
			}
		}

		public void Cancel()
		{
			m_scheduler.Cancel();
		}

		protected override void DisposeDerived()
		{
			m_scheduler.PropertyChanged -= OnSchedulerPropertyChanged;
			m_uploadDestinationViewModel.PropertyChanged -= OnUploadDestinationPropertyChanged;
			// Setting the private property to null unhooks the manager's handler and raises
			// CanPublish.
			ChannelManagerViewModel = null;
			if (m_loginViewModel != null)
			{
				m_loginViewModel.PropertyChanged -= OnLoginViewModelPropertyChanged;
				m_loginViewModel.Dispose();
				m_loginViewModel = null;
			}
			base.DisposeDerived();
		}

		/// <summary>
		/// A write-only property, so that swapping the manager always moves the subscription and
		/// refreshes CanPublish in one place.
		/// </summary>
		private IChannelManagerViewModel ChannelManagerViewModel
		{
			set
			{
				if (m_channelManagerViewModel != null)
				{
					m_channelManagerViewModel.PropertyChanged -= OnChannelManagerPropertyChanged;
				}
				m_channelManagerViewModel = value;
				if (m_channelManagerViewModel != null)
				{
					m_channelManagerViewModel.PropertyChanged += OnChannelManagerPropertyChanged;
				}
				RaisePropertyChanged("CanPublish");
			}
		}

		private void SchedulePublishing(Renmevik.Model.LocalPresenter.PIMatch match, long collectionId, long channelId)
		{
			if (match == null)
				return;

			// A match whose Match is already a Document is scheduled right away. Otherwise it
			// waits for retrieval.
			Document document = match.Match as Document;
			if (document != null)
			{
				m_scheduler.SchedulePublishingFor(document, collectionId, channelId);
				return;
			}

			// The handler refers to itself so it can unsubscribe after its first useful call. It
			// uses the channel and collection ids captured when Publish ran. It acts only once
			// IsRetrieved changes and Match has become a Document.
			PropertyChangedEventHandler handler = null;
			handler = (sender, e) =>
			{
				if (IsProperty(sender, e, "IsRetrieved") && match.Match is Document)
				{
					match.PropertyChanged -= handler;
					m_scheduler.SchedulePublishingFor((Document)match.Match, collectionId, channelId);
				}
			};
			match.PropertyChanged += handler;
		}

		private void RetrieveDestinationsIfLoggedIn()
		{
			IUploadableChannelListerViewModel channelLister = m_uploadDestinationViewModel.ChannelListerViewModel;
			// The channel list is fetched at most once: not before login, not when a list already
			// exists, and not while a fetch is running.
			if (m_loginViewModel != null && m_loginViewModel.IsUserLoggedIn && channelLister != null
				&& channelLister.UploadableChannelList == null && !channelLister.IsRetrievingData)
			{
				channelLister.RetrieveChannelList();
			}
		}

		private void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "IsUserLoggedIn"))
			{
				// A login change fetches destinations only while the publisher is active, but it
				// always refreshes CanPublish.
				if (m_isActive)
				{
					RetrieveDestinationsIfLoggedIn();
				}
				RaisePropertyChanged("CanPublish");
			}
		}

		private void OnUploadDestinationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "DestinationChannel"))
			{
				// A channel that does not implement IChannelManagerViewModelProvider leaves no
				// manager, which keeps CanPublish false.
				IChannelManagerViewModelProvider provider = m_uploadDestinationViewModel.DestinationChannel as IChannelManagerViewModelProvider;
				ChannelManagerViewModel = provider != null ? provider.ChannelManagerViewModel : null;
				RetrieveKeywordTemplates(m_uploadDestinationViewModel.DestinationChannel);
			}
			else if (IsProperty(sender, e, "DestinationCollection"))
			{
				RaisePropertyChanged("CanPublish");
			}
		}

		/// <summary>
		/// The keyword categories follow the destination channel: none until its templates arrive,
		/// and the answer for a channel no longer chosen is dropped.
		/// </summary>
		private async void RetrieveKeywordTemplates(IUploadableChannelViewModel channel)
		{
			// The old channel's categories are cleared first, so they never apply to the new
			// channel while its templates are loading.
			m_templatedKeywordsViewModel.KeywordTemplates = null;
			if (channel == null || m_sessionContext == null)
				return;

			KeywordTemplatesUploaderInfo templates;
			try
			{
				// The method is async void, so this try/catch is where a failed retrieval is
				// handled. The caller does not wait for it.
				templates = await m_sessionContext.LibraryDataRetrieverFactory.CreateChannelKeywordTemplateDataRetriever().RetrieveKeywordTemplateAsync(channel.Id, m_sessionContext.SessionManager);
			}
			catch (System.Exception)
			{
				// A channel whose templates cannot be had is published to without keyword pages
				return;
			}
			// If the user switched from channel A to B while A's request ran, A's templates arrive
			// after the switch and are dropped by this comparison.
			if (channel == m_uploadDestinationViewModel.DestinationChannel && templates != null && templates.MatchKeywordTemplates != null)
			{
				m_templatedKeywordsViewModel.KeywordTemplates = templates.MatchKeywordTemplates.KeywordTemplates;
			}
		}

		private void OnTemplatedKeywordsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "IsValid"))
			{
				RaisePropertyChanged("CanPublish");
			}
		}

		private void OnChannelManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only CanUploadTo feeds CanPublish. The manager's other values are left to direct
			// bindings.
			if (IsProperty(sender, e, "CanUploadTo"))
			{
				RaisePropertyChanged("CanPublish");
			}
		}

		private void OnSchedulerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "State"))
			{
				RaisePropertyChanged("State");
				// PublishingJobs is announced only together with a State change. The job list is
				// re-read each time through the scheduler.
				RaisePropertyChanged("PublishingJobs");
			}
		}
	}
}
