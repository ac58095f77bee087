/*
 * Serves as the base for match navigator cells: a FrameLayout that holds a presenter item and the
 * view model derived from it, keeps the audio annotation player only weakly, and toggles audio
 * playback from an optional audio button. Derived classes supply selection and weak event
 * handling, assign m_audioButton, then call InitEventHandlers to wire the click. Detaching from
 * the window drops both the item and the player reference.
 */
using System;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Transitions;
using Android.Runtime;
using System.Windows;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    public abstract class MatchNavigatorItemViewBase : FrameLayout, IWeakEventListener
    {
        public MatchNavigatorItemViewBase(Context context) : base(context)
		{
            // Ids come from a shared counter and rise per instance built with a Context: the first
            // gets 0, the next 1. The JNI constructor leaves m_id at 0.
            m_id = g_nextId++;
        }
        protected MatchNavigatorItemViewBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnDetachedFromWindow()
        {
            // Clearing these keeps a detached cell from holding on to its item and the player.
            this.PresenterItem = null;
            this.AudioAnnotationPlayerAndRecorderViewModel = null;
            base.OnDetachedFromWindow();
        }

        protected void Initialize(View view)
		{
		}

        public abstract void OnCellSelected(bool selected);
        public abstract bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
        
        public virtual IPresenterItem PresenterItem
        {
            get
            {
                return m_presenterItem;
            }
            set
            {
                m_presenterItem = value;
                // The view model is the item's Extension when that implements
                // IPresenterItemViewModel, otherwise null, so it always follows the item.
                m_presenterItemViewModel = (m_presenterItem != null) ? m_presenterItem.Extension as IPresenterItemViewModel : null;
            }
        }

        public virtual IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
        {
            // Returns null when never set, when set to null, or when the held player has been
            // collected, so callers must check the result.
            get
            {
                IAudioAnnotationPlayerAndRecorderViewModel viewModel = null;
                if (m_weakAudioAnnotationPlayerAndRecorderViewModel != null)
                {
                    IAudioAnnotationPlayerAndRecorderViewModel tmpViewModel = null;
                    if (m_weakAudioAnnotationPlayerAndRecorderViewModel.TryGetTarget(out tmpViewModel))
                    {
                        viewModel = tmpViewModel;
                    }
                }
                return viewModel;
            }
            set
            {
                if (value != null)
                {
                    // Held weakly so this cell does not keep the player alive.
                    m_weakAudioAnnotationPlayerAndRecorderViewModel = new WeakReference<IAudioAnnotationPlayerAndRecorderViewModel>(value);
                }
                else
                {
                    m_weakAudioAnnotationPlayerAndRecorderViewModel = null;
                }
            }
        }

        public IPresenterItemViewModel PresenterItemViewModel
        {
            get { return m_presenterItemViewModel; }
        }

		public int Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

        public int InternalId
        {
            get { return m_id; }
        }

        public bool IsEditable
        {
            get { return m_isEditable; }
            set { m_isEditable = value; }
        }

		protected void InitEventHandlers()
		{
			// Does nothing unless a derived class assigned m_audioButton first. Calling it twice
			// attaches the click twice.
			if (m_audioButton != null)
			{
				// The click goes through a proxy built with this view. The static handler below
				// receives the view as sender and forwards to the instance method only when that
				// sender is non-null.
				EventProxy<MatchNavigatorItemViewBase, EventArgs> eventProxy = new EventProxy<MatchNavigatorItemViewBase, EventArgs>(this);
				eventProxy.Handle = OnAudioButtonClicked;
				m_audioButton.Click += eventProxy.HandleEvent;
			}
		}

        static void OnAudioButtonClicked(MatchNavigatorItemViewBase sender, object s, System.EventArgs args)
		{
			if (sender != null)
				sender.OnAudioButtonClicked(s, args);
		}

        public void OnAudioButtonClicked(System.Object sender, System.EventArgs e)
        {
            if (m_presenterItem == null)
            {
                return;
            }

            ToggleAudioPlayStop();
        }

        protected void UpdateAudioButton()
        {
        }

        protected void ToggleAudioPlayStop()
        {
            if (!CanToggleAudioPlayStop())
            {
                return;
            }

            IAudioAnnotationPlayerAndRecorderViewModel ipa = this.AudioAnnotationPlayerAndRecorderViewModel;
            if (ipa != null)
            {
                // Playback flips state: stop if playing, otherwise start. Nothing happens when no
                // player is reachable.
                if (ipa.IsPlaying)
                {
                    ipa.StopPlay();
                }
                else
                {
                    ipa.StartPlay();
                }
            }
        }

        protected bool CanToggleAudioPlayStop()
        {
            if (m_presenterItem == null)
            {
                return false;
            }

            // A match with more than one child is refused, e.g. a match with 2 children returns
            // false even if it carries audio.
            if (m_presenterItem is IPresenterItemMatch && m_presenterItem.GetChildCount() > 1)
            {
                return false;
            }

            IAnnotatableItem ai = m_presenterItem as IAnnotatableItem;
            // Otherwise toggling needs at least one audio comment on an annotatable item. Items
            // that are not annotatable return false.
            if ((ai != null) && (ai.AudioCommentList != null) && (ai.AudioCommentList.Count > 0))
            {
                return true;
            }
            return false;
        }

        protected IPresenterItem m_presenterItem = null;
        protected IPresenterItemViewModel m_presenterItemViewModel = null;

        protected bool m_isEditable = false;
		private int m_index = 0;

        private WeakReference<IAudioAnnotationPlayerAndRecorderViewModel> m_weakAudioAnnotationPlayerAndRecorderViewModel = null;

		protected ImageButton m_audioButton = null;

        private int m_id;

        private static int g_nextId = 0;
    }
}
