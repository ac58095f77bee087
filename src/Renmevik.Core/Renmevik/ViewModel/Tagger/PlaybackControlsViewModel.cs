using System.ComponentModel;
using Renmevik.Common;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The playback controls below the tagger's video follow the tagger: hidden in the sector
	/// editor, reduced to the thin timeline in full view and presentation, and the sector editor
	/// button edits the player's special sector when there is one. The requests go back to the
	/// tagger.
	/// </summary>
	public class PlaybackControlsViewModel : DisposableViewModelBase, IPlaybackControlsViewModel
	{
		private ITaggerViewModel m_taggerViewModel;
		private IVideoPlayerViewModel m_videoPlayerViewModel;

		private float m_staticToolbarHeight;
		private float m_staticTimecodeHeight;
		private float m_staticThinTimelineHeight;
		private float m_staticLargeTimelineHeight;

		public PlaybackControlsViewModel(ITaggerViewModel taggerViewModel)
		{
			m_taggerViewModel = taggerViewModel;
			m_taggerViewModel.PropertyChanged += TaggerViewModel_PropertyChanged;

			m_videoPlayerViewModel = taggerViewModel.VideoPlayerViewModel;
			m_videoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
		}

		protected override void DisposeDerived()
		{
			m_taggerViewModel.PropertyChanged -= TaggerViewModel_PropertyChanged;
			m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;

			base.DisposeDerived();
		}

		#region heights

		public float StaticToolbarHeight
		{
			get { return m_staticToolbarHeight; }
			set
			{
				m_staticToolbarHeight = value;
				RaisePropertyChanged("StaticToolbarHeight");
			}
		}

		public float StaticTimecodeHeight
		{
			get { return m_staticTimecodeHeight; }
			set
			{
				m_staticTimecodeHeight = value;
				RaisePropertyChanged("StaticTimecodeHeight");
			}
		}

		public float StaticThinTimelineHeight
		{
			get { return m_staticThinTimelineHeight; }
			set
			{
				m_staticThinTimelineHeight = value;
				RaisePropertyChanged("StaticThinTimelineHeight");
				RaisePropertyChanged("DynamicTimelineHeight");
			}
		}

		public float StaticLargeTimelineHeight
		{
			get { return m_staticLargeTimelineHeight; }
			set
			{
				m_staticLargeTimelineHeight = value;
				RaisePropertyChanged("StaticLargeTimelineHeight");
				RaisePropertyChanged("DynamicTimelineHeight");
			}
		}

		/// <summary>
		/// The large timeline holds the thin one at its bottom, so the timeline is as high as the
		/// larger of the two that is expanded.
		/// </summary>
		public float DynamicTimelineHeight
		{
			get
			{
				if (IsLargeTimelineExpanded)
					return m_staticLargeTimelineHeight;
				if (IsThinTimelineExpanded)
					return m_staticThinTimelineHeight;
				return 0;
			}
		}

		#endregion

		#region states

		public bool IsEditable
		{
			get { return m_taggerViewModel.IsEditable; }
		}

		/// <summary>
		/// The sector editor has toolbars of its own in place of the playback controls.
		/// </summary>
		public bool IsExpanded
		{
			get { return m_taggerViewModel.TaggerMode != TaggerMode.SectorEditor; }
		}

		/// <summary>
		/// Full view and presentation give the whole screen to the video: only the thin timeline
		/// stays.
		/// </summary>
		public bool IsToolbarExpanded
		{
			get { return IsExpanded && !m_taggerViewModel.IsFullView && !m_taggerViewModel.PresentationMode; }
		}

		public bool IsThinTimelineExpanded
		{
			get { return IsExpanded; }
		}

		public bool IsLargeTimelineExpanded
		{
			get { return IsToolbarExpanded; }
		}

		public SectorEditorButtonDisplayMode SectorEditorButtonDisplayMode
		{
			get { return m_videoPlayerViewModel.SpecialSector != null ? SectorEditorButtonDisplayMode.EditSector : SectorEditorButtonDisplayMode.AddSector; }
		}

		private void RaiseExpansionChanged()
		{
			RaisePropertyChanged("IsExpanded");
			RaisePropertyChanged("IsToolbarExpanded");
			RaisePropertyChanged("IsThinTimelineExpanded");
			RaisePropertyChanged("IsLargeTimelineExpanded");
			RaisePropertyChanged("DynamicTimelineHeight");
		}

		private void TaggerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsEditable"))
			{
				RaisePropertyChanged("IsEditable");
			}
			else if (BindableObject.IsProperty(sender, e, "TaggerMode") || BindableObject.IsProperty(sender, e, "IsFullView") || BindableObject.IsProperty(sender, e, "PresentationMode"))
			{
				RaiseExpansionChanged();
			}
		}

		private void VideoPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "SpecialSector"))
			{
				RaisePropertyChanged("SectorEditorButtonDisplayMode");
			}
		}

		#endregion

		#region requests

		public void RaiseTogglePlayPauseRequested()
		{
			m_taggerViewModel.TogglePlayPause();
		}

		/// <summary>
		/// The tagger enters the sector editor only on an editable document with a special sector.
		/// </summary>
		public void RaiseOpenSectorEditorRequested()
		{
			if (m_taggerViewModel.IsEditable)
				m_taggerViewModel.TaggerMode = TaggerMode.SectorEditor;
		}

		#endregion
	}
}
