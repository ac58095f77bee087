/*
 * Shows a small toolbar with a play-all toggle and a pause-at-stillshots toggle, fed by a tagger
 * view model and two of its child view models. Assigning TaggerViewModel moves PropertyChanged
 * subscriptions to the new tagger, its VideoPlayerViewModel and its
 * PresenterItemNavigatorViewModel. Each relevant notification redraws one button's icon and
 * visibility, then the container's visibility. Buttons appear only on a small device held upright
 * and only when their feature applies, and the container collapses when neither is shown. Clicks
 * flip state on the view models, and the icons follow through the same notifications.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.ViewModel.Tagger;
using Java.Util;

namespace Renmevik.Application.EasyCapture.Tagger.MatchNavigator
{
	public class MatchNavigatorToolbar : LinearLayout
	{
		private LinearLayout m_navigatorToolbarContainer;
		private ImageButton m_playAllButton;
		private ImageButton m_pauseAtStillshotsButton;

		private ITaggerViewModel m_taggerViewModel;
		private bool m_isDeviceHorizontal;

		/// <summary>
		/// Setting this does not redraw the buttons; they are first drawn when IsDeviceHorizontal
		/// is set or a watched property changes, so assign the view model before
		/// IsDeviceHorizontal. Child view models that are null at assignment are simply not
		/// watched.
		/// </summary>
		public ITaggerViewModel TaggerViewModel
		{
			get => m_taggerViewModel;
			set
			{
				if (m_taggerViewModel != null)
				{
					if (m_taggerViewModel.VideoPlayerViewModel != null)
						m_taggerViewModel.VideoPlayerViewModel.PropertyChanged -= OnVideoPlayerViewModelPropertyChanged;
					if (m_taggerViewModel.PresenterItemNavigatorViewModel != null)
						m_taggerViewModel.PresenterItemNavigatorViewModel.PropertyChanged -= OnPresenterItemNavigatorViewModelPropertyChanged;
					m_taggerViewModel.PropertyChanged -= OnTaggerViewModelPropertyChanged;
				}

				m_taggerViewModel = value;

				if (m_taggerViewModel != null)
				{
					if (m_taggerViewModel.VideoPlayerViewModel != null)
						m_taggerViewModel.VideoPlayerViewModel.PropertyChanged += OnVideoPlayerViewModelPropertyChanged;
					if (m_taggerViewModel.PresenterItemNavigatorViewModel != null)
						m_taggerViewModel.PresenterItemNavigatorViewModel.PropertyChanged += OnPresenterItemNavigatorViewModelPropertyChanged;
					m_taggerViewModel.PropertyChanged += OnTaggerViewModelPropertyChanged;
				}
			}
		}

		public bool IsDeviceHorizontal
		{
			set
			{
				m_isDeviceHorizontal = value;

				// The order matters: UpdateVisibility reads the Visibility that the two button
				// updates have just set.
				UpdatePlayEventsButton();
				UpdatePauseAtStillshotButton();
				UpdateVisibility();
			}
		}

		/// <summary>
		/// These four flags fall back to false when the tagger or the child view model they need is
		/// missing, so the buttons hide instead of throwing.
		/// </summary>
		public bool CanMultiplay => m_taggerViewModel != null
											&& m_taggerViewModel.VideoPlayerViewModel != null
											&& m_taggerViewModel.VideoPlayerViewModel.CanMultiPlay;

		public bool IsMultiplay => m_taggerViewModel != null
											&& m_taggerViewModel.VideoPlayerViewModel != null
											&& m_taggerViewModel.VideoPlayerViewModel.IsMultiPlay;

		public bool HasStillshots => m_taggerViewModel != null
											&& m_taggerViewModel.PresenterItemNavigatorViewModel != null
											&& m_taggerViewModel.PresenterItemNavigatorViewModel.HasStillshots;

		public bool PauseOnKeyPosition => m_taggerViewModel != null
											&& m_taggerViewModel.PauseOnKeyPosition;

		/// <summary>
		/// Compares against nameof(HasStillshots), the string "HasStillshots", so it relies on the
		/// navigator view model's property having that same name.
		/// </summary>
		private void OnPresenterItemNavigatorViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, nameof(HasStillshots)))
			{
				UpdatePauseAtStillshotButton();
				UpdateVisibility();
			}
		}

		/// <summary>
		/// nameof(PauseOnKeyPosition) yields "PauseOnKeyPosition", which must match the tagger's
		/// property name for this to fire.
		/// </summary>
		private void OnTaggerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, nameof(PauseOnKeyPosition)))
			{
				UpdatePauseAtStillshotButton();
				UpdateVisibility();
			}
		}

		private void OnVideoPlayerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// nameof is resolved at compile time to "IsMultiPlay" and "CanMultiPlay", so no
			// possibly null view model is touched here. Either change redraws the play-all button
			// because its icon follows IsMultiPlay and its visibility follows CanMultiPlay.
			if (BindableObject.IsProperty(sender, e, nameof(m_taggerViewModel.VideoPlayerViewModel.IsMultiPlay))
					|| BindableObject.IsProperty(sender, e, nameof(m_taggerViewModel.VideoPlayerViewModel.CanMultiPlay)))
			{
				UpdatePlayEventsButton();
				UpdateVisibility();
			}
		}

		public MatchNavigatorToolbar(Context context) : base(context) { Initialize(context); }

		public MatchNavigatorToolbar(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(context); }

		/// <summary>
		/// Inflates the MatchNavigatorToolbar layout into this view and keeps the container and
		/// both buttons. Click handlers are not attached here but by RegisterUIEventHandlers(true).
		/// </summary>
		protected void Initialize(Context context)
		{
			using var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			var view = layoutInflater.Inflate(Resource.Layout.MatchNavigatorToolbar, this);
			if (view != null)
			{
				m_navigatorToolbarContainer = view.FindViewById<LinearLayout>(Resource.Id.presenter_navigator_toolbar_container);
				m_playAllButton = view.FindViewById<ImageButton>(Resource.Id.presenter_navigator_toggle_playall_button);
				m_pauseAtStillshotsButton = view.FindViewById<ImageButton>(Resource.Id.presenter_navigator_toggle_pause_button);
			}
		}

		/// <summary>
		/// The container shows when at least one button does. For example, on a small upright
		/// device with CanMultiPlay false and HasStillshots true, play-all is Gone and pause is
		/// Visible, so the container is Visible.
		/// </summary>
		public void UpdateVisibility()
		{
			bool visible = false;
			visible |= m_playAllButton.Visibility == ViewStates.Visible;
			visible |= m_pauseAtStillshotsButton.Visibility == ViewStates.Visible;

			m_navigatorToolbarContainer.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Shows the "off" icon while multiplay runs and the plain one otherwise. The button is
		/// shown only when the toolbar may display and CanMultiplay holds; the method returns the
		/// visibility it set.
		/// </summary>
		private bool UpdatePlayEventsButton()
		{
			Drawable imageDrawable;
			if (IsMultiplay)
				imageDrawable = UIHelper.GetDrawable(Context, Resource.Drawable.presenternavigatorstillshotfindoff);
			else
			{
				imageDrawable = UIHelper.GetDrawable(this.Context, Resource.Drawable.presenternavigatorstillshotfind);
			}

			m_playAllButton.SetImageDrawable(imageDrawable);

			bool visible = ShouldDisplayNavigatorToolbar() && CanMultiplay;
			m_playAllButton.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;

			return visible;
		}

		/// <summary>
		/// The icon follows PauseOnKeyPosition (on or off); visibility requires the toolbar to be
		/// allowed and HasStillshots to hold.
		/// </summary>
		private bool UpdatePauseAtStillshotButton()
		{
			Drawable imageDrawable;
			if (PauseOnKeyPosition)
				imageDrawable = UIHelper.GetDrawable(this.Context, Resource.Drawable.presenternavigatorpauseon);
			else
			{
				imageDrawable = UIHelper.GetDrawable(this.Context, Resource.Drawable.presenternavigatorpauseoff);
			}
			m_pauseAtStillshotsButton.SetImageDrawable(imageDrawable);

			bool visible = ShouldDisplayNavigatorToolbar() && HasStillshots;
			m_pauseAtStillshotsButton.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;

			return visible;
		}

		/// <summary>
		/// True only for a small device that is not horizontal; with no tagger it is false, which
		/// hides both buttons.
		/// </summary>
		private bool ShouldDisplayNavigatorToolbar() => m_taggerViewModel != null && m_taggerViewModel.IsSmallDevice && !m_isDeviceHorizontal;

		protected override void Dispose(bool disposing)
		{
			// TaggerViewModel is cleared only on explicit disposal, which removes all three
			// subscriptions; the buttons are released either way.
			if (disposing) TaggerViewModel = null;
			if (m_playAllButton != null) { m_playAllButton.Dispose(); m_playAllButton = null; }
			if (m_pauseAtStillshotsButton != null) { m_pauseAtStillshotsButton.Dispose(); m_pauseAtStillshotsButton = null; }

			base.Dispose(disposing);
		}

		private void RegisterUIEventListeners()
		{
			if (m_pauseAtStillshotsButton != null) m_pauseAtStillshotsButton.Click += TogglePauseAtStillshotButton_Click;
			if (m_playAllButton != null) m_playAllButton.Click += TogglePlayEventsButton_Click;
		}

		private void UnRegisterUIEventListeners()
		{
			if (m_pauseAtStillshotsButton != null) m_pauseAtStillshotsButton.Click -= TogglePauseAtStillshotButton_Click;
			if (m_playAllButton != null) m_playAllButton.Click -= TogglePlayEventsButton_Click;
		}

		/// <summary>
		/// Flips the tagger's flag; the icon changes once the tagger raises PropertyChanged for
		/// PauseOnKeyPosition.
		/// </summary>
		public void TogglePauseAtStillshotButton_Click(object sender, EventArgs e)
		{
			if (m_taggerViewModel == null)
				return;
			m_taggerViewModel.PauseOnKeyPosition = !m_taggerViewModel.PauseOnKeyPosition;
		}

		public void TogglePlayEventsButton_Click(object sender, EventArgs e)
		{
			if (m_taggerViewModel == null
				|| m_taggerViewModel.VideoPlayerViewModel == null)
				return;

			// Turning multiplay off also pauses playback, while turning it on goes through the
			// tagger's PlayAllSectors(true) instead of setting IsMultiPlay directly.
			if (m_taggerViewModel.VideoPlayerViewModel.IsMultiPlay)
			{
				m_taggerViewModel.VideoPlayerViewModel.IsMultiPlay = false;
				m_taggerViewModel.VideoPlayerViewModel.Pause();
			}
			else
			{
				m_taggerViewModel.PlayAllSectors(true);
			}
		}

		/// <summary>
		/// The only outside entry point for attaching or removing click handlers. Pair a true call
		/// with a false one, since each true call adds the handlers again.
		/// </summary>
		internal void RegisterUIEventHandlers(bool register)
		{
			if (register)
				RegisterUIEventListeners();
			else
				UnRegisterUIEventListeners();
		}
	}
}
