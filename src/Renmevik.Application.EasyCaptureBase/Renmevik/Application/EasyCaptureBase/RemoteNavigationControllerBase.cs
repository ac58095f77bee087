/*
 * Coordinates navigation for a remote content organizer. It exposes routed commands for root,
 * forward and back navigation, and its handlers check the parameter type before passing the move
 * to the navigation view model. It tracks whether the navigation tree definition list has arrived
 * (IsNavigationReady). Once it is ready, it picks Tree or Flat mode depending on whether a
 * definition list exists. Changing channel resets the location context and requests the list
 * again, so readiness stays false until a success or error callback sets it back to true.
 * Configuring the navigation context waits until a security token exists and the organizer is not
 * in upload mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Session;
using Renmevik.LibraryCore.WebServices;


namespace Renmevik.Application.EasyCaptureBase
{
	public partial class RemoteNavigationControllerBase : Renmevik.ViewModel.ViewModelBase, IInnerRemoteNavigation, Windows.Input.ICommandBinding
	{
		/// <summary>
		/// Application-level navigation passed to the constructor; unlike the organizer view model
		/// it is not guarded, so it may be null.
		/// </summary>
		protected IApplicationNavigation m_applicationController;

		/// <summary>
		/// Source of every sub view model and of PresenterContext; set once in the constructor.
		/// </summary>
		protected IRemoteOrganizerViewModel m_organizerViewModel;

		private List<MDContentPoolInfo> m_channelList;

		/// <summary>
		/// Deep copy of the navigation context taken before entering a group root; while it is
		/// non-null, NavigateBack restores it instead of stepping back, and the restore clears it
		/// again.
		/// </summary>
		protected NavigationContext m_navigationContextForRestore;

		/// <summary>
		/// Backing field for NavigationMode; inside this class it changes only through
		/// SetUpNavigationMode, after navigation is ready.
		/// </summary>
		protected NavigationMode m_navigationMode;

		protected bool m_isNavigationReady;

		/// <summary>
		/// Set when TryConfigureNavigationContext had to defer; the organizer-mode handler reads it
		/// to run the deferred configuration later.
		/// </summary>
		private bool m_pendingConfiguration;

		public RemoteNavigationControllerBase(
			IRemoteOrganizerViewModel organizerViewModel,
			IApplicationNavigation applicationContoller
			)
		{
			// The organizer must be stored before RegisterEvents runs, because registration reads
			// its browsing view model and presenter context.
			m_organizerViewModel = Guard.ArgumentNull<IRemoteOrganizerViewModel>("organizerViewModel", organizerViewModel);
			m_applicationController = applicationContoller;
			m_isNavigationReady = false;

			// These are virtual calls made from the constructor, so a derived override runs before
			// the derived constructor body has set its own fields.
			RegisterEvents();
			InitCommandBindings();
		}



		public IPresenterContext PresenterContext
		{
			get { return OrganizerViewModel.PresenterContext; }
		}


		public virtual IRemoteOrganizerViewModel OrganizerViewModel
		{
			get { return m_organizerViewModel; }
		}


		public virtual INavigationViewModel NavigationViewModel
		{
			get { return OrganizerViewModel.NavigationViewModel; }
		}


		public virtual IRemoteBrowsingViewModel BrowsingViewModel
		{
			get { return (IRemoteBrowsingViewModel)OrganizerViewModel.BrowsingViewModel; }
		}

		
		public virtual ISearchViewModel SearchViewModel
		{
			get { return OrganizerViewModel.SearchViewModel; }
		}

		/// <summary>
		/// True while navigation is not ready or the browsing lister is fetching; the readiness
		/// setter and the lister handler both raise a change for this property.
		/// </summary>
		public bool IsRetrievingData
		{
			get
			{
				if (!IsNavigationReady)
					return true;
				if (OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.IsRetrievingData)
					return true;

				return false;
			}
		}

		public NavigationMode NavigationMode
		{
			get
			{
				return m_navigationMode;
			}

			// Raises a change only when the value actually differs.
			protected set
			{
				if (m_navigationMode == value)
					return;

				m_navigationMode = value;
				RaisePropertyChanged("NavigationMode");
			}
		}

		public virtual bool IsNavigationReady
		{
			get { return m_isNavigationReady; }
			// SetUpNavigationMode runs before the notifications so listeners see a mode that
			// matches the new readiness; when readiness becomes false it returns early and the old
			// mode stays.
			protected set
			{
				if (m_isNavigationReady == value)
					return;
	
				m_isNavigationReady = value;
				SetUpNavigationMode();
				RaisePropertyChanged("IsNavigationReady");
				RaisePropertyChanged("IsRetrievingData");
			}
		}


		public ICommand NavigateRootCommand
		{
			get { return EasyCaptureCommands.NavigateRootCommand; }
		}

		protected virtual void NavigateRoot_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// A null parameter means root navigation without a definition; any other type throws,
			// and e.Handled is then left unset.
			if (e.Parameter is NavigationTreeDefinition || e.Parameter == null)
			{
				NavigateRoot(e.Parameter as NavigationTreeDefinition);
			}
			else
				throw new ArgumentException("Unsupported command parameter type for NavigateRoot_Execute in NavigationViewModel");
			e.Handled = true;
		}

		protected virtual void NavigateRoot_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Mirrors the execute check, but reports false for an unsupported parameter instead of
			// throwing.
			if (e.Parameter is NavigationTreeDefinition || e.Parameter == null)
			{
				e.CanExecute = CanNavigateRoot(e.Parameter as NavigationTreeDefinition);
			}
			else
				e.CanExecute = false;
		}

		public ICommand NavigateForwardCommand
		{
			get { return EasyCaptureCommands.NavigateForwardCommand; }
		}

		protected virtual void NavigateForward_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// Dispatches on the parameter's runtime type to the matching NavigateForward overload.
			if (e.Parameter is NavigationGroupViewModel)
			{
				NavigateForward(e.Parameter as NavigationGroupViewModel);
			}
			else if (e.Parameter is IPresenterItem)
			{
				NavigateForward(e.Parameter as IPresenterItem);
			}
			else
				throw new ArgumentException("Unsupported command parameter type for NavigateForward_Execute in RemoteNavigationController");
			e.Handled = true;
		}

		protected virtual void NavigateForward_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (e.Parameter is NavigationGroupViewModel)
			{
				e.CanExecute = CanNavigateForward(e.Parameter as NavigationGroupViewModel);
			}
			else if (e.Parameter is IPresenterItem)
			{
				e.CanExecute = CanNavigateForward(e.Parameter as IPresenterItem);
			}
			else
				e.CanExecute = false;
		}

		public ICommand NavigateBackCommand
		{
			get { return EasyCaptureCommands.NavigateBackCommand; }
		}

		protected virtual void NavigateBack_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			NavigateBack();
			e.Handled = true;
		}

		protected virtual void NavigateBack_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanNavigateBack();
		}


		/// <summary>
		/// Pairs each command with its execute and can-execute handlers; the constructor calls it
		/// once.
		/// </summary>
		protected void InitCommandBindings()
		{
			AddGlobalCommandBinding(NavigateRootCommand, NavigateRoot_Execute, NavigateRoot_CanExecute);
			AddGlobalCommandBinding(NavigateForwardCommand, NavigateForward_Execute, NavigateForward_CanExecute);
			AddGlobalCommandBinding(NavigateBackCommand, NavigateBack_Execute, NavigateBack_CanExecute);
		}

		/// <summary>
		/// Marks navigation as not ready, attaches one-shot success and error handlers, and only
		/// then starts the request, so a completion raised during the call still reaches them.
		/// </summary>
		protected virtual void RetrieveNavigationTreeDefinition()
		{
			IsNavigationReady = false;

			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved += new NavigationTreeDefinitionListRetrievedHandler(HandleNavigationTreeDefinitionListRetrieved);
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError += new DataAccessorErrorHandler(HandleNavigationTreeDefinitionListRetrieveError);

			PresenterContext.NavigationManager.NavigationSettings.RetrieveNavigationTreeDefinitionList();
		}

		protected virtual void HandleNavigationTreeDefinitionListRetrieved(NavigationTreeDefinitionList navigationTreeDefinitionList)
		{
			// Detaching both handlers makes them act once per request; the success and error paths
			// both end with readiness true, so the UI does not stay in the retrieving state.
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved -= new NavigationTreeDefinitionListRetrievedHandler(HandleNavigationTreeDefinitionListRetrieved);
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError -= new DataAccessorErrorHandler(HandleNavigationTreeDefinitionListRetrieveError);
			IsNavigationReady = true;
		}

		protected virtual void HandleNavigationTreeDefinitionListRetrieveError(Exception exception)
		{
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved -= new NavigationTreeDefinitionListRetrievedHandler(HandleNavigationTreeDefinitionListRetrieved);
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError -= new DataAccessorErrorHandler(HandleNavigationTreeDefinitionListRetrieveError);
			// After an error the mode still comes from HasNavigationTreeDefinitionList; with no
			// list it becomes Flat.
			IsNavigationReady = true;
		}

		protected virtual void SetUpNavigationMode()
		{
			// We can not set up navigation mode until navigation is ready.
			if (!IsNavigationReady)
				return;

			// If RetrieveNavigationTreeDefinitionList already success the we know in advance if tree mode will work
			if (PresenterContext.NavigationManager.NavigationSettings.HasNavigationTreeDefinitionList)
				NavigationMode = NavigationMode.Tree;
			else
				NavigationMode = NavigationMode.Flat;
		}


		/// <summary>
		/// Example: with channel 0, setting 42 only installs a context for channel 42; with channel
		/// 42, setting 7 goes through SwitchChannel and reloads the definitions. Setting the
		/// current value does nothing and raises no notifications.
		/// </summary>
		public virtual long ChannelId
		{
			get
			{
				return PresenterContext.LocationManager.LocationContext.ChannelId;
			}
			set
			{
				if (value == PresenterContext.LocationManager.LocationContext.ChannelId)
					return;

				if (PresenterContext.LocationManager.LocationContext.ChannelId != 0)
				{
					//Previous Channel was not set to 0 then we have switch channel
					SwitchChannel(value);
				}
				else
				{
					// For a first channel there is no document reset and no definition reload.
					LocationContext locationContext = new LocationContext(value);
					PresenterContext.LocationManager.UpdateLocationContext(locationContext);
				}
				RaisePropertyChanged("ChannelId");
				RaisePropertyChanged("CurrentChannelInfo");
			}
		}

		protected virtual void SwitchChannel(long channelId)
		{
			// Repeats the setter's equality check, so a direct call with the current channel does
			// nothing.
			if (channelId == PresenterContext.LocationManager.LocationContext.ChannelId)
				return;

			LocationContext locationContext = new LocationContext(channelId);

			// The document target is reset before the location changes; the definition request
			// then marks navigation not ready until a retrieval callback sets it true.
			PresenterContext.ResetDocumentIsTarget(true);
			PresenterContext.LocationManager.UpdateLocationContext(locationContext);

			IsNavigationReady = false;
			PresenterContext.NavigationManager.NavigationSettings.RetrieveNavigationTreeDefinitionList();
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError += new DataAccessorErrorHandler(HandleNavigationTreeDefinitionListRetrieveError);
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved += new NavigationTreeDefinitionListRetrievedHandler(HandleNavigationTreeDefinitionListRetrieved);
		}

		/// <summary>
		/// Clears browsing and navigation state, then goes to the root with no definition;
		/// NavigateRoot does nothing while no channel is selected.
		/// </summary>
		public virtual void ResetNavigation()
		{
			OrganizerViewModel.ResetBrowsingAndNavigationContexts();
			NavigateRoot(null);
		}

		public virtual void NavigateForward(long poolId, IContentContext contentContext)
		{
			if (contentContext != null && contentContext.ContentCollectionId.HasValue)
			{
				long collectionId = contentContext.ContentCollectionId.Value;
				LocationContext locationContext = new LocationContext(poolId, collectionId);
			}
			else
			{
				LocationContext locationContext = new LocationContext(poolId);
			}

			// The browsing context is loaded from poolId and contentContext as given, whether or
			// not a collection id is present.
			OrganizerViewModel.LoadBrowsingContext(poolId, contentContext, true);
		}
		/// <summary>
		/// Only channels and collections can be entered; null gives false, because the type test
		/// fails on null.
		/// </summary>
		public virtual bool CanNavigateForward(IPresenterItem channelOrCollection)
		{
			return channelOrCollection is IPresenterItemChannel ||
							channelOrCollection is IPresenterItemCollection;
		}

		public virtual bool CanNavigateBack()
		{
			// A missing navigation view model gives false rather than an exception.
			return NavigationViewModel != null && NavigationViewModel.CanNavigateBack();
		}

		public virtual void NavigateBack()
		{
			// A saved context takes priority even when the view model could step back; with none
			// saved and no step-back possible, RestoreNavigationContext does nothing.
			if (CanNavigateBack() && m_navigationContextForRestore == null)
				NavigationViewModel.NavigateBack();
			else
				RestoreNavigationContext();
		}

		public virtual bool CanNavigateRoot(NavigationTreeDefinition navigationTreeDefinition)
		{
			// Also requires a non-zero channel, so root navigation stays disabled until a channel
			// is chosen.
			return NavigationViewModel != null && NavigationViewModel.CanNavigateRoot(navigationTreeDefinition)
				&& PresenterContext.LocationManager.LocationContext.ChannelId != 0L;
		}

		public virtual void NavigateRoot(NavigationTreeDefinition navigationTreeDefinition)
		{
			if (CanNavigateRoot(navigationTreeDefinition))
			{
				// Reset Collection if we where browing an collection
				if (PresenterContext.LocationManager.LocationContext.CollectionId != 0)
				{
					// Reset collection and go to channel navigation
					LocationContext locationContext = new LocationContext(ChannelId);
					// Example: location channel 42 with collection 9 becomes a context for channel
					// 42 alone before the root loads.
					PresenterContext.LocationManager.UpdateLocationContext(locationContext);
				}
				// The document target is reset on every root navigation, whether or not a
				// collection was being browsed.
				OrganizerViewModel.PresenterContext.ResetDocumentIsTarget(true);
				NavigationViewModel.NavigateRoot(navigationTreeDefinition);
			}
		}

		public virtual bool CanNavigateForward(NavigationGroupViewModel navigationGroup)
		{
			return NavigationViewModel != null && NavigationViewModel.CanNavigateForward(navigationGroup);
		}

		public virtual void NavigateForward(NavigationGroupViewModel navigationGroup)
		{
			// The snapshot is taken before the can-navigate check, so even a rejected step
			// replaces the saved context.
			if (navigationGroup == null || navigationGroup.IsGroupRoot)
			{
				SaveNavigationContext();			
			}
			if (CanNavigateForward(navigationGroup))
			{
				NavigationViewModel.NavigateForward(navigationGroup);
			}
		}

		public virtual void SaveNavigationContext()
		{
			// Use the NavigationContext Deep Copy
			m_navigationContextForRestore = new NavigationContext();
			// A deep copy keeps the snapshot unaffected by later changes to the live search
			// navigation context.
			PresenterContext.SearchContext.NavigationContext.DeepCopyTo(m_navigationContextForRestore);
		}

		public virtual void RestoreNavigationContext()
		{
			if (m_navigationContextForRestore != null)
			{
				NavigationViewModel.LoadNavigationContext(m_navigationContextForRestore);
				// Cleared so that each snapshot is restored once; the next back step uses the view
				// model's history.
				m_navigationContextForRestore = null;
			}
		}

		protected virtual bool CanConfigureNavigationContext
		{
			get
			{
				// Requires both a mode other than upload and a non-empty security token.
				return m_organizerViewModel.OrganizerMode != OrganizerModeEnum.UploadMode
					&& !String.IsNullOrEmpty(PresenterContext.SessionManager.SecurityToken);
			}
		}

		protected virtual void TryConfigureNavigationContext()
		{
			if (CanConfigureNavigationContext)
			{
				ConfigureNavigationContext();
			}
			else
			{
				// Deferred; OnOrganizerViewModelPropertyChanged runs the configuration when the
				// mode becomes capture or browse.
				m_pendingConfiguration = true;
			}
		}

		/// <summary>
		/// The base version only clears the pending flag; an override that skips the base call
		/// leaves the flag set, and each later capture or browse mode change runs it again.
		/// </summary>
		protected virtual void ConfigureNavigationContext()
		{
			m_pendingConfiguration = false;
		}

	
		protected virtual void RegisterEvents()
		{
			// Unsubscribing first keeps handlers from being attached twice if this runs again;
			// removing a handler that was never attached has no effect in C#.
			UnregisterEvents();
			OrganizerViewModel.PropertyChanged += OnOrganizerViewModelPropertyChanged;
			OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged += new PropertyChangedEventHandler(OnBrowingPresenterItemListerViewModelPropertyChanged);
			PresenterContext.SearchContext.NavigationContext.PropertyChanged += new PropertyChangedEventHandler(OnNavigationContextPropertyChanged);
			PresenterContext.SessionManager.PropertyChanged += OnSessionManagerPropertyChanged;
			// A logout and a failed logout are routed to the anonymous-token handlers as written.
			PresenterContext.SessionManager.LoggedOut += OnAnonymousSecurityTokenRetrieved;
			PresenterContext.SessionManager.LogoutFailed += OnAnonymousSecurityTokenRetrieveFailed;
			// These startup handlers stay attached for the controller's lifetime, so every
			// retrieval, including those started by SwitchChannel, sets readiness true.
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved += OnStartUpNavigationDefinitionRetrieved;
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError += OnNavigationDefinitionRetrieveFailed;
		}

		protected virtual void UnregisterEvents()
		{
			OrganizerViewModel.PropertyChanged -= OnOrganizerViewModelPropertyChanged;
			OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged -= OnBrowingPresenterItemListerViewModelPropertyChanged;
			PresenterContext.SearchContext.NavigationContext.PropertyChanged -= OnNavigationContextPropertyChanged;
			PresenterContext.SessionManager.PropertyChanged -= OnSessionManagerPropertyChanged;
			PresenterContext.SessionManager.LoggedOut -= OnAnonymousSecurityTokenRetrieved;
			PresenterContext.SessionManager.LogoutFailed -= OnAnonymousSecurityTokenRetrieveFailed;
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieved -= OnStartUpNavigationDefinitionRetrieved;
			PresenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError -= OnNavigationDefinitionRetrieveFailed;
		}

		protected virtual void OnNavigationContextPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		private void OnOrganizerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "OrganizerMode"))
			{
				if (OrganizerViewModel.OrganizerMode == OrganizerModeEnum.CaptureMode
					|| OrganizerViewModel.OrganizerMode == OrganizerModeEnum.BrowseMode)
				{
					// Calls ConfigureNavigationContext directly, without checking the token
					// condition in CanConfigureNavigationContext again.
					if (m_pendingConfiguration)
						ConfigureNavigationContext();
				}
			}
		}

		private void OnBrowingPresenterItemListerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrievingData"))
			{
				// Relays the lister's change so bindings to this controller's IsRetrievingData
				// update.
				RaisePropertyChanged("IsRetrievingData");
			}
		}

		protected virtual void OnSessionManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a non-empty token starts configuration; clearing the token is ignored here.
			if (BindableObject.IsProperty(sender, e, "SecurityToken") &&
			    !string.IsNullOrEmpty(PresenterContext.SessionManager.SecurityToken)
			)
			{
				TryConfigureNavigationContext();
			}
		}

		protected virtual void OnAnonymousSecurityTokenRetrieved(object sender)
		{
			TryConfigureNavigationContext();
		}

		protected virtual void OnAnonymousSecurityTokenRetrieveFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
		{
		}

		protected virtual void OnStartUpNavigationDefinitionRetrieved(object sender)
		{
			// If a one-shot handler has already set readiness, the setter's equality check makes
			// this assignment a no-op.
			IsNavigationReady = true;
		}

		protected virtual void OnNavigationDefinitionRetrieveFailed(Exception exception)
		{
			IsNavigationReady = true;
		}
	}

	/// <summary>
	/// Default match is null and AfterPublishing is true; the two-argument constructor runs the
	/// defaults first, then overwrites both values.
	/// </summary>
	public class ShareCommandParameter
	{
		public ShareCommandParameter()
		{
			Match = null;
			AfterPublishing = true;
		}

		public ShareCommandParameter(IPresenterItemMatch match,
			bool afterPublishing)
			: this()
		{
			Match = match;
			AfterPublishing = afterPublishing;
		}

		public IPresenterItemMatch Match
		{
		    get; set;
		}

		public bool AfterPublishing
		{
		    get;
		    set;
		}
	}

	/// <summary>
	/// Defaults to the open-application operation with no completion handler; the two-argument
	/// constructor overwrites both.
	/// </summary>
	public class LimitedAccessCommandParameter
	{
		public LimitedAccessCommandParameter()
		{
			Operation = AccessLimitedOperation.OpenApplication;
			CompletionHandler = null;
		}

		public LimitedAccessCommandParameter(AccessLimitedOperation operation, Action completionHandler)
			: this()
		{
			Operation = operation;
			CompletionHandler = completionHandler;
		}

		public AccessLimitedOperation Operation
		{
		    get; set;
		}

		public Action CompletionHandler
		{
		    get; set;
		}
	}

	/// <summary>
	/// Describes one navigation root: the image path is stored as Logo, and both visibility flags
	/// start true and can be changed by any caller, while the other members are settable only by
	/// subclasses.
	/// </summary>
	public class NavigationRoot
	{
		public NavigationRoot(object navigator, string label, string imagepath, NavigationRootId id)
		{
			Navigator = navigator;
			Label = label;
			Logo = imagepath;
			NavigationRootId = id;
			ShowInFlyOut = true;
			ShowInAppBar = true;
		}

		public string Logo { get; protected set; }

		public string Label { get; protected set; }

		public object Navigator { get; protected set; }

		public NavigationRootId NavigationRootId { get; protected set; }

		public bool ShowInFlyOut { get; set; }

		public bool ShowInAppBar { get; set; }
	}
}
