using System;
using System.ComponentModel;
using System.Linq;

using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Renmevik.Common;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;
using Renmevik.Windows.Input;

using TaggerBase;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// A fragment representing a tagger.
	/// </summary>
	public class TaggerFragment : AndroidX.Fragment.App.Fragment
	{
		#region 1 Members

		/// <summary>
		/// The ViewModel.
		/// </summary>
		ITaggerViewModel m_taggerViewModel;

		/// <summary>
		/// The TaggerViewModelConfiguration.
		/// </summary>
		TaggerViewModelConfiguration m_taggerViewModelConfiguration;		

		/// <summary>
		/// The view model for screen recording.
		/// </summary>
		IScreenRecorderViewModel m_screenRecorderViewModel;

		/// <summary>
		/// The fragment view.
		/// </summary>
		View m_fragmentView;

		/// <summary>
		/// The tagger view.
		/// </summary>
		TaggerView m_taggerView;

		#endregion

		#region 2 Constructions

		/// <summary>
		/// Initializes a new instance of the <see cref="TaggerFragment"/> class.
		/// </summary>
		public TaggerFragment() : base()
        {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TaggerFragment"/> class.
		/// </summary>
		/// <param name="javaReference">Java reference.</param>
		/// <param name="transfer">Transfer.</param>
		protected TaggerFragment(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

		#endregion

		#region 3 Event Handlers

		/// <summary>
		/// This function is called to do initial creation of the fragment.
		/// </summary>
		/// <param name="savedInstanceState">The saved instance state.</param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Creates the view for the fragment's UI.
		/// </summary>
		/// <returns>The create view.</returns>
		/// <param name="inflater">Inflater.</param>
		/// <param name="container">Container.</param>
		/// <param name="savedInstanceState">Saved instance state.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The layout is inflated without a parent, so layout parameters from the container are
			// not applied to the root view.
			m_fragmentView = inflater.Inflate(Resource.Layout.TaggerFragment, null);
			m_taggerView = m_fragmentView.FindViewById<TaggerView>(Resource.Id.taggerView);
			// The tagger view is initialized here, after it is found in the inflated layout and
			// before any models are connected in OnStart.
			m_taggerView.InitializeLate();
			return m_fragmentView;
		}

		/// <summary>
		/// Locks the activity to either landscape direction while a screen recording runs and hands
		/// orientation back to the system otherwise. It reads Activity, so it must only run while
		/// the fragment is attached.
		/// </summary>
		public void CheckScreenOrientationLock()
		{
			if ((m_screenRecorderViewModel != null) && (m_screenRecorderViewModel.IsInRecording))
			{
				Activity.RequestedOrientation = ScreenOrientation.SensorLandscape;
			}
			else
			{
				Activity.RequestedOrientation = ScreenOrientation.Unspecified;
			}
		}

		/// <summary>
		/// Called when the fragment is visible to the user. This is generally
		/// tied to <see cref="M:Android.App.Activity.OnStart" /> of the containing
		/// Activity's lifecycle.
		/// </summary>
		public override void OnStart()
		{
			// First call the base class to start the activity
			base.OnStart();
			
			// Connect the ViewModel
			ConnectSubViewModels(true);

			// These handlers must be set
			// by InteractionController
			RegisterUIEventHandlers(true);
		}

		/// <summary>
		/// Called when the fragment is no longer started.  This is generally
		/// tied to <see cref="M:Android.App.Activity.OnStop" /> of the containing
		/// Activity's lifecycle.
		/// </summary>
		public override void OnStop()
		{
            // Handlers are unregistered before the models are disconnected, the reverse of the
            // order in OnStart, so no view event is handled while the view has no models.
            base.OnStop();

			// Unregister handlers that handle
			// events directly on the view
			RegisterUIEventHandlers(false);

			// Disconnect the ViewModel
			ConnectSubViewModels(false);
        }

		/// <summary>
		/// Called when the fragment is no longer in use.
		/// </summary>
		public override void OnDestroy()
		{
			if (m_screenRecorderViewModel != null)
				m_screenRecorderViewModel.PropertyChanged -= OnScreenRecorderViewModelPropertyChanged;

			base.OnDestroy();
		}

		#endregion

		#region 4 Helper

		/// <summary>
		/// Connects the sub ViewModels with the respective views when
		/// registering event handlers.
		/// </summary>
		/// <param name="register">If set to <c>true</c> the ViewModels are connected with the views.</param>
		private void ConnectSubViewModels(bool register)
		{
			if (register)
			{
				// The models are read from the fields at start time, so models assigned through
				// the properties while the fragment is stopped only reach the view on the next
				// OnStart.
				m_taggerView.TaggerViewModel = m_taggerViewModel;
				m_taggerView.BindCommands(m_taggerViewModel);
				m_taggerView.TaggerViewModelConfiguration = m_taggerViewModelConfiguration;
				m_taggerView.ScreenRecorderViewModel = m_screenRecorderViewModel;
			}
			else
			{
				// Clearing the view's references while stopped keeps the view from acting on the
				// models between OnStop and the next OnStart.
				m_taggerView.UnBindCommands(m_taggerView.TaggerViewModel);
				m_taggerView.TaggerViewModel = null;
				m_taggerView.TaggerViewModelConfiguration = null;
				m_taggerView.ScreenRecorderViewModel = null;
			}
		}

		/// <summary>
		/// Registers the UI event handlers.
		/// </summary>
		/// <param name="register">If set to <c>true</c> the event handlers are registered.</param>
		void RegisterUIEventHandlers(bool register)
		{
			m_taggerView.RegisterUIEventHandlers(register);
		}

		/// <summary>
		/// Gets or sets the TaggerViewModel.
		/// </summary>
		/// <value>The TaggerViewModel.</value>
		public ITaggerViewModel TaggerViewModel
		{
			get { return m_taggerViewModel; }
			set { m_taggerViewModel = value; }
		}

		/// <summary>
		/// Gets or sets the TaggerViewModelConfiguration.
		/// </summary>
		/// <value>The TaggerViewModelConfiguration.</value>
		public TaggerViewModelConfiguration TaggerViewModelConfiguration
		{
			get { return m_taggerViewModelConfiguration; }
			set { m_taggerViewModelConfiguration = value; }
		}

		/// <summary>
		/// Gets or sets the screen recorder view model.
		/// </summary>
		/// <value>The screen recorder view model.</value>
		public IScreenRecorderViewModel ScreenRecorderViewModel
		{
			get { return m_screenRecorderViewModel; }
			set 
			{ 
				// The handler is removed from the previous model before the field is replaced, so
				// a replaced model no longer drives the orientation lock of this fragment.
				// Assigning the same instance again removes and re-adds the handler, leaving it
				// subscribed once.
				if (m_screenRecorderViewModel != null)
					m_screenRecorderViewModel.PropertyChanged -= OnScreenRecorderViewModelPropertyChanged;

				m_screenRecorderViewModel = value;
				
				if (m_screenRecorderViewModel != null)
					m_screenRecorderViewModel.PropertyChanged += OnScreenRecorderViewModelPropertyChanged;
			}
		}

		/// <summary>
		/// Called when the ScreenRecorderViewModel has a property changed.
		/// </summary>
		/// <param name="sender">This is the sender of the event.</param>
		/// <param name="e">This contains the property changed event parameters.</param>
		void OnScreenRecorderViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Activity == null)
				return;

			// Other property changes of the screen recorder model are ignored here.
			if (BindableObject.IsProperty(sender, e, nameof(IScreenRecorderViewModel.IsInRecording)))
			{
				// Only a change of IsInRecording re-evaluates the lock, so the orientation follows
				// the recording state both when it starts and when it ends.
				CheckScreenOrientationLock();
			}
		}


		/// <summary>
		/// Gets the TaggerView.
		/// </summary>
		/// <value>The TaggerView.</value>
		public TaggerView TaggerView
		{
			get { return m_taggerView; }
		}

		/// <summary>
		/// Closes the split screen and reopens the match if the export is finished.
		/// </summary>
		public void CloseSplitscreenAndReopenMatchIfExportFinished()
		{
			// Requires OnCreateView to have run, since the tagger view is only set there; the same
			// holds for UpdateView.
			m_taggerView.CloseSplitscreenAndReopenMatchIfExportFinished();
		}

		/// <summary>
		/// Updates the view from the view model.
		/// </summary>
		public void UpdateView()
		{
			m_taggerView.UpdateView();
		}

		#endregion
	}
}
