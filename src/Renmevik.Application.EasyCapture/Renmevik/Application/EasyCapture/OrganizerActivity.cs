/*
 * Runs the local video organizer screen: a list of the user's videos with a navigation drawer,
 * and, when the layout has room for it, a hub pane showing the current video. Videos arrive either
 * from the camera app or from the system video picker. StartCapture first creates a placeholder
 * document and records its file path and reference in two fields. Those fields are saved and
 * restored across activity recreation, then used and cleared in OnActivityResult, which either
 * attaches the video to the document or deletes the document. View-model, fragment and drawer
 * handlers are attached in OnStart and detached in OnStop. View-model changes raised off the UI
 * thread are posted to the main looper before they touch views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Google.Android.Material.Navigation;
using System.ComponentModel;
using Android.Content;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Java.IO;
using Java.Text;
using Java.Util;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.ViewModel.Presenter;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Synchronization;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Tagger;

using AndroidX.Core.Content;
using Renmevik.ViewModel;
using Environment = Android.OS.Environment;
using Android.Gms.Common;
using Application = Android.App.Application;
using File = Java.IO.File;
using Stream = System.IO.Stream;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The ActionSearch intent filter and searchable metadata let the system relaunch this activity
    /// with a query. OnCreate then enters search mode, where the drawer is locked and the home
    /// button finishes the activity instead of opening the drawer.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/ba_icon", Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize, ResizeableActivity = true, Exported=false)]
    [IntentFilter(new[] { Intent.ActionSearch })]
	[MetaData("android.app.searchable", Resource = "@xml/searchable")]
	[MetaData("android.app.default_searchable",Value = "com.myapp.android.control.OrganizerActivity")]
    public class OrganizerActivity : AppCompatActivity, IDocHubCurrentItem, IActivityUpdateDrawer
    {
        // Selects the file name pattern in GetOutputMediaFile: type 1 gives an IMG_ jpg name, and
        // type 2 gives a VID_ mp4 name.
        public const int MEDIA_TYPE_IMAGE = 1;
        public const int MEDIA_TYPE_VIDEO = 2;

        // Request codes for StartActivityForResult and RequestPermissions. OnActivityResult and
        // OnRequestPermissionsResult tell the flows apart only by these values, so each value must
        // stay distinct.
        const int CAPTURE_VIDEO_ACTIVITY_REQUEST_CODE        = 200;
        const int VIDEO_IMPORT_CR_ACTIVITY_REQUEST_CODE      = 201;
        const int VIDEO_PICKER_CR_ACTIVITY_REQUEST_CODE      = 202;
        const string APP_VIDEO_DIR                           = "RenmevikExpressTemp";
        const int CAPTURE_VIDEO_REQUEST_PERMISSION           = 300;
        const int READ_EXTERNAL_STORAGE_REQUEST_PERMISSION   = 301;

        ApplicationViewModel          m_appViewModel;
        // Absolute path of the file the camera app is asked to write. StartCapture sets it, it
        // survives recreation through TEMP_VIDEO_FILE_NAME_TAG, and the capture branch of
        // OnActivityResult resets it to null.
        string                        m_captureVideoFile = null;
        const string                  TEMP_VIDEO_FILE_NAME_TAG = "CaptureVideoFile";
		// Path-string form of the placeholder document's content reference. OnActivityResult
		// rebuilds a DCPReference from it to find the document in the global cache again, either
		// to attach the video or to delete the document.
		string                        m_captureTempDocDCPRefAsString = null;
		const string                  TEMP_VIDEO_CAPTURE_DOC_DCPREF_TAG = "CaptureDocDCPRefStr";

        AndroidX.DrawerLayout.Widget.DrawerLayout     m_drawerLayout     = null;
        AndroidX.AppCompat.App.ActionBarDrawerToggle  m_drawerToggle     = null;
        // Stays null if the container holds a fragment of another type.
        // RegisterDocListFragmentHandlers and DoChangeDocList check for null; OnStop and the
        // capture result use it directly.
        OrganizerDocListFragment   m_docListFragment   = null;
        // Null when the layout has no hub container. StartDocHubActivityIfRequired relies on that
        // null to decide to open DocHubActivity instead of updating an embedded pane.
        OrganizerDocHubFragment    m_docHubFragment    = null;
        // Bound to the main looper so OnHandleViewModel can post list and selection updates that
        // were raised on another thread. OnDestroy disposes it and sets it to null.
        Android.OS.Handler         m_handler           = new Handler (Looper.MainLooper);
        // Gates OnHandleDocHubThumbnailClick: a tap is ignored while CanExecute returns false.
        private DoubleClickKiller  m_doubleClickKiller = new DoubleClickKiller(2000);

        // Parameterless constructor that Android uses to create the activity.
        public OrganizerActivity()
        {
        }

        // Constructor the Xamarin runtime uses when it wraps an existing Java instance from a JNI
        // handle.
        protected OrganizerActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate (Bundle savedInstanceState)
        {
            // Android only logs leaked activity instances under this VM policy; it does not crash
            // the app.
            StrictMode.SetVmPolicy (new StrictMode.VmPolicy.Builder ().DetectActivityLeaks ().PenaltyLog ().Build ());
			base.OnCreate (savedInstanceState);

			// The view model is shared through the application controller, so search text, the
			// current item and the browsed collection outlive this activity instance.
			m_appViewModel = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel;

            // Set our view from the "main" layout resource
            SetContentView (Resource.Layout.OrganizerMainLayout);
            
            // Init the action bar
            var toolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolBar);
			toolBar.SetTitleTextColor(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.RenmevikWell));
            SetSupportActionBar(toolBar);
            
            // Default title. The search and collection branches below replace it.
            SupportActionBar.Title = "My Videos";
            
            m_drawerLayout = FindViewById < AndroidX.DrawerLayout.Widget.DrawerLayout > (Resource.Id.drawerLayout);
               
            var intent = Intent;
            // The query must reach the search view model before the check below, so that a
            // non-empty StringToSearch sends the screen into locked-drawer search mode.
            if (Intent.ActionSearch.Equals(intent.Action)) 
            {
                var query = intent.GetStringExtra(SearchManager.Query);
                m_appViewModel.LocalOrganizerViewModel.SearchViewModel.Search(query);
            }

            // Top level means no collection filter and no search. Only then does the home button
            // toggle the drawer. In every other case the drawer is locked closed and
            // OnOptionsItemSelected treats home as "finish".
            if((GetFileringCollectionName() == null) &&  string.IsNullOrEmpty(m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
            {
                m_drawerToggle =  new AndroidX.AppCompat.App.ActionBarDrawerToggle(this, m_drawerLayout, Resource.String.DrawerOpened, Resource.String.DrawerClosed);

                m_drawerLayout.AddDrawerListener(m_drawerToggle);

                SupportActionBar.SetHomeButtonEnabled(true);
            }
            else
            {
                m_drawerLayout.SetDrawerLockMode (AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
                if (!string.IsNullOrEmpty (m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
                {
                    // Search mode takes precedence: a search inside a collection shows the
                    // search-result title, not the collection name.
                    SupportActionBar.Title = EasyCaptureStrings.IDS_SEARCHRESULT;
                }
                else if (!string.IsNullOrEmpty(GetFileringCollectionName()))
                {
                    SupportActionBar.Title = GetFileringCollectionName();
                }
            }


            // Set the custom enabled symbol
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // Init the UI
            BuildDrawer (Resource.Id.navView);
            
            // After recreation, for example on rotation, the FragmentManager has already restored
            // the fragment. Adding a new one only when none is found avoids two list fragments in
            // the same container.
            var fragmentContent = SupportFragmentManager.FindFragmentById(Resource.Id.organizerDocListContent);
            if (fragmentContent == null)
            {
                m_docListFragment = new OrganizerDocListFragment();
                AndroidX.Fragment.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                ft.Add(Resource.Id.organizerDocListContent, m_docListFragment);
                ft.Commit();
            }
            else
            {
                // If another fragment type occupies the container, m_docListFragment stays null.
                if (fragmentContent is OrganizerDocListFragment)
                {
                    m_docListFragment = (OrganizerDocListFragment)fragmentContent;
                }
            }

            // Is this (derived?) layout including a hub fragment?
            if(FindViewById(Resource.Id.organizerDocHubContent) != null)
            {   
                // Same reuse-or-add logic as for the list, applied only when the layout contains a
                // hub container.
                var fragmentContentHub = SupportFragmentManager.FindFragmentById(Resource.Id.organizerDocHubContent);
                if (fragmentContentHub == null)
                {
                    m_docHubFragment = new OrganizerDocHubFragment();
                    AndroidX.Fragment.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                    ft.Add(Resource.Id.organizerDocHubContent, m_docHubFragment);
                    ft.Commit();
                }
                else
                {
                    if (fragmentContentHub is OrganizerDocHubFragment)
                    {
                        m_docHubFragment = (OrganizerDocHubFragment)fragmentContentHub;
                    }
                }
            }

            // Syncs the toggle's icon with the drawer's current state. The toggle is null in
            // locked mode, hence the null-conditional call.
            m_drawerToggle?.SyncState();
        }

        protected override void OnStart ()
        {
            base.OnStart ();
            // Each Register call here has a matching unregister in OnStop, so handlers only run
            // while the activity is started.
            RegisterDocListFragmentHandlers (true);
            RegisterHubFragmentHandlers (true);
            RegisterLocalUIHandlers (true);
            // Deselecting every item ends any contextual action mode left over from an earlier
            // visit.
            if(m_appViewModel.LocalOrganizerViewModel.IsActive)
            {
                // Make sure no item is selected (context action mode is cancelled)
                m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.DeselectAll();
			}
            // Redraws the hub with the shared current item. Null is passed when there is no item
            // or its extension is not a match view model.
            if (m_docHubFragment != null)
            {
                var currentPresenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                IPresenterItemMatchViewModel currentItemMatchViewModel = null;
                if (currentPresenterItem != null && currentPresenterItem.Extension != null && currentPresenterItem.Extension is IPresenterItemMatchViewModel)
                {
                    currentItemMatchViewModel = currentPresenterItem.Extension as IPresenterItemMatchViewModel;
                }
                m_docHubFragment.UpdateViewWithViewModelData(currentItemMatchViewModel, null);
            }


			RegisterGeneralViewModelOrModelHandlers (true);
            // The branded channel list is refreshed here because its change handler is detached
            // while the activity is stopped, so changes made in that time are not picked up.
            if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu)
            {
				NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(this, Resource.Id.navView, (BrandedNavigationController)((RenmevikExpressApplication)Application).ApplicationController.BrandedNavigationController);
            }
            RegisterBrandedChannelListChangedHandlers(true);

            // If the organizer is already active, its list is shown at once and scrolled to the
            // current index. Otherwise it is activated, told to always keep a current item, and
            // refreshed.
            if (m_appViewModel.LocalOrganizerViewModel.IsActive)
            {
                DoChangeDocList();
                m_docListFragment.ScrollToMakeItemAtPositionVisible(m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex);
            }
            else
            {
                m_appViewModel.LocalOrganizerViewModel.Activate(true);
                if (!m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasAlwaysCurrentItem)
                {
                    m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasAlwaysCurrentItem = true;
                }
                m_appViewModel.LocalOrganizerViewModel.Refresh();
            }
        }

        // Android calls this only with a non-null bundle. It restores the capture path and
        // document reference so a camera result that arrives after the activity was recreated can
        // still be matched to its placeholder document.
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // A key is written only when its value was non-empty, so a missing key leaves the
            // field null.
            if (savedInstanceState.ContainsKey(TEMP_VIDEO_FILE_NAME_TAG))
            {
				m_captureVideoFile = savedInstanceState.GetString(TEMP_VIDEO_FILE_NAME_TAG);
                LogInfo("OrganizerActivity.OnRestoreInstanceState m_captureVideoFile={0}", m_captureVideoFile);
            }
            if (savedInstanceState.ContainsKey(TEMP_VIDEO_CAPTURE_DOC_DCPREF_TAG))
            {
				m_captureTempDocDCPRefAsString = savedInstanceState.GetString(TEMP_VIDEO_CAPTURE_DOC_DCPREF_TAG);
                LogInfo("OrganizerActivity.OnRestoreInstanceState m_captureTempDocDCPRefAsString={0}", m_captureTempDocDCPRefAsString);
            }
        }

        // Persists the pending-capture fields while the camera app is in front, in case the
        // activity is destroyed before OnActivityResult.
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (!string.IsNullOrEmpty(m_captureVideoFile))
            {
                LogInfo("OrganizerActivity.OnSaveInstanceState m_captureVideoFile={0}", m_captureVideoFile);
                outState.PutString(TEMP_VIDEO_FILE_NAME_TAG, m_captureVideoFile);
            }
            if (!string.IsNullOrEmpty(m_captureTempDocDCPRefAsString))
            {
                LogInfo("OrganizerActivity.OnSaveInstanceState m_captureTempDocDCPRefAsString={0}", m_captureTempDocDCPRefAsString);
                outState.PutString(TEMP_VIDEO_CAPTURE_DOC_DCPREF_TAG, m_captureTempDocDCPRefAsString);
            }
        }
		
		
        protected override void OnStop ()
        {
            base.OnStop ();
            RegisterDocListFragmentHandlers (false);
            RegisterHubFragmentHandlers (false);
            RegisterLocalUIHandlers (false);
            RegisterGeneralViewModelOrModelHandlers (false);
            RegisterBrandedChannelListChangedHandlers(false);
            // Clears the highlight of the current row in the list. DoChangeSelectedItemOnDocHub
            // marks it again when the current item changes.
            m_docListFragment.MarkCurrentItem(m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex, false);
        }

        // Drops the fragment references and disposes the managed wrappers for the drawer, toggle
        // and handler before base.OnDestroy. After that, Dispose releases this activity's own
        // peer.
        protected override void OnDestroy ()
        {
			m_docHubFragment = null;
            m_docListFragment = null;

            if (m_drawerLayout != null)
            {
                m_drawerLayout.Dispose ();
                m_drawerLayout = null;
            }
            
            if (m_drawerToggle != null)
            {
                m_drawerToggle.Dispose ();
                m_drawerToggle = null;
            }
            
            if (m_handler != null)
            {
                m_handler.Dispose ();
                m_handler = null;
            }			
            base.OnDestroy ();
            Dispose ();
        }
		
        protected override void OnResume ()
        {
			base.OnResume ();
        }

        public override void OnBackPressed ()
        {
            // Search text lives in the shared view model. Clearing it here stops the next
            // organizer instance from starting in search mode, since OnCreate reads
            // StringToSearch.
            if(!string.IsNullOrEmpty(m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
            {
                m_appViewModel.LocalOrganizerViewModel.SearchViewModel.ClearSearch();
            }
            base.OnBackPressed ();
        }
        
        // After base disposal, forces a full collection across every generation.
        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
            System.GC.Collect (System.GC.MaxGeneration);
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            // Home behaves like the OnCreate mode test: at top level it opens the drawer,
            // otherwise it clears any search and finishes this screen.
            if (item.ItemId == Android.Resource.Id.Home) 
            {
                if((GetFileringCollectionName() == null) &&  string.IsNullOrEmpty(m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
                {
                    if (m_drawerToggle != null)
                    {
                        // The toggle handles the press itself. OpenDrawer is a fallback for the
                        // case where no toggle was created.
                        m_drawerToggle.OnOptionsItemSelected (item);
                    }
                    else
                    {
                        m_drawerLayout.OpenDrawer ((int)GravityFlags.Start);
                    }
                }
                else
                {
                    if(!string.IsNullOrEmpty(m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
                    {
                        m_appViewModel.LocalOrganizerViewModel.SearchViewModel.ClearSearch();
                    }
                    Finish();
                }

				// Returning true marks the home press as consumed, so the base class does not
				// handle it again.
				return true;
            }
            return base.OnOptionsItemSelected (item);
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
			LogInfo("OrganizerActivity.OnActivityResult requestCode={0} resultCode={1}", requestCode, resultCode);
            // The camera result goes through three checks: the result code (or
            // UIHelper.IsSamsungDevice), then whether the file exists, then whether media
            // properties can be read. Any failure deletes the placeholder document created in
            // StartCapture.
            if (requestCode == CAPTURE_VIDEO_ACTIVITY_REQUEST_CODE)
            {
				// When UIHelper.IsSamsungDevice() returns true, the result code is ignored and the
				// file checks below decide the outcome alone.
				if (resultCode == Android.App.Result.Ok || UIHelper.IsSamsungDevice())
                {
					LogInfo("OrganizerActivity.OnActivityResult m_captureVideoFile={0}", m_captureVideoFile);
					LogInfo("OrganizerActivity.OnActivityResult m_captureTempDocDCPRefAsString={0}", m_captureTempDocDCPRefAsString);

                    if (!string.IsNullOrEmpty(m_captureVideoFile))
                    {
                        // A missing file means nothing was recorded; the else branch then deletes
                        // the placeholder.
                        if (new File(m_captureVideoFile).Exists())
						{
                            LogInfo("OrganizerActivity.OnActivityResult mediaStorageDir exists (OK)");

                            var factory = ((RenmevikExpressApplication)Application).ApplicationController.VideoComponentFactory;
							// Probes the recorded file. A null result, or any exception caught
							// below, leaves videoProperties null, and that is later treated as a
							// failed capture.
							var mediaPropertiesRetriever = factory.CreateMediaPropertiesRetriever();
                            MediaProperties videoProperties = null;
							try
                            {
                                LogInfo("OrganizerActivity.OnActivityResult before mediaPropertiesRetriever.GetMediaProperties");
								videoProperties = mediaPropertiesRetriever.GetMediaProperties(m_captureVideoFile);
								LogInfo("OrganizerActivity.OnActivityResult after mediaPropertiesRetriever.GetMediaProperties");
                                if (videoProperties != null)
                                {
                                    LogInfo("videoProperties: {0}x{1} duration={2} avgTimePerFrame={3} ({4}/{5})", videoProperties.Width, videoProperties.Height, TimeConversion.ReferenceTimeToSeconds(videoProperties.Duration), videoProperties.AverageTimePerFrame, videoProperties.FrameRateNumerator, videoProperties.FrameRateDenominator);

                                }
                            }
							catch (MediaFailedException err)
							{
								LogInfo("OrganizerActivity.OnActivityResult MediaFailedException type={0}", err.ErrorType);
							}
							catch (MediaComponentException err)
							{
								LogInfo("OrganizerActivity.OnActivityResult MediaComponentException {0}", err);
                            }
							catch (Exception err)
							{
								LogInfo("OrganizerActivity.OnActivityResult Exception {0}", err);
                            }
							// Disposes the retriever whether the probe succeeded or threw.
							if (mediaPropertiesRetriever != null)
							{
								mediaPropertiesRetriever.Dispose();
                                mediaPropertiesRetriever = null;
							}


                            // Rebuilds the reference saved by StartCapture to find the placeholder
                            // document in the global cache.
                            var docDCPRef = new DCPReference(m_captureTempDocDCPRefAsString);
							var match = m_appViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(docDCPRef) as IPresenterItemMatch;
							if (match != null)
							{
								LogInfo("OrganizerActivity.OnActivityResult doc.MediaRootDir={0}", match.MediaRootDir);
								if (videoProperties == null)
								{
									LogInfo("OrganizerActivity.OnActivityResult doc.DeleteMatch()");
									DeleteCaptureDocument(match);
								}
								else
								{
									LogInfo("OrganizerActivity.OnActivityResult before AddDeviceTrack()");
									// StartCapture created the document with
									// CreateSingleSceneDocument, so the video is attached to scene
									// index 0.
									match.SceneList[0].AddDeviceTrack(new Uri(m_captureVideoFile), videoProperties);
									LogInfo("OrganizerActivity.OnActivityResult after AddDeviceTrack()");

									using (var mediaComponentThumbnailCreator = factory.CreatePresenterItemThumbnailCreator())
									{
										// Writes the scene thumbnail into the document's media
										// folder with a maximum size of 1280. For example, scene
										// Id 7 gives MediaRootDir/SceneThumbnail7.jpg.
										mediaComponentThumbnailCreator.CreateThumbnail(match.SceneList[0], new ThumbnailDescriptor() { MaxSize = 1280, DestPath = new Uri(Path.Combine(match.MediaRootDir, "SceneThumbnail"+ match.SceneList[0].Id.ToString() +".jpg")) });
									}
                                    LogInfo("OrganizerActivity.OnActivityResult after CreateThumbnail()");

									// Marks the media as local and persists only the media
									// property of the document.
									match.MediaAreLocal = true;
									match.UpdateDB(PresenterItemPropertyEnum.Media);

                                    var browsingViewModel = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
                                    // A collection Id of -1 counts as no user collection; the
                                    // analytics label below uses the same test. Otherwise the new
                                    // document moves from its current parent into the collection
                                    // being browsed, so it shows up in the list on screen.
                                    if (browsingViewModel.PresenterItemCollection != null && browsingViewModel.PresenterItemCollection.Id != -1)
                                    {
										LogInfo("OrganizerActivity.OnActivityResult doc.MoveToCollection()");
										match.MoveToCollection(match.ParentCollection.Id, browsingViewModel.PresenterItemCollection.Id, false);

										// Only a document that is in a sync collection is reported
										// as moved. A synchronization pass is scheduled after any
										// move.
										if (match is IPresenterItemSynchronization)
										{
											var syncMatch = match as IPresenterItemSynchronization;
											if(syncMatch != null && syncMatch.IsInSyncCollection)
											{
												SynchronizationScheduler.Instance.DocumentMoved(match);
											}
										}

										SynchronizationScheduler.Instance.ScheduleSynchronization();
                                    }

									// Makes the new document current, scrolls the list to its
									// index, and opens the hub activity when there is no embedded
									// hub pane.
									m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem = match;
									var itemIndex = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PresenterItemList.IndexOf(match);
									m_docListFragment.ScrollToMakeItemAtPositionVisible(itemIndex);
                                    LogInfo("OrganizerActivity.OnActivityResult StartDocHubActivityIfRequired()");
                                    
                                    StartDocHubActivityIfRequired();
                                    
                                    //  We get the value corresponding to the user login status, since this is a video being captured with the camera
                                    var category = ((TxManager.Instance.AccountId != 0) ? StatisticsTrackingEventCategory.CameraWhenLoggedin : StatisticsTrackingEventCategory.CameraWhenInVitro).ToString();
                                    //  Since the video captured with the camera is in the global collection
                                    var action = StatisticsTrackingEventAction.CreateLocalVideo.ToString();
                                    //  We get the value that represents if the video is added to a collection or not
                                    var label = (match.ContentReference.CollectionId != -1) ? StatisticsTrackingEventLabel.CreateVideoInUserCollection.ToString() : StatisticsTrackingEventLabel.CreateVideoInGlobalCollection.ToString();
                                    
                                    ((RenmevikExpressApplication)Application).SendGoogleAnalyticsEvent(
                                        category,
                                        action,
                                        label,
                                        match.OverallMediaSizeInBytes / 1024f);
								}
							}
						}
						else
						{
							LogInfo("OrganizerActivity.OnActivityResult mediaStorageDir DOES NOT exist (NOT OK)");
							var docDCPRef = new DCPReference(m_captureTempDocDCPRefAsString);
							var match = m_appViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(docDCPRef) as IPresenterItemMatch;
							if (match != null)
							{
								DeleteCaptureDocument(match);
							}
						}
                    }
                }
                else
                {
                    // Canceled or failed capture: the placeholder is deleted if its reference is
                    // known.
                    LogInfo("OrganizerActivity.OnActivityResult resultCode != Result.Ok m_captureVideoFile={0}", m_captureVideoFile);
					if (!string.IsNullOrEmpty(m_captureTempDocDCPRefAsString))
					{
						var docDCPRef = new DCPReference(m_captureTempDocDCPRefAsString);
						var match = m_appViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(docDCPRef) as IPresenterItemMatch;
						if (match != null)
						{
							LogInfo("OrganizerActivity.OnActivityResult resultCode != Result.Ok doc.DeleteMatch()");
							DeleteCaptureDocument(match);
						}
					}
                }
                // Clears both pending-capture fields in every outcome, so a later
                // OnSaveInstanceState does not save a finished capture. The early return skips
                // base.OnActivityResult for this request code.
                m_captureVideoFile = null;
				m_captureTempDocDCPRefAsString = null;
                return;
            }
            else if (requestCode == VIDEO_PICKER_CR_ACTIVITY_REQUEST_CODE)
            {
                if (resultCode == Android.App.Result.Ok)
                {
                    // Multiple picks arrive in ClipData and a single pick in Data. ClipData is
                    // checked first, so it wins when both are present.
                    var newImport = (data != null && data.ClipData != null);
                    if (!newImport && data != null && data.Data != null)
                    {
                        // A single video goes to GalleryImporterActivity. Its result comes back
                        // under VIDEO_IMPORT_CR_ACTIVITY_REQUEST_CODE and is handled in the branch
                        // below.
                        var intent = new Android.Content.Intent(this, typeof(GalleryImporterActivity));
                        intent.SetData(data.Data);
                        StartActivityForResult(intent, VIDEO_IMPORT_CR_ACTIVITY_REQUEST_CODE);
                    }
                    else if(newImport)
                    {
						// Locks orientation so the screen does not rotate during the multi-import.
						// importFinished unlocks it on both of its paths.
						LockScreenOrientation(this);

						var application = (RenmevikExpressApplication)Application;
                        // The closures below capture these locals instead of reading fields,
                        // because importFinished receives the activity that reports completion,
                        // which may be a different instance.
                        var appViewModel = m_appViewModel;
                        var multiImportMatchList = new List<IPresenterItemMatch>();

						var mediaManager = m_appViewModel.PresenterContext.MediaManager;
						// Items whose media info cannot be created are skipped, so the path list
						// can be shorter than ClipData.ItemCount.
						var clipDataList = CreateMediaPathListFromClipData(data.ClipData, mediaManager);
                        // The importer view model lives on the shared application view model until
                        // importFinished disposes it and sets it back to null.
                        m_appViewModel.MultiVideoImporterViewModel = new GalleryMultiImporterViewModel(clipDataList.ToArray(), m_appViewModel.PresenterContext, application.ApplicationController.VideoComponentFactory);
						IPresenterItemCollection destinationCollection = null;
						if (appViewModel.LocalOrganizerViewModel != null)
						{
							var localBrowsingViewModel = appViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
							if (localBrowsingViewModel != null)
							{
								destinationCollection = localBrowsingViewModel.PresenterItemCollection;
							}
						}
						// A destination is set only when a collection is being browsed; otherwise
						// the importer's own default applies.
						if (destinationCollection != null)
						{
							m_appViewModel.MultiVideoImporterViewModel.Destination = destinationCollection.Id;
						}
						var dialog = GalleryImporterProgressFragment.Create();
						PresenterItemMatchAddedHandler matchAdded = null;
						// Collects every match the global cache reports as added while the import
						// runs, ignoring duplicates, so importFinished can report each one and
						// pick the last one.
						matchAdded = delegate (IPresenterItemMatch match)
						{
							if (!multiImportMatchList.Contains(match))
							{
								multiImportMatchList.Add(match);
							}
						};

						ImportFinishedHandler importFinished = null;
						importFinished = delegate (AndroidX.Fragment.App.FragmentActivity activity, bool result)
						{
							// Detaches both handlers first, so this import's callbacks run only
							// once and later cache additions are not collected.
							GalleryImporterProgressFragment.ProxyStatic.ImportFinished -= importFinished;
							appViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded -= matchAdded;
							if (appViewModel.MultiVideoImporterViewModel != null)
							{
								appViewModel.MultiVideoImporterViewModel.Dispose();
                                appViewModel.MultiVideoImporterViewModel = null;
							}

							// Sends one analytics event per imported match. The last match in the
							// list then gets IsCurrent2 set.
							if (multiImportMatchList.Count > 0)
							{
								IPresenterItemMatch lastMatch = null;
								foreach (var match in multiImportMatchList)
								{
									//  We get the value corresponding to the user login status
									var category = ((TxManager.Instance.AccountId != 0) ? StatisticsTrackingEventCategory.CameraWhenLoggedin : StatisticsTrackingEventCategory.CameraWhenInVitro).ToString();
									//  Since the video is imported from the gallery
									var action = StatisticsTrackingEventAction.ImportGalleryVideo.ToString();
									//  We get the value that represents if the video is added to a collection or not
									var label = ((destinationCollection != null) && (destinationCollection.Id != -1)) ? StatisticsTrackingEventLabel.CreateVideoInUserCollection.ToString() : StatisticsTrackingEventLabel.CreateVideoInGlobalCollection.ToString();

									application.SendGoogleAnalyticsEvent(
										category, 
										action, 
										label, 
										match.OverallMediaSizeInBytes / 1024f);
                                    
                                    lastMatch = match;
								}

								var matchViewModel = lastMatch.Extension as IPresenterItemMatchViewModel;
								matchViewModel.IsCurrent2 = true;

								multiImportMatchList.Clear();

								// Orientation is unlocked on the activity passed to the callback,
								// in both branches, because the instance that locked it may have
								// been replaced.
								UnlockScreenOrientation(activity);

								// This is the case when the last created item does not belong to the current collection and therefore we need to start the Hub activity
								var organizerActivity = activity as OrganizerActivity;
								if(organizerActivity != null)
                                {
                                	organizerActivity.StartDocHubActivityIfRequired();
								}
							}
							else
							{
								UnlockScreenOrientation(activity);
							}
						};
						// Both handlers are attached before the progress dialog is shown, so no
						// completion or added-match event can be missed.
						GalleryImporterProgressFragment.ProxyStatic.ImportFinished += importFinished;
						m_appViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded += matchAdded;
						// Showing the dialog through the dispatcher delays the fragment
						// transaction until after OnActivityResult returns; Android delivers
						// results before the activity resumes.
						ExtendedDispatcher.Dispatcher.BeginInvoke(delegate ()
						{
							// We restart the logic  only when activity is fully operational
							dialog.Show(this.SupportFragmentManager, "GalleryImporterProgress");
						});
					}
                }
            }
            else if (requestCode == VIDEO_IMPORT_CR_ACTIVITY_REQUEST_CODE)
            {
                // A canceled import returns without calling base.OnActivityResult.
                if (resultCode == Android.App.Result.Canceled)
                {
                    return;
                }

                if (resultCode == Android.App.Result.Ok)
                {
                    if (data != null && data.ClipData != null)
                    {
                        // Multiple selection is handled in the picker branch, so a clip-data
                        // result reaching this branch throws.
                        throw new Java.Lang.Exception("this case can't happen anymore");
                    }
                    // Scrolls to whichever item is current after the single-video import, then
                    // opens the hub if there is no embedded pane.
                    var index = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex;
                    m_docListFragment.ScrollToMakeItemAtPositionVisible(index);
                    StartDocHubActivityIfRequired();
                }
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        // A placeholder document that cannot be deleted is only logged, so the capture result
        // still completes.
        void DeleteCaptureDocument(IPresenterItemMatch match)
        {
            try
            {
                // Only PresenterModelException is caught here; any other exception type propagates
                // to OnActivityResult.
                match.DeleteMatch();
            }
            catch (PresenterModelException err)
            {
                LogInfo("OrganizerActivity.OnActivityResult PresenterModelException {0}", err);
            }
        }

        void LockScreenOrientation(AndroidX.Fragment.App.FragmentActivity activity)
        {
            // Locked keeps the current orientation until UnlockScreenOrientation sets it back to
            // Unspecified, which lets the system choose again.
            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Locked;
        }

        void UnlockScreenOrientation(AndroidX.Fragment.App.FragmentActivity activity)
        {
            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
        }

        void StartDocHubActivityIfRequired()
        {
			// no docHub if the docHub fragment is part of the layout, or not in use (with small devices on portiait mode)
            if (m_docHubFragment == null)
            {
                // Used after a capture, an import or a list tap; in a two-pane layout the embedded
                // fragment shows the item instead.
                var docHubIntent = new Intent(this, typeof(DocHubActivity));
                StartActivity(docHubIntent);
            }
		}


        public static List<string> CreateMediaPathListFromClipData(Android.Content.ClipData clipData, IMediaManager mediaManager)
        {
            var result = new List<string>();
            // clipData goes through Guard.ArgumentNull in the loop condition, before ItemCount is
            // read on each pass.
            for (int i = 0; i < Guard.ArgumentNull("clipData", clipData).ItemCount; i++)
            {
                var item = clipData.GetItemAt(i);
                // Each content URI is turned into a media info. Init(null) runs before MediaPath
                // is read. For example, three picked items with one unrecognized URI give two
                // paths.
                var mediaInfo = MediaInfoFactory.CreateMediaInfo(mediaManager, new Uri(item.Uri.ToString()));
				if (mediaInfo != null)
				{
					mediaInfo.Init(null);
					result.Add(mediaInfo.MediaPath);
				}
            }
            return result;
        }

        public override void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
        {
            // While a contextual action mode is open, the drawer is locked closed and the hub's
            // input is frozen, so drawer or hub actions cannot run during the selection. The
            // matching Finished overrides undo both.
            if(m_drawerLayout != null)
            {
                m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
            }

            if(m_docHubFragment != null)
            {
                m_docHubFragment.FreezeUIInputForForeignActionMode(true);
            }
            base.OnSupportActionModeStarted(mode);
        }

        public override void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
            if(m_drawerLayout != null)
            {
                // The Finished handlers always set the drawer lock mode to unlocked, whatever mode
                // OnCreate chose.
                m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
            }

            if(m_docHubFragment != null)
            {
                m_docHubFragment.FreezeUIInputForForeignActionMode(false);
            }
            base.OnSupportActionModeFinished(mode);
        }

        // Framework action modes get the same treatment as the AppCompat ones above.
        public override void OnActionModeStarted(Android.Views.ActionMode mode)
        {
            if(m_drawerLayout != null)
            {
                m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
            }


            if(m_docHubFragment != null)
            {
                m_docHubFragment.FreezeUIInputForForeignActionMode(true);
            }
            base.OnActionModeStarted(mode);
        }
		
		
        public override void OnActionModeFinished(Android.Views.ActionMode mode)
        {
            if(m_drawerLayout != null)
            {
                m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
            }


            if(m_docHubFragment != null)
            {
                m_docHubFragment.FreezeUIInputForForeignActionMode(false);
            }
            base.OnActionModeFinished(mode);
        }

// --------------------------------------------------------------
// --------------------------------------------------------------
// IActivityUpdateDrawer implementation
// --------------------------------------------------------------

        public void UpdateDrawer()
        {
            // Lets other code rebuild the menu, header and branded list through
            // IActivityUpdateDrawer.
            BuildDrawer (Resource.Id.navView);
        }

        #region IDocHubCurrentItem implementation

// --------------------------------------------------------------
// --------------------------------------------------------------
// IDocHubCurrentItem implementation
// --------------------------------------------------------------

        public IPresenterItem GetCurrentItem ()
        {
			// Returns the current item from the shared lister view model; the hub uses it through
			// IDocHubCurrentItem.
			return m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
        }

        #endregion
		

// ---------------------------------------------------
// ---------------------------------------------------
// Register/Unregister Handlers on ViewModel or Model
// ---------------------------------------------------

        #region controls handlers registration

// --------------------------------------------------------------
// --------------------------------------------------------------
// Local UI Handlers
// --------------------------------------------------------------
        void RegisterLocalUIHandlers (bool register)
        {
			// The using statement releases only the managed wrapper returned by FindViewById. The
			// same helper both attaches and detaches, depending on register.
			using (var navView = this.FindViewById(Resource.Id.navView) as Google.Android.Material.Navigation.NavigationView)
			{
				if (navView != null)
				{
					if (register)
					{
						navView.NavigationItemSelected += OnNavigationItemSelected;
					}
					else
					{
						navView.NavigationItemSelected -= OnNavigationItemSelected;
					}

					// Index 0 is the first header view, the one expected to hold the user row that
					// opens the login or account flow.
					var header = navView.GetHeaderView(0);
					if(header != null)
					{
						var userRow = header.FindViewById(Resource.Id.userRow);
						if(userRow != null)
						{
							if (register)
							{
								userRow.Click += OnHandleNavigatioHeaderClick;
							}
							else
							{
								userRow.Click -= OnHandleNavigatioHeaderClick;
							}
						}
					}
				}
			}
        }
// --------------------------------------------------------------
// --------------------------------------------------------------
// Doc List Fragment Handlers
// --------------------------------------------------------------
        void RegisterDocListFragmentHandlers (bool register)
        {
			if (m_docListFragment != null)
			{
				if (register)
				{
					// Removal with new Action instances works because C# delegate equality
					// compares target and method, not the delegate instance.
					m_docListFragment.ItemClicked += new Action<int>(OnHandleOrganizerItemClick);
					m_docListFragment.ActionButtonCameraRollClicked += new Action (OnHandleCameraRollButtonClicked);
					m_docListFragment.ActionButtonVideoCameraClicked += new Action (OnHandleVideoCameraButtonClicked);
                    m_docListFragment.SynchroMenuClicked += new Action(OnHandleDocListSynchroButtonClick);
				}
				else
				{
					m_docListFragment.ItemClicked -= new Action<int>(OnHandleOrganizerItemClick);
					m_docListFragment.ActionButtonCameraRollClicked -= new Action( OnHandleCameraRollButtonClicked);
					m_docListFragment.ActionButtonVideoCameraClicked -= new Action( OnHandleVideoCameraButtonClicked);
                    m_docListFragment.SynchroMenuClicked -= new Action(OnHandleDocListSynchroButtonClick);
				}
			}
        }

// --------------------------------------------------------------
// --------------------------------------------------------------
// Hub Fragment Handlers
// --------------------------------------------------------------
        void RegisterHubFragmentHandlers (bool register)
        {
			if (m_docHubFragment != null)
			{
				if (register)
				{
					// Skipped when the layout has no hub pane, which matches the null check in
					// OnStart.
					m_docHubFragment.ThumbnailClicked += new Action (OnHandleDocHubThumbnailClick);
					m_docHubFragment.MoveToMenuItemClicked += new Action (OnHandlerMoveToActionMenuItemClick);
					m_docHubFragment.ShareCurrentItemClicked += new Action (OnHandleDocHubShareClick);
				}
				else
				{
					m_docHubFragment.ThumbnailClicked -= new Action (OnHandleDocHubThumbnailClick);
					m_docHubFragment.MoveToMenuItemClicked -= new Action (OnHandlerMoveToActionMenuItemClick);
					m_docHubFragment.ShareCurrentItemClicked -= new Action (OnHandleDocHubShareClick);
				}
			}
        }
// --------------------------------------------------------------
// --------------------------------------------------------------
// General handler registration
// --------------------------------------------------------------
        void RegisterGeneralViewModelOrModelHandlers(bool register)
        {
            var organizerVM = m_appViewModel.LocalOrganizerViewModel ;
            if(register)
            {
                // Subscribes to list and current-item changes, login changes and configuration
                // changes. The false branch removes exactly the same three handlers.
                organizerVM.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged += OnHandleViewModel;
                m_appViewModel.LoginViewModel.PropertyChanged += OnHandleLoginViewModel;
                ((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged += OnHandleApplicationConfiguration;
            } 
            else
            {
                organizerVM.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged -= OnHandleViewModel;
                m_appViewModel.LoginViewModel.PropertyChanged -= OnHandleLoginViewModel;
                ((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged -= OnHandleApplicationConfiguration;
            }
        }

        void RegisterBrandedChannelListChangedHandlers(bool register)
        {
            // Attaches only when the branded menu is shown and the controller has the concrete
            // BrandedNavigationController type.
            if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu)
            {
                var brandedNavigationController = ((RenmevikExpressApplication)Application).ApplicationController.BrandedNavigationController as BrandedNavigationController;
                if (brandedNavigationController != null)
                {
                    if (register)
                    {
                        brandedNavigationController.PropertyChanged += OnHandleBrandedNavigationControllerChanged;
                    }
                    else
                    {
                        brandedNavigationController.PropertyChanged -= OnHandleBrandedNavigationControllerChanged;
                    }
                }
            }
        }

        #endregion

        bool CameraPermissionIsGranted()
        {
            // When permission is missing, this returns false and asks for it. Capture then starts
            // from OnRequestPermissionsResult if the user grants it.
            var result = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted;
            if(!result)
            {
                ViewModelBase.SystemUIHandlerStatic.LogInfo("Ask the Camera permission to the user");
                RequestPermissions(new string[]{ Android.Manifest.Permission.Camera }, CAPTURE_VIDEO_REQUEST_PERMISSION);
            }
            return result;
        }

        bool ReadExternalStoragePermissionIsGranted()
        {
            // Same pattern for reading storage: if granted later, the picker is started from
            // OnRequestPermissionsResult.
            var result = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted;
            if(!result)
            {
                ViewModelBase.SystemUIHandlerStatic.LogInfo("Ask the ReadExternalStorage permission to the user");
                RequestPermissions(new string[]{ Android.Manifest.Permission.ReadExternalStorage }, READ_EXTERNAL_STORAGE_REQUEST_PERMISSION);
            }
            return result;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            switch(requestCode)
            {
                case CAPTURE_VIDEO_REQUEST_PERMISSION:
                    // Each request asks for one permission, so only the first result is checked.
                    // An empty array, as when the request is interrupted, counts as denied.
                    if((grantResults.Length > 0) && (grantResults[0] == Android.Content.PM.Permission.Granted))
                    {
                        ViewModelBase.SystemUIHandlerStatic.LogInfo("Camera permission granted by the user");
                        StartCapture();
                    }
                    else
                    {
                        ViewModelBase.SystemUIHandlerStatic.LogInfo("Camera permission NOT granted by the user");
                    }
                    break;
                case READ_EXTERNAL_STORAGE_REQUEST_PERMISSION:
                    if((grantResults.Length > 0) && (grantResults[0] == Android.Content.PM.Permission.Granted))
                    {
                        ViewModelBase.SystemUIHandlerStatic.LogInfo("ReadExternalStorage permission granted by the user");
                        StartVideoPicker();
                    }
                    else
                    {
                        ViewModelBase.SystemUIHandlerStatic.LogInfo("ReadExternalStorage permission NOT granted by the user");
                    }
                    break;
            }
        }

        void LogInfo(string format, params object[] args)
        {
			// Formats with string.Format before forwarding to the shared UI log.
			var message = string.Format(format, args);
			ViewModelBase.SystemUIHandlerStatic.LogInfo(message);
        }

		
// ---------------------------------------------------
// ---------------------------------------------------
// Start Video capture
// ---------------------------------------------------


        void StartCapture()
        {
			// The placeholder document is created before the camera launches, so the video can be
			// written straight into its media folder. OnActivityResult deletes it if the capture
			// fails.
			var newMatch = m_appViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateSingleSceneDocument();

			// Builds a name from the scene's creation date plus ".mp4".
			var destFile = DataFormatter.CreateUniversalSortableNameFromDateTime(newMatch.SceneList[0].CreatedDate) + ".mp4";
            LogInfo("StartCapture destFile={0}", destFile);

            var intent = new Intent (MediaStore.ActionVideoCapture);
            // The camera app writes into the new document's MediaRootDir.
            var destVideoFile = GetOutputMediaFile (MEDIA_TYPE_VIDEO, newMatch.MediaRootDir, destFile);
            m_captureVideoFile = destVideoFile.AbsolutePath;
			// Stored as a path string so it fits in the saved-state bundle and can be turned back
			// into a DCPReference.
			m_captureTempDocDCPRefAsString = newMatch.ContentReference.ToPathStringForm();
            LogInfo("StartCapture m_captureVideoFile={0}", m_captureVideoFile);
			LogInfo("StartCapture m_captureTempDocDCPRefAsString={0}", m_captureTempDocDCPRefAsString);

			// A FileProvider content URI is used because passing a file path URI to another app is
			// refused on newer Android versions. The authority read from resources must match the
			// provider declared for this app.
			var contentUri = AndroidX.Core.Content.FileProvider.GetUriForFile(this.BaseContext, this.Resources.GetString(Resource.String.file_provider_authority), destVideoFile);
            LogInfo("StartCapture contentUri={0}", contentUri);

            intent.PutExtra(MediaStore.ExtraOutput, contentUri);
            // Grants the camera app temporary read and write access to that content URI.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
            // set the video image quality to high
            intent.PutExtra(MediaStore.ExtraVideoQuality, 1);
            // start the Video Capture Intent

			if (intent.ResolveActivity(PackageManager) != null)
			{
                LogInfo("StartCapture intent.ResolveActivity SUCCESS");
				((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.CameraInitialSetup.ToString());
                try
                {
                    // Any exception from launching the camera is logged and not rethrown.
                    StartActivityForResult(intent, CAPTURE_VIDEO_ACTIVITY_REQUEST_CODE);
                    LogInfo("StartCapture after StartActivityForResult");
                }
                catch (Exception e)
                {
                    LogInfo("StartCapture StartActivityForResult FAILED with exception={0} {1} {2}", e.HResult, e.Message, e);
                }

			}
			else
			{
                LogInfo("StartCapture intent.ResolveActivity FAILED");
			}
        }	
        		
        /** Create a File for saving an image or video */
        static File GetOutputMediaFile(int type, string directory, string filename)
        {
            File mediaStorageDir = null;

            // To be safe, you should check that the SDCard is mounted
            // using Environment.getExternalStorageState() before doing this.

            if (directory == null)
            {
                // Without a directory, the file is placed under the Movies directory name.
                mediaStorageDir = new File (Environment.DirectoryMovies);
            }
            else
            {
                mediaStorageDir = new File (directory);
            }

            // Create a media file name
            string timeStamp = new Java.Text.SimpleDateFormat ("yyyyMMdd_HHmmss").Format(new Date());

            File mediaFile;
            if (string.IsNullOrEmpty(filename))
            {
                mediaFile = new File(string.Format("{0}{1}{2}.mp4", mediaStorageDir.Path, File.Separator, filename));
            }
            else if (type == MEDIA_TYPE_IMAGE)
            {
                // The type decides the name: IMG_ timestamp jpg for images and VID_ timestamp mp4
                // for videos. Any other type returns null.
                mediaFile = new File(string.Format("{0}{1}IMG_{2}.jpg", mediaStorageDir.Path, File.Separator, timeStamp));
            }
            else if (type == MEDIA_TYPE_VIDEO)
            {
                mediaFile = new File(string.Format("{0}{1}VID_{2}.mp4", mediaStorageDir.Path, File.Separator, timeStamp));
            }
            else
            {
            	return null;
            }

            Log.Debug ("OrganizerActivity", string.Format ("Video file to create = {0}", mediaFile.ToURI()));
            return mediaFile;
        }

