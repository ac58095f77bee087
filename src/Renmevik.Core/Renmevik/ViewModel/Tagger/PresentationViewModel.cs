/*
 * Wraps a match player, an item navigator and an audio comment player/recorder, and turns their
 * state into bindable properties of its own. The constructor subscribes to each wrapped view
 * model's PropertyChanged and maps their property names onto its own, for example VideoPosition to
 * FormattedVideoPosition. The navigator's PresenterItemContextChanged sets PresenterItem, which
 * moves weak Name/Description listeners onto the new item and its parent document; their events
 * come back through ReceiveWeakEvent. The play/pause commands are bound locally at construction,
 * and DisposeDerived removes every subscription before it clears the references.
 */
using System;
using Renmevik.ViewModel.Media;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Renmevik.Common;

using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// Presentation screen view model. It exposes player, audio comment and item position state,
    /// and relays change notifications from the view models it wraps.
    /// </summary>
    internal class PresentationViewModel : DisposableViewModelBase, IWeakEventListener, IPresentationViewModel
    {
        #region Protected members

        /// <summary>
        /// Source of playback state, position, section duration and the play/pause command. May be
        /// null; every member that reads it checks first, apart from
        /// TogglePlayPauseCommand_Execute, which can only run when a binding to the player's
        /// command exists.
        /// </summary>
        private IMatchPlayerViewModel m_matchPlayerViewModel;
        /// <summary>
        /// Supplies the selected item and its section for the count and index properties, and
        /// raises the context changes that set PresenterItem.
        /// </summary>
        private IPresenterItemNavigatorViewModel m_presenterItemNavigatorViewModel;
        /// <summary>
        /// Audio comment player; HasAudioComment, IsAudioCommentPlaying and the audio toggle all
        /// read from it.
        /// </summary>
        private IAudioAnnotationPlayerAndRecorderViewModel m_audioAnnotationPlayerAndRecorderViewModel;

        /// <summary>
        /// Listened to through weak events, so this view model does not keep the item from being
        /// collected.
        /// </summary>
        private IPresenterItem m_presenterItem;

        /// <summary>
        /// Plain stored flag that starts true. Setting it raises no PropertyChanged, so a binding
        /// sees a new value only when it reads the property again.
        /// </summary>
        private bool m_shouldDisplaySectionSlide = true;

        /// <summary>
        /// Stays null until TogglePlayPauseAudioCommand is first read, which happens during
        /// construction through InitCommandBindings.
        /// </summary>
        private ICommand m_TogglePlayPauseAudioCommand = null;
        #endregion

        public PresentationViewModel(IMatchPlayerViewModel matchPlayerViewModel, IAudioAnnotationPlayerAndRecorderViewModel audioAnnotationPlayerAndRecorderViewModel, IPresenterItemNavigatorViewModel presenterItemNavigatorViewModel)
            : base()
        {
            m_matchPlayerViewModel = matchPlayerViewModel;
            // Every registration checks for null, so any of the three dependencies may be missing;
            // the getters then return empty or false values.
            RegisterMatchPlayerViewModelPropertiesChanged();

            // PresenterItem is not set here. It stays null until the navigator raises
            // PresenterItemContextChanged or a caller sets it, and until then the name and
            // description read as empty and the index as -1.
            m_presenterItemNavigatorViewModel = presenterItemNavigatorViewModel;
            RegisterPresenterItemNavigatorViewModelPropertiesChanged();

            m_audioAnnotationPlayerAndRecorderViewModel = audioAnnotationPlayerAndRecorderViewModel;
            RegisterAudioAnnotationPlayerAndRecorderViewModelPropertiesChanged();

            // Needs m_matchPlayerViewModel set, because TogglePlayPauseCommand is read from it.
            InitCommandBindings();
        }

        #region Public Events
        /// <summary>
        /// Re-raised from the match player's cue-out event with this view model as sender and empty
        /// EventArgs, so listeners need no reference to the player.
        /// </summary>
        public event EventHandler LastSectionCueOutReached;
        #endregion

        protected override void DisposeDerived()
        {
            // Listeners must be removed while the item is still set; removal uses the field to
            // find them.
            UnRegisterPresenterItemPropertiesChanged();
            if (m_presenterItem != null)
            {
                m_presenterItem = null;
            }

            // Each unregister method tests its field and returns early when it is null. Every
            // unregister call therefore has to come before the field is cleared, or the wrapped
            // view model keeps a strong reference to this one.
            UnRegisterMatchPlayerViewModelPropertiesChanged();
            if (m_matchPlayerViewModel != null)
            {
                m_matchPlayerViewModel = null;
            }

            UnRegisterSectorNavigatorViewModelPropertiesChanged();
            if (m_presenterItemNavigatorViewModel != null)
            {
                m_presenterItemNavigatorViewModel = null;
            }

            UnRegisterAudioAnnotationPlayerAndRecorderViewModelPropertiesChanged();
            if (m_audioAnnotationPlayerAndRecorderViewModel != null)
            {
                m_audioAnnotationPlayerAndRecorderViewModel = null;
            }
        }

        #region Property Changed management

        void RegisterMatchPlayerViewModelPropertiesChanged()
        {
            if (m_matchPlayerViewModel != null)
            {
                m_matchPlayerViewModel.PropertyChanged += new PropertyChangedEventHandler(m_matchPlayerViewModel_PropertyChanged);
                // Strong subscription: the player holds a reference to this view model until
                // DisposeDerived removes the handler.
                m_matchPlayerViewModel.LastSectionCueOutReached += new CueOutReachedHandler(HandleLastSectionCueOutReached);
            }
        }

        void UnRegisterMatchPlayerViewModelPropertiesChanged()
        {
            if (m_matchPlayerViewModel != null)
            {
                // Removing works with a new delegate instance because delegates compare equal when
                // target and method match, so this removes the handler added at registration.
                m_matchPlayerViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_matchPlayerViewModel_PropertyChanged);
                m_matchPlayerViewModel.LastSectionCueOutReached -= new CueOutReachedHandler(HandleLastSectionCueOutReached);
            }
        }

        void RegisterPresenterItemNavigatorViewModelPropertiesChanged()
        {
            if (m_presenterItemNavigatorViewModel != null)
            {
                m_presenterItemNavigatorViewModel.PropertyChanged += new PropertyChangedEventHandler(m_presenterItemNavigatorViewModel_PropertyChanged);
                // Each context change routes through the PresenterItem setter, so the listener
                // swap and the notifications happen in one place.
                m_presenterItemNavigatorViewModel.PresenterItemContextChanged += new PresenterItemContextChangedEventHandler(HandlePresenterItemContextChanged);
            }
        }

        void UnRegisterSectorNavigatorViewModelPropertiesChanged()
        {
            if (m_presenterItemNavigatorViewModel != null)
            {
                m_presenterItemNavigatorViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_presenterItemNavigatorViewModel_PropertyChanged);
                m_presenterItemNavigatorViewModel.PresenterItemContextChanged -= new PresenterItemContextChangedEventHandler(HandlePresenterItemContextChanged);
            }
        }

        void RegisterAudioAnnotationPlayerAndRecorderViewModelPropertiesChanged()
        {
            if (m_audioAnnotationPlayerAndRecorderViewModel != null)
            {
                m_audioAnnotationPlayerAndRecorderViewModel.PropertyChanged += new PropertyChangedEventHandler(m_audioAnnotationPlayerAndRecorderViewModel_PropertyChanged);
            }
        }

        void UnRegisterAudioAnnotationPlayerAndRecorderViewModelPropertiesChanged()
        {
            if (m_audioAnnotationPlayerAndRecorderViewModel != null)
            {
                m_audioAnnotationPlayerAndRecorderViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_audioAnnotationPlayerAndRecorderViewModel_PropertyChanged);
            }
        }

        private void RegisterPresenterItemPropertiesChanged()
        {
            if (m_presenterItem != null)
            {
                // The manager filters by property name, so only Name and Description changes reach
                // ReceiveWeakEvent. It holds this listener weakly, so a forgotten removal does not
                // keep the view model alive.
                PropertyChangedEventManager.AddListener(m_presenterItem, this, "Name");
                PropertyChangedEventManager.AddListener(m_presenterItem, this, "Description");

                // The parent document's Name and Description are also watched, because changes
                // there raise the item's name and description too.
                if (m_presenterItem.Parent != null && m_presenterItem.Parent is IPresenterItemDocument)
                {
                    // Only a parent that is an IPresenterItemDocument is watched. A parent of any
                    // other kind raises nothing here.
                    PropertyChangedEventManager.AddListener(m_presenterItem.Parent, this, "Name");
                    PropertyChangedEventManager.AddListener(m_presenterItem.Parent, this, "Description");
                }
            }
        }

        private void UnRegisterPresenterItemPropertiesChanged()
        {
            if (m_presenterItem != null)
            {
                // Removal names the same properties as registration, so each AddListener call has
                // a matching RemoveListener call.
                PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "Name");
                PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "Description");

                // The parent is read again here. If it changed since registration, the old parent
                // keeps its listeners.
                if (m_presenterItem.Parent != null && m_presenterItem.Parent is IPresenterItemDocument)
                {
                    PropertyChangedEventManager.RemoveListener(m_presenterItem.Parent, this, "Name");
                    PropertyChangedEventManager.RemoveListener(m_presenterItem.Parent, this, "Description");
                }
            }
        }

        #endregion

        #region PresenterItem

        /// <summary>
        /// Returns the empty string when no item is set. Otherwise it returns whatever Name the
        /// item holds.
        /// </summary>
        public string PresenterItemName
        {
            get
            {
                if (m_presenterItem != null)
                {
                    return m_presenterItem.Name;
                }
                return string.Empty;
            }
        }

        public string PresenterItemDescription
        {
            get
            {
                if (m_presenterItem != null)
                {
                    return m_presenterItem.Description;
                }
                return string.Empty;
            }
        }

        public IPresenterItem PresenterItem
        {
            get
            {
                return m_presenterItem;
            }

            set
            {
                // Listeners on the old item are removed before the field changes; in the other
                // order they would stay attached.
                UnRegisterPresenterItemPropertiesChanged();

                m_presenterItem = value;

                RegisterPresenterItemPropertiesChanged();

                // PresenterItemIndex is raised as well, because its result is gated on the item
                // being non-null. TotalPresenterItemCount is not raised here; only the navigator's
                // "SectorList" change refreshes it.
                RaisePropertyChanged("PresenterItemName");
                RaisePropertyChanged("PresenterItemDescription");
                RaisePropertyChanged("PresenterItemIndex");
            }
        }

        /// <summary>
        /// Counts only when the selected item is a sector with a section parent; in all other cases
        /// it is 0.
        /// </summary>
        public int TotalPresenterItemCount
        {
            get
            {
                // PresenterItemList must be non-null even though the count itself comes from the
                // parent section's SectorList. Example: a selected sector whose section holds 5
                // sectors gives 5, and a selected section gives 0.
                if (m_presenterItemNavigatorViewModel != null && m_presenterItemNavigatorViewModel.PresenterItemList != null && m_presenterItemNavigatorViewModel.SelectedPresenterItem != null)
                {
                    if (m_presenterItemNavigatorViewModel.SelectedPresenterItem is IPresenterItemSector)
                    {
                        IPresenterItemSection section = m_presenterItemNavigatorViewModel.SelectedPresenterItem.Parent as IPresenterItemSection;
                        if (section != null)
                            return section.SectorList.Count;
                    }

                }
                return 0;
            }
        }

        /// <summary>
        /// A zero-based index within the parent section's sectors, or -1 when there is no item, no
        /// selection, or no sector under a section.
        /// </summary>
        public int PresenterItemIndex
        {
            get
            {
                if (m_presenterItem != null)
                {
                    // The index is taken from the navigator's selection, not from m_presenterItem;
                    // the item only has to be non-null. Example: the third sector of a section
                    // gives 2, and a sector missing from its section's list gives -1 from IndexOf.
                    if (m_presenterItemNavigatorViewModel != null) 
                    {
                        if (m_presenterItemNavigatorViewModel.SelectedPresenterItem != null)
                        {
                            if (m_presenterItemNavigatorViewModel.SelectedPresenterItem is IPresenterItemSector)
                            {
                                IPresenterItemSection section = m_presenterItemNavigatorViewModel.SelectedPresenterItem.Parent as IPresenterItemSection;
                                if (section != null)
                                    return section.SectorList.IndexOf(m_presenterItemNavigatorViewModel.SelectedPresenterItem as IPresenterItemSector);
                            }
                        }
                    }
                }

                return -1;
            }
        }
        #endregion

        public bool ShouldDisplaySectionSlide
        {
            get
            {
                return this.m_shouldDisplaySectionSlide;
            }
            
            set
            {
                this.m_shouldDisplaySectionSlide = value;
            }
        }

        #region Play/Pause related properties

        /// <summary>
        /// Returns false when there is no player. A change notification comes through the player's
        /// IsPlaying or PlayPauseState changes.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                if (m_matchPlayerViewModel != null)
                {
                    return m_matchPlayerViewModel.IsPlaying;
                }

                return false;
            }
        }

        public bool IsReady
        {
            get
            {
                if (m_matchPlayerViewModel != null)
                {
                    return m_matchPlayerViewModel.IsReady;
                }

                return false;
            }
        }
        #endregion

        #region Audio Comment
        
        /// <summary>
        /// Reports the recorder's IsPlayingEnabled, so "has a comment" here means playback of a
        /// comment is enabled.
        /// </summary>
        public bool HasAudioComment
        {
            get
            {
                if ( m_audioAnnotationPlayerAndRecorderViewModel != null)
                {
                    return m_audioAnnotationPlayerAndRecorderViewModel.IsPlayingEnabled;
                }

                return false;
            }
        }
        
        public bool IsAudioCommentPlaying
        {
            get
            {
                if (m_audioAnnotationPlayerAndRecorderViewModel != null && m_audioAnnotationPlayerAndRecorderViewModel.IsPlaying)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region Time

        public string FormattedVideoPosition
        {
            get
            {
                if (m_matchPlayerViewModel != null)
                {
                    // Fewer fractional digits are shown for longer sections. For example, under 10
                    // minutes uses 2, 10 minutes up to one hour uses 1, and one hour or more uses
                    // 0.
                    int nSecondsToClean = 2;
                    // The duration in seconds is used only to pick the digit count. Both formatted
                    // values below are built from the raw reference times.
                    double duration = TimeConversion.ReferenceTimeToSeconds(m_matchPlayerViewModel.SectionDuration);
                    // The bounds are inclusive. A section of exactly 3600.0 s gets 0 digits,
                    // exactly 600.0 s gets 1, and 599.9 s keeps 2.
                    if (duration >= 3600.0) // hour
                    {
                        nSecondsToClean = 0;
                    }
                    else if (duration >= 600.0) // 10 Min
                    {
                        nSecondsToClean = 1;
                    }

                    // The position is formatted with the chosen digit count and the duration with
                    // 0, and the two are joined as "position / duration".
                    return DataFormatter.FormatReferenceTime(m_matchPlayerViewModel.VideoPosition, nSecondsToClean, false) + " / " + DataFormatter.FormatReferenceTime(m_matchPlayerViewModel.SectionDuration, 0, true);
                }
                return string.Empty;
            }
        }

        #endregion


        /// <summary>
        /// Does nothing when there is no recorder. Besides direct callers, the audio command's
        /// execute handler uses this method.
        /// </summary>
        public void TogglePlayPauseAudioComment()
        {
            if (m_audioAnnotationPlayerAndRecorderViewModel == null)
            {
                return;
            }

            // Stops whenever a start is not allowed, whether or not playback is in progress.
            if (m_audioAnnotationPlayerAndRecorderViewModel.CanStartPlay)
            {
                m_audioAnnotationPlayerAndRecorderViewModel.StartPlay();
            }
            else
            {
                m_audioAnnotationPlayerAndRecorderViewModel.StopPlay();
            }
        }

        /// <summary>
        /// Direct counterpart of the command path; it returns silently when no player exists.
        /// </summary>
        public void TogglePlayPause()
        {
            if (m_matchPlayerViewModel == null)
            {
                return;
            }

            m_matchPlayerViewModel.TogglePlayPause();
        }
        

        #region Events

        /// <summary>
        /// Only these four names are forwarded, and any other player property change is ignored.
        /// "IsPlaying" and "PlayPauseState" both map to IsPlaying, so either source refreshes the
        /// bound state.
        /// </summary>
        private void m_matchPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both position and duration changes refresh the combined "position / duration" text.
            if (e.PropertyName == "VideoPosition")
            {
                RaisePropertyChanged("FormattedVideoPosition");
            }
            else if (e.PropertyName == "VideoDuration")
            {
                RaisePropertyChanged("FormattedVideoPosition");
            }
            else if (e.PropertyName == "IsPlaying")
            {
                RaisePropertyChanged("IsPlaying");
            }
            else if (e.PropertyName == "PlayPauseState")
            {
                RaisePropertyChanged("IsPlaying");
            }
        }

        void m_presenterItemNavigatorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SectorList")
            {
                // The sector list drives the total count shown for the current section.
                RaisePropertyChanged("TotalPresenterItemCount");
            }
        }
        
        /// <summary>
        /// Maps the recorder's two properties one to one onto HasAudioComment and
        /// IsAudioCommentPlaying.
        /// </summary>
        void m_audioAnnotationPlayerAndRecorderViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsPlayingEnabled")
            {
                RaisePropertyChanged("HasAudioComment");
            }
            else if (e.PropertyName == "IsPlaying")
            {
                RaisePropertyChanged("IsAudioCommentPlaying");
            }
        }

        /// <summary>
        /// Entry point for the weak events registered in RegisterPresenterItemPropertiesChanged. It
        /// returns false for other managers and for senders that are neither the current item nor
        /// its parent.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            bool handled = false;

            // The senders are compared by reference, so events still arriving from an item that
            // has since been replaced fall through unhandled.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                // Return is true for events from the item itself and from its parent, which
                // raise the same properties.
                if (sender != null && sender == m_presenterItem)
                {
                    if (BindableObject.IsProperty(sender, e as PropertyChangedEventArgs, "Name"))
                    {
                        RaisePropertyChanged("PresenterItemName");
                    }
                    else if (BindableObject.IsProperty(sender, e as PropertyChangedEventArgs, "Description"))
                    {
                        RaisePropertyChanged("PresenterItemDescription");
                    }
                    // Counts as handled once the sender matches, even if neither property check
                    // passes.
                    handled = true;
                }
                else if (sender != null && m_presenterItem != null && sender == m_presenterItem.Parent)
                    {
                        if (BindableObject.IsProperty(sender, e as PropertyChangedEventArgs, "Name"))
                        {
                            RaisePropertyChanged("PresenterItemName");
                        }
                        else if (BindableObject.IsProperty(sender, e as PropertyChangedEventArgs, "Description"))
                        {
                            RaisePropertyChanged("PresenterItemDescription");
                        }
                        handled = true;
                    }
            }

            return handled;
        }


        /// <summary>
        /// Handles IVideoPlayerViewModel.LastSectionCueOutReached
        /// </summary>
        private void HandleLastSectionCueOutReached()
        {
            // The null check covers the case of no subscribers. The player's event carries no
            // arguments, so only this view model and an empty EventArgs are passed on.
            if (this.LastSectionCueOutReached != null)
            {
                this.LastSectionCueOutReached(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles IPresenterItemNavigatorViewModel.PresenterItemContextChanged
        /// </summary>
        private void HandlePresenterItemContextChanged(object sender, PresenterItemContextChangedEventArgs e)
        {
            // Every context change from the navigator replaces the item and re-registers its
            // listeners.
            this.PresenterItem = e.PresentertItemContext;
        }
        #endregion


        #region Commands

        /// <summary>
        /// Runs through the local binding on the player's command. Marking the event handled stops
        /// routing from going past this binding.
        /// </summary>
        private void TogglePlayPauseCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            m_matchPlayerViewModel.TogglePlayPause();
 
            e.Handled = true;
        }

        private void TogglePlayPauseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Follows the player's own CanTogglePlayPause, and is false when there is no player.
            e.CanExecute = m_matchPlayerViewModel != null && m_matchPlayerViewModel.CanTogglePlayPause;
        }

        public ICommand TogglePlayPauseCommand
        {
            get
            {
                // Returns the player's own command instance, so the local binding made in
                // InitCommandBindings attaches to the same object the view uses. Returns null
                // without a player.
                return m_matchPlayerViewModel != null ? m_matchPlayerViewModel.TogglePlayPauseCommand : null;
            }
        }

        private void TogglePlayPauseAudioCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Marked handled after toggling, so the routed command goes no further.
            TogglePlayPauseAudioComment();
            e.Handled = true;
        }

        private void TogglePlayPauseAudioCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled whenever a recorder exists. Whether the toggle starts or stops playback is
            // decided in TogglePlayPauseAudioComment.
            e.CanExecute = m_audioAnnotationPlayerAndRecorderViewModel != null;
        }

        public ICommand TogglePlayPauseAudioCommand
        {
            get
            {
                // Created lazily once and then shared, so the binding added in InitCommandBindings
                // and later lookups use the same instance.
                if (m_TogglePlayPauseAudioCommand == null)
                    m_TogglePlayPauseAudioCommand = new RoutedCommand("Presentation.TogglePlayPauseAudioCommand", typeof(PresenterCommands));

                return m_TogglePlayPauseAudioCommand;
            }
        }

        private void InitCommandBindings()
        {
            // This command comes from the match player, so binding it here links player toggling
            // to this view model's handlers.
            if (TogglePlayPauseCommand != null)
                AddLocalCommandBinding(TogglePlayPauseCommand, TogglePlayPauseCommand_Execute, TogglePlayPauseCommand_CanExecute);
            // Added without a null check because reading the getter creates the command. Its
            // CanExecute handler covers a missing recorder.
            AddLocalCommandBinding(TogglePlayPauseAudioCommand, TogglePlayPauseAudioCommand_Execute, TogglePlayPauseAudioCommand_CanExecute);
        }
        #endregion
    }
}
