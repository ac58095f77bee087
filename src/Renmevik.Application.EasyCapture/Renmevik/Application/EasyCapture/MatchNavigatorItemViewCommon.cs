/*
 * Navigator rows built on the base row bind three sources through weak PropertyChanged listeners:
 * the presenter item (Name, Description, KeywordList), its view model (IsSelected) and the shared
 * audio view model (IsPlaying, IsPlayingEnabled). Each property setter removes the listeners on
 * the old object, stores the new one and adds listeners again, and ReceiveWeakEvent turns the
 * tracked changes into calls to the subclass's ViewModelToView. Initialize must run before
 * InitEventHandlers, since the handlers attach to the views it looks up. Clicks reach instance
 * methods through EventProxy and static forwarders, and lead to selection, the info editor command
 * or ReplayPresenterItem. UpdateRest and UpdateKeywords are refresh helpers for subclasses.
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
using Renmevik.Model.Presenter;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Tagger;
using Renmevik.Common;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Adds name, description, keyword and replay handling to the base row, and keeps weak property
    /// listeners in step with the bound item and view models.
    /// </summary>
    public abstract class MatchNavigatorItemViewCommon : MatchNavigatorItemViewBase
	{
		public MatchNavigatorItemViewCommon(Context context) : base(context)
		{
        }
        protected MatchNavigatorItemViewCommon (IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Subclasses copy the bound state into their views here. It runs from the dispatcher after
        /// a rebind and directly from ReceiveWeakEvent on each tracked change.
        /// </summary>
        protected abstract void ViewModelToView();
        protected abstract void ReplayPresenterItem();

		/// <summary>
		/// Looks up the shared row controls by layout id and gives the keyword grid its own
		/// adapter. UpdateRest and UpdateKeywords use these fields without null checks, so they
		/// need this call first.
		/// </summary>
		protected void Initialize(View view)
		{
			base.Initialize(view);

			m_descriptionCell = view.FindViewById<ViewGroup>(Resource.Id.matchNavigatorSceneItem_KeywordValueCell);
			m_keywordsCell = view.FindViewById<ViewGroup>(Resource.Id.matchNavigatorItemView_KeywordsCell);
			m_nameLabel = view.FindViewById<TextView>(Resource.Id.MatchNavigatorSceneItemView_NameLabel);
			m_descriptionLabel = view.FindViewById<TextView>(Resource.Id.matchNavigatorSceneItemView_KeywordValueLabel);
            m_durationLabel = view.FindViewById<TextView>(Resource.Id.MatchNavigatorSceneItemView_durationLabel);
			m_replayButton = view.FindViewById<ImageButton>(Resource.Id.MatchNavigatorSceneItemView_replayButton);
            m_keywordsGridView = view.FindViewById<GridView>(Resource.Id.matchNavigatorItemView_Keywords);
            m_keywordListAdapter = new MatchNavigatorKeywordListAdapter();
            m_keywordsGridView.Adapter = m_keywordListAdapter;

			// The labels also act as the tap targets for editing. These two fields let a larger
			// area be used as the target instead of the label itself.
			m_nameBgView = m_nameLabel;
            m_descriptionBgView = m_descriptionLabel;
        }

        public override IPresenterItem PresenterItem
        {
            get
            {
                return base.PresenterItem;
            }
            set
            {
                // Listeners on the old item must be removed before base.PresenterItem replaces the
                // fields. Otherwise a recycled row keeps reacting to an item it no longer shows.
                if (m_presenterItem != null)
                {
                    // These counters only track how many listener sets are active across all rows.
                    // Every Add must be matched by a Remove.
                    g_refCountPI--;
                    PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "Name");
                    PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "Description");
                    PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "KeywordList");
                }

                // The old view model is still in the field at this point, because
                // base.PresenterItem has not yet recomputed it.
                if (m_presenterItemViewModel != null)
                {
                    g_refCountVM--;
                    PropertyChangedEventManager.RemoveListener(m_presenterItemViewModel, this, "IsSelected");
                }

                // This also recomputes m_presenterItemViewModel, so the view model listeners below
                // attach to the new one.
                base.PresenterItem = value;

                // A null value adds nothing, so unbinding leaves the row with no item listeners
                // and the counter one lower.
                if (m_presenterItem != null)
                {
                    g_refCountPI++;
                    PropertyChangedEventManager.AddListener(m_presenterItem, this, "Name");
                    PropertyChangedEventManager.AddListener(m_presenterItem, this, "Description");
                    PropertyChangedEventManager.AddListener(m_presenterItem, this, "KeywordList");
                }

                if (m_presenterItemViewModel != null)
                {
                    g_refCountVM++;
                    PropertyChangedEventManager.AddListener(m_presenterItemViewModel, this, "IsSelected");
                }

                // When either the item or its view model is null, no refresh is queued and the
                // views keep what they showed last.
                if (m_presenterItem != null && m_presenterItemViewModel != null)
                {
                    // Deferred through the dispatcher, so the refresh runs after the adapter has
                    // finished setting IsEditable and Index in GetView.
                    ExtendedDispatcher.Dispatcher.BeginInvoke(ViewModelToView);
                }
            }
        }

        public override IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
        {
            get
            {
                return base.AudioAnnotationPlayerAndRecorderViewModel;
            }
            set
            {
                // Reads the old target through the weak reference. If it has already been
                // collected, its listeners cannot be removed here.
                IAudioAnnotationPlayerAndRecorderViewModel viewModel = this.AudioAnnotationPlayerAndRecorderViewModel;
                if (viewModel != null)
                {
                    PropertyChangedEventManager.RemoveListener(viewModel, this, "IsPlaying");
                    PropertyChangedEventManager.RemoveListener(viewModel, this, "IsPlayingEnabled");
                }

                // The base setter keeps only a weak reference, so the listeners below are added
                // through the strong value instead.
                base.AudioAnnotationPlayerAndRecorderViewModel = value;
                viewModel = value;

                if (viewModel != null)
                {
                    PropertyChangedEventManager.AddListener(viewModel, this, "IsPlaying");
                    PropertyChangedEventManager.AddListener(viewModel, this, "IsPlayingEnabled");
                }
            }
        }

        /// <summary>
        /// Dispatches on which bound object raised the event. Returns true for any sender this row
        /// tracks, even when the property is ignored.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            bool ret = false;

            // Events from any other manager type return false.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                // The senders are checked in order: the view model, then the item, then the audio
                // view model. The first match handles the event.
                if (sender != null && sender == m_presenterItemViewModel)
                {
                    // The cast to PropertyChangedEventArgs holds because only
                    // PropertyChangedEventManager events reach this branch.
                    if (BindableObject.IsProperty(sender, (PropertyChangedEventArgs)e, "IsSelected"))
                    {
                        ViewModelToView();
                    }
                    ret = true;
                }
                else if (sender != null && sender == m_presenterItem)
                {
                    if (BindableObject.IsProperty(sender, (PropertyChangedEventArgs)e, "Name") ||
                        BindableObject.IsProperty(sender, (PropertyChangedEventArgs)e, "Description"))
                    {
                        ViewModelToView();
                    }
                    else if (BindableObject.IsProperty(sender, (PropertyChangedEventArgs)e, "KeywordList"))
                    {
                        ViewModelToView();

                        // A keyword change on the selected item also refreshes the enclosing
                        // navigator, found by walking up the view parents.
                        if (!m_presenterItem.IsKeywordListNull && m_presenterItemViewModel.IsSelected)
                        {
                            // Only the nearest MatchNavigatorView ancestor is updated, and the
                            // break stops the walk once it is found.
                            for (Android.Views.IViewParent parent = this.Parent; parent != null; parent = parent.Parent)
                            {
                                if (parent is MatchNavigatorView)
                                {
                                    MatchNavigatorView matchNavigatorView = parent as MatchNavigatorView;
                                    // UpdateSelectedItem is queued rather than called, so it runs
                                    // after this change notification has returned.
                                    ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                                    {
                                        matchNavigatorView.UpdateSelectedItem();
                                    });
                                    break;
                                }
                            }
                        }
                    }

                    ret = true;
                }
                else if (sender != null && sender == this.AudioAnnotationPlayerAndRecorderViewModel)
                {
                    // This branch matches only while the weak reference still resolves; once the
                    // audio view model is collected, the event returns false. IsPlayingEnabled
                    // changes also land here but cause no refresh.
                    if (BindableObject.IsProperty(sender, (PropertyChangedEventArgs)e, "IsPlaying"))
                    {
                        ViewModelToView();
                    }
                    ret = true;
                }
            }

            return ret;
        }

		/// <summary>
		/// Needs the fields set by Initialize. Each call adds a new proxy to every Click event, so
		/// a second call would run each handler twice per tap.
		/// </summary>
		protected void InitEventHandlers()
        {
            // The base part wires the audio button.
            base.InitEventHandlers();

			if (m_replayButton != null)
            {
                EventProxy<MatchNavigatorItemViewCommon, EventArgs> eventProxy = new EventProxy<MatchNavigatorItemViewCommon, EventArgs>(this);
                eventProxy.Handle = OnReplayButtonClicked;
                m_replayButton.Click += eventProxy.HandleEvent;
            }

			// The null test is on the label, but the handler goes on m_nameBgView, which
			// Initialize sets to that same label.
			if (m_nameLabel != null)
			{
				EventProxy<MatchNavigatorItemViewCommon, EventArgs> eventProxy = new EventProxy<MatchNavigatorItemViewCommon, EventArgs>(this);
				eventProxy.Handle = OnNameLabelClicked;
				m_nameBgView.Click += eventProxy.HandleEvent;
			}

			if (m_descriptionLabel != null)
			{
				EventProxy<MatchNavigatorItemViewCommon, EventArgs> eventProxy = new EventProxy<MatchNavigatorItemViewCommon, EventArgs>(this);
				eventProxy.Handle = OnDescriptionLabelClicked;
				m_descriptionBgView.Click += eventProxy.HandleEvent;
			}
		}

        /// <summary>
        /// Static forwarder for the proxy. It receives the row held by the proxy as its first
        /// argument and passes the click on to the instance method.
        /// </summary>
        static void OnReplayButtonClicked(MatchNavigatorItemViewCommon sender, object s, EventArgs args)
		{
			if (sender != null)
				sender.OnReplayButtonClicked(s, args);
		}

		/// <summary>
		/// Does nothing until a presenter item is bound. After that, the subclass's
		/// ReplayPresenterItem handles the click.
		/// </summary>
		public void OnReplayButtonClicked(System.Object sender, System.EventArgs e)
		{
			if (m_presenterItem == null)
			{
				return;
			}

			ReplayPresenterItem();
		}

        static void OnNameLabelClicked(MatchNavigatorItemViewCommon sender, object s, EventArgs args)
		{
			if (sender != null)
				sender.OnNameLabelClicked(s, args);
		}

        public void OnNameLabelClicked(System.Object sender, System.EventArgs e)
        {
            // The view model is required because the selection state decides what the tap does.
            if (m_presenterItem == null || m_presenterItemViewModel == null)
            {
                return;
            }

            // The first tap on an unselected row only selects it. Editing needs a second tap.
            if (!m_presenterItemViewModel.IsSelected)
            {
                OnCellSelected(true);
                return;
            }

			// On a selected but non-editable row, the second tap does nothing.
			if (!m_isEditable)
				return;

            // The command receives the item and the field to edit, with this row as the command
            // target.
            RoutedCommand cmd = PresenterCommands.OpenPresenterItemInfoEditorCommand;
            cmd.Execute(
                new OpenPresenterItemInfoEditorParams()
                {
                    PresenterItem = m_presenterItem,
                    PropertyToEdit = PropertyToEditEnum.Name
                },
                this);
        }

        static void OnDescriptionLabelClicked(MatchNavigatorItemViewCommon sender, object s, EventArgs args)
		{
			if (sender != null)
				sender.OnDescriptionLabelClicked(s, args);
		}

        public void OnDescriptionLabelClicked(System.Object sender, System.EventArgs e)
        {
            // Unlike the name tap, there is no selection step here. UpdateRest hides the
            // description cell on unselected rows.
            if (m_presenterItem == null)
            {
                return;
            }

			if (!m_isEditable)
				return;

            RoutedCommand cmd = PresenterCommands.OpenPresenterItemInfoEditorCommand;
            cmd.Execute(
                new OpenPresenterItemInfoEditorParams()
                {
                    PresenterItem = m_presenterItem,
                    PropertyToEdit = PropertyToEditEnum.Description
                },
                this);
        }

        /// <summary>
        /// Refreshes name, description, background and cell visibility. Placeholder prompts replace
        /// an empty name or description only while the row is selected.
        /// </summary>
        protected void UpdateRest()
        {
            if (m_presenterItem == null || m_presenterItemViewModel == null)
            {
                return;
            }

            // The real values are written first and are only overwritten by prompts in the
            // selected branch, so an unselected row with an empty name shows an empty label.
            m_nameLabel.Text = m_presenterItem.Name;
            m_descriptionLabel.Text = m_presenterItem.Description;

            UpdateAudioButton();

            if (m_presenterItemViewModel.IsSelected)
            {
                this.SetBackgroundColor(this.SelectedForegroundColor());
                m_keywordsCell.Visibility = ViewStates.Visible;

                bool bDescriptionNotEmpty;
                bDescriptionNotEmpty = !String.IsNullOrEmpty(m_presenterItem.Description);
                // An empty description cell stays hidden unless the row is editable, in which case
                // it shows the prompt.
                m_descriptionCell.Visibility = (m_isEditable || bDescriptionNotEmpty) ? ViewStates.Visible : ViewStates.Gone;
                // For example, a selected row whose item has a null Name and the Description
                // "Goal" shows the name prompt and the text "Goal".
                if (String.IsNullOrEmpty(m_presenterItem.Name))
                {
					m_nameLabel.Text = EasyCaptureStrings.IDS_TAP_TO_ADD_NAME;
                }
                if (String.IsNullOrEmpty(m_presenterItem.Description))
                {
					m_descriptionLabel.Text = EasyCaptureStrings.IDS_TAP_TO_ADD_DESCRIPTION;
                }

            }
            else
            {
                // Unselected rows hide both cells regardless of IsEditable or content.
                this.SetBackgroundColor(this.BackgroundColor());
                m_keywordsCell.Visibility = ViewStates.Gone;
                m_descriptionCell.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Sizes the keyword grid to its content, which assumes two columns. For example, 5
        /// keywords give (5+1)/2 = 3 rows, times the MAX_HEIGHT cell height converted to pixels.
        /// </summary>
        protected void UpdateKeywords()
        {
            if (m_presenterItem == null || m_presenterItemViewModel == null)
            {
                return;
            }

            Renmevik.Library.Base.KeywordList keywordList = null;
            // When IsKeywordListNull is true, KeywordList is not read and the grid adapter
            // receives null.
            if (m_presenterItem.IsKeywordListNull == false)
            {
                keywordList = m_presenterItem.KeywordList;
            }

            m_keywordListAdapter.KeywordList = keywordList;
            // Notifying the adapter makes the grid rebind, even when the same list object is set
            // again.
            m_keywordListAdapter.NotifyDataSetChanged();

			int nRows = 0;
            if (keywordList != null)
            {
                // Integer division rounds up for odd counts: 4 keywords give 2 rows, 5 give 3, and
                // a null list gives 0 rows and a grid height of 0.
                nRows = (keywordList.Count + 1) / 2;
            }

			// MAX_HEIGHT is in points and is converted to pixels for the current display.
			int maxCellHeight = (int)UIHelper.PointsToPixels(this.Context, MatchNavigatorKeywordView.MAX_HEIGHT);
			int targetGridViewHeight = nRows * maxCellHeight;

			// New layout params are set on every call, so the grid height follows the keyword
			// count each time the row is refreshed.
			LinearLayout.LayoutParams gridViewLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, targetGridViewHeight);
			this.m_keywordsGridView.LayoutParameters = gridViewLayoutParams;
		}

        protected TextView m_nameLabel = null;
        /// <summary>
        /// Tap target for the name editor. InitEventHandlers subscribes on this view, not on
        /// m_nameLabel.
        /// </summary>
        protected Android.Views.View m_nameBgView = null;

        protected TextView m_durationLabel = null;

        protected ViewGroup m_descriptionCell = null;
        protected ViewGroup m_keywordsCell = null;

        protected TextView m_descriptionLabel = null;
        /// <summary>
        /// Tap target for the description editor, subscribed in InitEventHandlers.
        /// </summary>
        protected Android.Views.View m_descriptionBgView = null;

        protected GridView m_keywordsGridView = null;
        /// <summary>
        /// Each row owns one keyword adapter, created in Initialize and refilled by UpdateKeywords.
        /// </summary>
        protected MatchNavigatorKeywordListAdapter m_keywordListAdapter = null;

        protected ImageButton m_replayButton = null;

        /// <summary>
        /// Shared by every row. The setter raises it when it adds item listeners and lowers it when
        /// it removes them, so it counts the rows currently bound to an item.
        /// </summary>
        static public int g_refCountPI = 0;
        /// <summary>
        /// The same count for rows whose item has a view model.
        /// </summary>
        static public int g_refCountVM = 0;

    }
}
