/*
 * Presents one presenter item for display. The item is also exposed as a match, scene or segment
 * through type checks, wrapped in four expandable holders that share one expansion state, and its
 * audio comments are fed to an audio player list. Setting PresenterItem moves the property-change
 * subscription to the new item, refreshes the holders and the audio list, and raises notifications
 * for every derived property. Publisher name, parent match and the active-keyword flag are
 * computed on each read from the item type, its parents' signatures, the embedded mode and the
 * fullscreen state.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Library.Base;
using static Renmevik.Library.Base.IFilter;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Player
{
	public class PresenterItemInfoViewModel : PlayerViewModelBase
		, IPresenterItemInfoViewModel
	{
		#region Constructors
		public PresenterItemInfoViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager)
			: base(presenterContext, settingsManager)
		{

			m_presenterItemEx = new ExpandableItem<IPresenterItem>();
			m_presenterItemMatchEx = new ExpandableItem<IPresenterItemMatch>();
			m_presenterItemSceneEx = new ExpandableItem<IPresenterItemScene>();
			m_presenterItemSegmentEx = new ExpandableItem<IPresenterItemSegment>();

			m_audioPlayerListViewModel = new AudioPlayerListViewModel();

			// Fullscreen changes affect HasActiveKeywords, so this subscription keeps that binding
			// current.
			SystemUIHandler.FullscreenHandler.FullscreenChanged += new FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);
		}
		#endregion

		#region Public Properties
		public override bool IsExpanded
		{
			get { return base.IsExpanded; }
			set
			{
				base.IsExpanded = value;
				// All four holders share the panel's expansion state, including holders whose item
				// is null.
				PresenterItemEx.IsExpanded = value;
				PresenterItemMatchEx.IsExpanded = value;
				PresenterItemSceneEx.IsExpanded = value;
				PresenterItemSegmentEx.IsExpanded = value;
			}
		}
		#endregion

		#region IPresenterItemInfoViewModel implementation
		public IAudioPlayerListViewModel AudioPlayerListViewModel { get { return m_audioPlayerListViewModel; } }

		public virtual IPresenterItem PresenterItem
		{
			get { return m_presenterItem; }
			set
			{
				// Unregister from the previous item notifications
				if (m_presenterItem != null)
				{
					// The old item's handler is detached before the field is replaced, so an item
					// no longer shown stops raising refreshes here.
					m_presenterItem.PropertyChanged -= m_presenterItem_PropertyChanged;
				}
				m_presenterItem = value;

				// Register on the new item notifications
				if (m_presenterItem != null)
				{ 
					m_presenterItem.PropertyChanged += m_presenterItem_PropertyChanged;
				}

				// Sets rearranged item to the encapsulating object so they can expand/shrink as needed
				m_presenterItemEx.Item = value;
				m_presenterItemMatchEx.Item = value as IPresenterItemMatch;
				m_presenterItemSceneEx.Item = value as IPresenterItemScene;
				m_presenterItemSegmentEx.Item = value as IPresenterItemSegment;

				SetAudioCommentList();

				// Every property derived from the item is re-raised because none has its own
				// backing field.
				RaisePropertyChanged("PresenterItem");
				RaisePropertyChanged("MatchOrParentMatch");
				RaisePropertyChanged("PresenterItemMatch");
				RaisePropertyChanged("PresenterItemScene");
				RaisePropertyChanged("PresenterItemSegment");

				RaisePropertyChanged("HasActiveKeywords");
				RaisePropertyChanged("FilterSourceFlags");
				RaisePropertyChanged("IsMatch");
				RaisePropertyChanged("IsScene");
				RaisePropertyChanged("IsSegment");
				RaisePropertyChanged("PublisherName");
			}
		}
		/// <summary>
		/// A match returns itself, a scene its ParentMatch, and a segment the match of its parent
		/// scene, or null when the segment has no parent scene; any other item or no item gives
		/// null.
		/// </summary>
		public IPresenterItemMatch MatchOrParentMatch
		{
			get
			{
				// If match, return directly
				if (IsMatch)
				{
					return PresenterItemMatch;
				}

				// If scene, return the parent match
				if (IsScene)
				{
					return PresenterItemScene.ParentMatch;
				}
				if (IsSegment)
				{
					// If segment, attempt to return the parent match
					if (PresenterItemSegment.ParentScene == null) // Test the parent scene because it can be null!
					{
						return null;
					}
					return PresenterItemSegment.ParentScene.ParentMatch;
				}
				// Return null
				return null;
			}
		}
		public IPresenterItemMatch PresenterItemMatch
		{
			get { return m_presenterItem as IPresenterItemMatch; }
		}
		public IPresenterItemScene PresenterItemScene
		{
			get { return m_presenterItem as IPresenterItemScene; }
		}
		public IPresenterItemSegment PresenterItemSegment
		{
			get { return m_presenterItem as IPresenterItemSegment; }
		}
		public IExpandableItem<IPresenterItem> PresenterItemEx
		{
			get { return m_presenterItemEx; }
		}
		public IExpandableItem<IPresenterItemMatch> PresenterItemMatchEx
		{
			get { return m_presenterItemMatchEx; }
		}
		public IExpandableItem<IPresenterItemScene> PresenterItemSceneEx
		{
			get { return m_presenterItemSceneEx; }
		}
		public IExpandableItem<IPresenterItemSegment> PresenterItemSegmentEx
		{
			get { return m_presenterItemSegmentEx; }
		}
		public bool IsMatch
		{
			get { return m_presenterItem is IPresenterItemMatch; }
		}
		public bool IsScene
		{
			get { return m_presenterItem is IPresenterItemScene; }
		}
		public bool IsSegment
		{
			get { return m_presenterItem is IPresenterItemSegment; }
		}
		public string PublisherName
		{
			get
			{
				// A match uses its own signature, a scene the parent match's signature, and a
				// segment its own user name, falling back to the parent match's when that is null
				// or empty. Non-annotatable items or missing signatures give null.
				IAnnotatableItem annotatableItem = m_presenterItem as IAnnotatableItem;
				IAnnotatableItem presenterItemParent = MatchOrParentMatch as IAnnotatableItem;
				if (annotatableItem != null)
				{
					if (IsMatch && annotatableItem != null && annotatableItem.Signature != null)
					{
						return annotatableItem.Signature.UserName;
					}
					if (IsScene && presenterItemParent != null && presenterItemParent.Signature != null)
					{
						return presenterItemParent.Signature.UserName;
					}
					if (IsSegment)
					{
						string userName = null;

						if (annotatableItem != null && annotatableItem.Signature != null)
						{
							userName = annotatableItem.Signature.UserName;
						}
						if (string.IsNullOrEmpty(userName) && presenterItemParent != null && presenterItemParent.Signature != null)
						{
							userName = presenterItemParent.Signature.UserName;
						}

						return userName;
					}
				}
				return null;
			}
		}
		public bool ActiveKeywordsEnabled
		{
			get { return m_activeKeywordsEnabled; }
			set
			{
				m_activeKeywordsEnabled = value;
				RaisePropertyChanged("HasActiveKeywords");
			}
		}
		public bool HasActiveKeywords
		{
			get
			{
				// Requires the feature enabled and no fullscreen; outside embedded mode any match,
				// scene or segment qualifies, while embedded mode allows only segments. Example:
				// an embedded context showing a scene gives false.
				return (ActiveKeywordsEnabled
					&& !SystemUIHandler.FullscreenHandler.IsFullscreen
					&& ((!this.PresenterContext.IsEmbedded 
						&& (IsMatch || IsScene || IsSegment)) 
						|| (this.PresenterContext.IsEmbedded 
						&& IsSegment)));
			}
		}
		public FilterSourceFlags FilterSourceFlags
		{
			get
			{
				// Matches and scenes filter at document level; segments, and also a null item,
				// fall through to Segment.
				if (IsMatch || IsScene)
				{
					return FilterSourceFlags.Document;
				}
				return FilterSourceFlags.Segment;
			}
		}
		//Collection Btn
		public bool ShowCollectionLink
		{
			get
			{
				// The collection link follows the sharing feature setting, while the match and
				// scene links below are fixed off and the segment picture fixed on.
				return SettingsManager.FeatureSettings.IsSharingActivated;
			}
		}
		public bool ShowMatchLink
		{
			get
			{
				return false;
			}
		}
		public bool ShowSceneLink
		{
			get
			{
				return false;
			}
		}
		public bool ShowSegmentPicto
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Private Methods
		private void SetAudioCommentList()
		{
			// Non-annotatable or null items clear the audio list so no comments from a previous
			// item remain.
			IPresenterItem presenterItem = m_presenterItem;
			// Update the audio player with the presenter item comment
			IAnnotatableItem annotatableItem = presenterItem as IAnnotatableItem;
			if (annotatableItem != null)
			{
				m_audioPlayerListViewModel.AudioCommentList = annotatableItem.AudioCommentList;
			}
			else
			{
				m_audioPlayerListViewModel.AudioCommentList = null;
			}
		}
		#endregion

		#region Private Event Callbacks
		private void m_presenterItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A replaced comment list is pushed to the audio player; a signature change only
			// affects PublisherName.
			if (BindableObject.IsProperty(sender, e, "AudioCommentList"))
			{
				SetAudioCommentList();
			}
			else if (BindableObject.IsProperty(sender, e, "Signature"))
			{
				RaisePropertyChanged("PublisherName");
			}
		}
		private void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
		{
			RaisePropertyChanged("HasActiveKeywords");
		}
		#endregion

		#region Private Members
		private IAudioPlayerListViewModel m_audioPlayerListViewModel;

		/// <summary>
		/// Protected so the edit view model can read and compare the current item directly.
		/// </summary>
		protected IPresenterItem m_presenterItem;
		private ExpandableItem<IPresenterItem> m_presenterItemEx;
		private ExpandableItem<IPresenterItemMatch> m_presenterItemMatchEx;
		private ExpandableItem<IPresenterItemScene> m_presenterItemSceneEx;
		private ExpandableItem<IPresenterItemSegment> m_presenterItemSegmentEx;
		/// <summary>
		/// Active keywords start enabled.
		/// </summary>
		private bool m_activeKeywordsEnabled = true;
		#endregion
	}
}
