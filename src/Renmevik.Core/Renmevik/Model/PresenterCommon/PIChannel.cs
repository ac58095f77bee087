/*
 * Base for a presenter-model channel. It keeps the channel's basic, extended, access, user-rights
 * and status data in protected fields and exposes them through properties. Each property reads its
 * field only after a derived Get* hook (GetChannelBasic and the others) returns true, and
 * otherwise yields null or false. Children may only be collections or tagging templates: AddChild
 * and InsertChild set the child's Parent and create the backing list on first use, RemoveChild
 * clears it, and each change is reported through the base-class notification methods. Setters of
 * the cached data raise property-change events so bound views refresh.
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
	/// <summary>
	/// Summary description for PIChannel.
	/// </summary>
	public abstract class PIChannel : PresenterItemBase, IPresenterItemChannel
	{
		#region Constructors & Destructor

		/// <summary>
		/// Leaves m_channelBasic null; until it is set, Name, Description and Thumbnail depend on
		/// the derived hooks, and IsInvalidateRequired can report that a matching ChannelBasic is
		/// needed.
		/// </summary>
		protected PIChannel()
		{
		}

		/// <summary>
		/// Stores the basic data and builds the content reference from its Id, which the Id getter
		/// reads first; a null argument is rejected because both depend on it.
		/// </summary>
		protected PIChannel(ChannelBasic channelBasic)
		{
			if (channelBasic == null)
			{
				throw new PresenterModelException("Cannot create a PIChannel with a null channelBasic.");
			}

			m_channelBasic = channelBasic;

			m_contentReference = new DCPReference(channelBasic.Id);
		}

		#endregion

		#region State

		public abstract PresenterItemStateEnum State { get; }
        public abstract Boolean IsUpdatingData { get; }

		#endregion

		#region Getters

		/// <summary>
		/// Each hook reports whether the matching protected field may be read; the public getters
		/// below return their field only on true, and null or false otherwise.
		/// </summary>
		protected abstract Boolean GetChannelBasic();
		protected abstract Boolean GetChannelExtended();
		protected abstract Boolean GetHasPublicReadAccess();
		protected abstract Boolean GetUserChannelBond();
		protected abstract Boolean GetChannelStatus();

		#endregion

		#region Getters internal

		/// <summary>
		/// True only for a non-null ChannelBasic whose Id equals this channel's Id while no basic
		/// data is held yet; once m_channelBasic is set, later calls return false. Reading Id here
		/// throws if neither the content reference nor basic data exists.
		/// </summary>
		internal Boolean IsInvalidateRequired(ChannelBasic channelBasic)
		{
			return channelBasic != null
				&& channelBasic.Id == Id
				&& m_channelBasic == null;
		}

		/// <summary>
		/// Unlike IsInvalidateRequired, this does not require m_channelBasic to be empty, so it
		/// replaces data already held; a null argument or one for another channel throws.
		/// </summary>
		internal void Invalidate(ChannelBasic channelBasic)
		{
			if (channelBasic == null || channelBasic.Id != Id)
			{
				throw new PresenterModelException("Cannot Invalidate PIChannel. Wrong channelBasic argument.");
			}

			ChannelBasic = channelBasic;
		}

		public ChannelBasic ChannelBasic
		{
			get { return m_channelBasic; }
			protected set
			{
				m_channelBasic = value;

				// All four of these getters read from m_channelBasic, so replacing it must refresh
				// each of them.
				RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("Thumbnail");
			}
		}

		public ChannelExtended ChannelExtended 
		{
			get { return m_channelExtended; }
			// Unlike ChannelBasic, this setter raises no property-change event.
			protected set
			{
				m_channelExtended = value;
			}
		}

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
		/// Null until the first AddChild or InsertChild; m_readOnlyPresenterItems wraps this same
		/// list, so changes here show through PresenterItemList.
		/// </summary>
		protected ObservableCollection<IPresenterItem> m_presenterItems;
		protected ReadOnlyObservableCollection<IPresenterItem> m_readOnlyPresenterItems;

		/// <summary>
		/// Zero before any child has been added.
		/// </summary>
		public Int32 GetChildCount() { return m_presenterItems != null ? m_presenterItems.Count : 0; }

		public IPresenterItem GetChild(Int32 index)
		{
			// A missing list or an out-of-range index returns null instead of throwing; e.g. with
			// two children, GetChild(2) and GetChild(-1) both return null.
			if (m_presenterItems == null || index < 0 || index >= m_presenterItems.Count)
			{
				return null;
			}

			return m_presenterItems[index];
		}

		/// <summary>
		/// Null until the first child is added, so callers must check before binding to it.
		/// </summary>
		public ReadOnlyObservableCollection<IPresenterItem> PresenterItemList
		{
			get
			{
				return m_readOnlyPresenterItems;
			}
		}

		public List<IPresenterItemCollection> CollectionList 
		{
			get
			{
				// Builds a fresh filtered list on every call, so editing the result does not touch
				// the channel's children; e.g. children [collection A, template T, collection B]
				// yield [A, B].
				if (m_presenterItems == null)
					return new List<IPresenterItemCollection>();
				return m_presenterItems.Where(x => x is IPresenterItemCollection).Cast<IPresenterItemCollection>().ToList();
			}
		}

		public List<IPresenterItemTaggingTemplate> TaggingTemplateList
		{
			get
			{
				if (m_presenterItems == null)
					return new List<IPresenterItemTaggingTemplate>();
				return m_presenterItems.Where(x => x is IPresenterItemTaggingTemplate).Cast<IPresenterItemTaggingTemplate>().ToList();
			}
		}
		
		public void AddChild(IPresenterItem item)
		{
			// Children must implement IPresenterItemCollection or IPresenterItemTaggingTemplate
			// (an item implementing both passes), and a null item fails this check and throws; the
			// item must also have no parent yet.
			IPresenterItemCollection collection = item as IPresenterItemCollection;
			IPresenterItemTaggingTemplate taggingTemplate = item as IPresenterItemTaggingTemplate;

			if (collection == null && taggingTemplate == null)
			{
				throw new PresenterModelException("PIChannel.AddChild: PICollection or PITaggingTemplate expected");
			}

			if (item.Parent != null)
			{
				throw new PresenterModelException("PIChannel.AddChild: item.Parent != null");
			}

			// The list and its read-only wrapper are created together so PresenterItemList always
			// wraps the live list.
			if (m_presenterItems == null)
			{
				m_presenterItems = new ObservableCollection<IPresenterItem>();
				m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
			}

			// Parent is set before the item enters the list, so CollectionChanged handlers and
			// NotifyPresenterItemAdded see the item already attached.
			item.Parent = this;
			m_presenterItems.Add(item);
			NotifyPresenterItemAdded(item);
		}
		
		public void InsertChild(Int32 index, IPresenterItem item)
		{
			IPresenterItemCollection collection = item as IPresenterItemCollection;
			IPresenterItemTaggingTemplate taggingTemplate = item as IPresenterItemTaggingTemplate;
			
			if (collection == null && taggingTemplate == null)
			{
				throw new PresenterModelException("PIChannel.AddChild: PICollection or PITaggingTemplate expected");
			}

			if (item.Parent != null)
			{
				throw new PresenterModelException("PIChannel.InsertChild: item.Parent != null");
			}

			if (m_presenterItems == null)
			{
				m_presenterItems = new ObservableCollection<IPresenterItem>();
				m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
			}

			item.Parent = this;
			// The index must lie from 0 to the current count; inserting at the count appends at
			// the end.
			m_presenterItems.Insert(index, item);

			NotifyPresenterItemAdded(item);
		}
		
		public Boolean RemoveChild(IPresenterItem item)
		{
			IPresenterItemCollection collection = item as IPresenterItemCollection;
			IPresenterItemTaggingTemplate taggingTemplate = item as IPresenterItemTaggingTemplate;
			
			if (collection == null && taggingTemplate == null)
			{
				throw new PresenterModelException("PIChannel.AddChild: PICollection or PITaggingTemplate expected");
			}

			// Removing from a channel that has never had a child throws, whereas an item absent
			// from an existing list only yields false.
			if (m_presenterItems == null)
			{
				throw new PresenterModelException("PIChannel.RemoveChild: m_collections == null");
			}

			// The index is taken before removal because NotifyPresenterItemRemoved needs the
			// item's former position. Parent is cleared only when the item was found, so an item
			// held by another parent keeps its Parent.
			int indexOfRemovedItem = m_presenterItems.IndexOf(item);
			if (indexOfRemovedItem >= 0)
			{
				item.Parent = null;
			}
			bool itemRemovedSuccessfully = m_presenterItems.Remove(item);

			if (itemRemovedSuccessfully)
			{
				NotifyPresenterItemRemoved(item, indexOfRemovedItem);
			}

			return itemRemovedSuccessfully;
		}

		public Boolean MoveChild(IPresenterItem item, Int32 newIndex)
		{
			throw new NotImplementedException("PIChannel.MoveChild()");
		}

		#endregion

		#region Asynchronous Containment

		public void AddChild(IPresenterItem item, Boolean updateDB)
		{
			throw new NotImplementedException("PIChannel.AddChild(DB)");
		}

		public Boolean RemoveChild(IPresenterItem item, Boolean updateDB)
		{
			throw new NotImplementedException("PIChannel.RemoveChild(DB)");
		}

		public Boolean MoveChild(IPresenterItem item, Int32 newIndex, Boolean updateDB)
		{
			throw new NotImplementedException("PIChannel.MoveChild(DB)");
		}

		#endregion

        #region IPresenterItem

		/// <summary>
		/// Only the UserDependentData flag (the user rights) has an effect here; all other flags are ignored. Clearing
		/// through the setter raises a UserChannelBond change.
		/// </summary>
		public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			// The bitwise test matches any combination containing UserDependentData, e.g.
			// UserDependentData together with another flag still clears the bond.
			if ((invalidateFlags & PresenterItemInvalidateEnum.UserDependentData) != 0)
			{
				UserChannelBond = null;
			}
		}

        public long Id
        {
            get
            {
                // The content reference built in the constructor takes precedence, m_channelBasic
                // is the fallback, and with neither the getter throws.
                if (m_contentReference != null)
                {
                    return m_contentReference.PoolId;
                }

                if (m_channelBasic != null)
                {
                    return m_channelBasic.Id;
                }

                throw new PresenterModelException("PIChannel.Id: No data");
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual String Name
		{
			get
			{
				if (GetChannelBasic())
				{
					return m_channelBasic.Name;
				}

				// Name can be null until we get actual data for this Library Item
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

        public String Description
        {
            get
            {
                if (GetChannelBasic())
                {
                    return m_channelBasic.Description;
                }

                // Description can be null until we get actual data for this Library Item
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual String Thumbnail
        {
            get
            {
                if (GetChannelBasic())
				{
					return m_channelBasic.Thumbnail;
				}

				// Thumbnail can be null until we get actual data for this Library Item
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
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
                throw new PresenterModelException("PIChannel.KeywordList: No data");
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
                throw new PresenterModelException("PIChannel.IsKeywordListNull: No data");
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

        public void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
        {
            // A None combination is ignored; any other value just raises
            // NotifyPresenterItemUpdated for this channel, without inspecting which properties are
            // set.
            if (presenterItemPropertyEnumCombination == PresenterItemPropertyEnum.None)
            {
                return;
            }

            NotifyPresenterItemUpdated(this);
        }

		public void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
            if (presenterItemPropertyEnumCombination == PresenterItemPropertyEnum.None)
            {
                return;
            }

            NotifyPresenterItemUpdated(this);
		}

		#region Extended Properties for LibraryWeb
	
		#region Properties

		public Boolean HasPublicReadAccess
		{
			get
			{
				// The && short-circuits, so .Value is read only after GetHasPublicReadAccess
				// returns true; the hook must leave the field non-null in that case.
				return (GetHasPublicReadAccess() && m_hasPublicReadAccess.Value);
			}
			set
			{
				// Stores a non-null value and raises the event on every assignment, even when the
				// value is unchanged.
				m_hasPublicReadAccess = value;
				RaisePropertyChanged("HasPublicReadAccess");
			}
		}

		public UserChannelRights UserChannelBond
		{
			get
			{
				if (GetUserChannelBond())
				{
					return m_userChannelBond;
				}
				else
				{
					return null;
				}
			}
			// Raises the change on every assignment, including the null assigned by
			// InvalidateData.
			protected set
			{
				m_userChannelBond = value;
				RaisePropertyChanged("UserChannelBond");
			}
		}

		public Boolean IsChannelStatusRetrieved
		{
			get
			{
				// Reads the field directly rather than through GetChannelStatus, so it reports
				// whether status data is already present without calling the hook.
				if (m_channelStatus != null)
				{
					return true;
				}

				return false;
			}
		}

		public ChannelStatus ChannelStatus
		{
			get
			{
				if (GetChannelStatus())
				{
					return m_channelStatus;
				}
				else
				{
					return null;
				}
			}
			set
			{
				m_channelStatus = value;
				RaisePropertyChanged("ChannelStatus");
			}
		}

		#endregion

		#region Function

		/// <summary>
		/// Public entry point that forwards the share code unchanged to the derived
		/// AddHeadlineDerived.
		/// </summary>
		public void AddHeadline(string shareCode)
		{
			AddHeadlineDerived(shareCode);
		}

		protected abstract void AddHeadlineDerived(string shareCode);

		#endregion
		#endregion

		#region Update Locks
		/// <summary>
		/// Cached channel data shared by the getters above; each field is read only after its Get*
		/// hook returns true, and m_hasPublicReadAccess stays null until it is first set.
		/// </summary>
		protected ChannelBasic m_channelBasic;
		protected ChannelExtended m_channelExtended;
		protected Boolean? m_hasPublicReadAccess;
		protected UserChannelRights m_userChannelBond;
		protected ChannelStatus m_channelStatus;

        #endregion

#endregion
	}
}
