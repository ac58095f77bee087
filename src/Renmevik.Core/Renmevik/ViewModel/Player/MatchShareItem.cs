using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Player.Resources;

namespace Renmevik.ViewModel.Player
{
    
    /// <summary>
    /// A match share item
    /// </summary>
    public class MatchShareItem : BindableObject, IShareItem
    {
        /// <summary>
        /// The match
        /// </summary>
        IPresenterItemMatch m_match;

        /// <summary>
        /// The collection
        /// </summary>
        List<IPresenterItemCollection> m_collectionList;

        /// <summary>
        /// The player view model
        /// </summary>
        private readonly IVideoPlayerViewModel m_videoPlayerViewModel;

        /// <summary>
        /// The player context factory
        /// </summary>
        private readonly IPlayerContextFactory m_playerContextFactory;

        /// <summary>
        /// The play from mode
        /// </summary>
        private PlayFromModeEnum m_playFromMode;

        /// <summary>
        /// The share selection
        /// </summary>
        private bool m_bShareSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchShareItem"/> class.
        /// </summary>
        /// <param name="videoPlayerViewModel">The video player view model.</param>
        /// <param name="playerContextFactory">The player context factory.</param>
        public MatchShareItem(IVideoPlayerViewModel videoPlayerViewModel, IPlayerContextFactory playerContextFactory)
        {
            m_videoPlayerViewModel = videoPlayerViewModel;
            m_playerContextFactory = playerContextFactory;
            m_collectionList = new List<IPresenterItemCollection>();
            m_bShareSelection = true;
        }

