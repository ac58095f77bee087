/*
 * Checks an Android app against its product's version and service data and prompts the user to
 * update. Init waits for the network, then InitCustomerCare walks three phases, driven by
 * PropertyChanged events from the service repository and software-update singletons, until
 * IsInitialized becomes true. Only then do PromptForUpdate and CheckServiceCompatibility act.
 * Results come back through the CheckServiceCompatibilityCompleted and PromptForUpdateConfirmed
 * events and through AlertDialogs built on ActivityContext. The lifecycle callback keeps that
 * context pointed at the last resumed activity, so an open update prompt can be rebuilt there.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.ViewModel;
using Renmevik.VersionMgmt;
using Renmevik.Component.ReporterLib;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Renmevik.Application
{
	/// <summary>
	/// Activity lifecycle listener that hands the resumed activity to the customer care.
	/// </summary>
	public class CustomerCareActivityResumedCallback : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// Set once in the constructor; the callback only ever writes ActivityContext on it.
		/// </summary>
		private CustomerCare m_customerCare;
		public CustomerCareActivityResumedCallback (CustomerCare customerCare)
		{
			m_customerCare = Guard.ArgumentNull ("customerCare", customerCare);
		}

		#region IActivityLifecycleCallbacks implementation
		public void OnActivityCreated (Android.App.Activity activity, Android.OS.Bundle savedInstanceState)
		{
		}
		public void OnActivityDestroyed (Android.App.Activity activity)
		{
		}
		public void OnActivityPaused (Android.App.Activity activity)
		{
		}
		public void OnActivitySaveInstanceState (Android.App.Activity activity, Android.OS.Bundle outState)
		{
		}
		public void OnActivityStarted (Android.App.Activity activity)
		{
		}
		public void OnActivityStopped (Android.App.Activity activity)
		{
		}
		/// <summary>
		/// Only resume matters: it points the customer care at the foreground activity, and that
		/// can rebuild an open update prompt on it.
		/// </summary>
		public void OnActivityResumed (Android.App.Activity activity)
		{
			m_customerCare.ActivityContext = activity;
		}
		#endregion

	}

	/// <summary>
	/// Customer care.
	/// </summary>
	public class CustomerCare : BindableObject
	{
		private  ISoftwareUpdate m_softwareUpdate;
		private Renmevik.VersionMgmt.IServiceRepository m_serviceRepository;

		/// <summary>
		/// Snapshot of IsEndOfLife taken once in phase 3; a null value counts as false.
		/// </summary>
		private bool m_isEndOfLife;
		private  bool m_isInitialized;
		/// <summary>
		/// Set by Init and cleared when phase 3 finishes, on network loss or on a repository error,
		/// so those cases let Init run again.
		/// </summary>
		private bool m_isInitializing;
		/// <summary>
		/// Routes the next WebServicePropertiesRetrieved callback to the same-version dialog
		/// instead of the compatibility event; cleared when that dialog is shown.
		/// </summary>
		private bool m_isInCheckIsSameVersionCompatiblePrivate = false;

		/// <summary>
		/// Created lazily by whichever of CheckServiceCompatibility or the same-version check runs
		/// first, then reused with its handlers attached.
		/// </summary>
		private IWebServicePropertiesRetriever m_webServiceProperties;

		/// <summary>
		/// Customer care is usually a singleton. Since we have some messages to show the current implementation relies of an activity context to show the boxes.
		/// </summary>
		/// <param name="configuration">Configuration.</param>
		public CustomerCare (CustomerCareConfiguration configuration)
		{
			// Error dialogs during initialization are shown by default; clearing DoAlertOnInit
			// suppresses them.
			DoAlertOnInit = true;
			m_configuration = Guard.ArgumentNull ("configuration", configuration);
		}

		public CustomerCare (CustomerCareConfiguration configuration, Context activityContext) 
			: this (configuration)
		{
			// activityContext must be the Application object itself, because it is cast to
			// Android.App.Application to register the lifecycle callback; any other Context throws
			// InvalidCastException.
			ActivityContext  = Guard.ArgumentNull ("activityContext", activityContext);
			NetworkInformation.Instance.ActivityContext = activityContext;

			//pattern used to track last visible activity, well in our case the activity we're creating ... 
			//we're not asking for bg-monitoring capabilities!
			((Android.App.Application)activityContext).RegisterActivityLifecycleCallbacks (
				new CustomerCareActivityResumedCallback (this)
			);
		}

		private CustomerCareConfiguration m_configuration;

		private Context m_activityContext;
		/// <summary>
		/// Update prompt currently open; the ActivityContext setter rebuilds it on a new activity,
		/// and DoUpdateCancel drops it.
		/// </summary>
		private AlertDialog m_updateDialogBox;


		#region init

		/// <summary>
		/// Async Init : You don't need to call the usual: Init ().ContinueWith(....) since we're passing that to the 
		/// NetworkInformation.Instance class. Once you get back the NWAvailable Event the Customer Care cycle is Done and the
		/// PromptForUpdate and CheckServiceCompatibility events are ready to be subscribed to.
		/// </summary>
		public async void Init ()
		{
			// A second call while initialization is pending does nothing.
			if (m_isInitializing) 
			{
				return;
			}

			m_isInitializing = true;
			// Completes only once the task does; with no network, that waits for an
			// IsNetworkAvailable change.
			await InitAsync();
		}
		/// <summary>
		/// Static, so the no-connection confirm shows at most once across all instances until a
		/// successful start resets it to zero.
		/// </summary>
		private static int alertOnlyOnce = 0;

		private Task InitAsync ()
		{
			var tcs = new TaskCompletionSource<bool> ();

			// The returned task completes true when initialization starts and false when the
			// network is reported lost; Init does not use the value.
			if(NetworkInformation.Instance.IsNetworkAvailable)
			{
				// Initialization runs on a thread-pool task, so InitCustomerCare and any phases it
				// reaches synchronously run off the calling thread.
				Task.Factory.StartNew (() => {
					alertOnlyOnce = 0;

					Guid productCode = m_configuration.ProductCode;
					InitCustomerCare (productCode);
					tcs.TrySetResult (true);
				});
			}
			else
			{
				// The handler is never removed, so it reacts to every later availability change as
				// well.
				NetworkInformation.Instance.PropertyChanged += (sender, e) => 
				{
					if (IsProperty (sender, e, "IsNetworkAvailable")) {

						if (!NetworkInformation.Instance.IsNetworkAvailable) {
							// Clearing the flag lets a later Init get past its guard.
							m_isInitializing = false;

							// The confirm needs DoAlertOnInit, a UI handler and a dispatcher, and
							// only the first network loss since the last reset shows it.
							if (DoAlertOnInit && SystemUIHandler != null && Dispatcher != null && alertOnlyOnce == 0) 
							{
								/*
								 * The first time we open the app if something goes bad we'd like to be able 
								 * to show a no-connection confirm box.
								 */
								alertOnlyOnce++;
								Dispatcher.TimedInvoke (300, () => 
								{
									// A Confirmed answer retries Init; any other answer leaves the
									// app uninitialized until the network comes back.
									SystemUIHandler.UserExceptionConfirmed += (sender2, e2) => 
									{
										UserExceptionConfirmation confirmation = e2.Confirmation;
										if(confirmation == UserExceptionConfirmation.Confirmed) {
											Init();
										}
									};
									SystemUIHandler.ConfirmException (null);
								});
							}

							tcs.TrySetResult (false);
						} else {
							//the second time it will be shown when the NW comes back on.
							alertOnlyOnce = 0;
							// Network came back: the one-time alert is reset and initialization
							// starts.
							Guid productCode = m_configuration.ProductCode;
							InitCustomerCare (productCode);
							tcs.TrySetResult (true);
						}
					}
				};
			}
			return tcs.Task;
		}
		public ISystemUIHandler SystemUIHandler { get; set; }
		public bool DoAlertOnInit { get; set; }
		#endregion
		/// <summary>
		/// Gets a value indicating whether this instance is initialized.
		/// </summary>
		/// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
		public bool IsInitialized
		{
			get
			{
				return m_isInitialized;
			}
			private set
			{
				m_isInitialized = value;
				RaisePropertyChanged ("IsInitialized");
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current App instance is the latest public version.
		/// </summary>
		/// <value><c>true</c> if this instance is latest version; otherwise, <c>false</c>.</value>
		public bool IsLatestVersion {
			get 
			{ 
				// False until phase 2 has set m_softwareUpdate. Version orders by major, minor,
				// build, then revision, so 1.2 >= 1.1.5 is true.
				return m_softwareUpdate != null && m_configuration.CurrentVersion >= m_softwareUpdate.LatestVersion; 
			}
		}

		/// <summary>
		/// Activity context. You must set it before PromptForUpdate or CheckVesrionCompatibility, unless you passed 
		/// it in the constructor. <see cref="Renmevik.Application.CustomerCare"/> class.
		/// </summary>
		/// <value>The activity context.</value>
		public Context ActivityContext { 
			get
			{
				return m_activityContext;
			}
			set
			{
				m_activityContext = value;
				NetworkInformation.Instance.ActivityContext = m_activityContext;

				// An update prompt still referenced is dismissed and rebuilt on the new context,
				// so it follows the resumed activity.
				if (m_updateDialogBox != null) 
				{
					if (m_updateDialogBox.IsShowing) 
					{
						m_updateDialogBox.Dismiss ();
					}
					m_updateDialogBox = null;
					PromptForUpdatePrivate ();
				}
			}
		}
			
		public Renmevik.VersionMgmt.IServiceRepository ServiceRepository {
			get {
				return m_serviceRepository;
			}
		}

		public event EventHandler<EventArgs<bool>> CheckServiceCompatibilityCompleted;

		public event EventHandler<EventArgs<bool>> PromptForUpdateConfirmed;

		/// <summary>
		/// Checks the services compatibility with the current App instance ... notifies CheckServiceCompatibilityCompleted event.
		/// </summary>
		public void CheckServiceCompatibility()
		{
			// Before IsInitialized nothing is reported at all, so callers must wait for that
			// property to change.
			if(IsInitialized)
			{
				// For an end-of-life version, false is reported. The service check below
				// is then skipped.
				if(m_isEndOfLife)
				{
					if(CheckServiceCompatibilityCompleted != null)
					{
						CheckServiceCompatibilityCompleted (this, new EventArgs<bool> (false));
					}
					return;
				}

				/*
				 * Asks server for WebServiceProperties
				 */
				if(m_webServiceProperties == null)
				{
					
					// Handlers are attached once, when the retriever is first created.
					m_webServiceProperties = WebServicePropertiesRetriever.Create();
					m_webServiceProperties.WebServicePropertiesRetrieveError += 
						new WebServicePropertiesRetrieveErrorHandler (HandleWebServicePropertiesRetrieveError);
					m_webServiceProperties.WebServicePropertiesRetrieved += 
						new WebServicePropertiesRetrievedHandler(HandleWebServicePropertiesRetrieved);
				}

				// If the service version is not known yet, HandleWebServicePropertiesRetrieved
				// reports the result later.
				if(m_webServiceProperties.ServiceVersion != null)
				{
					CheckAndNotifyCompatibility();
				}
			}
		}

		/// <summary>
		/// Prompts the user for software/services upgrade ... notifies PromptForUpdateConfirmed event.
		/// </summary>
		public void PromptForUpdate()
		{
			if(IsInitialized)
			{
				// m_softwareUpdate is set in phase 2, before IsInitialized can be true. Version
				// equality compares every component, so 2.0 and 2.0.0 differ and fall through to
				// the update prompt.
				if(m_configuration.CurrentVersion == m_softwareUpdate.LatestVersion)
				{
					CheckIsSameVersionCompatiblePrivate();
					return;
				}	
				//ask user for download ...
				if (m_softwareUpdate.InstallerInfo != null) {
					//... if a new version is available.
					PromptForUpdatePrivate ();
				}
			}
		}

		/// <summary>
		/// Determines whether the services are compatible with current App version.
		/// </summary>
		/// <returns><c>true</c> if this this instance is services compatible with current App version; otherwise, <c>false</c>.</returns>
		private bool IsCompatible()
		{
			// Throws NotSupportedException when the retriever or either version is missing.
			if((m_webServiceProperties != null) 
				&& (m_webServiceProperties.ServiceVersion != null) 
				&& (m_webServiceProperties.ClientVersion != null)
			)
			{
				// Only the Major numbers are compared: service 3.x with client 4.x gives true, and
				// service 5.x with client 4.x gives false.
				bool isCompatible = m_webServiceProperties.ServiceVersion.Major <= m_webServiceProperties.ClientVersion.Major;
				return  isCompatible;
			}
			else
			{
				//We should never get here whenever we call the next two functions
				throw new NotSupportedException ();
			}
		}

		private void HandleWebServicePropertiesRetrieved (Version version, QueryToken queryToken)
		{
			// The flag set by CheckIsSameVersionCompatiblePrivate decides whether this result
			// feeds the same-version dialog or the compatibility event.
			if (m_isInCheckIsSameVersionCompatiblePrivate) {
				ShowSameVersionCompatible (IsCompatible ());
			} else {
				CheckAndNotifyCompatibility ();
			} 
		}

		private void HandleWebServicePropertiesRetrieveError (Exception exception)
		{
			// A retrieval failure is reported as incompatible.
			if(CheckServiceCompatibilityCompleted != null)
			{
				CheckServiceCompatibilityCompleted (this, new EventArgs<bool> (false));
			}
		}

		private void CheckAndNotifyCompatibility()
		{
			if(m_webServiceProperties.ServiceVersion != null){
				if(CheckServiceCompatibilityCompleted != null)
				{
					CheckServiceCompatibilityCompleted (this, 
						new EventArgs<bool> (IsCompatible ()));
				}
			}
		}
			
		private void CheckIsSameVersionCompatiblePrivate()
		{
			// Set before retrieval, so a later WebServicePropertiesRetrieved callback shows the
			// dialog rather than raising the compatibility event.
			m_isInCheckIsSameVersionCompatiblePrivate = true;
			if(m_webServiceProperties == null)
			{
				
				m_webServiceProperties = WebServicePropertiesRetriever.Create();
				m_webServiceProperties.WebServicePropertiesRetrieveError += 
					new WebServicePropertiesRetrieveErrorHandler (HandleWebServicePropertiesRetrieveError);
				m_webServiceProperties.WebServicePropertiesRetrieved += 
					new WebServicePropertiesRetrievedHandler(HandleWebServicePropertiesRetrieved);
			}

			if(m_webServiceProperties.ServiceVersion != null)
			{
				ShowSameVersionCompatible (IsCompatible ());
			}
		}

		private void ShowSameVersionCompatible(bool isCompatible)
		{

			// Cleared first, so later retrievals go back to the compatibility event.
			m_isInCheckIsSameVersionCompatiblePrivate =  false;

			// ActivityContext must already be set, because the dialog is built on it.
			var builder  = new AlertDialog.Builder (ActivityContext);

			if (isCompatible) {
				builder.SetMessage (m_configuration.UpToDateMessage);
			} else {
				builder.SetMessage (m_configuration.EndOfLifeMessage);
			}
			builder.SetCancelable (false);
			// OK goes through DoUpdateCancel, so closing this dialog raises
			// PromptForUpdateConfirmed with false.
			builder.SetPositiveButton (m_configuration.OkConfirm, DoUpdateCancel);
			AlertDialog dialog = builder.Create ();
			dialog.Show ();
		}

		private void PromptForUpdatePrivate()
		{
			if (m_softwareUpdate.InstallerInfo != null) {

				string message = m_configuration.NewAppVersionMessage;
				string confirmMessage = m_configuration.UpdateConfirm;
				// At end of life the button becomes ReadMoreConfirm, and the installer comment is
				// preferred over EndOfLifeMessage; a null IsEndOfLife counts as not end of life.
				if (m_softwareUpdate.IsEndOfLife.HasValue && m_softwareUpdate.IsEndOfLife.Value) 
				{
					confirmMessage = m_configuration.ReadMoreConfirm;

					if (!String.IsNullOrEmpty (m_softwareUpdate.InstallerInfo.Comment))
					{
						message = m_softwareUpdate.InstallerInfo.Comment;
					} 
					else 
					{
						message = m_configuration.EndOfLifeMessage;
					}
				}

				// With no web URI there is nothing to open, so the positive button is dropped and
				// only Cancel remains.
				if(m_softwareUpdate.InstallerInfo.WebInformationUri == null)
				{
					confirmMessage = null;
				}

				var builder = new AlertDialog.Builder(ActivityContext);
				builder.SetMessage (message);
				builder.SetCancelable(false);

				if(!String.IsNullOrEmpty(confirmMessage))
				{
					builder.SetPositiveButton (
						confirmMessage, new EventHandler<DialogClickEventArgs> (DoUpdateAction)
					);
				}

				builder.SetNegativeButton (
					m_configuration.CancelConfirm, new EventHandler<DialogClickEventArgs>(DoUpdateCancel)
				);
				// Kept in m_updateDialogBox so the ActivityContext setter can rebuild it.
				m_updateDialogBox = builder.Create ();
				m_updateDialogBox.Show ();
			}
		}

		public void DoUpdateAction (object sender, DialogClickEventArgs e)
		{
			if(m_softwareUpdate.InstallerInfo.WebInformationUri != null)
			{
				//http://stackoverflow.com/questions/176852/how-to-launch-another-activitys-taskstack-in-android-easily

				Intent i2 = new Android.Content.Intent("android.intent.action.VIEW");
				// Opens the installer's web page through an ACTION_VIEW intent started on the
				// current activity context.
				i2.SetData(Android.Net.Uri.Parse(m_softwareUpdate.InstallerInfo.WebInformationUri.AbsoluteUri));
				ActivityContext.StartActivity(i2);

				// m_updateDialogBox stays set, so the next ActivityContext change, such as
				// resuming after the browser, shows the prompt again.
				if(PromptForUpdateConfirmed != null)
				{
					PromptForUpdateConfirmed (this, new EventArgs<bool> (true));
				}
			}
		}

		public void DoUpdateCancel (object sender, DialogClickEventArgs e)
		{
			// Dropping the reference stops the ActivityContext setter from rebuilding the prompt.
			// This is also the OK handler of the error and same-version dialogs, so those raise
			// false too.
			if (m_updateDialogBox != null) {
				m_updateDialogBox = null;
			}
			if(PromptForUpdateConfirmed != null)
			{
				PromptForUpdateConfirmed (this, new EventArgs<bool> (false));
			}
		}

		private void InitCustomerCare (Guid productCode)
		{
			// The product code is set on the manager before Instance is read.
			ServiceRepositoryManager.ProductCode = productCode;
			m_serviceRepository = ServiceRepositoryManager.Instance;
			m_serviceRepository.ComponentLogger = ViewModelBase.SystemUIHandlerStatic;
			// Removing before adding keeps exactly one subscription when initialization runs again
			// after a retry.
			m_serviceRepository.PropertyChanged -= ServiceRepository_PropertyChanged;
			m_serviceRepository.PropertyChanged += ServiceRepository_PropertyChanged;

			// If the endpoint is not known yet, the MobileDeviceServiceEndPoint change continues
			// the chain later.
			if(m_serviceRepository.MobileDeviceServiceEndPoint != null)
			{
				InitCustomerCarePhase1();
			}
		}

		/// <summary>
		/// Each flag makes its phase run at most once per instance. The flags are never cleared, so
		/// a repeated Init skips finished phases.
		/// </summary>
		private bool m_isInitCustomerCarePhase1;
		private bool m_isInitCustomerCarePhase2;
		private bool m_isInitCustomerCarePhase3;

		private void InitCustomerCarePhase1()
		{
			if(!m_isInitCustomerCarePhase1)
			{
				m_isInitCustomerCarePhase1 = true;

				// Points the shared WebServiceClient at the repository's mobile device endpoint.
				WebServiceClient.ServerBaseUrl = m_serviceRepository.MobileDeviceServiceEndPoint;

				if(m_serviceRepository.SoftwareUpdateServiceEndPoint != null)
				{
					InitCustomerCarePhase2();
				}
			}
		}

		private void InitCustomerCarePhase2()
		{
			if(!m_isInitCustomerCarePhase2)
			{
				m_isInitCustomerCarePhase2 = true;

				m_softwareUpdate = SoftwareUpdateManager.Instance;
				m_softwareUpdate.ComponentLogger = ViewModelBase.SystemUIHandlerStatic;
				// Added without a prior removal; the phase 2 flag keeps this to one subscription.
				m_softwareUpdate.PropertyChanged += SoftwareUpdate_PropertyChanged;

				if(m_softwareUpdate.LatestVersion != null)
				{
					InitCustomerCarePhase3();
				}
			}
		}

		private void InitCustomerCarePhase3()
		{
			if(!m_isInitCustomerCarePhase3)
			{
				m_isInitCustomerCarePhase3 = true;
				// Read once here; later changes to IsEndOfLife do not update m_isEndOfLife.
				m_isEndOfLife = m_softwareUpdate.IsEndOfLife.HasValue && m_softwareUpdate.IsEndOfLife.Value;
				m_isInitializing = false;
				IsInitialized = true;
			}
		}

		private void ServiceRepository_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "MobileDeviceServiceEndPoint")) 
			{
				InitCustomerCarePhase1 ();
			}
			else if (IsProperty (sender, e, "SoftwareUpdateServiceEndPoint")) 
			{
				InitCustomerCarePhase2 ();
			} 
			else if (IsProperty (sender, e, "IsRetrievingData")) 
			{
				// Acts only when a fetch has finished and left an error behind.
				if(!m_serviceRepository.IsRetrievingData && m_serviceRepository.Error != null)
				{
					string message = m_configuration.ConnectionErrorMessage;

					// A NotSupportedException from the repository replaces the configured text
					// with a fixed product-code message.
					if (m_serviceRepository.Error is NotSupportedException) 
					{
						message = "Wrong product code for CustomerCare";
					}

					if (DoAlertOnInit) 
					{
						var builder = new AlertDialog.Builder (
							ActivityContext
						);
						builder.SetMessage (message);
						builder.SetCancelable (false);

						builder.SetPositiveButton (
							m_configuration.OkConfirm, new EventHandler<DialogClickEventArgs> (DoUpdateCancel)
						);

						AlertDialog dialog = builder.Create ();
						dialog.Show ();
					}
					// Reports incompatibility, and clearing m_isInitializing lets Init start
					// again.
					if (CheckServiceCompatibilityCompleted != null) 
					{
						CheckServiceCompatibilityCompleted (this, new EventArgs<bool> (false));
					}

					m_isInitializing = false;
				}
			}
		}

		private void SoftwareUpdate_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(IsProperty (sender, e, "LatestVersion"))
			{
				InitCustomerCarePhase3();
			}
			else if(IsProperty (sender, e, "IsRetrievingData"))
			{
				// Unlike a repository error, this raises no event and leaves m_isInitializing set.
				if(!m_softwareUpdate.IsRetrievingData && m_softwareUpdate.Error != null)
				{
					if (DoAlertOnInit) 
					{
						string message = m_configuration.ConnectionErrorMessage;
						var builder = new AlertDialog.Builder (
							ActivityContext
						);
						builder.SetMessage (message);
						builder.SetCancelable (false);

						builder.SetPositiveButton (
							m_configuration.OkConfirm, new EventHandler<DialogClickEventArgs> (DoUpdateCancel)
						);

						AlertDialog dialog = builder.Create ();
						dialog.Show ();
					}
				}
			}
			else if (IsProperty (sender, e, "InstallerInfo")) 
			{
				// A new InstallerInfo prompts right away, whether or not IsInitialized is true;
				// PromptForUpdatePrivate ignores a null value.
				PromptForUpdatePrivate ();
			}
		}
	}
}