// ---------------------------------------------------
// ---------------------------------------------------
// On ... Handlers
// ---------------------------------------------------
		
        public void OnNavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs arg)
        {
            // Closes the drawer before handing the selected menu item to the shared navigation
            // helper.
            m_drawerLayout.CloseDrawers();
            NavigationHelpers.ProcessNavigationItemSelected(this, arg.MenuItem, NavigationHelpers.VIDEOS_NAV_MENU_ID);
        }

        void DoChangeDocList()
        {
            if(m_docListFragment != null)
            {
                // Passes the current list (null while the organizer is inactive), whether a
                // refresh is in progress, and whether search mode is on.
                m_docListFragment.ChangeOrganizerDocItemViewModelList (GetMainDocList (), m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.IsRefreshing, !string.IsNullOrEmpty(m_appViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch));
            }
        }

        void DoChangeSelectedItemOnDocHub()
        {
            if(m_docListFragment != null)
            {
                int index = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex;
                // -1 means no current item, so there is no row to highlight.
                if(index != -1)
                {
                    m_docListFragment.MarkCurrentItem(index, true);
                }
            }

            // The hub is cleared with null when the current item has no match view model.
            if (m_docHubFragment != null && m_appViewModel.LocalOrganizerViewModel.IsActive)
            {
                var currentPresenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                if (currentPresenterItem != null && currentPresenterItem.Extension != null && currentPresenterItem.Extension is IPresenterItemMatchViewModel)
                {
                    m_docHubFragment.UpdateViewWithViewModelData(currentPresenterItem.Extension as IPresenterItemMatchViewModel, null);
                }
                else
                {
                    m_docHubFragment.UpdateViewWithViewModelData((IPresenterItemMatchViewModel) null, null);
                }
			}
        }
		
		
        void OnHandleViewModel (object sender, PropertyChangedEventArgs e)
        {
			// Only PresenterItemList and CurrentItem are handled. A null SynchronizationContext
			// means the event was raised off the UI thread, so the update is posted to the main
			// looper instead of touching views directly.
			if (e.PropertyName == "PresenterItemList")
			{
				if(SynchronizationContext.Current == null)
				{
					// so we are in the asynchrone callback
					m_handler.Post(()=> DoChangeDocList());
                }
                else// We are on the synchone callback
                {
                    DoChangeDocList();
                }
            }
			else if(e.PropertyName == "CurrentItem")
			{
				if(SynchronizationContext.Current == null)
				{
					// so we are in the asynchrone callback
					m_handler.Post(()=> DoChangeSelectedItemOnDocHub());
                }
                else// We are on the synchone callback
                {
                    DoChangeSelectedItemOnDocHub();
                }
            }
        }

        void OnHandleLoginViewModel (object sender, PropertyChangedEventArgs e)
        {
            // Only login state and email change the drawer header, so other properties are
            // ignored.
            if (e.PropertyName == "IsUserLoggedIn" || e.PropertyName == "Email")
            {
                using (var navView = this.FindViewById(Resource.Id.navView) as Google.Android.Material.Navigation.NavigationView)
                {
                    NavigationHelpers.UpdateNavigationDrawerHeader(navView, m_appViewModel.LoginViewModel);
                }
            }
        }

        void OnHandleBrandedNavigationControllerChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds the branded channel entries when the controller's ChannelList changes.
            if (e.PropertyName == "ChannelList")
            {
				NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(this, Resource.Id.navView, (BrandedNavigationController)((RenmevikExpressApplication)Application).ApplicationController.BrandedNavigationController);
			}
        }

        void OnHandleNavigatioHeaderClick(object sender, System.EventArgs a)
        {
            if(m_drawerLayout != null)
            {
                // Closes the drawer before the header click opens its login or account flow.
                m_drawerLayout.CloseDrawers();
            }
            NavigationHelpers.ProcessNavigationHeaderClick(this, m_appViewModel.LoginViewModel);
        }
        
        void OnHandleOrganizerItemClick (int itemIndex)
        {
			// Indexes outside 0 to TotalItemCount-1 skip the selection change, but the hub
			// activity is still started below.
			if (itemIndex >= 0 && itemIndex < m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.TotalItemCount)
			{
				if (m_docListFragment != null)
				{
					int previousActiveItemIndex = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex;
					// Removes the old row's highlight only when a different row was tapped.
					// Tapping the current row keeps its highlight.
					if(previousActiveItemIndex != -1 && previousActiveItemIndex != itemIndex)
					{
						m_docListFragment.MarkCurrentItem(previousActiveItemIndex, false);
					}
				}

				// CurrentItem is only assigned when the index really changes, which avoids a
				// redundant assignment.
				if (m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex != itemIndex)
				{
					m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PresenterItemList[itemIndex];
				}
			}

			StartDocHubActivityIfRequired ();
        }

        void OnHandleDocHubThumbnailClick ()
		{
            if(!m_doubleClickKiller.CanExecute()) { return; } // try to prevent the user from doing a double tap and enter two times in the Tagger, resulting in crash

            // Enters tagger mode only for an item whose extension is a match view model.
            IPresenterItem i = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            if (i == null) { return; }
            if (i.Extension == null) { return; }
            if ((i.Extension as IPresenterItemMatchViewModel) == null) { return; }

            ((RenmevikExpressApplication)Application).ApplicationController.EnterTaggerMode ((IPresenterItemMatch)i);
            
            // TaggerActivity opens only if EnterTaggerMode produced a tagger view model.
            if (((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.TaggerViewModel != null)
            {
                var taggerIntent = new Intent(this, typeof(TaggerActivity));
                StartActivity(taggerIntent);
            }
		}

        public void OnHandleCameraRollButtonClicked ()
		{
            // Without permission, the picker starts later from OnRequestPermissionsResult.
            if(ReadExternalStoragePermissionIsGranted())
            {
                StartVideoPicker();
            }           
        }

        private void StartVideoPicker()
        {
            ((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.OSVideoPicker.ToString());

            var intent = new Android.Content.Intent();
            intent.SetAction(Android.Content.Intent.ActionGetContent);
            intent.SetType("video/*");
            intent.AddCategory(Android.Content.Intent.CategoryOpenable);
            // The picker asks for openable video content and allows multiple selection, so the
            // result arrives in ClipData for several videos or in Data for one; OnActivityResult
            // handles both.
            intent.PutExtra(Android.Content.Intent.ExtraAllowMultiple, true);
			var chooser = Android.Content.Intent.CreateChooser(intent, EasyCaptureStrings.IDS_SELECT_VIDEO);
			StartActivityForResult(chooser, VIDEO_PICKER_CR_ACTIVITY_REQUEST_CODE);
        }


        public void OnHandleVideoCameraButtonClicked ()
        {
            // Without permission, capture starts later from OnRequestPermissionsResult.
            if(CameraPermissionIsGranted())
            {
				StartCapture();
            }
        }

        public void OnHandlerMoveToActionMenuItemClick()
        {
            var syncScheduler = SynchronizationScheduler.Instance;
            var myRenmevikSubscription = syncScheduler.myRenmevikSubscription;

            // A missing or invalid subscription opens the promo screen instead of the move dialog.
            if (myRenmevikSubscription == null || ! myRenmevikSubscription.IsValid)
            {
                //this starts the subscription activity
                Intent intent = new Intent(this, typeof (PromoMyRenmevikActivity));
                intent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE);
                intent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG);
                intent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.MoveToCloudCollectionMissingSubscription);
                StartActivity(intent);
            }
            else
            {
                // with subscription, show the MOVE TO dialog
                var newFragment = OrganizerCollListMoveToDialog.CreateDialog();
                var currentItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                // If the current item is not a match, the dialog is shown without one.
                if(currentItem is IPresenterItemMatch)
                {
                    newFragment.PresenterItemMatch = (IPresenterItemMatch)currentItem;
                }
                newFragment.Show(this.SupportFragmentManager, "OrganizerCollListMoveToDialog");
            }
        }

        public void OnHandleDocHubShareClick ()
		{
            IPresenterItem presenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            // Sharing is skipped only when there is no current item.
            if (presenterItem != null)
            {
                ShareItemHelper.ShareItem(this, presenterItem as IPresenterItemMatch);
            }
		}

        public void OnHandleDocListSynchroButtonClick()
        {
            var newFragment = SynchronizationStatusDialog.CreateDialog();
            newFragment.Show(this.SupportFragmentManager, "SynchronizationStatusDialog");
        }

        void OnHandleApplicationConfiguration(object sender, PropertyChangedEventArgs e)
        {
            // A change to AvailableSpaces can change the drawer entries and the options menu, so
            // both are rebuilt.
            if (e.PropertyName == "AvailableSpaces")
            {
                BuildDrawer(Resource.Id.navView);
                InvalidateOptionsMenu();
            }
        }

		IList<IPresenterItem> GetMainDocList ()
		{
			var organizerVM = m_appViewModel.LocalOrganizerViewModel;
            // Returns null while the organizer is inactive; DoChangeDocList passes that null on to
            // the list fragment.
            if (organizerVM.IsActive)
            {
                return organizerVM.BrowsingViewModel.PresenterItemListerViewModel.PresenterItemList;
            }
            return null;
		}

		string GetFileringCollectionName()
		{
            var browsingViewModel = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
            // Null at top level. OnCreate and OnOptionsItemSelected compare the result with null,
            // so a collection with an empty name still counts as filtered: the drawer is locked,
            // but no collection title is set.
            if (browsingViewModel.PresenterItemCollection != null)
            {
                return browsingViewModel.PresenterItemCollection.Name;
            }
			return null;
		}


        void BuildDrawer(int navViewIdInLayout)
        {
            // Rebuilds the whole drawer: menu, login header, and the branded channel list when
            // that menu is enabled. It does nothing if the layout has no view with this id.
            using (var navView = this.FindViewById(navViewIdInLayout) as Google.Android.Material.Navigation.NavigationView)
            {
                if (navView != null)
                {
                    NavigationHelpers.CreateLeftDrawerMenu(this, navView);
                    NavigationHelpers.UpdateNavigationDrawerHeader(navView, m_appViewModel.LoginViewModel);
                    if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu)
                    {
						NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(this, navViewIdInLayout, (BrandedNavigationController)((RenmevikExpressApplication)Application).ApplicationController.BrandedNavigationController);

                    }
                }
            }
        }
    }
}