        /// <summary>
        /// Gets the match.
        /// </summary>
        /// <value>The match.</value>
        public IPresenterItemMatch Match
        {
            get
            {
                return m_match;
            }
            set
            {
                // A match without a parent collection and channel is rejected before any state
                // changes, because Code and HasSocialNetworkView read the parent collection
                // without null checks.
                if (value != null)
                {
                    if (value.ParentCollection == null || value.ParentCollection.ParentChannel == null)
                    {
                        throw new PresenterViewModelException("MatchShareItem: match != null && (match.ParentCollection == null || match.ParentCollection.ParentChannel == null)");
                    }
                }

                // Handlers are detached from the old match and its collection before replacing it,
                // so events from a match no longer shown do not refresh this item.
                if (m_match != null)
                {
                    m_match.PropertyChanged -= this.m_match_PropertyChanged;
                    if (m_match.ParentCollection != null)
                    {
                        m_match.ParentCollection.PropertyChanged -= this.ParentCollection_PropertyChanged;
                    }
                }

                // The list always holds at most one entry, the current match's parent collection.
                m_collectionList.Clear();
                m_match = value;

                if (m_match != null)
                {
                    m_collectionList.Add(m_match.ParentCollection);

                    m_match.PropertyChanged += this.m_match_PropertyChanged;
                    if (m_match.ParentCollection != null)
                    {
                        m_match.ParentCollection.PropertyChanged += this.ParentCollection_PropertyChanged;
                    }
                }

                // Every property derived from the match is announced so bindings reread them for
                // the new match.
                this.RaisePropertyChanged("Channel");
                this.RaisePropertyChanged("CollectionList");
                this.RaisePropertyChanged("Name");
                this.RaisePropertyChanged("Description");
                this.RaisePropertyChanged("Thumbnail");
                this.RaisePropertyChanged("HasSocialNetworkView");
                this.RaisePropertyChanged("Code");
                this.RaisePropertyChanged("HasFlags");
                this.RaisePropertyChanged("HasSubTitles");
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public ShareItemTypeEnum Type
        {
            get
            {
                return ShareItemTypeEnum.Match;
            }
        }

        /// <summary>
        /// Gets the channel.
        /// </summary>
        /// <value>The channel.</value>
        public IPresenterItemChannel Channel
        {
            get
            {
                if (m_match == null || m_match.ParentCollection == null)
                {
                    return null;
                }

                return m_match.ParentCollection.ParentChannel;
            }
        }

        /// <summary>
        /// Gets the collection list.
        /// </summary>
        /// <value>The collection list.</value>
        public IList<IPresenterItemCollection> CollectionList
        {
            get
            {
                return m_collectionList;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                if (m_match == null)
                {
                    return null;
                }

                return m_match.Name;
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                if (m_match == null)
                {
                    return null;
                }

                return m_match.Description;
            }
        }

        /// <summary>
        /// Gets the thumbnail.
        /// </summary>
        /// <value>The thumbnail.</value>
        public string Thumbnail
        {
            get
            {
                if (m_match == null)
                {
                    return null;
                }

                return m_match.Thumbnail;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has social network view].
        /// </summary>
        /// <value><c>true</c> if [has social network view]; otherwise, <c>false</c>.</value>
        public bool HasSocialNetworkView
        {
            get
            {
                if (m_match == null)
                {
                    return false;
                }

                return this.m_match.HasPublicReadAccess || !string.IsNullOrEmpty(this.m_match.ParentCollection.LimitedSharingUrl);
            }
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>The HTML attribute code.</value>
        public string Code
        {
            get
            {
                if (m_match == null)
                {
                    return string.Empty;
                }

                // A missing limited-sharing link yields no code only when the match is also not
                // public; an empty string passes this check, then the branch below skips it and a
                // public-style link is built from the reference.
                if (!m_match.HasPublicReadAccess && m_match.ParentCollection.LimitedSharingUrl == null)
                {
                    return string.Empty;
                }

                var dcpReference = BuildFinalPlayerDCPReference();
                if (dcpReference == null)
                {
                    return string.Empty;
                }

                IPlayerContext playerContext = null;
                // A player context is built only when selection sharing is both chosen and allowed
                // (not embedded); otherwise the link carries just the reference and its position.
                if (this.ShareSelection && this.CanShareSelection && m_playerContextFactory != null)
                {
                    playerContext = m_playerContextFactory.CreatePlayerContext(dcpReference);
                }

                // The limited-sharing link wins over the selection context: for a non-public match
                // the share selection choice is ignored and only the content reference query
                // parameter is replaced in the collection's link.
                if (!m_match.HasPublicReadAccess && !string.IsNullOrEmpty(m_match.ParentCollection.LimitedSharingUrl))
                {
                    string url = m_match.ParentCollection.LimitedSharingUrl;
                    url = this.m_match.PresenterContext.WebUrlBuilder.ReplaceContentRefUrlQueryParam(url, this.m_match.ParentCollection.ContentReference, dcpReference);
                    return url;
                }
                if (playerContext != null)
                {
                    return this.m_match.PresenterContext.WebUrlBuilder.BuildContentContextWebUrl(playerContext);
                }
                return this.m_match.PresenterContext.WebUrlBuilder.BuildContentReferenceWebUrl(dcpReference);
            }
        }

        /// <summary>
        /// Builds the final player DCP reference.
        /// </summary>
        /// <returns>The DCP reference.</returns>
        private DCPReference BuildFinalPlayerDCPReference()
        {
            if (this.m_match == null)
            {
                return null;
            }

            var position = this.m_videoPlayerViewModel.VideoPosition;

            // Determine current section, if any and if possible
            var currentScene = m_videoPlayerViewModel.CurrentSection as IPresenterItemScene;
            // A current section that is not a scene cannot be expressed as a reference, so no link
            // is produced rather than one pointing at the wrong place.
            if (m_videoPlayerViewModel.CurrentSection != null && currentScene == null)
            {
                return null;
            }

            // Build reference
            var dcpReference = new DCPReference(this.m_match.ContentReference);
            // In single-sector mode a segment always replaces the match reference, and the
            // play-from choice picks zero or the relative position; without a segment the match
            // reference is used with no position.
            if (m_videoPlayerViewModel.IsSingleSectorMode)
            {
                var currentSegment = m_videoPlayerViewModel.SingleSector as IPresenterItemSegment;
                // As with the current section, a single sector that is not a segment makes the
                // reference unbuildable, so null is returned and the code falls back to empty.
                if (m_videoPlayerViewModel.SingleSector != null && currentSegment == null)
                {
                    return null;
                }

                if (currentSegment != null)
                {
                    var segmentDcpReference = new DCPReference(currentSegment.ContentReference);

                    if (PlayFromMode == PlayFromModeEnum.FromBeginning)
                    {
                        segmentDcpReference.Position = 0;
                    }
                    else // PlayFromMode == PlayFromModeEnum.FromCurrentPosition
                    {
                        // Compute a position relative to the segment
                        segmentDcpReference.Position = position - currentSegment.CueIn;
                    }

                    dcpReference = segmentDcpReference;
                }
            }
            else
            {
                var specialSegment = m_videoPlayerViewModel.SpecialSector as IPresenterItemSegment;
                if (m_videoPlayerViewModel.SpecialSector != null && specialSegment == null)
                {
                    return null;
                }

                // A special segment is shared from its own reference with no position, so the
                // play-from choice has no effect here; this matches HasFlags hiding the options in
                // that case.
                if (specialSegment != null)
                {
                    var segmentDcpReference = new DCPReference(specialSegment.ContentReference);
                    dcpReference = segmentDcpReference;
                }
                else if (PlayFromMode != PlayFromModeEnum.FromBeginning && currentScene != null)
                {
                    dcpReference = new DCPReference(currentScene.ContentReference)
                    {
                        Position = position
                    };
                }
            }

            return dcpReference;
        }
        #region Special Events

        #region Flag 0

        /// <summary>
        /// Gets or sets a value indicating whether [flag0].
        /// </summary>
        /// <value><c>true</c> if [flag0]; otherwise, <c>false</c>.</value>
        public bool Flag0
        {
            get
            {
                return this.ShareSelection;
            }
            set
            {
                this.ShareSelection = value;
            }
        }

        #endregion

        #region Flag 1

        /// <summary>
        /// Gets or sets a value indicating whether [flag1].
        /// </summary>
        /// <value><c>true</c> if [flag1]; otherwise, <c>false</c>.</value>
        public bool Flag1
        {
            get
            {
                return this.PlayFromMode == PlayFromModeEnum.FromCurrentPosition;
            }
            // Setting either flag selects its mode whatever value is assigned, so the pair acts
            // like radio buttons; assigning false never clears a mode.
            set
            {
                this.PlayFromMode = PlayFromModeEnum.FromCurrentPosition;
            }
        }

        #endregion

        #region Flag 2

        /// <summary>
        /// Gets or sets a value indicating whether [flag2].
        /// </summary>
        /// <value><c>true</c> if [flag2]; otherwise, <c>false</c>.</value>
        public bool Flag2
        {
            get
            {
                return this.PlayFromMode == PlayFromModeEnum.FromBeginning;
            }
            set
            {
                this.PlayFromMode = PlayFromModeEnum.FromBeginning;
            }
        }

        #endregion

        #region SubTitles

        /// <summary>
        /// Gets a value indicating whether [show sub title].
        /// </summary>
        /// <value><c>true</c> if [show sub title]; otherwise, <c>false</c>.</value>
        public bool HasSubTitles
        {
            get
            {
                // The subtitle shows exactly when the play-from options are hidden.
                return !this.HasFlags;
            }
        }

        #endregion

        #region Flags Visibility

        /// <summary>
        /// Gets a value indicating whether this instance has flags.
        /// </summary>
        /// <value><c>true</c> if this instance has flags; otherwise, <c>false</c>.</value>
        public bool HasFlags
        {
            get
            {
                var specialSegment = m_videoPlayerViewModel.SpecialSector as IPresenterItemSegment;
                if (m_videoPlayerViewModel.SpecialSector != null && specialSegment == null)
                {
                    return false;
                }

                // Play-from options show unless a special segment is active outside single-sector
                // mode; a special sector that is not a segment hides them.
                return specialSegment == null || m_videoPlayerViewModel.IsSingleSectorMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has flag0].
        /// </summary>
        /// <value><c>true</c> if [has flag0]; otherwise, <c>false</c>.</value>
        public bool HasFlag0
        {
            get
            {
                return this.CanShareSelection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has flag1].
        /// </summary>
        /// <value><c>true</c> if [has flag1]; otherwise, <c>false</c>.</value>
        public bool HasFlag1
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has flag2].
        /// </summary>
        /// <value><c>true</c> if [has flag2]; otherwise, <c>false</c>.</value>
        public bool HasFlag2
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Title

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return PlayerViewModelStrings.IDS_TxtShareThisVideo; }
        }

        #endregion

        #region SubTitles

        /// <summary>
        /// Gets the sub title1.
        /// </summary>
        /// <value>The sub title1.</value>
        public string SubTitle1
        {
            get { return PlayerViewModelStrings.IDS_TxtShareSelectedSegment; }
        }

        /// <summary>
        /// Gets the sub title2.
        /// </summary>
        /// <value>The sub title2.</value>
        public string SubTitle2
        {
            get { return null; }
        }

        #endregion

        #region Flags

        /// <summary>
        /// Gets the flags title.
        /// </summary>
        /// <value>The flags title.</value>
        public string FlagsTitle
        {
            get { return PlayerViewModelStrings.IDS_TxtShareStartPlayingFrom; }
        }

        /// <summary>
        /// Gets the flag0 text.
        /// </summary>
        /// <value>The flag0 text.</value>
        public string Flag0Text
        {
            get { return PlayerViewModelStrings.IDS_TxtShareSelection; }
        }

        /// <summary>
        /// Gets the flag1 text.
        /// </summary>
        /// <value>The flag1 text.</value>
        public string Flag1Text
        {
            get { return PlayerViewModelStrings.IDS_TxtShareCurrentPosition; }
        }

        /// <summary>
        /// Gets the flag2 text.
        /// </summary>
        /// <value>The flag2 text.</value>
        public string Flag2Text
        {
            get { return PlayerViewModelStrings.IDS_TxtShareBeginning; }
        }

        #endregion

        #endregion

        #region Update
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            // Pausing first fixes the video position, so the link computed next matches the frame
            // the user sees.
            this.m_videoPlayerViewModel.Pause();
            this.RaisePropertyChanged("Code");
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Gets or sets the play from mode.
        /// </summary>
        /// <value>The play from mode.</value>
        private PlayFromModeEnum PlayFromMode
        {
            get
            {
                return m_playFromMode;
            }
            set
            {
                // Notifications go out only on an actual change, so reselecting the same mode does
                // not rebuild the link.
                if (value != m_playFromMode)
                {
                    m_playFromMode = value;
                    this.RaisePropertyChanged("Flag1");
                    this.RaisePropertyChanged("Flag2");
                    this.RaisePropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [share selection].
        /// </summary>
        /// <value><c>true</c> if [share selection]; otherwise, <c>false</c>.</value>
        private bool ShareSelection
        {
            get
            {
                return m_bShareSelection;
            }
            // This setter always raises, even when the value is unchanged.
            set
            {
                m_bShareSelection = value;
                this.RaisePropertyChanged("Flag0");
                this.RaisePropertyChanged("Code");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [can share selection].
        /// </summary>
        /// <value><c>true</c> if [can share selection]; otherwise, <c>false</c>.</value>
        private bool CanShareSelection
        {
            get
            {
                // Selection sharing is not offered when the player is embedded; it needs a match
                // to check this.
                return (m_match != null && !m_match.PresenterContext.IsEmbedded);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the PropertyChanged event of the m_match control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void m_match_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Public access decides both whether social sharing is offered and which kind of link
            // Code builds.
            if (IsProperty(sender, e, "HasPublicReadAccess"))
            {
                this.RaisePropertyChanged("HasSocialNetworkView");
                this.RaisePropertyChanged("Code");
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ParentCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ParentCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new limited-sharing link can switch a non-public match between no link and a
            // limited link.
            if (IsProperty(sender, e, "LimitedSharingUrl"))
            {
                this.RaisePropertyChanged("HasSocialNetworkView");
                this.RaisePropertyChanged("Code");
            }
        }

        #endregion
    }
}
