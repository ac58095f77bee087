/*
 * Runs a publishing wizard with several pages. It wraps a document publisher view model, owns that
 * model's login and upload-destination sub-models, and tracks which of them is shown through
 * CurrentPage. Handlers on the login, publisher, destination, channel lister, channel manager and
 * collection lister models move the wizard between pages and re-raise command availability. Routed
 * commands registered in InitCommandBindings let the view ask for page changes or for publishing.
 * Activate starts a login when the wizard becomes active, and Publish either starts the upload or
 * turns the destination channel's status into an error message. Share-link refresh is left to
 * derived classes through two virtual hooks.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Publisher;
using Renmevik.ViewModel.Session;

namespace Renmevik.Application.EasyCaptureBase
{
	/// <summary>
	/// Base class for a view model used to represents publisher used for publishing a presenter item
	/// </summary>
	public partial class PublisherWizardViewModelBase : DisposableViewModelBase, IPublisherWizardViewModel
	{
		/// <summary>
		/// The page object the view shows. It can be any of the sub view models, so it is typed as
		/// object and compared by reference or by type.
		/// </summary>
		protected object m_currentPage;
		/// <summary>
		/// The page that was shown before the last change accepted by the CurrentPage setter.
		/// </summary>
		private object m_previousPage;
		private IDocumentPublisherViewModel m_documentPublisherViewModel;
		private IChannelManagerViewModel m_channelManagerViewModel;
		private IUploadableCollectionListerViewModel m_uploadableCollectionListViewModel;
		private ILocalShareItem m_localShareItem;
		private IPresenterItemMatch[] m_presenterItemMatches;
		/// <summary>
		/// Mirrors the channel lister's IsRetrievingData flag, which is copied in
		/// OnChannelListerViewModelPropertyChanged.
		/// </summary>
		private bool m_isRetrievingData = false;
		/// <summary>
		/// Set only by Activate, which uses it so that a login is attempted once per change from
		/// inactive to active.
		/// </summary>
		private bool m_isActive;
		private ILoginSettings m_loginSettings;

		#region Constructors
		/// <summary>
		/// Wraps the single match in a one-element array so both constructors share the same setup.
		/// </summary>
		public PublisherWizardViewModelBase(IPresenterItemMatch presenterItemMatch, IPresenterContext presenterContext, ILoginSettings loginSettings)
			: this(new IPresenterItemMatch[] { presenterItemMatch }, presenterContext, loginSettings)
		{

		}

		private string m_uploadErrorMessage = string.Empty;
		/// <summary>
		/// Builds the share item and the document publisher from the matches, the context and the
		/// login settings, then hooks four change handlers and picks the first page.
		/// presenterItemMatches must hold at least one element, because index 0 is read for the
		/// share item. An empty array throws before any handler is subscribed.
		/// </summary>
		public PublisherWizardViewModelBase(IPresenterItemMatch[] presenterItemMatches, IPresenterContext presenterContext, ILoginSettings loginSettings)
		{
			// The array is kept so that SourceDocuments can be reset to it each time a publishing
			// run returns to Idle.
			m_presenterItemMatches = presenterItemMatches;
			m_loginSettings = loginSettings;
			m_localShareItem = new LocalShareItem(presenterContext.SessionManager, presenterContext.LibraryDataRetrieverFactory.CreateShareUrlDataRetriever());
			// Share links start out pointing at the owner link.
			m_localShareItem.LinkToShare = Renmevik.ViewModel.Publisher.LinkToShare.Owner; 
			m_localShareItem.PresenterItem = presenterItemMatches[0];
			m_documentPublisherViewModel = new DocumentPublisherViewModel();
			m_documentPublisherViewModel.LoginSettings = m_loginSettings;
			// The default channel and collection from the login settings are handed to the
			// destination model before the presenter context and the documents are set.
			m_documentPublisherViewModel.UploadDestinationViewModel.SetDefaultDestination(m_loginSettings.DefaultChannel, m_loginSettings.DefaultCollection);
			m_documentPublisherViewModel.InitPresenterContext(presenterContext);
			m_documentPublisherViewModel.SourceDocuments = presenterItemMatches;
			m_documentPublisherViewModel.LoginViewModel.UserName = m_loginSettings.Username;
			m_documentPublisherViewModel.LoginViewModel.Password = m_loginSettings.Password;
			//PW-3079 query trial channel and the user is in multi-uploader mode
			m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.ListTrialChannel = true;
			//PW-17689 No need to retrieve the collections of all the channels automatically since user can decide the destination in the channel management page
			m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.ChainCollectionRetrieval = false;
			// Each of these four subscriptions is removed in DisposeDerived. Removing with a new
			// delegate instance works because delegates with the same target and method compare
			// equal.
			m_documentPublisherViewModel.LoginViewModel.PropertyChanged += new PropertyChangedEventHandler(OnLoginViewModelPropertyChanged);
			m_documentPublisherViewModel.PropertyChanged += new PropertyChangedEventHandler(OnDocumentPublisherViewModelPropertyChanged);
			m_documentPublisherViewModel.UploadDestinationViewModel.PropertyChanged += OnUploadDestinationViewModelPropertyChanged;
			m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.PropertyChanged += OnChannelListerViewModelPropertyChanged;
			
			
			// Runs after the publisher model exists, because the CanExecute handlers bound here
			// read from it.
			InitCommandBindings();
			// The wizard opens on the upload destination page if the user is logged in, an
			// automatic login id is set, or a login can be tried. Only when none of the three
			// holds does it open on the login page. The field is assigned directly because, while
			// m_currentPage is still null, the CurrentPage setter's type check would ignore the
			// change.
			if (m_documentPublisherViewModel.LoginViewModel.IsUserLoggedIn)
			{
				m_currentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
			}
			else if (!string.IsNullOrEmpty(m_loginSettings.AutomaticLoginId))
			{
				m_currentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
			}
			else if (m_documentPublisherViewModel.LoginViewModel.CanTryLogin)
			{
				m_currentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
			}
			else
			{
				m_currentPage = m_documentPublisherViewModel.LoginViewModel;
			}
		}

	
		#endregion

		/// <summary>
		/// Clearing the two properties first runs their setters, which detach this object's
		/// handlers from the channel manager and the collection lister before the publisher model
		/// that supplies them is disposed.
		/// </summary>
		protected override void DisposeDerived()
		{
			UploadableCollectionListerViewModel = null;
			ChannelManagerViewModel = null;

			if (m_documentPublisherViewModel != null)
			{
				m_documentPublisherViewModel.LoginViewModel.PropertyChanged -= new PropertyChangedEventHandler(OnLoginViewModelPropertyChanged);
				m_documentPublisherViewModel.PropertyChanged -= new PropertyChangedEventHandler(OnDocumentPublisherViewModelPropertyChanged);
				m_documentPublisherViewModel.UploadDestinationViewModel.PropertyChanged -= OnUploadDestinationViewModelPropertyChanged;
				m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.PropertyChanged -= OnChannelListerViewModelPropertyChanged;

				// The field is nulled after disposal, so CanCancelPublishing and CanPublish report
				// false from then on.
				m_documentPublisherViewModel.Dispose();
				m_documentPublisherViewModel = null;
			}
		}

		#region IMainViewModel Implementation

		public bool IsActive 
		{
			get 
			{
				return m_isActive;
			}
		}
		
		/// <summary>
		/// Activation runs only on a change from inactive to active, so a repeated Activate(true)
		/// does not start another login. Deactivation always passes false to the publisher model,
		/// even when the wizard is already inactive.
		/// </summary>
		public void Activate(bool activate)
		{
			if(activate)
			{
				if (!m_isActive)
				{
					// if there is a local channel data -> user is logged in
					if(m_documentPublisherViewModel.LoginViewModel.IsUserLoggedIn) 
					{
						// For a user who is already logged in, only the share link is refreshed,
						// and only when a derived class reports that the share page is showing.
						// Otherwise an automatic login is preferred over a login with stored
						// credentials.
						if(CurrentPageIsShareViewModel())
						{
							UpdateShareUrl();
						}
					}
					else if (!string.IsNullOrEmpty(m_documentPublisherViewModel.LoginViewModel.AutomaticLoginId))
					{
						m_documentPublisherViewModel.LoginViewModel.TryAutomaticLogin();
					}
					else if (m_documentPublisherViewModel.LoginViewModel.CanTryLogin)
					{
						m_documentPublisherViewModel.LoginViewModel.TryLogin();
					}
					// The publisher model is activated after any login attempt has been started,
					// whichever branch ran.
					m_documentPublisherViewModel.Activate(true);
					m_isActive = true;
				}
			}
			else
			{
				m_documentPublisherViewModel.Activate(false);
				m_isActive = false;
			}
		}

		#endregion
				
		#region Properties and methods
		
		public IDocumentPublisherViewModel DocumentPublisherViewModel 
		{ 
			get
			{
				return m_documentPublisherViewModel;
			}
			
			private set
			{
				m_documentPublisherViewModel = value;
			}
		}
		

		
		public IChannelManagerViewModel ChannelManagerViewModel
		{
			get
			{
				return m_channelManagerViewModel;
			}
			
			// Ignores reassignment of the same instance, then moves the CanUploadTo subscription
			// from the old manager to the new one. Passing null only detaches, which
			// DisposeDerived relies on.
			private set
			{
				if(m_channelManagerViewModel == value)
				{
					return;
				}
				
				if(m_channelManagerViewModel != null)
				{
					m_channelManagerViewModel.PropertyChanged -= OnChannelManagerViewModelPropertyChanged;
				}
				
				m_channelManagerViewModel = value;
				
				//Fake a call to CanExecuteChanged on a method valid for the new value of Current. 
				//This will cause the WPF infrastructure to update the enable or disable state of the
				//UI element which was linked to the PublishCommand. WPF does call this method directly
				//but our WPF wrapper implementation does not call this method directly. In the
				//meantime we use this approach.
				RaiseCanExecuteChanged(PublishCommand);
				
				if(m_channelManagerViewModel != null)
				{
					m_channelManagerViewModel.PropertyChanged += OnChannelManagerViewModelPropertyChanged;
				}
			}
		}

		public ILocalShareItem ShareItem
		{
		    get
		    {
                return m_localShareItem;
            }
		    private set
		    {
				m_localShareItem = value;
            }
		}

		/// <summary>
		/// The page shown by the view. Changes go through the setter, which guards them and
		/// refreshes the share link when needed.
		/// </summary>
		public object CurrentPage
		{
			get
			{
				return m_currentPage;
			}
			
			// A change is accepted only when the page being left is one of the listed wizard page
			// types. If the current page is of any other type, or is null, assignments are ignored
			// and no notification is raised. For example, leaving the login page for the upload
			// destination page succeeds, while the same assignment made while a page of another
			// type is showing leaves CurrentPage unchanged.
			private set
			{
				if (m_currentPage == value) {
					return;
				} 
				else if (!(m_currentPage is PromotionViewModel) &&
				         !(m_currentPage is LoginViewModel) &&
				         !(m_currentPage is UploadDestinationViewModel) &&
				         !(m_currentPage is UploadableChannelListerViewModel) &&
				         !(m_currentPage is UploadableCollectionListerViewModel) &&
				         !(m_currentPage is DocumentPublisherViewModel) &&
				         !(m_currentPage is ITemplatedKeywordListEditViewModel) &&
				         !(m_currentPage is ITemplatedKeywordEditViewModel))
				{
					return;
				}

				// Only the page being left is recorded, so PreviousPage goes back one step and
				// keeps no longer history.
				m_previousPage = m_currentPage;
				m_currentPage = value;
				
	            // Derived classes decide through this hook whether the new page is the share page.
	            // The base implementation returns false, so nothing is refreshed here.
	            if(CurrentPageIsShareViewModel())
	            {
					UpdateShareUrl();
	            }
				RaisePropertyChanged("CurrentPage");
			}
		}
		
		public object PreviousPage 
		{
			get
			{
				return m_previousPage;
			}
			
			private set
			{
				m_previousPage = value;
				RaisePropertyChanged("PreviousPage");
			}
		}
		
		public bool IsRetrievingData
		{
			get
			{
				return m_isRetrievingData;
			}

			// Raises the notification only on a real change, so repeated copies of the same lister
			// value stay silent.
			private set
			{
				if(m_isRetrievingData == value)
				{
					return;
				}
				
				m_isRetrievingData = value;
				RaisePropertyChanged("IsRetrievingData");
			}
		}
		#endregion
		
		#region IPublisherWizardViewModel Members
		public event EventHandler PublishingCancelled;
		public event EventHandler PublishingFinished;
		public event EventHandler PublishingStarted;

		ICommand m_publishCommand;
		/// <summary>
		/// Each command is created on first read and then reused. InitCommandBindings and every
		/// RaiseCanExecuteChanged call therefore work on the same instance.
		/// </summary>
		public ICommand PublishCommand
		{
			get
			{
				if(m_publishCommand == null)
				{
					m_publishCommand = new RoutedCommand("PublishCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_publishCommand;
			}
		}

		ICommand m_displayChannelListCommand;
		public ICommand DisplayChannelListCommand 
		{ 
			get 
			{
				if(m_displayChannelListCommand == null)
				{
					m_displayChannelListCommand = new RoutedCommand("DisplayChannelListCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_displayChannelListCommand;
			}
		}
		
		ICommand m_displayCollectionListCommand;
		public ICommand DisplayCollectionListCommand 
		{ 
			get 
			{
				if(m_displayCollectionListCommand == null)
				{
					m_displayCollectionListCommand = new RoutedCommand("DisplayCollectionListCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_displayCollectionListCommand;
			}
		}
		
		ICommand m_displayLoginCommand;
		public ICommand DisplayLoginCommand 
		{ 
			get 
			{
				if(m_displayLoginCommand == null)
				{
					m_displayLoginCommand = new RoutedCommand("DisplayLoginCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_displayLoginCommand;
			}
		}
		
		/// <summary>
		/// True whenever the publisher state is anything other than Idle, which includes Running
		/// and Cancelled. False once the publisher model has been disposed.
		/// </summary>
		public bool CanCancelPublishing 
		{ 
			get 
			{
				if(m_documentPublisherViewModel == null)
				{
					return false;
				}

				return m_documentPublisherViewModel.State != SchedulerState.Idle;
			}
		}
		
		public void CancelPublishing()
		{
			m_documentPublisherViewModel.Cancel();
		}
		
		/// <summary>
		/// Checks only that a channel manager and a destination channel exist. Whether the upload
		/// is allowed is decided inside Publish by the publisher model's own CanPublish. As a
		/// result the command stays enabled for an upload that will be refused, and Publish then
		/// sets UploadErrorMessage.
		/// </summary>
		public bool CanPublish
		{
			get
			{
				if (m_channelManagerViewModel == null ||
				    m_documentPublisherViewModel == null ||
				    m_documentPublisherViewModel.UploadDestinationViewModel == null ||
				    m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel == null)
				{
					return false;
			    }
				return true;
			}
		}

		/// <summary>
		/// When the publisher model allows it, starts the upload, shows the progress page and
		/// raises PublishingStarted. Otherwise it picks an error message based on the destination
		/// channel.
		/// </summary>
		public void Publish()
		{
			if (m_documentPublisherViewModel.CanPublish)
			{
				// Logs the user name and the destination channel and collection ids before the
				// upload starts.
				SystemUIHandlerStatic.LogInfo(">>>>>> Start publishing with username = " + m_documentPublisherViewModel.LoginViewModel.UserName + ", on Channel Id = " + m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.Id + " and Collection Id = " + m_documentPublisherViewModel.UploadDestinationViewModel.DestinationCollection.Id);
				m_documentPublisherViewModel.Publish();
				// Switches to the publisher model as the progress page after starting. The State
				// handler also switches here when Running is reported.
				CurrentPage = m_documentPublisherViewModel;
				if (PublishingStarted != null)
				{
					PublishingStarted(this, new EventArgs());
				}
			}
			else if (m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.IsTrialProxy)
			{
				// A trial proxy channel always gets the configuration message, without checking
				// the channel manager's status.
				UploadErrorMessage = EasyCaptureStrings.IDS_CANNOT_PUBLISH_NEED_CONFIGURATION;
			}
			else
			{
				// For a real channel, the message depends on the manager's status and on which
				// remedy it offers. For example, QuotaHasBeenReached with CanExtendFeatures true
				// gives the upgrade message even when CanExpandQuota is also true, because the
				// checks run in that order. Any status not listed leaves UploadErrorMessage as it
				// was.
				switch (m_channelManagerViewModel.ChannelStatus)
				{
					case ChannelStatusStateEnum.QuotaHasBeenReached:						
						if (m_channelManagerViewModel.CanExtendFeatures)
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_CANNOT_PUBLISH_STORAGE_FULL_UPGRADE;
						}
						else if (m_channelManagerViewModel.CanExpandQuota)
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_CANNOT_PUBLISH_STORAGE_FULL_INCREASE;
						}
						else
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_QUOTA_EXCEEDED_MESSAGE;
						}
						break;
					
					case ChannelStatusStateEnum.ChannelValidityHasExpired:
						if (m_channelManagerViewModel.CanExtendFeatures)
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_UPGRADE;
						}
						else if (m_channelManagerViewModel.CanExtendValidity)
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_CANNOT_PUBLISH_VALIDITY_EXPIRED_EXTEND;
						}
						else
						{
							UploadErrorMessage = EasyCaptureStrings.IDS_CHANNEL_EXPIRED_MESSAGE;
						}
						break;
					
					case ChannelStatusStateEnum.ChannelTemporaryLockedForMaintenance:
						UploadErrorMessage = EasyCaptureStrings.IDS_CHANNEL_LOCKED;
						break;
				}
			}
		}
		
		ICommand m_hideChannelOrCollectionListCommand;
		public ICommand HideChannelOrCollectionListCommand
		{
			get 
			{
				if(m_hideChannelOrCollectionListCommand == null)
				{
					m_hideChannelOrCollectionListCommand = new RoutedCommand("HideChannelOrCollectionListCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_hideChannelOrCollectionListCommand;
			}
		}
		
		ICommand m_displayUploadDestinationViewCommand;
		public ICommand DisplayUploadDestinationViewCommand 
		{ 
			get 
			{
				if(m_displayUploadDestinationViewCommand == null)
				{
					m_displayUploadDestinationViewCommand = new RoutedCommand("DisplayUploadDestinationViewCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_displayUploadDestinationViewCommand;
			}
		}



		ICommand m_displayShareViewCommand;
		public ICommand DisplayShareViewCommand
		{
			get 
			{
				if(m_displayShareViewCommand == null)
				{
					m_displayShareViewCommand = new RoutedCommand("DisplayShareViewCommand", typeof(PublisherWizardViewModelBase));
				}
				
				return m_displayShareViewCommand;
			}
		}

		/// <summary>
		/// The collection lister of the current destination channel, set from
		/// OnUploadDestinationViewModelPropertyChanged. The setter has no equality check:
		/// reassigning the same instance detaches and reattaches the handler, which still leaves
		/// one subscription. Null only detaches.
		/// </summary>
		public IUploadableCollectionListerViewModel UploadableCollectionListerViewModel
		{
			get
            {
                return m_uploadableCollectionListViewModel;
            }
			set
			{
				if (m_uploadableCollectionListViewModel != null)
				{
					m_uploadableCollectionListViewModel.PropertyChanged -= OnCollectionListViewModelPropertyChanged;					
				}
                m_uploadableCollectionListViewModel = value;
				if (m_uploadableCollectionListViewModel != null)
				{					
					m_uploadableCollectionListViewModel.PropertyChanged += OnCollectionListViewModelPropertyChanged;					
				}
			}
		}
		
		/// <summary>
		/// Raises its notification on every assignment, even with the same text, so the view is
		/// told each time Publish sets a message.
		/// </summary>
		public string UploadErrorMessage 
		{
			get
			{
				return m_uploadErrorMessage;
			}
			
			set
			{
				m_uploadErrorMessage = value;
				RaisePropertyChanged("UploadErrorMessage");
			}
		}
		#endregion
		
		#region Command binding
		/// <summary>
		/// Registers each routed command with its Execute and CanExecute handlers on this object.
		/// Every Execute handler marks the event handled so it stops routing.
		/// </summary>
		void InitCommandBindings ()
		{
			AddLocalCommandBinding(PublishCommand, Publish_Execute, Publish_CanExecute);
			AddLocalCommandBinding(DisplayChannelListCommand, DisplayChannelList_Execute, DisplayChannelList_CanExecute);
			AddLocalCommandBinding(DisplayCollectionListCommand, DisplayCollectionList_Execute, DisplayCollectionList_CanExecute);
			AddLocalCommandBinding(HideChannelOrCollectionListCommand, HideChannelOrCollectionList_Execute, HideChannelOrCollectionList_CanExecute);
			AddLocalCommandBinding(DisplayLoginCommand, DisplayLogin_Execute, DisplayLogin_CanExecute);
			AddLocalCommandBinding(DisplayUploadDestinationViewCommand, DisplayUploadDestinationView_Execute, DisplayUploadDestinationView_CanExecute);
			AddLocalCommandBinding(DisplayShareViewCommand, DisplayShareView_Execute, DisplayShareView_CanExecute);
		}
		
		void Publish_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			Publish();
			e.Handled = true;
		}
		
		void Publish_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanPublish;
		}		
		
		void DisplayChannelList_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DisplayChannelList();
			e.Handled = true;
		}
		
		void DisplayChannelList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDisplayChannelList;
		}
		
		void DisplayChannelList()
		{
			CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel;
		}
		
		/// <summary>
		/// True only when the channel lister holds more than one uploadable channel. With a single
		/// channel there is nothing to choose, so the channel page stays unavailable.
		/// </summary>
		public bool CanDisplayChannelList
		{
			get
			{
				return m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel != null &&
					m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.UploadableChannelList != null &&
					m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.UploadableChannelList.Count > 1;
						
			}
		}
		
		void DisplayCollectionList_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DisplayCollectionList();
			e.Handled = true;
		}
		
		void DisplayCollectionList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDisplayCollectionList;
		}
		
		void DisplayCollectionList()
		{
			CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel;
		}
		
		/// <summary>
		/// Requires a chosen destination collection and more than one collection in the destination
		/// channel's lister. A channel with a single collection keeps the collection page
		/// unavailable.
		/// </summary>
		public bool CanDisplayCollectionList
		{
			get
			{
				return m_documentPublisherViewModel.UploadDestinationViewModel.DestinationCollection != null &&
					m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel != null &&
					m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel.CollectionList != null &&
					m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel.CollectionList.Count > 1;
			}
		}
		
		void DisplayLogin_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DisplayLogin();
			e.Handled = true;
		}
		
		void DisplayLogin_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDisplayLogin;
		}
		
		void DisplayLogin()
		{
			CurrentPage = m_documentPublisherViewModel.LoginViewModel;
		}
		
		/// <summary>
		/// Disabled only while the login page is already showing.
		/// </summary>
		bool CanDisplayLogin
		{
			get
			{
				return !(CurrentPage is LoginViewModel);
			}
		}
				
		void DisplayUploadDestinationView_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DisplayUploadDestinationView();
			e.Handled = true;
		}
		
		void DisplayUploadDestinationView_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDisplayUploadDestinationView;
		}
		
		public void DisplayUploadDestinationView()
		{
			CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
		}
		
		/// <summary>
		/// Always true, so the upload destination page can be requested from any page, subject to
		/// the CurrentPage setter's type check.
		/// </summary>
		bool CanDisplayUploadDestinationView
		{
			get
			{
				return true;
			}
		}

		void DisplayShareView_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DisplayShareView();
			e.Handled = true;
		}

		void DisplayShareView_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDisplayShareView;
		}

		/// <summary>
		/// Always true in this class.
		/// </summary>
		bool CanDisplayShareView
		{
			get
			{
				return true;
			}
		}

		void HideChannelOrCollectionList_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			HideChannelOrCollectionlList();
			e.Handled = true;
		}
		
		void HideChannelOrCollectionList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanHideChannelOrCollectionList;
		}
		
		void HideChannelOrCollectionlList()
		{
			CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
		}
		
		/// <summary>
		/// True only while the channel list or the destination channel's collection list is
		/// showing. Hiding either one returns to the upload destination page. Each null check runs
		/// before the matching reference comparison, so a missing lister or channel gives false.
		/// </summary>
		bool CanHideChannelOrCollectionList
		{
			get
			{
				if (m_documentPublisherViewModel.UploadDestinationViewModel == null || 
				    m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel == null )
				{
					return false;
				}
				
				if (CurrentPage == m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel)
				{
					return true;
				}
				
				if (m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel == null ||
				    m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel == null)
				{
					return false;
				}
				
				if (CurrentPage == m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel)
				{
					return true;
				}
				
				return false;
			}
		}
		#endregion
		
		#region Events handler
		/// <summary>
		/// Copies the destination channel's channel manager into ChannelManagerViewModel, whose
		/// setter moves the CanUploadTo handler and re-evaluates the publish command.
		/// </summary>
		void UpdateChannelManager()
		{
			if (m_documentPublisherViewModel == null ||
			    m_documentPublisherViewModel.UploadDestinationViewModel == null ||
			    m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel == null)
			{
				return;
			}
			
			// Trial proxy channels are skipped, so the previous channel manager is kept.
			if (!m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.IsTrialProxy)
			{
				var provider = m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel as IChannelManagerViewModelProvider;
				ChannelManagerViewModel = provider.ChannelManagerViewModel;	
			}
		}

		/// <summary>
		/// Hook for derived classes to refresh the share link. It is called after login, after
		/// publishing, on activation and on page changes. The base does nothing.
		/// </summary>
		protected virtual void UpdateShareUrl()
		{
		}

        /// <summary>
        /// Hook reporting whether the current page is the share page. Because the base returns
        /// false, page changes and activation never call UpdateShareUrl through this check here.
        /// </summary>
        protected virtual bool CurrentPageIsShareViewModel()
	    {
            return false;
	    }

		/// <summary>
		/// Keeps the page in step with the login state. Logging in leaves the login page for the
		/// upload destination. Logging out or a failed login forces the login page.
		/// </summary>
		protected void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
			{
				// After login the page changes only if the login page was showing, so a user on
				// another page stays there. The share link is refreshed either way.
				if (m_documentPublisherViewModel.LoginViewModel.IsUserLoggedIn)
				{
					// if current page was login then switching to upload destination
					if (m_currentPage == m_documentPublisherViewModel.LoginViewModel)
					{
						CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
					}
					UpdateShareUrl();
				}
				else
				{
					CurrentPage = m_documentPublisherViewModel.LoginViewModel;
				}
			}
			else if(BindableObject.IsProperty(sender, e, "HasLoginFailed"))
			{
				if (m_documentPublisherViewModel.LoginViewModel.HasLoginFailed)
				{
					CurrentPage = m_documentPublisherViewModel.LoginViewModel;
				}
			}
		}
		
		/// <summary>
		/// Maps publisher state changes to the three wizard events, and re-evaluates the publish
		/// command when the publisher's CanPublish changes.
		/// </summary>
		protected void OnDocumentPublisherViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "State"))
			{
				// The Running state raises PublishingStarted and shows the progress page, so this
				// also covers publishing that was not started through Publish.
				if (m_documentPublisherViewModel.State == SchedulerState.Running)
				{
					if (PublishingStarted != null)
					{
						PublishingStarted(this, new EventArgs());
					}
					CurrentPage = m_documentPublisherViewModel;
				}
				else if (m_documentPublisherViewModel.State == SchedulerState.Idle)
				{
					// Idle ends a run. Listeners receive PublishingFinished, the destination
					// channel's manager reloads its status, and the share link is refreshed.
					if (PublishingFinished != null)
					{
						PublishingFinished(this, new EventArgs());
					}
					
					var owner = m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel as IChannelManagerViewModelProvider;
					if (owner != null)
					{
						owner.ChannelManagerViewModel.Refresh();
					}

					// after the publishing this channel is already channel owner.
                    UpdateShareUrl();

				    // Hands the original matches back to the publisher so that a later run
				    // publishes the same documents.
				    m_documentPublisherViewModel.SourceDocuments = m_presenterItemMatches;
				}
				else if (m_documentPublisherViewModel.State == SchedulerState.Cancelled)
				{
					if (PublishingCancelled != null)
					{
						PublishingCancelled(this, new EventArgs());
					}
				}
			}
			else if(BindableObject.IsProperty(sender, e, "CanPublish"))
			{
				RaiseCanExecuteChanged(PublishCommand);
			}
		}
		
		/// <summary>
		/// Follows destination choices. Picking a channel closes the channel list page and takes up
		/// that channel's manager and collection lister. Picking a collection clears the collection
		/// search and closes the collection list page.
		/// </summary>
		protected void OnUploadDestinationViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "DestinationChannel"))
			{
				if (m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel != null)
				{
					if (CurrentPage is UploadableChannelListerViewModel)
					{
						CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
					}
					
					UpdateChannelManager();
				}
				
				// The collection lister is replaced only when the new channel has one. Otherwise
				// the previous lister stays subscribed.
				if (m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel != null &&
				    m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel != null)
				{
					UploadableCollectionListerViewModel = m_documentPublisherViewModel.UploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel;
				}
			}
			else if(BindableObject.IsProperty(sender, e, "DestinationCollection"))
			{
				if (m_documentPublisherViewModel.UploadDestinationViewModel.DestinationCollection != null)
				{
					// Clears any filter typed into the collection list before the wizard returns
					// to the destination page.
					m_uploadableCollectionListViewModel.ClearSearch();
					if (CurrentPage is UploadableCollectionListerViewModel)
					{
						CurrentPage = m_documentPublisherViewModel.UploadDestinationViewModel;
					}
				}
			}
		}
		
		/// <summary>
		/// Re-evaluates the collection list command when the list changes, because
		/// CanDisplayCollectionList depends on the list's count.
		/// </summary>
		void OnCollectionListViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "CollectionList"))
			{
				RaiseCanExecuteChanged(DisplayCollectionListCommand);
			}
		}

		/// <summary>
		/// Copies the lister's busy flag into IsRetrievingData. Re-evaluates the channel list
		/// command when the channel list changes, because CanDisplayChannelList depends on its
		/// count.
		/// </summary>
		protected void OnChannelListerViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "IsRetrievingData"))
			{
				IsRetrievingData = m_documentPublisherViewModel.UploadDestinationViewModel.ChannelListerViewModel.IsRetrievingData;
			}
			else if(BindableObject.IsProperty(sender, e, "UploadableChannelList"))
			{
				RaiseCanExecuteChanged(DisplayChannelListCommand);
			}
		}
		
		/// <summary>
		/// Re-evaluates the publish command when the manager's CanUploadTo changes.
		/// </summary>
		void OnChannelManagerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "CanUploadTo"))
			{
				RaiseCanExecuteChanged(PublishCommand);
			}
		}
		#endregion

	}
}
