using System;

using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;

using Renmevik.Application.EasyCaptureBase;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// The tagger screen, started once ApplicationController.EnterTaggerMode has set the tagger
	/// view model. It hosts one TaggerFragment in its content frame, hands it the application's
	/// tagger, configuration and screen recorder, keeps the player's place in a
	/// TaggerActivityState while it is paused, and leaves tagger mode when it finishes.
	/// </summary>
	[Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan, ResizeableActivity = true)]
	public class TaggerActivity : AppCompatActivity
	{
		private const string TAGGER_FRAGMENT_TAG = "TaggerFragment";

		private ApplicationViewModel m_appViewModel;
		private TaggerFragment m_taggerFragment;
		private TaggerActivityState m_state = new TaggerActivityState();

		public TaggerActivity()
		{
		}

		protected TaggerActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var application = this.Application as RenmevikExpressApplication;
			m_appViewModel = application.ApplicationController.ApplicationViewModel;

			// After a configuration change the fragment manager restores the fragment itself, so
			// reuse it instead of adding a second one into the content frame.
			AndroidX.Fragment.App.Fragment fragment = this.SupportFragmentManager.FindFragmentByTag(TAGGER_FRAGMENT_TAG);
			if (fragment is TaggerFragment)
				m_taggerFragment = (TaggerFragment)fragment;
			else
			{
				m_taggerFragment = new TaggerFragment();
				var tran = this.SupportFragmentManager.BeginTransaction();
				tran.Add(Android.Resource.Id.Content, m_taggerFragment, TAGGER_FRAGMENT_TAG);
				tran.Commit();
			}

			// The fragment reads these when it starts.
			m_taggerFragment.TaggerViewModel = m_appViewModel.TaggerViewModel;
			m_taggerFragment.TaggerViewModelConfiguration = m_appViewModel.TaggerViewModelConfiguration;
			m_taggerFragment.ScreenRecorderViewModel = m_appViewModel.ScreenRecorderViewModel;
		}

		protected override void OnResume()
		{
			base.OnResume();

			RestoreState();
			m_taggerFragment.CheckScreenOrientationLock();
			// Coming back from sharing an exported composition returns to the match.
			m_taggerFragment.CloseSplitscreenAndReopenMatchIfExportFinished();
			m_taggerFragment.UpdateView();
		}

		protected override void OnPause()
		{
			SaveState();
			base.OnPause();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Only a finished screen leaves tagger mode; one destroyed for a configuration change
			// is created again with the same tagger.
			if (IsFinishing)
			{
				((RenmevikExpressApplication)this.Application).ApplicationController.LeaveTaggerMode();
			}

			m_taggerFragment = null;
			m_appViewModel = null;
		}

		/// <summary>
		/// Keeps the tagger's mode and the player's section, special sector and position.
		/// </summary>
		private void SaveState()
		{
			ITaggerViewModel taggerViewModel = m_appViewModel.TaggerViewModel;
			if (taggerViewModel == null || taggerViewModel.VideoPlayerViewModel == null)
				return;

			IVideoPlayerViewModel videoPlayerViewModel = taggerViewModel.VideoPlayerViewModel;
			m_state.TaggerMode = taggerViewModel.TaggerMode;
			m_state.Section = videoPlayerViewModel.CurrentSection;
			m_state.SpecialSector = videoPlayerViewModel.SpecialSector;
			m_state.VideoPosition = videoPlayerViewModel.VideoPosition;
		}

		/// <summary>
		/// Puts the tagger and the player back where SaveState left them; nothing is restored
		/// before the first pause, while VideoPosition is still long.MinValue.
		/// </summary>
		private void RestoreState()
		{
			ITaggerViewModel taggerViewModel = m_appViewModel.TaggerViewModel;
			if (m_state.VideoPosition == long.MinValue || taggerViewModel == null || taggerViewModel.VideoPlayerViewModel == null)
				return;

			IVideoPlayerViewModel videoPlayerViewModel = taggerViewModel.VideoPlayerViewModel;
			taggerViewModel.TaggerMode = m_state.TaggerMode;
			if (m_state.Section != null && m_state.Section != videoPlayerViewModel.CurrentSection)
				videoPlayerViewModel.GotoSection(m_state.Section, PlayModeEnum.Pause);
			if (m_state.SpecialSector != null)
				videoPlayerViewModel.SetSpecialSector(m_state.SpecialSector, false, false);
			videoPlayerViewModel.SetVideoPosition(m_state.VideoPosition, SetPositionPlayMode.Keep);
		}
	}
}
