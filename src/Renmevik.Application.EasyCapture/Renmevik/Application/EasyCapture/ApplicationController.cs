/*
 * Acts as the Android application's central controller, built once with the application context
 * and a settings manager. The constructor runs a fixed sequence: settings persister, configuration
 * flags from resources, settings phases, transaction manager, media factories, default item names,
 * activation, then the branded navigation controller and in-app purchases. Later calls such as
 * Resume, login and activation events, and subscription changes read the current activity from the
 * UI handler. Together with the configuration and login state, that activity decides which
 * activity to start or which dialog to show. EnterTaggerMode builds a fully configured tagger view
 * model and installs it on the shared application view model. Deep links that arrive before login,
 * subscription or channel data are ready are kept as one deferred action, which is retried on
 * every application state change.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ComponentModel;

using AndroidX.AppCompat.App;

using Android.OS;
using Android.Media;
using Android.Views;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Text;
using Android.Graphics.Drawables;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.DCPSecurity.Base;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.MonoX;
using Renmevik.MonoDroidControl.Activities;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Tagger;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Media;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Model.WebSession;
using Renmevik.Library.Web;

namespace Renmevik.Application.EasyCapture
{
  public partial class ApplicationController : ApplicationControllerBase
  {
    /// <summary>
    /// Created empty in the constructor and handed out by reference from NavigationRoots, so any
    /// caller that changes the returned list changes this one.
    /// </summary>
    readonly List<NavigationRoot> m_navigationRoots;
    /// <summary>
    /// Backing value for CurrentNavigationRoot; it starts at 0 and the setter stores any value
    /// without a range check against m_navigationRoots.
    /// </summary>
    int m_currentNavigationRoot;
    
    /// <summary>
    /// Built in CreateMediaComponentFactories during construction, then passed to every tagger
    /// configuration and to the screen recorder view model, so all of them share one factory.
    /// </summary>
    IVideoComponentFactory m_videoComponentFactory;
    /// <summary>
    /// Wraps the Android capture factory together with m_videoComponentFactory; it is shared in the
    /// same way as the video factory.
    /// </summary>
    ICaptureComponentFactory m_captureComponentFactory;

    /// <summary>
    /// Receives the easy-capture, login and drawing settings in InitializeSettingsPhase2. Resume,
    /// InitializeTxManager and DoEnterTaggerMode read from it, so it must be filled before they
    /// run.
    /// </summary>
    SettingsManager m_settingsManager;

    /// <summary>
    /// Becomes true when Resume reaches its end and is never set back to false. A failed login
    /// consults it to decide whether to call Resume before showing sign-in again.
    /// </summary>
    bool m_applicationIsInitialized = false;

    /// <summary>
    /// Loads the easy-capture and activation settings from storage and starts auto-saving them. It
    /// is created first in the constructor because later phases depend on it.
    /// </summary>
    XmlVersionableSettingsPersister m_persister;
    /// <summary>
    /// Exists only when the configuration says the app is branded. A null value is what
    /// CanOpenTVContext and DoOpenTVContext treat as the unbranded case.
    /// </summary>
    BrandedNavigationController m_brandedNavigationController;
    Context m_applicationContext;
    CreateActivationOperationStatusEnum? m_activationStatus;
    /// <summary>
    /// Holds at most one pending deep-link open; scheduling another replaces the earlier one.
    /// TryExecuteDeferredAction runs it once its CanExecuteAction returns true and then clears it.
    /// </summary>
    DeferredAction m_deferredAction;
    /// <summary>
    /// The tagger view model that was on the application view model just before the latest one was
    /// installed. LeaveTaggerMode uses its null or non-null state to decide whether to clear the
    /// current tagger.
    /// </summary>
    ITaggerViewModel m_previousTaggerViewModel;
    ITaggerViewModel m_taggerViewModel;
    /// <summary>
    /// Lock taken by TryExecuteDeferredAction, so the readiness check, the dispatch and the
    /// clearing of m_deferredAction happen as one step.
    /// </summary>
    readonly object m_criticalSection = new object();

    /// <param name="settingsManager">The dyncamic context which settings it points out may evolve through the app's lifetime.</param>
    public ApplicationController(
      ClientAppInfo clientAppInfo, 
      ISystemUIHandler systemUIHandler, 
      Context applicationContext,
      SettingsManager settingsManager) : base(clientAppInfo, systemUIHandler)
    {
      // The persister is created before anything else because the constructor and the settings
      // phases after it read from m_persister.
      InitSettingsPersister();

      // Rejects a null context before it is stored, because network information, resource lookups
      // and every activity start in this class go through it.
      Guard.ArgumentNull(nameof(applicationContext), applicationContext);
      m_applicationContext = applicationContext;
      // The application context is used here, not an activity, so the network information
      // outlives any single screen.
      NetworkInformation.Instance.ActivityContext = applicationContext;

      // Kept empty here; NavigationRoots exposes the same list instance for others to fill.
      m_navigationRoots = new List<NavigationRoot>();


      // Must be assigned before InitializeSettingsPhase2, which writes the loaded settings into
      // this manager.
      m_settingsManager = settingsManager;

      // Copies resource flags into the configuration, for example IsBranded, AllowAnonymousLogin
      // and ForceMyRenmevik. This has to happen before InstallBrandedNavigationController and
      // InitInAppPurchases, because both test those flags.
      InitApplicationConfiguration();
      // Loads the easy-capture, login and drawing settings into the manager. InitializeTxManager,
      // on the next line, reads LoginSettings.AccountId from them.
      InitializeSettingsPhase2();
      // The system UI handler is passed as the transaction manager's component logger.
      InitializeTxManager(systemUIHandler);
      InitializeSettingsPhase3();


      // Sets static platform media options and builds the shared video and capture factories used
      // later by the tagger.
      CreateMediaComponentFactories();

      // Installs the naming rules for new matches, scenes and segments on the local and remote
      // item factories.
      InstallPresenterItemDefaultNameForApplication();

      // Loads the activation settings and subscribes to activation results. From then on
      // HandleActivationFinished can route the user.
      InitActivationSettings();

      // Skipped for unbranded apps, which leaves m_brandedNavigationController null.
      InstallBrandedNavigationController();
      // Initializes the in-app subscription singleton only when the configuration enables in-app
      // purchases.
      InitInAppPurchases();
    }

    /// <summary>
    /// True once Resume has completed at least once.
    /// </summary>
    public bool ApplicationIsInitialized
    {
        get { return m_applicationIsInitialized; }
    }

    /// <summary>
    /// While true, Resume does not route away when the sign-in activity is current, so the user
    /// stays on sign-in.
    /// </summary>
    public bool LoginWhileInDownload { get; set; } = false;

    /// <summary>
    /// Acts only when no activity is known or the current one is DownloadActivity; from any other
    /// activity it does nothing apart from logging. It restarts the organizer as the only activity
    /// of a new task, and on small or normal screens it also opens the document hub on top.
    /// </summary>
    public void BackToMainActivity()
    {
      var activityContext = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;

      // A zero Handle means the managed object no longer has a live Java peer; in that case only
      // the logging is skipped.
      if(activityContext != null && activityContext.Handle != IntPtr.Zero)
      {
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- BackToMainActivity, current activity: " + (activityContext?.GetType()?.ToString() ?? "null"));
      }

      if (activityContext == null || activityContext is DownloadActivity)
      {
        ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- BackToMainActivity --- Intent to launch OrganizerActivity");
        var intent = new Intent(
          m_applicationContext,
          typeof(OrganizerActivity));

        // NewTask is needed because the start comes from the application context rather than an
        // activity; ClearTask removes whatever activities the task already held.
        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

        m_applicationContext.StartActivity(intent);

        // The document hub intent carries only NewTask, without ClearTask, so it is added over the
        // organizer that was just started instead of replacing it.
        if (ScreenLayout.IsSmallOrNormal(m_applicationContext.Resources))
        {
          var docHubIntent = new Intent(m_applicationContext, typeof(DocHubActivity));
          docHubIntent.AddFlags(ActivityFlags.NewTask);
          m_applicationContext.StartActivity(docHubIntent);
        }
      }

    }

    /// <summary>
    /// Returns the list created in the constructor, not a copy.
    /// </summary>
    public override List<NavigationRoot> NavigationRoots
    {
      get
      {
        return m_navigationRoots;
      }
    }

    /// <summary>
    /// Stores and returns the index as given; nothing ties it to the size of NavigationRoots.
    /// </summary>
    public override int CurrentNavigationRoot
    {
      get { return m_currentNavigationRoot; }
      set { m_currentNavigationRoot = value; }
    }

    #region abstract public override methods
    /// <summary>
    /// Opens SignInActivity from the application context unless the license-required screen or the
    /// sign-in screen is already current. A null activity counts as not signed in, so sign-in is
    /// opened in that case.
    /// </summary>
    public override void LoginDialog(bool allowCancel = false, Action completionHandler = null)
    {

      Context context = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
      if (context!= null && context.Handle != IntPtr.Zero)
      {
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- LoginDialog, current activity: " + (context?.GetType()?.ToString() ?? "null"));
      }

      // The license-required screen takes priority, so sign-in is not stacked over it.
      if (context is LicenseRequiredActivity)
      {
        return;
      }

      // An analytics page view for the sign-in page is recorded just before the sign-in activity
      // is started, so it is sent only when sign-in is actually opened.
      if (context == null || !(context is Renmevik.MonoDroidControl.Activities.SignInActivity))
      {
        ((RenmevikExpressApplication)m_applicationContext).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.SignIn.ToString());
        Intent intent = new Intent(m_applicationContext, typeof(Renmevik.MonoDroidControl.Activities.SignInActivity));
        intent.AddFlags(ActivityFlags.NewTask);
        m_applicationContext.StartActivity(intent);
      }
    }

    /// <summary>
    /// The connection dialog is the sign-in screen: it is open when sign-in is the current activity.
    /// </summary>
    public override bool IsConnectionDialogOpen()
    {
      return ((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext is Renmevik.MonoDroidControl.Activities.SignInActivity;
    }

    /// <summary>
    /// Delegates to LoginDialog with its defaults, so the validation dialog is the same sign-in
    /// screen.
    /// </summary>
    public override void MyRenmevikValidationDialog(bool allowCancel, Action completionHandler = null)
    {
      LoginDialog();
    }

    /// <summary>
    /// Routes the user based on the current activity. The first branch handles a user with no
    /// automatic login id who is not anonymous, when the configuration allows anonymous use or
    /// forces login: it chooses between staying, the introduction screen, logging out and sign-in.
    /// In every other case the current activity decides the target. For example, a branded app on
    /// the splash screen with an automatic login id skips the first branch and starts
    /// NavigationTreeRootActivity.
    /// </summary>
    public override void Resume()
    {
      var activityContext = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
      if (activityContext != null && activityContext.Handle != IntPtr.Zero)
      {
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume, current activity: " + (activityContext?.GetType()?.ToString() ?? "null"));
      }

      // Example: with AutomaticLoginId empty, no anonymous session and ForceLogin true, this
      // branch is taken even if a user session is otherwise active.
      if (string.IsNullOrEmpty(m_settingsManager.LoginSettings.AutomaticLoginId) 
        && !m_applicationViewModel.LoginViewModel.IsAnonymouslyLoggedIn
        && (m_applicationViewModel.ApplicationConfiguration.AllowAnonymousLogin
        || m_applicationViewModel.ApplicationConfiguration.ForceLogin
        || m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik))
      {
        // These screens manage their own flow, and with no known activity there is nothing to
        // route from, so no activity is started.
        if(activityContext == null || activityContext is DownloadActivity || activityContext is SignInActivity || activityContext is LicenseRequiredActivity)
        {
          // ignore
        }
        else if(m_applicationViewModel.ApplicationConfiguration.ShowIntroduction && !(activityContext is LicenseRequiredActivity))
        {
            ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch LicenseRequiredActivity 2");
            var intent = new Intent(m_applicationContext, typeof(LicenseRequiredActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            m_applicationContext.StartActivity(intent);
        }
        else if (m_applicationViewModel.ApplicationConfiguration.AllowAnonymousLogin)
        {
          // With anonymous use allowed, the login view model's Logout is called instead of showing
          // sign-in.
          m_applicationViewModel.LoginViewModel.Logout();
        }
        else
            { 
          // Cancelling sign-in is allowed only when neither ForceLogin nor ForceMyRenmevik is set.
          // Example: ForceLogin true gives allowCancel false.
          LoginDialog(!m_applicationViewModel.ApplicationConfiguration.ForceLogin
            && !m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik);
        }
      }
      else if (activityContext is SplashScreenActivity)
      {
        // Leaving the splash screen: unbranded apps replace the task with the organizer, while
        // branded apps start the navigation tree root with NewTask only, without clearing the
        // task.
        if (!m_applicationViewModel.ApplicationConfiguration.IsBranded)
        {
            ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch OrganizerActivity 1");
          // Just go to the organizer
          var intent = new Intent(
            m_applicationContext,
            typeof(OrganizerActivity));

          intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

          m_applicationContext.StartActivity(intent);
        }
        else
        {
            ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch NavigationTreeRootActivity 1");
            var intent = new Intent(m_applicationContext, typeof(NavigationTreeRootActivity));
          intent.AddFlags(ActivityFlags.NewTask);
          m_applicationContext.StartActivity(intent);
        }
      }
      else if (activityContext is SignInActivity)
      {
        // After sign-in completes, the user is sent to the same destination as from the splash
        // screen, unless a download started the login.
        if (!LoginWhileInDownload)
        {
          if (m_applicationViewModel.ApplicationConfiguration.IsBranded)
          {
              ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch NavigationTreeRootActivity 2");
              var intent = new Intent(m_applicationContext, typeof(NavigationTreeRootActivity));
              intent.AddFlags(ActivityFlags.NewTask);
              m_applicationContext.StartActivity(intent);
          }
          else
          {
              ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch OrganizerActivity 2");
              var intent = new Intent(
              m_applicationContext,
              typeof(OrganizerActivity));

              intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

              m_applicationContext.StartActivity(intent);
          }
        }
      }
      else if(activityContext is LicenseRequiredActivity)
      {
        // Only pass if there's a myRenmevik access OR if it's valid
        if ((ApplicationViewModel.LoginViewModel.IsUserLoggedIn && !m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik) ||
          m_applicationViewModel.myRenmevikSubscription.IsValid)
        {
            // Example: with ForceMyRenmevik true, a logged-in user whose subscription is invalid
            // fails the first test and the second, so they stay on the license screen. Without
            // ForceMyRenmevik, being logged in is enough.
            ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch OrganizerActivity 3");
          var intent = new Intent(
            m_applicationContext,
            typeof(OrganizerActivity));

          intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

          m_applicationContext.StartActivity(intent);
        }
        else
        {
          // Remain on license required
          return;
        }
      }
      else if (activityContext is GalleryImporterActivity)
      {
        // The gallery importer is left in place so an import in progress is not replaced.
        ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Stay in GalleryImporterActivity");
      }
      else if (!(activityContext is OrganizerActivity) && !m_applicationViewModel.ApplicationConfiguration.IsBranded)
      {
          // Any unbranded screen other than those handled above, and other than the organizer
          // itself, is replaced by the organizer in a cleared task.
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch OrganizerActivity 4");
          var intent = new Intent(
          m_applicationContext,
          typeof(OrganizerActivity));

        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

        m_applicationContext.StartActivity(intent);
      }
      else if (!(activityContext is NavigationTreeRootActivity) && m_applicationViewModel.ApplicationConfiguration.IsBranded)
      {
          // In a branded app, any screen other than those handled above that is not the navigation
          // tree root leads to a new navigation tree root activity.
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch NavigationTreeRootActivity 3");
          var intent = new Intent(m_applicationContext, typeof(NavigationTreeRootActivity));
        intent.AddFlags(ActivityFlags.NewTask );
        m_applicationContext.StartActivity(intent);
      }
      else if (activityContext is SubscriptionActivity && m_applicationViewModel.ApplicationConfiguration.IsBranded && !ApplicationViewModel.LoginViewModel.IsUserLoggedIn)
      {
          ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- Resume --- Intent to launch NavigationTreeRootActivity 4");
          var intent = new Intent(m_applicationContext, typeof(NavigationTreeRootActivity));
          intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
          m_applicationContext.StartActivity(intent);
      }

      // Reached from every branch except the license-required stay at the return above, which
      // leaves the flag unchanged.
      m_applicationIsInitialized = true;
    }

    /// <summary>
    /// The same object as FullBrandedNavigationController, seen through the interface; it is null
    /// in an unbranded app.
    /// </summary>
    public override IInnerNavigation BrandedNavigationController
    {
      get { return m_brandedNavigationController; }
    }

    public BrandedNavigationController FullBrandedNavigationController
    {
      get { return m_brandedNavigationController; }
    }

    /// <summary>
    /// Reads CurrentCulture, not CurrentUICulture, of whichever thread calls it, so two threads
    /// with different cultures can get different answers.
    /// </summary>
    public override string UICulture
    {
      // That returns the 2 letters iso for the
      // Language it does not differeniate + Mexican and spanish for example
      get { return System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName; }
    }

    /// <summary>
    /// Handles the first successful growth and detaches both playlist handlers, so the tagger opens
    /// only once per playlist. It looks for the sector that contains the remote browser's current
    /// item and opens the tagger on it.
    /// </summary>
    void SmartPlaylist_Grown(ISmartPlaylist playlist, List<IPlaylistSection> newSections, PlaylistGrowPosition growPosition)
    {
      // Cleaning
      playlist.Grown -= SmartPlaylist_Grown;
      playlist.GrowFailed -= SmartPlaylist_GrowFailed;

      var currentItem = m_applicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;

      // The lookup uses the item currently selected in the remote browsing list at the moment the
      // growth completes, not the item that started the request.
      IPresenterItem parentItem = playlist.FindPlaylistSectorFromPresenterItem(currentItem);

      // If the current item is in no sector, the tagger opens on the whole playlist.
      if (parentItem == null)
      {
        // Extract the full sessions
        parentItem = playlist;
      }

      // The call goes through the public overload, so the shared tagger settings are reset again
      // before the sector or playlist is opened.
      EnterTaggerMode(parentItem);
    }


    /// <summary>
    /// Growth failure only detaches the handlers; no tagger is opened and nothing is shown to the
    /// user.
    /// </summary>
    void SmartPlaylist_GrowFailed(ISmartPlaylist playlist)
    {
      // Cleaning
      playlist.Grown -= SmartPlaylist_Grown;
      playlist.GrowFailed -= SmartPlaylist_GrowFailed;
    }

    /// <summary>
    /// Makes the given match the current item of the local organizer, then shows the organizer as
    /// the only activity of the task, plus the document hub on small or normal screens. Because the
    /// method is async void, the caller does not wait for the polling or the activity start.
    /// </summary>
    public override async void ReviewLocalDocument(IPresenterItemMatch match)
    {
      var organizerViewModel = ApplicationViewModel.LocalOrganizerViewModel;

      ((LocalBrowsingViewModel)organizerViewModel.BrowsingViewModel).PresenterItemCollection = null;
      organizerViewModel.Refresh();
      
      // The polling runs on a thread-pool thread so the 100 ms sleeps do not block the caller's
      // thread.
      await Task.Run(() =>
      {
        // Each pass marks the match's view model with IsCurrent2 and checks again. A missing
        // organizer, browsing or lister view model makes the condition true, so polling continues.
        while(organizerViewModel?.BrowsingViewModel?.PresenterItemListerViewModel?.CurrentItem != match)
        {
          Thread.Sleep(100);
          var p = match.Extension;
          IPresenterItemViewModel presenterItem = p as IPresenterItemViewModel;
          presenterItem.IsCurrent2 = true;
        }
      });

      // This launch sequence is the same as in BackToMainActivity, but it runs whatever the
      // current activity is.
      var intent = new Intent(
          m_applicationContext,
          typeof(OrganizerActivity));

      intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

      m_applicationContext.StartActivity(intent);

      if (ScreenLayout.IsSmallOrNormal(m_applicationContext.Resources))
      {
        var docHubIntent = new Intent(m_applicationContext, typeof(DocHubActivity));
        docHubIntent.AddFlags(ActivityFlags.NewTask);
        m_applicationContext.StartActivity(docHubIntent);
      }
    }

    /// <summary>
    /// Entry point without a player context: no keyword filter, no search string and no
    /// content-reference override.
    /// </summary>
    public override void EnterTaggerMode(IPresenterItem presenterItem)
    {
      EnterTaggerMode(presenterItem, null);
    }

    /// <summary>
    /// Resets three shared tagger settings on every entry, so choices from a previous tagger
    /// session do not carry over. Segments then take the playlist path; every other item type is
    /// opened directly.
    /// </summary>
    public void EnterTaggerMode(IPresenterItem presenterItem, IPlayerContext playerContext)
    {// Reset the multiview rank to false
      // Setting this to null clears any multi-view ranks unlocked earlier.
      Settings.UnlockedMultiViewRanksForDataModel = null;
      // Reset the save on remote to false
      Settings.SaveSceneDrawingsOnRemoteDocuments = false;
      // Merge by default the temp into library on DCP 
      Settings.MergeTempIntoLibrarySceneDrawingsOnRemoteDocuments = true;

      // Only segments go through the asynchronous playlist path, and that path opens the tagger
      // later from SmartPlaylist_Grown.
      if (presenterItem is IPresenterItemSegment) //Old workflow: Clicking on playlist item of remote activities will open the tagger with the playlist
      {
        DoEnterTaggerModeWithPlaylist(presenterItem);
      }
      else
      {
        DoEnterTaggerMode(presenterItem, playerContext);
      }
    }

    /// <summary>
    /// Works out the document behind the item, stops with a warning if the match is locked, and
    /// otherwise takes its lock. It then builds the tagger configuration and view model and sets
    /// editability, layout, anchor size, filters and search. Finally it installs the view model on
    /// the application view model and notifies listeners.
    /// </summary>
    private void DoEnterTaggerMode(IPresenterItem presenterItem, IPlayerContext playerContext)
    {
      var activity = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;

      IPresenterItemDocument presenterItemDocument = null;
      var presenterItemMatch = presenterItem as IPresenterItemMatch;

      // Defaults to the item's own content reference; a player context can replace it.
      DCPReference presenterItemDocumentReference = presenterItem.ContentReference;

      KeywordList kwList = null;
      string defaultSearch = null;

      if (playerContext != null)
      {
        kwList = playerContext.StoryboardKeywordListFilter;
        defaultSearch = playerContext.StoryboardFilter;
        // The player's reference wins only when it is not null.
        presenterItemDocumentReference = playerContext.PlayerContentReference ?? presenterItemDocumentReference;
      }

      // Matches are their own document, smart playlists are used as they are, sectors lead to
      // their parent playlist and segments to the match of their parent scene. Any other type
      // leaves the document null.
      if (presenterItem is IPresenterItemMatch)
      {
        presenterItemMatch = presenterItem as IPresenterItemMatch;
        presenterItemDocument = presenterItemMatch;
      }
      else if (presenterItem is ISmartPlaylist)
      {
        // It is a playlist
        presenterItemDocument = presenterItem as IPresenterItemDocument;

      }
      else if (presenterItem is IPlaylistSector)
      {
        presenterItemDocument = (presenterItem as IPlaylistSector).ParentPlaylistSection.ParentPlaylist;
      }
      else if (presenterItem is IPresenterItemSegment)
      {
        // A segment without a parent scene gives a null document rather than an error.
        presenterItemDocument = (presenterItem as IPresenterItemSegment).ParentScene?.ParentMatch;
      }

      if (presenterItemMatch != null)
      {
        // A locked match opens nothing. A warning dialog is shown if an activity is available,
        // otherwise the method returns silently.
        if (presenterItemMatch.IsLocked)
        {
          // Product display message
          if(activity != null)
          {
            // The builder is disposed after Show, when the dialog has already been created and
            // displayed.
            using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(activity, Resource.Style.RazorAlertDialog))
            {
              builder.SetTitle(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_WARNING_TITLE_CANNOTOPENTAGGER);
              builder.SetMessage(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_WARNING_MSG_CANNOTOPENTAGGER_LOCKED);
              builder.SetCancelable(true);
              // The cancel button's handler is empty, so pressing it only dismisses the dialog.
              builder.SetNegativeButton(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (s, ev) =>
              {
              });
              builder.Create().Show();
            }
          }

          return;
        }
        else
        {
          // The lock is taken before the tagger is built, so the match counts as locked for any
          // later attempt to open it.
          presenterItemMatch.AquireLock();
        }
      }




      // The tagging panel gets a single event button with an empty label.
      var panel = new TaggingPanel();

      // The label is set to an empty string rather than left at its default.
      panel.Tools.Add(new EventButton() { Label = string.Empty});
      var taggerStringProvider = new TaggerViewModelStringProvider(m_applicationContext);

      // Setup tagger settings with previous settings
      TaggerViewModelConfiguration configuration = new TaggerViewModelConfiguration()
      {
        IsNewMode = true,
        VideoComponentFactory = m_videoComponentFactory,
        CaptureComponentFactory = m_captureComponentFactory,
        CompositionView = null,
        TaggerSettings = (ITaggerSettings)m_settingsManager.TaggerSettings,
        DrawingSettings = (IDrawingSettings)m_settingsManager.DrawingSettings,
        PlaybackSettings = (IPlaybackSettings)m_settingsManager.PlaybackSettings,
        PresenterItemDocument = presenterItemDocument,
        InitContentReference = presenterItemDocumentReference,
        TaggingPanel = panel,
        TaggerViewModelStringProvider = taggerStringProvider,
        DocumentFastUpdateHintFactory = new Renmevik.Model.LocalPresenter.LocalDocumentFastUpdateHintFactory(),
        EditingToolFactory = new TaggerEditingToolFactory(SystemUIHandlerStatic, taggerStringProvider, false)
      };

      // The view model is built from the configuration above, including the shared media factories
      // and the settings objects taken from m_settingsManager.
      ITaggerViewModel taggerViewModel = new TaggerViewModel(configuration);

      // Editable if local or if remote and allow edit for branded app

      var bLocal =
        presenterItemMatch != null
        && presenterItemMatch is Renmevik.Model.LocalPresenter.PIMatch
        && presenterItemMatch.Extension != null
        && ((IPresenterItemMatchViewModel)presenterItemMatch.Extension).CanEditMatch;

      var bRemoteLocalExtensionEdit =
        presenterItemMatch != null
        && presenterItemMatch.Extension != null
        && presenterItemMatch is Renmevik.Model.RemotePresenter.PIMatch
        && ((IPresenterItemMatchViewModel)presenterItemMatch.Extension).CanEditMatch
        && (m_applicationViewModel.ApplicationConfiguration.AllowEditRemoteDocument);

      // Editable means a local match whose view model allows editing, or a remote match whose view
      // model allows editing when the configuration also sets AllowEditRemoteDocument. Items that
      // are not matches, such as playlists, are never editable here.
      taggerViewModel.IsEditable = bLocal || bRemoteLocalExtensionEdit;
      // Drawing depends only on AllowScratchPad, so a read-only document can still allow drawing.
      taggerViewModel.IsDrawingEnabled = m_applicationViewModel.ApplicationConfiguration.AllowScratchPad;
      

      // Not in the configuration because it is byprobably true
      // for ect
      // For branded and EC we have another app for this location
      // For android for now, not present
      taggerViewModel.IsSmallDevice = ScreenLayout.IsSmallOrNormal(m_applicationContext.Resources);

      // Some settings for the filtering/search in the tagger
      var filterViewModel = taggerViewModel.PresenterItemNavigatorViewModel.FilterStatsAndSearchViewModel;
      // The filter options are applied only when the navigator provides a filter-and-search view
      // model.
      if (filterViewModel != null)
      {
        filterViewModel.UseUndefinedColorForFiltering = true;
        filterViewModel.KeepColorFilterMaskWhenSearchingString = true;
        filterViewModel.KeepSearchStringWhenColorFiltering = true;
        filterViewModel.KeepKeywordFiltersWhenSearchingString = false;
        filterViewModel.KeepKeywordFiltersWhenColorFiltering = true;
      }

      // Non-null only when the resolved document is a smart playlist.
      var playlist = presenterItemDocument as ISmartPlaylist;

      // Stays true unless a scene shows a frame taller than it is wide.
      var verticalVideo = true;

      // The scene is the first scene of the match, or else the scene of the playlist's first
      // section; if neither exists, verticalVideo keeps its default.
      IPresenterItemScene scene = null;
      if (presenterItemMatch != null && presenterItemMatch.SceneList != null && presenterItemMatch.SceneList.Count > 0)
      {
        scene = presenterItemMatch.SceneList[0];
      }
      else
      {
        if(playlist != null && playlist.PlaylistSectionList != null && playlist.PlaylistSectionList.Count > 0)
        {
          IPlaylistSection section = playlist.PlaylistSectionList[0];
          if(section != null)
          {
            scene = section.Scene;
          }
        }
      }
      if(scene != null)
      {
        MediaProperties mediaProperties = scene.MediaProperties;
        // Absolute values are compared, so the sign of the sizes does not matter. Example: 1920
        // wide and 1080 high leaves verticalVideo true; 1080 wide and 1920 high sets it to false.
        if (System.Math.Abs(mediaProperties.Height) > System.Math.Abs(mediaProperties.Width))
        {
          verticalVideo = false;
        }
      }
      

      // Only non-web matches are handled here; for them the subscription's channel status is
      // copied onto the parent channel.
      if (presenterItemMatch != null && presenterItemMatch.PresenterContext != null && !presenterItemMatch.PresenterContext.IsWeb)
      {
        var parentChannel = PIHelper.GetParentChannel(presenterItemMatch);
        if (parentChannel != null)
        {
          var channelStatus = m_applicationViewModel.myRenmevikSubscription.ChannelStatus;
          if (channelStatus == null)
          {
            try
            {
              throw new Exception();
            }
            catch (Exception)
            {
              //ignore for the moment, reason is that channel status is not set when branded app is launched from desktop sharelink 
            }
          }

          // The status is assigned even when it is null, which replaces any status the channel
          // already had.
          parentChannel.ChannelStatus = channelStatus;

        }
      }
      

      // Both dimensions are read in pixels from the application context's display metrics.
      float maxScreenSize = m_applicationContext.Resources.DisplayMetrics.WidthPixels; // WidthPixels is for portrait orientation
      float h = m_applicationContext.Resources.DisplayMetrics.HeightPixels;            // HeightPixels for portrait orientation

      // Using the larger side makes the result the same in portrait and landscape.
      float dim = System.Math.Max(maxScreenSize, h);


      double anchorPresentSize = 100f;
      // AnchorSize is read as a percentage of the longer screen side. Example: AnchorSize 5 on a
      // 1920-pixel side gives 96.
      double anchorSize = ((configuration.DrawingSettings.AnchorSize / anchorPresentSize) * dim);
      // Small results are raised to a floor of 48. Example: AnchorSize 2 on a 1920-pixel side
      // gives 38.4, which becomes 48.
      if (anchorSize < 48.0f)                                                          // 48dp is the minimum a user can accept to press accurately a button on touch screens
      {
        anchorSize = 48.0f;
      }

      configuration.DrawingSettings.AnchorTouchSizeInPixels = anchorSize;


      // Expanded when the screen's taller dimension matches the orientation flag. Example: a 1080
      // by 1920 portrait screen with verticalVideo true gives true; the same screen with
      // verticalVideo false gives false.
      taggerViewModel.PresenterItemNavigatorViewModel.IsExpanded = 
        (verticalVideo && h > maxScreenSize) || (!verticalVideo && h <= maxScreenSize);

      // Apply search term        
      if (kwList != null)
      {
        // Apply Filter at load
        var filterStatsViewModel = taggerViewModel.PresenterItemNavigatorViewModel.FilterStatsViewModel;

        // If the filter statistics are already ready, the keyword filters are applied at once;
        // otherwise applying them waits for readiness.
        if (filterStatsViewModel.IsReady)
        {
          taggerViewModel.PresenterItemNavigatorViewModel.FilterStatsViewModel.SetFilters(kwList);
        }
        else
        {
          // The handler variable is declared as null first so the lambda can refer to itself and
          // unsubscribe after its first successful use.
          PropertyChangedEventHandler handler = null;
          handler = (sender, e) =>
          {
            if (BindableObject.IsProperty(sender, e, "IsReady"))
            {
              if (filterStatsViewModel != null && filterStatsViewModel.IsReady)
              {
                taggerViewModel.PresenterItemNavigatorViewModel.FilterStatsViewModel.SetFilters(kwList);
                filterStatsViewModel.PropertyChanged -= handler;
              }
            }
          };

          filterStatsViewModel.PropertyChanged += handler;
        }
      }

      // A default search string is applied only when the search view model accepts it; otherwise
      // it is ignored.
      if (!string.IsNullOrEmpty(defaultSearch))
      {
        if (taggerViewModel.PresenterItemNavigatorViewModel.SearchViewModel.CanSearch(defaultSearch))
        {
          taggerViewModel.PresenterItemNavigatorViewModel.SearchViewModel.Search(defaultSearch);
        }
      }


      // The previous view model is saved before it is replaced, for LeaveTaggerMode.
      m_previousTaggerViewModel = m_applicationViewModel.TaggerViewModel;
      m_taggerViewModel = taggerViewModel;
      m_applicationViewModel.TaggerViewModel = taggerViewModel;
      m_applicationViewModel.TaggerViewModelConfiguration = configuration;
      // The screen recorder is created on the first tagger entry and reused on later entries.
      if (m_applicationViewModel.ScreenRecorderViewModel == null)
      {
        m_applicationViewModel.ScreenRecorderViewModel =
          new ScreenRecorderViewModel(
            m_applicationViewModel.PresenterContext,
            m_videoComponentFactory,
            m_captureComponentFactory);
      }

      // Listeners are told about the original item, not the resolved document.
      NotifyTaggerModeEntered(presenterItem);
    }

    /// <summary>
    /// Builds a remote segment playlist from the remote browser's current list and returns at once.
    /// The tagger is opened later by SmartPlaylist_Grown; if growth fails, nothing is opened.
    /// </summary>
    private void DoEnterTaggerModeWithPlaylist(IPresenterItem presenterItem)
    {
      // We only support the presenter item being part of a list

      if (!(presenterItem is IPresenterItemSegment))
      {
        // Only segments are accepted; anything else returns without notification.
        return;
      }

      var remoteOrganizerViewModel = m_applicationViewModel.RemoteOrganizerViewModel;
      var browsingViewModel = remoteOrganizerViewModel.BrowsingViewModel;
      var presenterItemListerViewModel = browsingViewModel.PresenterItemListerViewModel;

      // The list is copied so later changes to the browser's list do not affect the playlist being
      // built.
      var piList = new List<IPresenterItem>(presenterItemListerViewModel.PresenterItemList);
      var piArray = piList.ToArray();

      var pif = m_applicationViewModel.RemotePresenterContext.GlobalCacheManager.PresenterItemFactory;

      // An empty list still notifies listeners, passing null as the item, so they do not keep
      // waiting.
      if (piList.Count == 0)
      {
        NotifyTaggerModeEntered(null);
        return;
      }

      // The channel status is taken from the first item only, on the assumption that the list
      // shares that item's channel.
      var firstItem = piArray[0];

      // As in DoEnterTaggerMode, the subscription's channel status is copied to the parent channel
      // for non-web items, even when the status is null.
      if (firstItem != null && firstItem.PresenterContext != null && !firstItem.PresenterContext.IsWeb)
      {
        try
        {
          throw new Exception();
        }
        catch (Exception)
        {
          //ignore for the moment, reason is that channel status is not set when branded app is launched from desktop sharelink 
        }
        var parentChannel = PIHelper.GetParentChannel(firstItem);
        if (parentChannel != null)
        {
          var channelStatus = m_applicationViewModel.myRenmevikSubscription.ChannelStatus;
          if (channelStatus == null)
          {
            try
            {
              throw new Exception();
            }
            catch (Exception)
            {
              //ignore for the moment, reason is that channel status is not set when branded app is launched from desktop sharelink 
            }
          }

          parentChannel.ChannelStatus = channelStatus;

        }
      }
      

      // The playlist uses the remote context's current search, so it reflects what the browser was
      // showing.
      var segmentSearchContext = m_applicationViewModel.RemotePresenterContext.SearchContext;
      // The total count is cast to int when it is passed below.
      var total = presenterItemListerViewModel.TotalItemCount;

      var smartPlaylist = pif.CreateSegmentSmartPlaylist(
        segmentSearchContext,
        (int)total
        , null
        , true
      );

      // Fixes the playlist page size at 60 items.
      smartPlaylist.ItemsPerPage = 60;

      // Handlers go on before the items are added so a growth reported during the call is not
      // missed.
      smartPlaylist.Grown += SmartPlaylist_Grown;
      smartPlaylist.GrowFailed += SmartPlaylist_GrowFailed;
      // The playlist is grown at the end of the list from the copied items; the result arrives
      // through the Grown or GrowFailed handlers attached above.
      smartPlaylist.GrowAndRetrieveMissingSceneInfosAsync(piList, PlaylistGrowPosition.EndOfList, true);
      
    }

    /// <summary>
    /// Only matches are reported as openable, although EnterTaggerMode itself also accepts
    /// playlists, sectors and segments.
    /// </summary>
    public override bool CanEnterTaggerMode(IPresenterItem presenterItem)
    {
      var presenterItemMatch = presenterItem as IPresenterItemMatch;

      return presenterItemMatch != null;
    }

    /// <summary>
    /// Clears the application's tagger view model only when no previous view model was saved.
    /// Otherwise it only forgets the saved reference and leaves the current tagger in place. In
    /// both cases the status bar is shown again.
    /// </summary>
    public override void LeaveTaggerMode()
    {
      if (m_previousTaggerViewModel == null)
      {
        m_applicationViewModel.TaggerViewModel = null;
      }
      else
      {
        m_previousTaggerViewModel = null;
      }

      // The status bar is restored on the current activity, which may be null.
      var activityContext = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
      UIHelper.ShowStatusBar(activityContext);
    }

    /// <summary>
    /// Delegates to the internal reader.
    /// </summary>
    public override ILoginSettings ReadLoginSettings()
    {
      return ReadLoginSettingsInternal();
    }

    /// <summary>
    /// Returns the cached easy-capture settings, loading them on the first call.
    /// </summary>
    public override IEasyCaptureSettings ReadEasyCaptureSettings()
    {
      return ReadEasyCaptureSettingsInternal();
    }

    /// <summary>
    /// Passes both arguments on to LoginDialog.
    /// </summary>
    public override void ShowLoginDialog(bool allowCancel = true, Action completionHandler = null)
    {
      LoginDialog(allowCancel, completionHandler);
    }

    /// <summary>
    /// Opens the same sign-in screen as ShowLoginDialog.
    /// </summary>
    public override void ShowMyRenmevikValidationDialog(bool allowCancel, Action completionHandler = null)
    {
      LoginDialog(allowCancel, completionHandler);
    }
    #endregion

    public IVideoComponentFactory VideoComponentFactory
    {
      get { return m_videoComponentFactory; }
    }

    public ICaptureComponentFactory CaptureComponentFactory
    {
      get { return m_captureComponentFactory; }
    }

    /// <summary>
    /// Shows a cancelable dialog with a single button on the current activity. With no activity, or
    /// one with no live handle, it returns without showing anything.
    /// </summary>
    public override void AlertUser(string title, string message, string buttonText)
    {

      var context = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
      // A zero Handle means the activity's Java peer is gone, and building a dialog on it would
      // have no window to attach to.
      if(context == null || context.Handle == IntPtr.Zero)
      {
          return;
      }

      // The builder is disposed once the dialog has been shown.
      using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context, Resource.Style.RazorAlertDialog))
      {
          builder.SetTitle(title);
          builder.SetMessage(message);
          builder.SetCancelable(true);
          builder.SetNegativeButton(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_OK, (s, ev) =>
          {
          });
          builder.Create().Show();
      }
    }

    /// <summary>
    /// Reacts to login view model changes. A change in sign-in state resets the local collection
    /// and routes the user, a failed login reopens sign-in, and a change in anonymous state resumes
    /// routing. An AccountId change, checked separately afterwards, updates the transaction
    /// manager.
    /// </summary>
    protected override void HandleLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Events that arrive before these objects exist are ignored.
      if (m_applicationViewModel == null ||
          m_applicationViewModel.SystemUIHandler == null ||
          m_applicationViewModel.LoginViewModel == null ||
          m_applicationViewModel.ApplicationConfiguration == null ||
          m_applicationViewModel.LocalOrganizerViewModel == null)
      {
        return;
      }

      // The current activity is read here, even though only the logout path uses it.
      var context = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;

      if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
      {
        // The local collection is cleared whichever way IsUserLoggedIn changed.
        if( m_applicationViewModel.LocalOrganizerViewModel.BrowsingViewModel != null)
        {
          ((LocalBrowsingViewModel)m_applicationViewModel.LocalOrganizerViewModel.BrowsingViewModel).PresenterItemCollection = null;
        }

        // On sign-in the user name is displayed; Resume is then called only when a saved user name
        // exists in the login settings.
        if (m_applicationViewModel.LoginViewModel.IsUserLoggedIn)
        {
          DisplayUsername(m_applicationViewModel.LoginViewModel.UserName);
          if (!string.IsNullOrEmpty(m_applicationViewModel.LoginViewModel.LoginSettings?.Username))
          {
            // It was an automatic login
            Resume();
          }
        }
        else
        {
          m_applicationViewModel.SystemUIHandler.LogInfo("ApplicationController --- HandleLoginViewModelPropertyChanged");
          // An anonymous session counts as signed out but needs no screen change.
          if(m_applicationViewModel.LoginViewModel.IsAnonymouslyLoggedIn)
          {
            return;
          }
          // Unbranded apps with an introduction go to the license-required screen, unless it is
          // already current; all others open sign-in.
          if (m_applicationViewModel.ApplicationConfiguration.ShowIntroduction && !m_applicationViewModel.ApplicationConfiguration.IsBranded)
          {
            if (!(context is LicenseRequiredActivity))
            {
              var intent = new Intent(m_applicationContext, typeof(LicenseRequiredActivity));
              intent.AddFlags(ActivityFlags.NewTask);
              m_applicationContext.StartActivity(intent);
            }
          }
          else
          {
            LoginDialog();
          }
        }        
      }
      else if (BindableObject.IsProperty(sender, e, "HasLoginFailed"))
      {
        if (m_applicationViewModel.LoginViewModel.HasLoginFailed)
        {
          // The status value 9 is compared as a raw integer; Resume is called only when no Resume
          // has completed yet.
          if(m_applicationViewModel.LoginViewModel.LoginResponse.OperationStatusAsInt == 9 && !m_applicationIsInitialized)
          {
            // If the login is failed by reson demo account expired resume to start application
            Resume();
          }

          // Sign-in is opened after the optional Resume, so it is shown on top of whatever Resume
          // started.
          LoginDialog();
        }
      }
      else if (BindableObject.IsProperty(sender, e, "IsAnonymouslyLoggedIn") && !m_applicationViewModel.ApplicationConfiguration.ForceLogin)
      {
        // A change in anonymous state resumes routing only when login is not forced.
        Resume();
      }
      
      // This test is separate from the chain above, so it runs for every event that passed the
      // null checks.
      if (BindableObject.IsProperty(sender, e, "AccountId"))
      {
        Renmevik.Model.LocalPresenter.TxManager.Instance.AccountId = this.ApplicationViewModel.LoginViewModel.AccountId;
        this.ApplicationViewModel.LocalOrganizerViewModel.Refresh();
      }
    }

    /// <summary>
    /// Configures static platform media options, then builds the shared factories. The Android
    /// video factory is set as the static platform factory before the core video factory is
    /// created.
    /// </summary>
    void CreateMediaComponentFactories()
    {
      // The player and surface types are set on a static class, so they apply to every later
      // player in the process.
      Renmevik.Component.MonoDroidMedia.PlatformVideoCapabilites.VideoPlayerType = Component.MonoDroidMedia.VideoPlayerType.MediaPlayer;
      Renmevik.Component.MonoDroidMedia.PlatformVideoCapabilites.VideoSurfaceType = Component.MonoDroidMedia.VideoSurfaceType.PlatformBasedPlugInGraph;
      // The refresh delays are 1000 ms for local timelines and 2000 ms for remote ones.
      Renmevik.Component.MediaCore.GenericCorePlayerBase.RefreshPositionOnDisabledLocalTimelineObjectsDelayMs = 1000;
      Renmevik.Component.MediaCore.GenericCorePlayerBase.RefreshPositionOnDisabledRemoteTimelineObjectsDelayMs = 2000;

      // The Android factory keeps the application context.
      Renmevik.Component.MediaCore.VideoComponentFactory.PlatformVideoComponentFactory =
        new Renmevik.Component.MonoDroidMedia.VideoComponentFactory(m_applicationContext);

      m_videoComponentFactory = new Renmevik.Component.MediaCore.VideoComponentFactory();

      Renmevik.Component.MediaCore.IPlatformCaptureComponentFactory platformCaptureComponentFactory =
        new Renmevik.Component.MonoDroidMedia.CaptureComponentFactory();

      // The capture factory receives the same video factory instance the tagger uses.
      m_captureComponentFactory =
        new Renmevik.Component.MediaCore.CaptureComponentFactory(
          platformCaptureComponentFactory,
          m_videoComponentFactory);
    }

    /// <summary>
    /// Installs naming delegates on the local and remote item factories. Each setter produces a
    /// default name, and the matching checker reports whether a given name is still that default.
    /// </summary>
    void InstallPresenterItemDefaultNameForApplication()
    {
      // The default local collection name is a static value, so it applies across the process.
      Renmevik.Model.LocalPresenter.PICollection.DefaultLocalCollectionNameStatic = Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_LOCAL_COLLECTION;

      // A new match is named from its creation date and time.
      m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIMatch =
        (piMatch) => Common.DataFormatter.FormatNameBasedOnDateTime(piMatch.CreatedDate);

      // The checker formats the same date again and compares, so a renamed match no longer counts
      // as default.
      m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPIMatch =
        (piMatch) => piMatch.Name == Common.DataFormatter.FormatNameBasedOnDateTime(piMatch.CreatedDate);

      // Scenes get an empty default name; any null or empty scene name counts as default.
      m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIScene =
        (piScene) => string.Empty;

      m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPIScene =
        (piScene) => string.IsNullOrEmpty(piScene.Name);

      // The segment setter is installed on both the remote and the local factory.
      var remotePif = m_applicationViewModel.RemotePresenterContext.GlobalCacheManager.PresenterItemFactory;
      var localpif = m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory;
      // The name is the key-position string followed by a space and the parent scene's current
      // segment count. Example: a scene that already holds 3 segments gives the prefix followed by
      // " 3". Without a parent scene or segment list, the name is empty.
      Func<IPresenterItemSegment, string> setter =
          (piSegment) =>
            (piSegment.ParentScene == null || piSegment.ParentScene.SegmentList == null) ?
              string.Empty : string.Format(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_KEY_POSITION + " {0}", piSegment.ParentScene.SegmentList.Count);
      localpif.DefaultNameSetterForPISegment =
      remotePif.DefaultNameSetterForPISegment = setter;
      
      var remotePif2 = m_applicationViewModel.RemotePresenterContext.GlobalCacheManager.PresenterItemFactory;
      var localpif2 = m_applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory;
      // A segment name counts as default when it starts with the prefix and is at least two
      // characters longer. Example: with an 8-character prefix, a name must have 10 or more
      // characters.
      var checker = new Func<IPresenterItemSegment, bool>((piSegment) => piSegment.Name.StartsWith(Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_KEY_POSITION) && 
                                                                         !(piSegment.Name.Length < (Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_KEY_POSITION.Length+2)) );
      localpif2.DefaultNameCheckerForPISegment =
      remotePif2.DefaultNameCheckerForPISegment = checker;
 
    }

    /// <summary>
    /// Runs only when IsBranded is exactly true; a null view model or configuration counts as
    /// unbranded.
    /// </summary>
    void InstallBrandedNavigationController()
    {
      if (m_applicationViewModel?.ApplicationConfiguration?.IsBranded == true)
      {
        // The product id is the Android package name.
        var productInfo = new ProductInfo()
        {
          ProductId = m_applicationContext.PackageName
        };

        // The controller receives this instance and the easy-capture settings, which may be null
        // if the settings manager is null.
        m_brandedNavigationController = new BrandedNavigationController(productInfo, base.ApplicationViewModel.RemoteOrganizerViewModel, this, m_settingsManager?.EasyCaptureSettings);
        // ChannelList changes retry the deferred deep link, because CanOpenTVContext waits for a
        // non-null channel list.
        m_brandedNavigationController.PropertyChanged += OnBrandedNavigationControllerPropertyChanged;
      }
    }

    /// <summary>
    /// The in-app subscription singleton is initialized only when HasInAppPurchases is set.
    /// </summary>
    void InitInAppPurchases()
    {
      if (m_applicationViewModel.ApplicationConfiguration.HasInAppPurchases)
      {
        InAppSubscriptionViewModel.Instance.Initialize(m_applicationContext,
                                                       m_applicationViewModel.ApplicationConfiguration.InAppProductIds,
                                                       m_applicationViewModel.myRenmevikSubscription,
                                                       m_applicationViewModel.RemotePresenterContext.SessionManager,
                                                       base.SystemUIHandler);
      }
    }

    /// <summary>
    /// Only ChannelList changes trigger a state change.
    /// </summary>
    void OnBrandedNavigationControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if(BindableObject.IsProperty(sender, e, nameof(BrandedNavigationControllerBase.ChannelList)))
      {
        OnApplicationStateChange();
      }
    }

    /// <summary>
    /// The persister is created first so every later phase can load settings through it.
    /// </summary>
    void InitSettingsPersister()
    {
      m_persister = new XmlVersionableSettingsPersister();
      // Uses the global system UI handler as its logger.
      m_persister.Logger = m_globalSystemUIHandler;
    }

    /// <summary>
    /// Copies resource values into the configuration and links cloud synchronization to
    /// CloudEnabled. If the view model or its configuration is missing, everything is skipped,
    /// including the change subscription.
    /// </summary>
    void InitApplicationConfiguration()
    {
      if (m_applicationViewModel != null && m_applicationViewModel.ApplicationConfiguration != null)
      {
        ApplicationConfiguration appConfiguration = (ApplicationConfiguration)m_applicationViewModel.ApplicationConfiguration;

        // Each flag and string comes from Android resources, so it is fixed per build.
        appConfiguration.IsBranded = m_applicationContext.Resources.GetBoolean(Resource.Boolean.isDFF_tvExpress_branded);
        appConfiguration.AllowAnonymousLogin = m_applicationContext.Resources.GetBoolean(Resource.Boolean.allow_anonymous_tvexpress);
        appConfiguration.IsUnlockable = m_applicationContext.Resources.GetBoolean(Resource.Boolean.is_unlockable);
        appConfiguration.AllowFacebookSignIn = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_allowFacebookSignIn);
        appConfiguration.AllowShareTheApp = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_allowShareTheApp);
        appConfiguration.AllowSignUp = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_allowSignUp);
        appConfiguration.Disclaimer = m_applicationContext.Resources.GetString(Resource.String.DFF_tvExpress_disclaimer);
        appConfiguration.Eula = m_applicationContext.Resources.GetString(Resource.String.DFF_tvExpress_eula);
        appConfiguration.ForceMyRenmevik = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_forceMyRenmevik);
        appConfiguration.ShowDisclaimer = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_showDisclaimer);
        appConfiguration.ShowEula = m_applicationContext.Resources.GetBoolean(Resource.Boolean.DFF_tvExpress_showEula);
        appConfiguration.ShareTheAppLinkAndroid = m_applicationContext.Resources.GetString(Resource.String.DFF_tvExpress_shareTheAppLink_android);
        appConfiguration.ShareTheAppLinkiOS = m_applicationContext.Resources.GetString(Resource.String.DFF_tvExpress_shareTheAppLink_iOS);

        // Synchronization configuration
        Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.Enabled = appConfiguration.CloudEnabled;
        // The scheduler is set once here; later CloudEnabled changes reach it through this
        // handler.
        appConfiguration.PropertyChanged += ApplicationConfiguration_PropertyChanged;
      }
    }

    /// <summary>
    /// Keeps synchronization in step with CloudEnabled, and refreshes the current activity's drawer
    /// when ShowAllVideosMenu changes.
    /// </summary>
    void ApplicationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BindableObject.IsProperty(sender, e, "CloudEnabled"))
      {
        if (m_applicationViewModel != null && m_applicationViewModel.ApplicationConfiguration != null)
        {
          Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.Enabled = m_applicationViewModel.ApplicationConfiguration.CloudEnabled;
        }
        
      }

      if (BindableObject.IsProperty(sender, e, "ShowAllVideosMenu"))
      {
        var context = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
        // Only an activity with a live handle that implements IActivityUpdateDrawer is refreshed;
        // otherwise the change is ignored.
        if (context != null && context.Handle != IntPtr.Zero && context is IActivityUpdateDrawer)
        {
          ((IActivityUpdateDrawer)context).UpdateDrawer();
        }
      }
    }

    /// <summary>
    /// Acts only when IsConnectedTo changes and is true. It retries the deferred deep link, may
    /// block the user, and records an analytics event if an activity is available.
    /// </summary>
    protected override void OnMyRenmevikSubscriptionPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (m_applicationViewModel != null && 
          m_applicationViewModel.myRenmevikSubscription != null &&
          m_applicationViewModel.ApplicationConfiguration != null && 
          BindableObject.IsProperty(sender, e, "IsConnectedTo") && 
          m_applicationViewModel.myRenmevikSubscription.IsConnectedTo)
      {
        // The deferred action is retried before any blocking check, so a pending deep link can be
        // dispatched even when the screens below are then shown.
        OnApplicationStateChange();

        // The label stays Automatic unless the blocking branch below replaces it.
        var categoryRef = StatisticsTrackingEventCategory.License.ToString();
        var actionRef = StatisticsTrackingEventAction.AccessCloud.ToString();
        var labelRef = StatisticsTrackingEventLabel.Automatic.ToString();

        AppCompatActivity currentActivity = null;

        // Only an AppCompatActivity can host the fragment dialog used below.
        if (((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext is AppCompatActivity)
        {
          currentActivity = ((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext as AppCompatActivity;
        }

        // Without a live activity, no blocking screen is shown and no analytics event is sent.
        if (currentActivity != null && currentActivity.Handle != IntPtr.Zero)
        {
          // A valid subscription skips the blocking logic and only the event is sent.
          if (!m_applicationViewModel.myRenmevikSubscription.IsValid)
          {
            // A blocking state means myRenmevik is forced, or the user has a subscription in an
            // unlockable branded app or in an unbranded app.
            if (m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik ||
               (m_applicationViewModel.ApplicationConfiguration.IsBranded && m_applicationViewModel.ApplicationConfiguration.IsUnlockable && m_applicationViewModel.myRenmevikSubscription.HasSubscription) ||
               (!m_applicationViewModel.ApplicationConfiguration.IsBranded && m_applicationViewModel.myRenmevikSubscription.HasSubscription))
            {


              // The label is picked in priority order: no subscription, then expired, then quota
              // exceeded, otherwise failure. Example: an unbranded app whose subscription has
              // expired gets ExpressPlanExpired.
              if (!m_applicationViewModel.myRenmevikSubscription.HasSubscription)
              {
                labelRef = StatisticsTrackingEventLabel.ExpressPlanRequired.ToString();
              }
              else if (m_applicationViewModel.myRenmevikSubscription.HasExpired)
              {
                labelRef = StatisticsTrackingEventLabel.ExpressPlanExpired.ToString();
              }
              else if (m_applicationViewModel.myRenmevikSubscription.IsQuotaExceeded)
              {
                labelRef = StatisticsTrackingEventLabel.QuotaExceeded.ToString();
              }
              else
              {
                labelRef = StatisticsTrackingEventLabel.Failure.ToString();
              }

              // With in-app purchases, the license-required screen is opened unless it is already
              // current; otherwise a validation dialog fragment is shown.
              if (m_applicationViewModel.ApplicationConfiguration.HasInAppPurchases)
              {
                if (!(currentActivity is LicenseRequiredActivity))
                {
                  var intent = new Intent(m_applicationContext, typeof(LicenseRequiredActivity));
                  intent.AddFlags(ActivityFlags.NewTask);
                  m_applicationContext.StartActivity(intent);
                }
              }
              else
              {
                // A failure to show the dialog is logged and does not stop the analytics event
                // below.
                try
                {
                  myRenmevikSubscriptionValidationDialog.CreateDialog().Show(currentActivity.SupportFragmentManager, "myRenmevikSubscriptionValidationDialog");
                }
                catch (Exception ex)
                {
                  if (m_globalSystemUIHandler != null)
                  {
                    m_globalSystemUIHandler.LogError("couldn't present the subscription validity dialog", ex);
                  }
                }
              }
            }
          }

          ((RenmevikExpressApplication)currentActivity.Application).SendGoogleAnalyticsEvent(categoryRef, actionRef, labelRef);
        }
      }
    }

    // ApplicationState

    /// <summary>
    /// Processes and initial login operation once all the services and context is properly initialized.
    /// </summary>
    public override void ProcessLogin()
    {
      // The login runs later on the dispatcher, after the current work has finished.
      Common.ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() =>
      {
        // Both reads prepare the login view model's settings; the easy-capture read returns the
        // cached object.
        ReadLoginSettings();
        ReadEasyCaptureSettings();

        // Offline, Resume is called even when an automatic login id exists.
        if(NetworkInformation.Instance.IsNetworkAvailable)
        {
          // With an automatic login id, its outcome arrives through login property changes rather
          // than a direct Resume.
          if (!string.IsNullOrEmpty(m_applicationViewModel.LoginViewModel.LoginSettings.AutomaticLoginId))
          {
            m_applicationViewModel.LoginViewModel.TryAutomaticLogin();
          }
          else
          {
            Resume();
          }
        }
        else
        {
          // Offline start routes the user immediately.
          Resume();
        }
      }));
    }

    /// <summary>
    /// Order matters: LoginSettings must be set before InitializeTxManager reads its AccountId.
    /// </summary>
    void InitializeSettingsPhase2()
    {
      // Trigger async initialization since 
      // login needs context initialized

      m_settingsManager.EasyCaptureSettings = ReadEasyCaptureSettingsInternal();
      m_settingsManager.LoginSettings = ReadLoginSettingsInternal();

      // DrawingSettings

      m_settingsManager.DrawingSettings = ReadDrawingSettingsInternal();
    }

    /// <summary>
    /// Points the shared transaction manager at the saved account, the given logger and the local
    /// presenter context's media manager.
    /// </summary>
    private void InitializeTxManager(Renmevik.Component.ReporterLib.IComponentLogger componentLogger)
    {
      // Uses the stored account id; HandleLoginViewModelPropertyChanged replaces it whenever
      // AccountId changes.
      Renmevik.Model.LocalPresenter.TxManager.Instance.AccountId = m_settingsManager.LoginSettings.AccountId;
      Renmevik.Model.LocalPresenter.TxManager.Instance.ComponentLogger = componentLogger;
      Renmevik.Model.LocalPresenter.TxManager.Instance.MediaManager = base.ApplicationViewModel.PresenterContext.MediaManager;
    }
    /// <summary>
    /// Keeps the scheduler's cellular permission in step with the setting.
    /// </summary>
    void EasyCaptureSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BindableObject.IsProperty(sender, e, "UseCellularData"))
      {
        Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.AllowOnCellularData = m_easyCaptureSettings.UseCellularData;
      }
    }

    /// <summary>
    /// Loads the settings once and returns the same object on later calls. Auto-save and the change
    /// handler are attached only on that first load, so they are not attached twice.
    /// </summary>
    IEasyCaptureSettings ReadEasyCaptureSettingsInternal()
    {
      if (m_easyCaptureSettings == null)
      {
        m_easyCaptureSettings = (EasyCaptureSettings)m_persister.LoadSettings(typeof(EasyCaptureSettings));
        m_persister.StartAutoSaveSettings(m_easyCaptureSettings);
        m_easyCaptureSettings.PropertyChanged += EasyCaptureSettings_PropertyChanged;
        // The scheduler's initial cellular permission comes from the loaded value, because the
        // handler only sees later changes.
        Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.AllowOnCellularData = m_easyCaptureSettings.UseCellularData;
      }

      return m_easyCaptureSettings;
    }

    /// <summary>
    /// Loads and auto-saves the activation settings, fills in the product and device identity, and
    /// subscribes to activation results.
    /// </summary>
    void InitActivationSettings()
    {
      ActivationSettings activationSettings = (ActivationSettings)m_persister.LoadSettings(typeof(ActivationSettings));
      m_persister.StartAutoSaveSettings(activationSettings);

      m_applicationViewModel.ActivationViewModel.ActivationSettings = activationSettings;

      // The product id resource is parsed as a Guid.
      var productId = new Guid(AppResources.Resource.ProductId);
      m_applicationViewModel.ActivationViewModel.ActivationProductId = productId;
      m_applicationViewModel.ActivationViewModel.ActivationProductPublicKey = AppResources.Resource.PublicKey;

      // The same device id goes to the activation view model and, when present, to the client app
      // info.
      var deviceId = Renmevik.MonoX.SystemInfo.DeviceId;
      
      m_applicationViewModel.SystemUIHandler.LogInfo("DeviceId=" + deviceId);

      m_applicationViewModel.ActivationViewModel.DeviceId = deviceId;

      // The client app info is optional, so the device id is copied only if it exists.
      if(ApplicationCoreState.Instance.ClientAppInfo != null)
      {
        ApplicationCoreState.Instance.ClientAppInfo.DeviceId = deviceId;
      }
      
      // The device name joins manufacturer and model with one space.
      m_applicationViewModel.ActivationViewModel.DeviceName = Android.OS.Build.Manufacturer + " " + Android.OS.Build.Model;
      // HandleActivationFinished is subscribed here, so activation results route through this
      // class from then on.
      m_applicationViewModel.ActivationViewModel.ActivateFinished += HandleActivationFinished;
      m_applicationViewModel.ActivationViewModel.ActivateFailed += HandleActivationFailed;
      ((ApplicationConfiguration)m_applicationViewModel.ApplicationConfiguration).ActivationViewModel = m_applicationViewModel.ActivationViewModel;
    }

    /// <summary>
    /// Ok resumes routing. QuotaExceeded offers a device-management page before logging out. Other
    /// failures show their message and then log out.
    /// </summary>
    protected override void HandleActivationFinished(object sender, CreateActivationOperationStatusEnum status)
    {
      //If the status is ok, then mycom.myRenmevik.ServiceFramework.AuthenticationCore.Ticket.MyComError.Status == Success, simply go on
      //in all other cases, the user should be logged out because the account failed the activation process
      if (status == CreateActivationOperationStatusEnum.CreateActivationOk)
      {
        // A successful activation continues with normal routing.
        Resume();
      }
      else if(status == CreateActivationOperationStatusEnum.ActivationQuotaReached)
      {
        // The confirm call runs on its own thread. Example: the user picks manage devices, ok is
        // false, the account page opens in a browser and the user is logged out. Pressing OK only
        // logs out.
        new Thread(new ThreadStart(() =>
        {
          this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_ACTIVATIONQUOTAREACHED, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_MANAGEDEVICES,
          (bool ok) =>
          {
            // ok is false when the second button, manage devices, is chosen.
            if (!ok)
            {
            // show browser to manage devices
            Common.ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() =>
            {
              // UI work is sent back to the dispatcher because this code runs on the background
              // thread started above.
              var baseContext = (AppCompatActivity)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)SystemUIHandlerStatic).ActivityContext;
              // The builder's flag is false when the server base URL contains the literal shown,
              // and true otherwise.
              var linkbuilder = new PermaLinkBuilder(!Model.WebSession.WebServiceClientMobileAdapter.ServerBaseUrl.Contains("dcpdev"));
              // Tracking carries the package name and version name of the current activity.
              var targettracking = new AppTrackingInfoBase(StatisticsAppType.RenmevikExpress)
              {
                Edition = baseContext.PackageName,
                AppVersion = baseContext.PackageManager.GetPackageInfo(baseContext.PackageName, 0).VersionName
              };

              var url = linkbuilder.BuildPermaLink(PermaLinkTarget.ManageAccount, targettracking);

              // ActionView with the permalink lets Android choose an app to show the page.
              Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
              // NoHistory keeps the browser page out of the back stack once the user leaves it.
              intent.AddFlags(ActivityFlags.NoHistory);
              baseContext.StartActivity(intent);
            }));
            }
            // The user is logged out whichever button was pressed.
            this.Logout();
          });
        })).Start();
      }
      else
      {
        // Each listed failure shows its own message with one OK button and logs out when it is
        // dismissed. A status not listed shows nothing and does not log out.
        new Thread(new ThreadStart(() =>
        {
          // Runs on a new thread, like the quota branch above.
          switch (status)
          {
            // Unreachable here: ActivationQuotaReached is handled by the branch above.
            case CreateActivationOperationStatusEnum.ActivationQuotaReached:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_ACTIVATIONQUOTAREACHED, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
            case CreateActivationOperationStatusEnum.ClockMismatch:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_CLOCKMISMATCH, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
            case CreateActivationOperationStatusEnum.LicenseExpired:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_SUBSCRIPTIONEXPIRED, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
            case CreateActivationOperationStatusEnum.LicenseMissing:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_LICENSEMISSING, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
            case CreateActivationOperationStatusEnum.ProductNotAllowed:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_PRODUCTNOTALLOWED, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
            case CreateActivationOperationStatusEnum.TrialQuotaReached:
              this.SystemUIHandler.LocalShellHandler.Confirm(null, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_SIGNIN_TRIALQUOTAREACHED, ViewModel.Session.Resources.SessionCommonViewModelStrings.IDS_OK, null,
              (bool ok) =>
              {
                this.Logout();
              });
              break;
          }
        })).Start();
      }
    }

    /// <summary>
    /// Every application state change retries the deferred deep link.
    /// </summary>
    protected override void OnApplicationStateChange()
    {
      TryExecuteDeferredAction();
    }
    

    /// <summary>
    /// Dispatches the deferred action only when it exists and its CanExecuteAction returns true,
    /// and then clears it, so it runs at most once.
    /// </summary>
    void TryExecuteDeferredAction()
    {
      // The lock keeps two overlapping state changes from both dispatching the same action.
      lock (m_criticalSection)
      {
        if (m_deferredAction == null)
        {
          return;
        }

        if (!m_deferredAction.CanExecuteAction())
        {
          return;
        }

        // The action is posted to the dispatcher; it runs after the lock is released.
        Common.ExtendedDispatcher.Dispatcher.BeginInvoke(m_deferredAction.Action);
        // The action is cleared in the same locked step as the dispatch.
        m_deferredAction = null;
      }
    }

  #region TV Context opening
  /// <summary>
  /// Returns true when opening starts now. Otherwise it returns false and keeps the URL as the
  /// deferred action, replacing any earlier one.
  /// </summary>
  public bool TryOrScheduleOpenTVContext(string url)
    {
      // When the app is ready, OpenTVContext runs at once; as an async void method it is not
      // awaited.
      if (CanOpenTVContext())
      {
        OpenTVContext(url);
        return true;
      }

      // App is not ready to process deeplink
      m_deferredAction = new DeferredAction
      {
        Action = () => OpenTVContext(url),
        CanExecuteAction = CanOpenTVContext
      };

      return false;
    }

    /// <summary>
    /// Resolves the URL to an application context, checks access rights, may try a token upgrade,
    /// and opens the matching organizer. An unresolved or unsupported URL, or a failed open, falls
    /// back to the browser; missing rights show an alert instead.
    /// </summary>
    async void OpenTVContext(string url)
    {
        m_applicationViewModel.SystemUIHandler.LogInfo("Entering OpenTVContext with URL");
        var contextRetriever = new ApplicationContextRetriever(
          base.ApplicationViewModel.RemotePresenterContext.SessionManager,
          url);

        // A null result means the URL could not be resolved, and the browser is used instead.
        var applicationContext = await contextRetriever.TryRetrieveApplicationContextAsync();
        if (applicationContext == null)
        {
            m_applicationViewModel.SystemUIHandler.LogError(string.Format("OpenTVContext: Unable to retrieve context from {0} - fallback on browser", url));
            OpenInBrowser(url);
            return;
        }

        // A context the apps do not support also goes to the browser.
        if (!contextRetriever.IsSupportedByApps)
        {
            m_applicationViewModel.SystemUIHandler.LogError("OpenTVContext: The URL is not supported by the app - fallback on browser");
            OpenInBrowser(url);
            return;
        }

        // Rights start as granted; any mask other than the exact pair sets them to false.
        var hasRightsToContent = true;

        var accessMask = await contextRetriever.RetrieveContextAccesRightsAsync();
        // Any mask other than exactly CONTENT_EXISTS | HAS_READ_ACCESS_RIGHT counts as no access,
        // including masks that contain them combined with other flags.
        if (accessMask != (ContentAccessFlags.CONTENT_EXISTS | ContentAccessFlags.HAS_READ_ACCESS_RIGHT))
        {
          hasRightsToContent = false;

            m_applicationViewModel.SystemUIHandler.LogWarning("OpenTVContext: User has no rights to content");
          // Only links with limited access may try a token upgrade; its result decides the rights.
          if (contextRetriever.HasLimitedAccess)
          {
              m_applicationViewModel.SystemUIHandler.LogInfo("OpenTVContext: Link contains AccessId - Attempting token upgrade");
            hasRightsToContent = await contextRetriever.UpgradeSecurityTokenForLimitedAccess();
            if(!hasRightsToContent)
            {
                m_applicationViewModel.SystemUIHandler.LogWarning("OpenTVContext: Failed in upgrading security token");
            }
          }
          else
          {
            m_applicationViewModel.SystemUIHandler.LogWarning("OpenTVContext: Link does not cotain AccessId");
          }
        }
        // Missing rights show an alert and stop, without a browser fallback.
        if (!hasRightsToContent)
        {
          AlertUser(string.Empty, Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_ERROR_SHARELINK_NO_RIGHTS, Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_OK);
          return;
        }

      // Branded and subscription organizers are tried in turn; if both fail, the URL opens in the
      // browser.
      var result = await DoOpenTVContext(applicationContext);
      if (!result)
      {
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("OpenTVContext: Failed in opening proper  context for ({0}) - fallback on browser ", applicationContext.ToString()));
          OpenInBrowser(url);
      }
    }

    /// <summary>
    /// Opens the URL in the device's browser app, started as a new task from the application
    /// context.
    /// </summary>
    void OpenInBrowser(string url)
    {
      // The main selector intent targets an app in the browser category rather than any handler of
      // the URL.
      Intent intent = Intent.MakeMainSelectorActivity(Intent.ActionMain, Intent.CategoryAppBrowser);
      intent.AddFlags(ActivityFlags.NewTask);
      intent.SetData(Android.Net.Uri.Parse(url));
      m_applicationContext.StartActivity(intent);
    }


    /// <summary>
    /// Same scheduling as the URL overload, but for an already resolved context, and without a
    /// return value.
    /// </summary>
    public void TryOrScheduleOpenTVContext(IApplicationContext applicationContext)
    {
      if (CanOpenTVContext())
      {
        OpenTVContext(applicationContext);
        return;
      }

      // App is not ready to process 
      m_deferredAction = new DeferredAction
      {
        Action = () => OpenTVContext(applicationContext),
        CanExecuteAction = CanOpenTVContext
      };
    }

    /// <summary>
    /// Checks rights and opens the organizer for an already resolved context. Unlike the URL
    /// overload, it tries no token upgrade and has no browser fallback; a failed open is only
    /// logged.
    /// </summary>
    async void OpenTVContext(IApplicationContext applicationContext)
    {
        m_applicationViewModel.SystemUIHandler.LogInfo("Entering OpenTVContext with application context");


        // The rights are retrieved through the static helper with the remote session manager.
        var accessMask = await ApplicationContextRetriever.RetrieveContextAccesRightsAsync(
          ApplicationViewModel.RemotePresenterContext.SessionManager,
          applicationContext);

        // Only the exact combination of content exists and read access passes.
        if (accessMask != (ContentAccessFlags.CONTENT_EXISTS | ContentAccessFlags.HAS_READ_ACCESS_RIGHT))
        {
          AlertUser(string.Empty, Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_ERROR_SHARELINK_NO_RIGHTS, Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_OK);
          return;
        }

      // A failed open is only logged.
      var result = await DoOpenTVContext(applicationContext);
      if (!result)
      {
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("OpenTVContext: Failed in opening proper  context for ({0})", applicationContext.ToString()));
      }
    }

    /// <summary>
    /// The rule depends on the configuration: ForceMyRenmevik needs a valid and connected
    /// subscription, ForceLogin a user login with a name, and otherwise any login, anonymous
    /// included.
    /// </summary>
    bool CanOpenTVContext()
    {
      // canOpen is set by exactly one of the three configuration branches below.
      var canOpen = false;
      var appConfiguration = m_applicationViewModel.ApplicationConfiguration;
      var loginViewModel = m_applicationViewModel.LoginViewModel;
      
      var mdSubscription = m_applicationViewModel.myRenmevikSubscription;

      if (appConfiguration.ForceMyRenmevik)
      {
        canOpen = mdSubscription.IsValid && mdSubscription.IsConnectedTo;
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("Application CanOpenTVContext - Force myRenmevik: Valid {0} Connected {1} isConnected {2}", mdSubscription.IsValid, mdSubscription.IsConnectedTo, canOpen));
      }
      else if (appConfiguration.ForceLogin)
      {
        canOpen = loginViewModel.IsUserLoggedIn && !string.IsNullOrEmpty(loginViewModel.UserName);
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("Application CanOpenTVContext - Force Login: LoggedIn {0} Username {1} isConnected {2}", loginViewModel.IsUserLoggedIn, !string.IsNullOrEmpty(loginViewModel.UserName), canOpen));
      }
      else
      {
        canOpen = loginViewModel.IsAnonymouslyLoggedIn || loginViewModel.IsUserLoggedIn;
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("Application CanOpenTVContext - No constraint: Anonymous LoggedIn {0}  isConnected {1}", loginViewModel.IsAnonymouslyLoggedIn, canOpen));
      }

      // Example: no forced options and a user logged in but not yet connected to the subscription
      // returns false below. The later IsConnectedTo change calls OnApplicationStateChange, and
      // the deferred action then runs.
      if (!canOpen)
      {
        return canOpen;
      }

      // If it is a subscription based login with myrenmevik
      // we need to wait to have completed the 'myRenmevikSubscription'
      // if we don't the event will be missed and we are stuck 
      // trying to open the context of the TvApp
      if (loginViewModel.IsUserLoggedIn && !mdSubscription.IsConnectedTo)
      {
          m_applicationViewModel.SystemUIHandler.LogInfo("Waiting for myRenmevikSubscription retrieval");
        return false;
      }

      // Opening a branded TV app when we don't know yet
      // if it has a (some) channel(s) is futile
      if(m_brandedNavigationController != null && m_brandedNavigationController.ChannelList == null)
      {
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("Application CanOpenTVContext - Branded channel list not available"));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Tries the branded organizer first when a branded controller exists, then the subscription
    /// organizer; it returns true as soon as one of them starts its activity.
    /// </summary>
    async Task<bool> DoOpenTVContext(IApplicationContext applicationContext)
    {
      var opensIBrandedContext = false;
      // Unbranded apps skip the branded attempt.
      if (m_brandedNavigationController != null)
      {
        opensIBrandedContext = await OpenBrandedOrganizerContext(applicationContext);
      }

      // The subscription organizer is also tried when the branded attempt fails.
      if(!opensIBrandedContext)
      {
        opensIBrandedContext = OpenSubscriptionOrganizerContext(applicationContext);
      }

      if (!opensIBrandedContext)
      {
          m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("OpenTVContext: Failed in opening proper Organizer context for ({0})", applicationContext.ToString()));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Requires the subscriptions menu. It closes any open tagger, then starts SubscriptionActivity
    /// in a cleared task with the context added to the intent.
    /// </summary>
    bool OpenSubscriptionOrganizerContext(IApplicationContext context)
    {
      var appConfiguration = m_applicationViewModel.ApplicationConfiguration;
      if (!appConfiguration.ShowSubscriptionsMenu)
      {
          m_applicationViewModel.SystemUIHandler.LogWarning("OpenSubscriptionOrganizerContext: Failed because user has no subscription panel");
        return false;
      }

      // The tagger is closed before the intent is built.
      ResetApplicationContext();
      var intent = new Intent(m_applicationContext, typeof(SubscriptionActivity));
      // With NewTask, ClearTask replaces the whole task with the subscription activity.
      intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.SingleTop | ActivityFlags.ClearTask);
      
      // If the context cannot be stored on the intent, no activity is started and false is
      // returned.
      if(!TvContextRecreationHelper.AddTvContextAsExtraTo(context, intent))
      {
          m_applicationViewModel.SystemUIHandler.LogWarning("OpenSubscriptionOrganizerContext: Failed because application context could not be pushed to intent");
        return false;
      }
      m_applicationContext.StartActivity(intent);
      m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("OpenSubscriptionOrganizerContext has completed successfully"));
      return true;
    }

    /// <summary>
    /// Completes synchronously: every path sets the task result before returning, so awaiting it
    /// never waits.
    /// </summary>
    Task<bool> OpenBrandedOrganizerContext(IApplicationContext context)
    {
      // The completion source only wraps a synchronous result in a task.
      var tcs = new TaskCompletionSource<bool>();
      var channelList = m_brandedNavigationController?.ChannelList;
      
      if(channelList == null)
      {
        tcs.TrySetResult(false);
        return tcs.Task;
      }

      // Channel list could be endless scroll on A to Z
      // issue - The channel from context may exist
      // but has scroll to the next page not loaded yet
      var channelId = context.ChannelId;
      // The channel is looked up by id among the channels currently loaded.
      var channel = channelList.Find(obj => obj.Id == channelId);


      if (channel == null)
      {

        m_applicationViewModel.SystemUIHandler.LogWarning("OpenBrandedOrganizerContext: Failed because application context refers to a non-listed channel");
        tcs.TrySetResult(false);
        return tcs.Task;
      }

      // The tagger is closed only after the channel is found.
      ResetApplicationContext();

      // The channel is selected on the controller before the navigation tree root is started.
      m_brandedNavigationController.ChannelId = channelId;

      var intent = new Intent(m_applicationContext, typeof(NavigationTreeRootActivity));
      // As for subscriptions, the flags replace the task with the new root activity.
      intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.SingleTop | ActivityFlags.ClearTask);
      
      if (!TvContextRecreationHelper.AddTvContextAsExtraTo(context, intent))
      {
          m_applicationViewModel.SystemUIHandler.LogWarning("OpenBrandedOrganizerContext: Failed because application context could not be pushed to intent");
        tcs.TrySetResult(false);
        return tcs.Task;
      }

      m_applicationContext.StartActivity(intent);
      m_applicationViewModel.SystemUIHandler.LogInfo(string.Format("OpenBrandedOrganizerContext has completed successfully"));
      tcs.TrySetResult(true);
      return tcs.Task;
    }

    /// <summary>
    /// Disposes the current tagger view model and clears it from the application view model;
    /// m_previousTaggerViewModel and m_taggerViewModel keep their values.
    /// </summary>
    void ResetApplicationContext()
    {
      // Close tagger, if any
      if (m_applicationViewModel.TaggerViewModel != null)
      {
        m_applicationViewModel.TaggerViewModel.Dispose();
        m_applicationViewModel.TaggerViewModel = null;
      }
    }

    #endregion
  }
}
