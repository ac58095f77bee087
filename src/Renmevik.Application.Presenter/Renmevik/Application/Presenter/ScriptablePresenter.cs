using System;
using System.Windows.Browser;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Application.Presenter
{
	/// <summary>
	/// Expose the Presenter object to the javascript scripting layer.
	/// </summary>
	public class ScriptablePresenter
	{
		#region Fields

		/// <summary>
		/// Never reassigned after construction; every member checks it for null, since the
		/// constructor accepts null without complaint.
		/// </summary>
		private IPresenterViewModel m_presenterViewModel;
		private NavigationHistoryManager m_navigationHistoryManager = null;

		/// <summary>
		/// Last values sent to the page, so a call into JavaScript happens only when something
		/// changed. Null means nothing has been sent yet, so the first check always notifies.
		/// </summary>
		private bool? m_lastSearchActivated;
		private bool? m_lastSearchDocumentIsTarget;
		private string m_lastSearchString;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new exported presenter object and register it in the html page window.
		/// </summary>
		public ScriptablePresenter(IPresenterViewModel presenterViewModel, NavigationHistoryManager navigationHistoryManager)
		{
			m_presenterViewModel = presenterViewModel;
			m_navigationHistoryManager = navigationHistoryManager;

			m_lastSearchActivated = null;
			m_lastSearchString = null;
			m_lastSearchDocumentIsTarget = null;

			// Registering under this name is what lets page script reach the ScriptableMember
			// methods. A second instance would register under the same name.
			HtmlPage.RegisterScriptableObject("ScriptablePresenter", this);

			// Each registration below is skipped silently when its source object is missing at
			// construction time; it is never retried later.
			RegisterPresenterContextPropertyChange();
			RegisterFilterContextPropertyChange();
			RegisterSearchCommandCanExecuteChange();
			RegisterLoginChange();
			RegisterOrganizerPropertyChange();
		}

		#endregion

		#region Search

		/// <summary>
		/// Search a string within the document.
		/// </summary>
		/// <param name="stringToSearch">Word to search</param>
		/// <param name="documentIsTarget">True to search by categories, clip names and 
		/// notes in the match else false to search by categories and clip names
		/// in a tagged segment</param>
		[ScriptableMember]
		public void Search(string stringToSearch, bool documentIsTarget)
		{
			// CanSearch is asked before either search runs, so a call from script while searching
			// is unavailable does nothing and reports nothing back.
			if ((m_presenterViewModel != null) && (m_presenterViewModel.OrganizerViewModel != null)
				&& (m_presenterViewModel.OrganizerViewModel.SearchViewModel != null)
				&& (m_presenterViewModel.OrganizerViewModel.SearchViewModel.CanSearch(stringToSearch)))
			{
				if (documentIsTarget)
				{
					m_presenterViewModel.OrganizerViewModel.SearchViewModel.Search(stringToSearch);
				}
				else
				{
					m_presenterViewModel.OrganizerViewModel.SearchViewModel.SearchInSegment(stringToSearch);
				}
			}
		}

		#endregion

		#region Exploration

		/// <summary>
		/// Launch the exploration of the video from the scratch.
		/// </summary>
		[ScriptableMember]
		public void Explore()
		{
			// A frozen organizer ignores the request. The page gets no error.
			if ((m_presenterViewModel != null) 
				&& (m_presenterViewModel.OrganizerViewModel != null)
				&& (!m_presenterViewModel.OrganizerViewModel.IsFrozen)
				)
			{
				// Editing mode is left before the new browsing context is built and loaded.
				if (m_presenterViewModel.IsInEditingMode)
				{
					m_presenterViewModel.LeaveEditingMode();
				}

				long channelID = m_presenterViewModel.OrganizerViewModel.PresenterContext.LocationManager.LocationContext.ChannelId;

				SearchContext searchContext = new SearchContext();
				// By default the search context starts empty. Only when the navigation manager
				// asks for it is the navigation from the URL copied in.
				if (m_presenterViewModel.OrganizerViewModel.PresenterContext.NavigationManager.MustBeInitWithNavigationByDefault)
				{
					//Convertion of the navigation as it has been passed in the URL
					NavigationContext navigationContext = m_presenterViewModel.PresenterContext.NavigationManager.CreateDefaultNavigationContext();
					navigationContext.DeepCopyTo(searchContext.NavigationContext);					
				}

				ContentContext contentContext = new ContentContext(searchContext, true, null);
				ApplicationContext applicationContext = new ApplicationContext(channelID, ApplicationMode.ViewModeEnum.Organizer, contentContext, null);

				// The context is loaded first and persisted second, so history is saved only for a
				// context that has already been applied.
				m_presenterViewModel.LoadNavigationHistory(applicationContext);

				if (m_navigationHistoryManager != null)
				{
					m_navigationHistoryManager.PersitNavigationHistory(applicationContext);
				}
			}
		}

		#endregion

		#region DocumentIsTarget and Search editbox

		/// <summary>
		/// Registers some events on the presenter context object 
		/// to manage synchronization of the DocumentIsTarget and the Search editbox.
		/// The presenter context must not be null.
		/// </summary>
		private void RegisterPresenterContextPropertyChange()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.PresenterContext != null)
			{
				this.m_presenterViewModel.PresenterContext.PropertyChanged += new PropertyChangedEventHandler(PresenterContext_PropertyChanged);
			}
		}

		/// <summary>
		/// Handle the change of the DocumentIsTarget.
		/// </summary>
		private void PresenterContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "DocumentIsTarget"))
			{
				UpdateHtmlSearchBox();
			}
		}

		/// <summary>
		/// Registers some events on the filter context object.
		/// </summary>
		private void RegisterFilterContextPropertyChange()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.PresenterContext != null							
				&& this.m_presenterViewModel.PresenterContext.SearchContext != null
				&& this.m_presenterViewModel.PresenterContext.SearchContext.FilterContext != null)
			{
				this.m_presenterViewModel.PresenterContext.SearchContext.FilterContext.PropertyChanged += new PropertyChangedEventHandler(FilterContext_PropertyChanged);
			}
		}

		/// <summary>
		/// Handle the change of the filter.
		/// </summary>
		private void FilterContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "FormattedFilter"))
			{
				UpdateHtmlSearchBox();
			}
		}

		/// <summary>
		/// Apply the filter for the active document to the search editbox.
		/// </summary>
		public void UpdateHtmlSearchBox()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.PresenterContext != null 
				&& this.m_presenterViewModel.PresenterContext.SearchContext != null
				&& this.m_presenterViewModel.PresenterContext.SearchContext.FilterContext != null)
			{
				// A missing filter or request becomes the empty string, so the page is told to
				// clear its box rather than receive null.
				string stringRequest = string.Empty;

				StringFilter filter = this.m_presenterViewModel.PresenterContext.SearchContext.FilterContext.GetStringFilter(this.m_presenterViewModel.PresenterContext.DocumentFilterSourceFlag);
				if (filter != null && filter.StringRequest != null)
				{
					stringRequest = filter.StringRequest;
				}

				bool sameString = (stringRequest == this.m_lastSearchString);
				// A null last value counts as different, so the first update always reaches the
				// page.
				bool sameDocumentIsTarget = m_lastSearchDocumentIsTarget != null && m_lastSearchDocumentIsTarget.Value == this.m_presenterViewModel.PresenterContext.DocumentIsTarget;
				if (!sameString || !sameDocumentIsTarget)
				{
					try
					{
						if (string.IsNullOrEmpty(stringRequest))
						{
							// The page functions are looked up by name on the window. If the page
							// lacks them, Invoke throws, and the error is swallowed so the
							// application carries on.
							HtmlPage.Window.Invoke("ClearSearchControl", this.m_presenterViewModel.PresenterContext.DocumentIsTarget);
						}
						else
						{
							HtmlPage.Window.Invoke("FillSearchControl", stringRequest, this.m_presenterViewModel.PresenterContext.DocumentIsTarget);
						}
					}
					catch (Exception)
					{

					}

					// The cache is updated even when the Invoke failed, so a failed update is not
					// retried until the string or the target changes again.
					this.m_lastSearchString = stringRequest;
					this.m_lastSearchDocumentIsTarget = this.m_presenterViewModel.PresenterContext.DocumentIsTarget;
				}
			}
		}

		#endregion

		#region Allow or disallow the Search

		/// <summary>
		/// Registers some events on the search command object.
		/// </summary>
		private void RegisterSearchCommandCanExecuteChange()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.OrganizerViewModel != null 
				&& this.m_presenterViewModel.OrganizerViewModel.SearchViewModel != null)
			{
				// SearchCommand itself is not checked for null here.
				this.m_presenterViewModel.OrganizerViewModel.SearchViewModel.SearchCommand.CanExecuteChanged += new EventHandler(SearchCommand_CanExecuteChanged);
			}
		}

		/// <summary>
		/// Handle the change of the command state.
		/// </summary>
		private void SearchCommand_CanExecuteChanged(object sender, EventArgs e)
		{
			NotifySearchCanExecute();
		}

		/// <summary>
		/// Notifies to the HTML script the enabling or disabling of the Search command.
		/// </summary>
		public void NotifySearchCanExecute()
		{
			if (m_presenterViewModel != null)
			{
				try
				{
					// Probing with an empty string reports only whether searching is allowed at
					// all, not whether a given text is accepted.
					bool canExecute = (m_presenterViewModel != null) && (m_presenterViewModel.OrganizerViewModel != null)
					&& (m_presenterViewModel.OrganizerViewModel.SearchViewModel != null)
					&& (m_presenterViewModel.OrganizerViewModel.SearchViewModel.CanSearch(string.Empty));

					// Notify only on a real change. Repeated CanExecuteChanged events with the
					// same result do not reach the page.
					if (!m_lastSearchActivated.HasValue || m_lastSearchActivated.Value != canExecute)
					{
						HtmlPage.Window.Invoke("OnSearchActivated", canExecute);
						m_lastSearchActivated = canExecute;
					}
				}
				catch (Exception)
				{

				}
			}
		}

		#endregion

		#region IsInEditingMode

		/// <summary>
		/// Registers some events on the organizer object.
		/// </summary>
		private void RegisterOrganizerPropertyChange()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.OrganizerViewModel != null)
			{
				this.m_presenterViewModel.OrganizerViewModel.PropertyChanged += new PropertyChangedEventHandler(OrganizerViewModel_PropertyChanged);
			}
		}

		/// <summary>
		/// Handle the change of the organizer properties.
		/// </summary>
		private void OrganizerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsInEditingMode"))
			{
				this.ForceHtmlSearchTargetDocument();
			}
		}

		/// <summary>
		/// Force HTML target to be the document.
		/// </summary>
		public void ForceHtmlSearchTargetDocument()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.OrganizerViewModel != null)
			{
				bool isInEditingMode = this.m_presenterViewModel.OrganizerViewModel.IsInEditingMode;

				try
				{
					// Sent on every IsInEditingMode change, with no cache. The flag passed is true
					// while in editing mode.
					HtmlPage.Window.Invoke("ForceDocumentIsTarget", isInEditingMode);
				}
				catch (Exception)
				{

				}
			}
		}

		#endregion

		#region Login
		
		/// <summary>
		/// Registers login changed event.
		/// </summary>
		private void RegisterLoginChange()
		{
			if (this.m_presenterViewModel != null && this.m_presenterViewModel.LoginViewModel != null)
			{
				this.m_presenterViewModel.LoginViewModel.LoginChanged += new ViewModel.Session.LoginEventHandler(LoginViewModel_LoginChanged);
			}
		}

		/// <summary>
		/// Handles the login changed.
		/// </summary>
		private void LoginViewModel_LoginChanged(object sender, string newSecurityToken)
		{
			this.StoreSecurityTokenOnServer(newSecurityToken);
		}

		/// <summary>
		/// Stores the security token on the server.
		/// </summary>
		public void StoreSecurityTokenOnServer(string securityToken)
		{
			try
			{
				// Failures are swallowed, so a missing page function leaves the page's login
				// unchanged without any signal.
				HtmlPage.Window.Invoke("LoginFromClient", securityToken);
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Handle the invokation to log out from the script.
		/// </summary>
		[ScriptableMember]
		public void HandleServerLogOut()
		{
			if (m_navigationHistoryManager != null)
			{
				m_navigationHistoryManager.HandleServerLogout();
			}
		}

		#endregion
	}
}
