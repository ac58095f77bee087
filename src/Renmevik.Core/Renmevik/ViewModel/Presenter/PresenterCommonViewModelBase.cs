/*
 * View models that wrap presenter model items: channels, collections, matches, scenes, segments,
 * playlist sections and playlist sectors. Each item view model is built unbound, and InitAggregate
 * then binds it to a model object through an `as` cast and raises change notifications for the
 * properties that read it. The match and segment view models subscribe to their model's
 * PropertyChanged events and turn model property names into notifications for the view-model
 * properties derived from them. The Web and Local match and segment subclasses each keep a static
 * "current" instance per class, and setting IsCurrent2 to true on one instance clears the previous
 * one.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Base class for presenter view models that holds the presenter context.
    /// </summary>
    public class PresenterCommonViewModelBase : ViewModelBase
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only, so the context stays fixed for the
		/// object's life; a null argument is stored as given.
		/// </summary>
		IPresenterContext m_presenterContext;

		public PresenterCommonViewModelBase(IPresenterContext presenterContext)
		{
			m_presenterContext = presenterContext;
		}

		public IPresenterContext PresenterContext
		{
			get
			{
				return m_presenterContext;
			}
		}
	}

	/// <summary>
	/// Holds the presenter context the same way as PresenterCommonViewModelBase, but derives from
	/// DisposableViewModelBase instead of ViewModelBase.
	/// </summary>
	public class DisposablePresenterCommonViewModelBase : DisposableViewModelBase
    {
		IPresenterContext m_presenterContext;

		public DisposablePresenterCommonViewModelBase(IPresenterContext presenterContext)
		{
			m_presenterContext = presenterContext;
		}

		public IPresenterContext PresenterContext
		{
			get
			{
				return m_presenterContext;
			}
		}
	}



	public class PIChannelViewModel : PresenterItemViewModelBase, IPresenterItemChannelViewModel
	{
		#region Members
		/// <summary>
		/// Null until InitAggregate binds a channel, and also null when the bound object is not an
		/// IPresenterItemChannel.
		/// </summary>
		IPresenterItemChannel m_channel;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PIChannelViewModel()
		{
			// The node is marked expanded before any channel is bound.
			IsExpanded = true;
			InitCommandBindings();
		}

		/// <summary>
		/// Returns a new unbound instance rather than a copy of this one; the caller must call
		/// InitAggregate on it to attach a model object.
		/// </summary>
		public virtual Library.IAggregatedObject Clone()
		{
			return new PIChannelViewModel();
		}

		public virtual void InitAggregate(object aggregatingObject)
		{
			// The `as` cast does not throw on a wrong type. It leaves m_channel null, so
			// PresenterItem and Channel return null and PresentContentReference also returns null.
			m_channel = aggregatingObject as IPresenterItemChannel;
			// Both names are raised because both getters read m_channel, so bindings to either
			// must re-read it.
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("Channel");
		}
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_channel;
			}
		}

		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				// Guards the unbound state, in which the property yields null instead of throwing.
				if (null==m_channel)
					return null;
				return m_channel.ContentReference;
			}
		}
		#endregion

		#region Properties and Control Event Handlers
		/// <summary>
		/// Gets the Channel 
		/// </summary>
		public IPresenterItemChannel Channel
		{
			get
			{
				return m_channel;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
		#endregion
	}

	public class PICollectionViewModel : PresenterItemViewModelBase, IPresenterItemCollectionViewModel
	{
		#region Members
		/// <summary>
		/// Bound by InitAggregate. No PropertyChanged subscription is made here, so changes inside
		/// the collection are not forwarded by this view model.
		/// </summary>
		IPresenterItemCollection m_collection;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PICollectionViewModel()
			: base()
		{
			InitCommandBindings();
		}

		public void InitAggregate(object aggregatingObject)
		{
			// As with the channel view model, an object of the wrong type leaves m_collection null
			// without an exception.
			m_collection = aggregatingObject as IPresenterItemCollection;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("Collection");
		}


		public Library.IAggregatedObject Clone()
		{
			return new PICollectionViewModel();
		}
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_collection;
			}
		}

		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (null==m_collection)
					return null;
				return m_collection.ContentReference;
			}
		}
		#endregion

		public IPresenterItemCollection Collection
		{
			get
			{
				return m_collection;
			}
		}

		/// <summary>
		/// Returns null both when no collection is bound and when the bound collection has no
		/// parent channel.
		/// </summary>
		public IPresenterItemChannel GetParentChannel()
		{
			if (m_collection != null)
				return m_collection.ParentChannel;
			return null;
		}

		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
	}

	public abstract partial class PIMatchViewModel : PresenterItemViewModelBase, IPresenterItemMatchViewModel
	{
		#region Members
		/// <summary>
		/// The bound match. InitAggregate replaces it, and the PropertyChanged subscriptions made
		/// on it and on its parent collection are removed before each replacement.
		/// </summary>
		IPresenterItemMatch m_match;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PIMatchViewModel():base()
		{
			// Hooks the four shared routed commands to this instance's execute and can-execute
			// handlers.
			InitCommandBindings();
		}

		public virtual void InitAggregate(object aggregatingObject)
		{
            // Must run before m_match is reassigned. Both methods read m_match to find what to
            // detach from, so running them afterwards would detach from the new match and leave
            // the old match and collection still calling this view model.
            UnRegisterMatchPropertyChange();
            UnRegisterCollectionPropertyChange();
           
            
			// A non-match object leaves m_match null, and the Register calls below then do
			// nothing.
			m_match = aggregatingObject as IPresenterItemMatch;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("Match");
            // These two are derived from the match, so their bindings have to be refreshed when
            // the match is swapped.
            RaisePropertyChanged("ShowIsPromoted");
            RaisePropertyChanged("IsNameRetrieved");

            // Subscribes to the new match and its parent collection, so later model changes reach
            // Match_PropertyChanged and ParentCollection_PropertyChanged.
            RegisterMatchPropertyChange();
            RegisterCollectionPropertyChange();
		}


		public abstract Library.IAggregatedObject Clone();
        #endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_match;
			}
		}

		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (null==m_match)
					return null;
				return m_match.ContentReference;
			}
		}

		/// <summary>
		/// True only when the match implements IAnnotatableItem and its AudioCommentList is
		/// non-null with at least one entry. An unbound match or a non-annotatable one yields
		/// false.
		/// </summary>
		public override bool HasAudioComment
		{
			get 
			{
				IAnnotatableItem annotatableItem = m_match as IAnnotatableItem;
				if( annotatableItem != null )
				{
					if( annotatableItem.AudioCommentList != null && annotatableItem.AudioCommentList.Count > 0 )
						return true;
					return false;
				}
				return false;
			}
		}

		/// <summary>
		/// True when the description is non-null and non-empty. It is refreshed through the
		/// "Description" branch of Match_PropertyChanged.
		/// </summary>
		public override bool HasDescription
		{
			get 
			{
				if( !string.IsNullOrEmpty(m_match.Description) )
					return true;
				return false;
			}
		}
        #endregion

        #region Matches
        /// <summary>
        /// The command object comes from the shared PresenterCommands. This instance attaches its
        /// own handlers to it through AddLocalCommandBinding in InitCommandBindings.
        /// </summary>
        public System.Windows.Input.ICommand AddMatchFavoriteCommand
		{
			get
			{
                return ViewModel.PresenterCommands.AddMatchFavoriteCommand;
			}
		}

        private void AddMatchFavorite_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			AddMatchFavorite();
			// Marking the routed event handled stops it from travelling further up the element
			// tree once this view model has acted on it.
			e.Handled = true;
		}
		private void AddMatchFavorite_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddMatchFavorite;
		}

        /// <summary>
        /// Re-checks CanAddMatchFavorite, so calling this directly outside the command does nothing
        /// unless the match is in a web context and not yet a favorite. It sets the flag, then
        /// stores only the IsFavorite property through UpdateDB.
        /// </summary>
        public void AddMatchFavorite()
        {
            if (CanAddMatchFavorite)
            {
                Match.IsFavorite = true;
                Match.UpdateDB(PresenterItemPropertyEnum.IsFavorite);
            }
        }
        public bool CanAddMatchFavorite
        {
            get
            {
                // For example, a web match with IsFavorite false gives true. The same match after
                // AddMatchFavorite gives false, because IsMatchFavorite is then true.
                return (this.Match != null && this.Match.PresenterContext != null && this.Match.PresenterContext.IsWeb && !IsMatchFavorite);
            }
        }

        public System.Windows.Input.ICommand RemoveMatchFavoriteCommand
		{
			get
			{
                return ViewModel.PresenterCommands.RemoveMatchFavoriteCommand;
			}
		}

        private void RemoveMatchFavorite_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			RemoveMatchFavorite();
			e.Handled = true;
		}
		private void RemoveMatchFavorite_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRemoveMatchFavorite;
		}

        /// <summary>
        /// The mirror of AddMatchFavorite. It clears the flag and stores it only when
        /// CanRemoveMatchFavorite holds, that is, for a web match that is currently a favorite.
        /// </summary>
        public void RemoveMatchFavorite()
        {
            if (CanRemoveMatchFavorite)
            {
                Match.IsFavorite = false;
                Match.UpdateDB(PresenterItemPropertyEnum.IsFavorite);
            }
        }
        public bool CanRemoveMatchFavorite
        {
            get
            {
                return (this.Match != null && this.Match.PresenterContext != null && this.Match.PresenterContext.IsWeb && IsMatchFavorite);
            }
        }

        public System.Windows.Input.ICommand ToggleMatchFavoriteCommand
		{
			get
			{
                return ViewModel.PresenterCommands.ToggleMatchFavoriteCommand;
			}
		}

        private void ToggleMatchFavorite_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			ToggleMatchFavorite();
			e.Handled = true;
		}
		private void ToggleMatchFavorite_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanToggleMatchFavorite;
		}

        /// <summary>
        /// Flips the flag whatever its current value and stores it. It needs only a web context,
        /// not any particular favorite state.
        /// </summary>
        public void ToggleMatchFavorite()
        {
            if (CanToggleMatchFavorite)
            {
                Match.IsFavorite = !Match.IsFavorite;
                Match.UpdateDB(PresenterItemPropertyEnum.IsFavorite);
            }
        }
        public bool CanToggleMatchFavorite
        {
            get
            {
                return (this.Match != null && this.Match.PresenterContext != null && this.Match.PresenterContext.IsWeb);
            }
        }

		public System.Windows.Input.ICommand DownloadMatchCommand
		{
			get
			{
                return ViewModel.PresenterCommands.DownloadMatchCommand;
			}
		}

        private void DownloadMatch_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			DownloadMatch();
			e.Handled = true;
		}
		private void DownloadMatch_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDownloadMatch;
		}

		/// <summary>
		/// Takes the download right from the parent collection's UserCollectionBond. It is false
		/// when the match has no parent collection or the collection has no bond.
		/// </summary>
		public bool CanDownloadMatch
		{
			get
			{
				bool res = false;
				if (m_match.ParentCollection != null)
				{
					DCPSecurity.Base.UserCollectionRights rights = m_match.ParentCollection.UserCollectionBond;
					if (rights != null)
						res = rights.CanDownload;
				}
				return res;
			}
        }

        #region Can Edit/Delete Matches
        /// <summary>
        /// Left to subclasses. WebPIMatchViewModel checks the web context and the collection
        /// rights, while LocalPIMatchViewModel only needs a bound match.
        /// </summary>
        public abstract bool CanEditMatch { get; }
        public abstract bool CanDeleteMatch { get; }
        #endregion

        public IPresenterItemMatch Match
		{
			get
			{
				return m_match;
			}
		}
		/// <summary>
		/// False for an unbound match and in an embedded presenter context, whatever IsPromoted
		/// holds.
		/// </summary>
		public bool ShowIsPromoted
        {
            get
            {
                if (Match == null)
                    return false;
                if (Match.PresenterContext.IsEmbedded)
                    return false;

                return Match.IsPromoted;
            }
        }

		public bool IsNameRetrieved
		{
			get
			{
                // Turns true once the bound match has a non-null Name. The "Name" branch of
                // Match_PropertyChanged refreshes it.
                return Match != null && Match.Name != null;
			}
		}

        /// <summary>
        /// Also requires a web context, so a match flagged as favorite outside a web context reads
        /// false here. The add and remove checks use this value.
        /// </summary>
        public bool IsMatchFavorite
        {
            get
            {
                return Match != null && Match.PresenterContext != null && Match.PresenterContext.IsWeb && Match.IsFavorite;
            }
        }

        public bool IsLocked
        {
            get
            {
                return Match != null && Match.IsLocked;
            }
        }
        #endregion

		#region Properties and Control Event Handlers
		/// <summary>
		/// Paired with RegisterMatchPropertyChange. Removing a handler that was never added does
		/// nothing in C#, so calling this on a fresh instance is harmless.
		/// </summary>
		protected void UnRegisterMatchPropertyChange()
		{
			if (m_match != null)
				m_match.PropertyChanged -= Match_PropertyChanged;
		}

		protected void RegisterMatchPropertyChange()
		{
			if (m_match != null)
				m_match.PropertyChanged += Match_PropertyChanged;
		}

		/// <summary>
		/// Maps model property names to the view-model properties derived from them. The branches
		/// are exclusive, so only the first matching name is handled for each event.
		/// </summary>
		void Match_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Common.BindableObject.IsProperty(sender, e, "IsPromoted"))
				RaisePropertyChanged("ShowIsPromoted");
			else if (Common.BindableObject.IsProperty(sender, e, "Name"))
				RaisePropertyChanged("IsNameRetrieved");
			else if (Common.BindableObject.IsProperty(sender, e, "Description"))
				RaisePropertyChanged("HasDescription");
            else if (Common.BindableObject.IsProperty(sender, e, "IsFavorite"))
            {
                // A favorite change affects the state and both add and remove checks. The
                // commands' CanExecute is re-queried as well, so bound buttons enable and disable
                // at once.
                RaisePropertyChanged("IsMatchFavorite");
                RaisePropertyChanged("CanAddMatchFavorite");
                RaisePropertyChanged("CanRemoveMatchFavorite");
                RaiseCanExecuteChanged(AddMatchFavoriteCommand);
                RaiseCanExecuteChanged(RemoveMatchFavoriteCommand);
            }
			else if (Common.BindableObject.IsProperty(sender, e, "Parent"))
			{
				// The match moved to another collection, so it subscribes to that collection's
				// changes and refreshes everything that depends on the collection rights.
				RegisterCollectionPropertyChange();
				RaisePropertyChanged("CanDownloadMatch");
                RaisePropertyChanged("CanEditMatch");
                RaisePropertyChanged("CanDeleteMatch");
                RaiseCanExecuteChanged(DownloadMatchCommand);
			}
            else if (Common.BindableObject.IsProperty(sender, e, "IsLocked"))
            {
                // Re-raises under the same name because the view model's IsLocked reads
                // Match.IsLocked.
                RaisePropertyChanged("IsLocked");
            }
		}
		/// <summary>
		/// Reads m_match.ParentCollection at call time, so it detaches from whatever collection the
		/// match holds now.
		/// </summary>
		protected void UnRegisterCollectionPropertyChange()
		{
			if (m_match != null && m_match.ParentCollection != null)
				m_match.ParentCollection.PropertyChanged -= ParentCollection_PropertyChanged;
		}

		protected void RegisterCollectionPropertyChange()
		{
			if (m_match != null && m_match.ParentCollection != null)
				m_match.ParentCollection.PropertyChanged += ParentCollection_PropertyChanged;
		}

		/// <summary>
		/// Only a change of the rights object matters. The download, edit and delete checks all
		/// read UserCollectionBond.
		/// </summary>
		void ParentCollection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Common.BindableObject.IsProperty(sender, e, "UserCollectionBond"))
			{
				RaisePropertyChanged("CanDownloadMatch");
                RaisePropertyChanged("CanEditMatch");
                RaisePropertyChanged("CanDeleteMatch");
                RaiseCanExecuteChanged(DownloadMatchCommand);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
			// One binding for each command, pairing its execute handler with the matching
			// CanExecute check.
			AddLocalCommandBinding(AddMatchFavoriteCommand, AddMatchFavorite_Execute, AddMatchFavorite_CanExecute);
			AddLocalCommandBinding(RemoveMatchFavoriteCommand, RemoveMatchFavorite_Execute, RemoveMatchFavorite_CanExecute);
            AddLocalCommandBinding(ToggleMatchFavoriteCommand, ToggleMatchFavorite_Execute, ToggleMatchFavorite_CanExecute);
            AddLocalCommandBinding(DownloadMatchCommand, DownloadMatch_Execute, DownloadMatch_CanExecute);
		}
		#endregion
	}

	/// <summary>
	/// Match view model for the web context: edit and delete depend on the collection rights, and a
	/// static current match is shared by all instances of this class.
	/// </summary>
	public class WebPIMatchViewModel : PIMatchViewModel
	{
		#region Static Members
		/// <summary>
		/// Static to this class. LocalPIMatchViewModel declares its own field, so the web and local
		/// views each track a separate current match.
		/// </summary>
		static PIMatchViewModel s_isCurrentPIMatch = null;
		#endregion

		#region Static Properties
		static public PIMatchViewModel CurrentMatch
		{
			get { return s_isCurrentPIMatch; }
			private set
			{
				// Assigning the same instance again is ignored, so CurrentMatchChanged fires only
				// on a real change.
				if (s_isCurrentPIMatch == value)
					return;

				s_isCurrentPIMatch = value;

				// The event is null while it has no subscribers, hence the check before invoking.
				if (CurrentMatchChanged != null)
					CurrentMatchChanged();
			}
		}

		static public event CurrentMatchChangedHandler CurrentMatchChanged;
		#endregion
		public override Library.IAggregatedObject Clone()
		{
			return new WebPIMatchViewModel();
		}

		/// <summary>
		/// Setting true clears the previous current match and makes this one current. Setting false
		/// leaves CurrentMatch unchanged. Example: A is current and B is set true, so A.IsCurrent2
		/// becomes false (its setter does nothing more for false), CurrentMatch becomes B and the
		/// event fires once.
		/// </summary>
		public override bool IsCurrent2
		{
			get
			{
				return base.IsCurrent2;
			}
			set
			{
				base.IsCurrent2 = value;
				if (value)
				{
					if (CurrentMatch != null && CurrentMatch != this)
						CurrentMatch.IsCurrent2 = false;
					CurrentMatch = this;
				}
			}
		}

        #region Can Edit/Delete Matches
        /// <summary>
        /// All parts must hold: a web context, an editable match, a parent collection with a bond,
        /// and the bond's CanEditMatch right.
        /// </summary>
        public override bool CanEditMatch
        {
            get
            {
                return (Match != null && this.Match.PresenterContext != null && this.Match.PresenterContext.IsWeb
                    && this.Match.IsEditable && this.Match.ParentCollection != null && this.Match.ParentCollection.UserCollectionBond != null
                    && this.Match.ParentCollection.UserCollectionBond.CanEditMatch);
            }
        }
        /// <summary>
        /// Same chain as CanEditMatch, but the final right checked is the bond's CanRemoveMatch.
        /// </summary>
        public override bool CanDeleteMatch
        {
            get
            {
                return (Match != null && this.Match.PresenterContext != null && this.Match.PresenterContext.IsWeb
                    && this.Match.IsEditable && this.Match.ParentCollection != null && this.Match.ParentCollection.UserCollectionBond != null
                    && this.Match.ParentCollection.UserCollectionBond.CanRemoveMatch);
            }
        }
        #endregion
	}

	/// <summary>
	/// Match view model for the local context: any bound match can be edited and deleted, and a
	/// static current match is tracked separately from the web one.
	/// </summary>
	public class LocalPIMatchViewModel : PIMatchViewModel
	{
		#region Static Members
		/// <summary>
		/// Separate from WebPIMatchViewModel's field of the same name, since static fields belong
		/// to the class that declares them.
		/// </summary>
		static PIMatchViewModel s_isCurrentPIMatch = null;
		#endregion

		#region Static Properties
		static public PIMatchViewModel CurrentMatch
		{
			get { return s_isCurrentPIMatch; }
			private set
			{
				if (s_isCurrentPIMatch == value)
					return;

				s_isCurrentPIMatch = value;

				if (CurrentMatchChanged != null)
					CurrentMatchChanged();
			}
		}

		static public event CurrentMatchChangedHandler CurrentMatchChanged;
		#endregion
		public override Library.IAggregatedObject Clone()
		{
			return new LocalPIMatchViewModel();
		}

		/// <summary>
		/// Same single-current rule as the web variant, applied only among LocalPIMatchViewModel
		/// instances.
		/// </summary>
		public override bool IsCurrent2
		{
			get
			{
				return base.IsCurrent2;
			}
			set
			{
				base.IsCurrent2 = value;
				if (value)
				{
					if (CurrentMatch != null && CurrentMatch != this)
						CurrentMatch.IsCurrent2 = false;
					CurrentMatch = this;
				}
			}
		}

        #region Can Edit/Delete Matches
        /// <summary>
        /// No rights or context checks here; any bound match qualifies.
        /// </summary>
        public override bool CanEditMatch
        {
            get
            {
                return (Match != null);
            }
        }
        public override bool CanDeleteMatch
        {
            get
            {
                return (Match != null);
            }
        }
        #endregion
	}



	public class PISceneViewModel : PresenterItemViewModelBase, IPresenterItemSceneViewModel
	{
		#region Members
		/// <summary>
		/// Bound by InitAggregate, and null for an object of the wrong type. No change events are
		/// subscribed.
		/// </summary>
		IPresenterItemScene m_scene;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PISceneViewModel()
		{
			IsExpanded = true;
			InitCommandBindings();
		}

		/// <summary>
		/// Returns a fresh unbound instance, like the other Clone methods in this file.
		/// </summary>
		public virtual Library.IAggregatedObject Clone()
		{
			return new PISceneViewModel();
		}

		public virtual void InitAggregate(object aggregatingObject)
		{
			m_scene = aggregatingObject as IPresenterItemScene;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("Scene");
		}
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_scene;
			}
		}


		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (null==m_scene)
					return null;
				return m_scene.ContentReference;
			}
		}
		#endregion

		#region Properties and Control Event Handlers
		/// <summary>
		/// Gets the Scene
		/// </summary>
		public IPresenterItemScene Scene
		{
			get
			{
				return m_scene;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
		#endregion
	}

	public abstract class PISegmentViewModel : PresenterItemViewModelBase, IPresenterItemSegmentViewModel
	{
		#region Members
		/// <summary>
		/// The bound segment. Its PropertyChanged is subscribed while it is bound and removed in
		/// InitAggregate before it is replaced.
		/// </summary>
		IPresenterItemSegment m_segment;
		/// <summary>
		/// Lazily built copy of the segment's content reference, with Position reset to 0.
		/// </summary>
		Library.Base.DCPReference m_presentContentReference;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PISegmentViewModel()
		{
			IsExpanded = true;
			InitCommandBindings();
		}

		public void InitAggregate(object aggregatingObject)
		{
			// Detaches from the old segment before the field is overwritten. Afterwards the old
			// segment could no longer be reached to unsubscribe.
			if (m_segment != null)
				m_segment.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(m_segment_PropertyChanged);

			m_segment = aggregatingObject as IPresenterItemSegment;
			// The cached reference belongs to the old segment; it is built again for the new one.
			m_presentContentReference = null;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("Segment");
			// Every derived property is raised because each of them reads the new segment or the
			// cleared cache.
			RaisePropertyChanged("PresentContentReference");
			RaisePropertyChanged("IsDurationNotZero");
			RaisePropertyChanged("HasDescription");
			RaisePropertyChanged("HasAudioComment");

			// Attaches only to a non-null segment; a wrong-typed object leaves the view model
			// unbound and unsubscribed.
			if (m_segment != null)
				m_segment.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_segment_PropertyChanged);
		}

		public abstract Library.IAggregatedObject Clone();
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_segment;
			}
		}

		/// <summary>
		/// Gets a DCPReference to the segment's content, positioned at 0.
		/// </summary>
		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (null==m_segment)
					return null;
				// Built once and cached as a copy, so setting Position to 0 leaves the segment's
				// own ContentReference unchanged. InitAggregate drops the cache when it swaps the
				// segment.
				if( m_presentContentReference == null )
				{
					m_presentContentReference = new Library.Base.DCPReference(m_segment.ContentReference);
					m_presentContentReference.Position = 0;
				}
				return m_presentContentReference;
			}
		}

		public override bool HasAudioComment
		{
			get 
			{
				IAnnotatableItem annotatableItem = m_segment as IAnnotatableItem;
				if( annotatableItem != null )
				{
					if( annotatableItem.AudioCommentList != null && annotatableItem.AudioCommentList.Count > 0 )
						return true;
					return false;
				}
				return false;
			}
		}

		public override bool HasDescription
		{
			get 
			{
				if( !string.IsNullOrEmpty(m_segment.Description) )
					return true;
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Returns the same segment object, typed as IPresenterItemSector.
		/// </summary>
		public IPresenterItemSector Sector
		{
			get
			{
				return m_segment;
			}
		}

		/// <summary>
		/// Forwarded from the segment. The "Duration" branch of m_segment_PropertyChanged refreshes
		/// it.
		/// </summary>
		public bool IsDurationNotZero
		{
			get
			{
				return m_segment.IsDurationNotZero;
			}
		}

		/// <summary>
		/// Constant true for segments; PIPlaylistSectorViewModel returns false for the same
		/// property.
		/// </summary>
		public bool IsAnnotatable
		{
			get { return true; }
		}

		#region Properties and Control Event Handlers
		/// <summary>
		/// Gets the Segment
		/// </summary>
		public IPresenterItemSegment Segment
		{
			get
			{
				return m_segment;
			}
		}

		/// <summary>
		/// Returns the Match in which this Segment's ViewModel resides. Or null, if there
		/// is none.
		/// </summary>
		public IPresenterItemMatch GetParentMatch()
		{
			// Walks segment to scene to match. The result is null when the segment has no parent
			// scene or the scene has no parent match.
			var scene = Segment.ParentScene;
			if (scene != null)
			{
				var match = scene.ParentMatch;
				if (match != null)
					return match;
			}
			return null;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
		#endregion

		/// <summary>
		/// Forwards segment changes to the view-model properties derived from them; only the first
		/// matching name is handled.
		/// </summary>
		private void m_segment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Common.BindableObject.IsProperty(sender, e, "Duration"))
				RaisePropertyChanged("IsDurationNotZero");
			else if (Common.BindableObject.IsProperty(sender, e, "Description"))
				RaisePropertyChanged("HasDescription");
			else if (Common.BindableObject.IsProperty(sender, e, "AudioCommentList"))
				RaisePropertyChanged("HasAudioComment");
		}
	}

	/// <summary>
	/// Segment view model for the web context, with a static current segment shared by all
	/// instances of this class.
	/// </summary>
	public class WebPISegmentViewModel : PISegmentViewModel
	{
		#region Static Members
		/// <summary>
		/// Static to this class; LocalPISegmentViewModel keeps its own, so the web and local views
		/// each have one current segment.
		/// </summary>
		static PISegmentViewModel s_isCurrentPISegment = null;
		#endregion

		#region Static Properties
		static public PISegmentViewModel CurrentSegment
		{
			get { return s_isCurrentPISegment; }
			private set
			{
				// Skips reassignment of the same instance, so CurrentSegmentChanged fires only on
				// a real change.
				if (s_isCurrentPISegment == value)
					return;

				s_isCurrentPISegment = value;

				if (CurrentSegmentChanged != null)
					CurrentSegmentChanged();
			}
		}

		static public event CurrentSegmentChangedHandler CurrentSegmentChanged;
		#endregion
		public override Library.IAggregatedObject Clone()
		{
			return new WebPISegmentViewModel();
		}

		/// <summary>
		/// Setting true turns the previous current segment's IsCurrent2 off and makes this one
		/// current. Setting false does not clear CurrentSegment.
		/// </summary>
		public override bool IsCurrent2
		{
			get
			{
				return base.IsCurrent2;
			}
			set
			{
				base.IsCurrent2 = value;
				if (value)
				{
					if (CurrentSegment != null && CurrentSegment != this)
						CurrentSegment.IsCurrent2 = false;
					CurrentSegment = this;
				}
			}
		}
	}

	/// <summary>
	/// Local counterpart of WebPISegmentViewModel, tracking its current segment apart from the web
	/// one.
	/// </summary>
	public class LocalPISegmentViewModel : PISegmentViewModel
	{
		#region Static Members
		static PISegmentViewModel s_isCurrentPISegment = null;
		#endregion

		#region Static Properties
		static public PISegmentViewModel CurrentSegment
		{
			get { return s_isCurrentPISegment; }
			private set
			{
				if (s_isCurrentPISegment == value)
					return;

				s_isCurrentPISegment = value;

				if (CurrentSegmentChanged != null)
					CurrentSegmentChanged();
			}
		}

		static public event CurrentSegmentChangedHandler CurrentSegmentChanged;
		#endregion
		public override Library.IAggregatedObject Clone()
		{
			return new LocalPISegmentViewModel();
		}

		/// <summary>
		/// Same single-current rule as the web variant, limited to LocalPISegmentViewModel
		/// instances.
		/// </summary>
		public override bool IsCurrent2
		{
			get
			{
				return base.IsCurrent2;
			}
			set
			{
				base.IsCurrent2 = value;
				if (value)
				{
					if (CurrentSegment != null && CurrentSegment != this)
						CurrentSegment.IsCurrent2 = false;
					CurrentSegment = this;
				}
			}
		}
	}


	public class PIPlaylistSectionViewModel : PresenterItemViewModelBase, IPresenterItemPlaylistSectionVievModel
	{
		#region Members
		/// <summary>
		/// Bound by InitAggregate, and null when the object is not an IPlaylistSection.
		/// </summary>
		IPlaylistSection m_playlistSection;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PIPlaylistSectionViewModel()
		{
			IsExpanded = true;
			InitCommandBindings();
		}

		public virtual void InitAggregate(object aggregatingObject)
		{
			// A wrong-typed object leaves the field null, and PresentContentReference then returns
			// null.
			m_playlistSection = aggregatingObject as IPlaylistSection;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("PlaylistSection");
		}

		public virtual Library.IAggregatedObject Clone()
		{
			return new PIPlaylistSectionViewModel();
		}
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_playlistSection;
			}
		}


		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (m_playlistSection == null)
					return null;
				return m_playlistSection.ContentReference;
			}
		}
		#endregion

		#region Properties and Control Event Handlers
		/// <summary>
		/// Gets the PlaylistSection
		/// </summary>
		public IPlaylistSection PlaylistSection
		{
			get
			{
				return m_playlistSection;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
		#endregion
	}

	public class PIPlaylistSectorViewModel : PresenterItemViewModelBase, IPresenterItemPlaylistSectorVievModel
	{
		#region Members
		/// <summary>
		/// Bound by InitAggregate. No change events are subscribed, so IsDurationNotZero is not
		/// re-raised when the sector changes.
		/// </summary>
		IPlaylistSector m_playlistSector;
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PIPlaylistSectorViewModel()
		{
			IsExpanded = true;
			InitCommandBindings();
		}

		public virtual void InitAggregate(object aggregatingObject)
		{
			// Only PresenterItem and PlaylistSector are raised; bindings to Sector or
			// IsDurationNotZero are not told of the swap.
			m_playlistSector = aggregatingObject as IPlaylistSector;
			RaisePropertyChanged("PresenterItem");
			RaisePropertyChanged("PlaylistSector");
		}

		public virtual Library.IAggregatedObject Clone()
		{
			return new PIPlaylistSectorViewModel();
		}
		#endregion

		#region IPresenterItemViewModelPI Implementation
		/// <summary>
		/// Gets the Presenter Item which this viewmodel class encapsulates
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get
			{
				return m_playlistSector;
			}
		}


		public Library.Base.DCPReference PresentContentReference
		{
			get
			{
				if (m_playlistSector == null)
					return null;
				return m_playlistSector.ContentReference;
			}
		}
		#endregion

		#region Properties and Control Event Handlers
		/// <summary>
		/// Returns the same sector object as PlaylistSector, typed as IPresenterItemSector.
		/// </summary>
		public IPresenterItemSector Sector
		{
			get
			{
				return m_playlistSector;
			}
		}

		public bool IsDurationNotZero
		{
			get
			{
				// Unlike the segment view model, an unbound sector yields true here rather than
				// reading a null object.
				if (m_playlistSector == null)
					return true;
				return m_playlistSector.IsDurationNotZero;
			}
		}

		public bool IsAnnotatable
		{
			// Constant false; playlist sectors are not annotatable, unlike segments.
			get { return false; }
		}

		/// <summary>
		/// Gets the PlaylistSector
		/// </summary>
		public IPlaylistSector PlaylistSector
		{
			get
			{
				return m_playlistSector;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the command bindings.
		/// </summary>
		private void InitCommandBindings()
		{
		}
		#endregion
	}
}
