/*
 * Base for a presenter-model collection. Children are read through GetChild, GetChildCount,
 * PresenterItemList and MatchList, while adding, inserting, moving and removing are left to
 * derived classes that fill m_presenterItems. As in the channel, its access and sharing data sit
 * in protected fields that are read only after a derived Get* hook returns true, with null or
 * false otherwise. It also keeps a list of promoted match ids, which UpdatePromotionalMatchIdList
 * edits in place and IsMatchPromoted checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
 
 
namespace Renmevik.Model.PresenterCommon
{
	public abstract class PICollection : PresenterItemBase, IPresenterItemCollection
	{
		#region Constructors	

		protected PICollection()
		{
		}

		#endregion
	

		#region State
		
		public abstract PresenterItemStateEnum State { get; }
		public abstract Boolean IsUpdatingData { get; }
		
		#endregion

		#region Functions from the Model

		public abstract Boolean IsInvalidateRequired(CollectionBasic collectionBasic);
		public abstract void Invalidate(CollectionBasic collectionBasic);

		#endregion

		#region ICloneable

		public object Clone()
		{
			throw new NotImplementedException();
		}

		public override void DeepCopyTo(IPresenterItem target)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Containment

		/// <summary>
		/// Zero when no child list exists yet; virtual so a derived class may count differently.
		/// </summary>
		public virtual Int32 GetChildCount()
		{
            return m_presenterItems == null ? 0 : m_presenterItems.Count;
		}

		public IPresenterItem GetChild(Int32 index)
		{
			// A missing list or an out-of-range index returns null rather than throwing; e.g. with
			// three children, GetChild(3) returns null.
			if (m_presenterItems == null || index < 0 || index >= m_presenterItems.Count)
			{
				return null;
			}

			return m_presenterItems[index];
		}
		
		public abstract void AddChild(IPresenterItem item);
		
		public abstract void InsertChild(Int32 index, IPresenterItem item);
		
		public abstract Boolean RemoveChild(IPresenterItem item);

		public abstract Boolean MoveChild(IPresenterItem child, Int32 newIndex);

		#endregion

		#region Asynchronous Containment

		public abstract void AddChild(IPresenterItem item, Boolean updateDB);

		public abstract Boolean RemoveChild(IPresenterItem item, Boolean updateDB);

		public abstract Boolean MoveChild(IPresenterItem item, Int32 newIndex, Boolean updateDB);

		#endregion
 

		#region IPresenterItem

		public abstract void InvalidateData(PresenterItemInvalidateEnum invalidateFlags);

		public abstract Int64 Id
		{
			get;
			set;
		}

		public abstract String Name
		{
			get;
			set;
		}

		public abstract String Description
		{
			get;
			set;
		}

		public abstract String Thumbnail
		{
			get;
			set;
		}

		public DateTime CreatedDate
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		public DateTime ModifiedDate
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public KeywordList KeywordList
		{
			get
			{
				throw new PresenterModelException("PICollection.KeywordList: No data");
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public Boolean IsKeywordListNull
		{
			get
			{
				throw new PresenterModelException("PICollection.IsKeywordListNull: No data");
			}
		}

		public AudioCommentList AudioCommentList
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public void AddAudioComment(AudioComment audioComment, Boolean updateDB)
		{
			throw new NotImplementedException();
		}

		public void RemoveAudioComment(AudioComment audioComment, Boolean updateDB)
		{
			throw new NotImplementedException();
		}

		public Int32 AnnotationCount
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public TextualAnnotationList AnnotationList
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public void AddAnnotation(TextualAnnotation annotation, Boolean updateDB)
		{
			throw new NotImplementedException();
		}

		public void RemoveAnnotation(TextualAnnotation annotation, Boolean updateDB)
		{
			throw new NotImplementedException();
		}

		public void UpdateAnnotation(TextualAnnotation annotation, Boolean updateDB)
		{
			throw new NotImplementedException();
		}

		public AuthorSignature Signature
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		#endregion
		
		#region IPresenterItemCollection
		/// <summary>
		/// Null when the collection has no parent or its parent is not a channel.
		/// </summary>
		public IPresenterItemChannel ParentChannel
		{
			get
			{
				return this.Parent as IPresenterItemChannel;
			}
		}

		/// <summary>
		/// Filled only by derived classes; PresenterItemList returns the wrapper, which stays null
		/// unless a derived class creates it.
		/// </summary>
		protected ObservableCollection<IPresenterItem> m_presenterItems;
		protected ReadOnlyObservableCollection<IPresenterItem> m_readOnlyPresenterItems;

		public ReadOnlyObservableCollection<IPresenterItem> PresenterItemList
		{
			get
			{
				return m_readOnlyPresenterItems;
			}
		}
		
		/// <summary>
		/// Returns a new list on each call that holds only the match children, in child order; it
		/// is empty, not null, when there is no child list.
		/// </summary>
		public List<IPresenterItemMatch> MatchList
		{
			get
			{
				if(m_presenterItems!=null)
					return m_presenterItems.Where(x => x is IPresenterItemMatch).Cast<IPresenterItemMatch>().ToList();
				else
					return new List<IPresenterItemMatch>();
			}
		}

		public abstract Boolean IsCommentable
		{
			get;
			set;
		}

		public abstract Boolean IsDownloadable
		{
			get;
			set;
		}

		public abstract Boolean IsEmbeddable
		{
			get;
			set;
		}

		public abstract Boolean IsSubscribable
		{
			get;
			set;
		}

		public abstract Boolean IsSynchronized
		{
			get;
		}

		#region PromotionalMatch

		protected List<Int64> m_promotionalMatchIdList;

		public List<Int64> PromotionalMatchIdList
		{
			get
			{
				if (GetPromotionalMatchIdList())
				{
					return m_promotionalMatchIdList;
				}
				else
				{
					return null;
				}
			}
			protected set
			{
				m_promotionalMatchIdList = value;
				RaisePropertyChanged("PromotionalMatchIdList");
			}
		}

		/// <summary>
		/// Edits the cached list in place and does nothing while it is null. Promoting adds ids not
		/// yet present, demoting removes ids that are present, and one change event is raised only
		/// if the list changed. E.g. with list [1, 2], promoting [2, 3, 3] gives [1, 2, 3] with one
		/// event, while demoting [5] changes nothing and raises none.
		/// </summary>
		public void UpdatePromotionalMatchIdList(IEnumerable<Int64> matchIdList, Boolean promoted)
		{
			if (m_promotionalMatchIdList != null)
			{
				Boolean added = false;
				if (promoted)
				{
					foreach (Int64 id in matchIdList)
					{
						if (!m_promotionalMatchIdList.Contains(id))
						{
							m_promotionalMatchIdList.Add(id);
							added = true;
						}
					}
				}
				else
				{
					foreach (Int64 id in matchIdList)
					{
						if (m_promotionalMatchIdList.Contains(id))
						{
							m_promotionalMatchIdList.Remove(id);
							added = true;
						}
					}
				}

				if (added)
				{
					this.RaisePropertyChanged("PromotionalMatchIdList");
				}
			}
		}

		public Boolean IsMatchPromoted(IPresenterItemMatch presenterItemMatch)
		{
			// Goes through the property, so the GetPromotionalMatchIdList hook decides
			// availability; an unavailable list or a null match gives false.
			List<Int64> list = this.PromotionalMatchIdList;
			if (list != null && presenterItemMatch != null && list.Contains(presenterItemMatch.Id))
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Extended Properties for LibraryWeb
		#region Getters

		protected abstract Boolean GetHasPublicReadAccess();
		protected abstract Boolean GetUserCollectionBond();
		protected abstract Boolean GetLimitedSharingUrl();
		protected abstract Boolean GetSeatedMemberList();
		protected abstract Boolean GetPromotionalMatchIdList();
		protected abstract Boolean GetContentAccessRight();

		#endregion
	
		#region Properties

		/// <summary>
		/// The base rejects locking with NotSupportedException, so locks and deletion work only in
		/// derived classes that override these members.
		/// </summary>
		public virtual void AquireLock()
		{
			throw new NotSupportedException();
		}

		public virtual void ReleaseLock()
		{
			throw new NotSupportedException();
		}

		public virtual Boolean IsLocked
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				throw new NotSupportedException();
			}
		}
		
		public virtual void DeleteCollection()
		{
			throw new NotSupportedException();
		}

		public Boolean IsBrowsable
		{
			get
			{
				// True only when GetContentAccessRight returns true and the stored flag is true; a
				// flag never set (null) counts as false.
				if (GetContentAccessRight())
				{
					if (m_contentAccessChecked == null)
					{
						return false;
					}
					else
					{
						return (Boolean)m_contentAccessChecked;
					}
				}
				else
				{
					return false;
				}
			}
			set
			{
				m_contentAccessChecked = value;
				RaisePropertyChanged("IsBrowsable");
			}
		}

		public Boolean HasPublicReadAccess
		{
			get
			{
				// The && short-circuits, so .Value is read only when GetHasPublicReadAccess
				// returns true; the hook must leave m_hasPublicReadAccess non-null in that case.
				return (GetHasPublicReadAccess() && m_hasPublicReadAccess.Value);
			}
			set
			{
				m_hasPublicReadAccess = value;
				RaisePropertyChanged("HasPublicReadAccess");
			}
		}

		public UserCollectionRights UserCollectionBond
		{
			get
			{
				if (GetUserCollectionBond())
				{
					return m_userCollectionBond;
				}
				else
				{
					return null;
				}
			}
			protected set
			{
				// Assigning the value already held raises no event, unlike the other setters here,
				// which raise on every assignment.
				if (m_userCollectionBond == value)
				{
					return;
				}
				m_userCollectionBond = value;
				RaisePropertyChanged("UserCollectionBond");
			}
		}

		public String LimitedSharingUrl
		{
			get
			{
				if (GetLimitedSharingUrl())
				{
					return m_limitedSharingUrl;
				}
				else
				{
					return null;
				}
			}
			protected set
			{
				m_limitedSharingUrl = value;
				RaisePropertyChanged("LimitedSharingUrl");
			}
		}

		public ObservableCollection<UserInfo> SeatedMemberList
		{
			get
			{
				if (GetSeatedMemberList())
				{
					return m_seatedMemberList;
				}
				else
				{
					return null;
				}
			}
			protected set
			{
				m_seatedMemberList = value;
				RaisePropertyChanged("SeatedMemberList");
			}
		}

		#endregion

		#region Update locks
        /// <summary>
        /// Cached data behind the gated properties; the nullable Booleans stay null until first
        /// set, which IsBrowsable treats as false.
        /// </summary>
        protected UserCollectionRights m_userCollectionBond;
        protected String m_limitedSharingUrl;
        protected ObservableCollection<UserInfo> m_seatedMemberList;
		protected Boolean? m_contentAccessChecked;
		protected Boolean? m_hasPublicReadAccess;
		#endregion

		#endregion
		#endregion
	}
}
