/*
 * Models one content collection on the presenter side and loads its data lazily from a web
 * service. Property getters call a matching Get method, which returns true when the data is
 * already cached. Otherwise that method starts a single asynchronous request, guarded by a
 * per-request flag, and returns false. The completion handler stores the result through a property
 * setter, which raises change events, then clears the flag and reports completion with the
 * affected property names. State is computed from those flags and cached objects. Children must be
 * match items, and they carry a parent link back to this collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.WebSession;
using Renmevik.Library.Web;
using Renmevik.DCPSecurity.Base;


namespace Renmevik.Model.WebPresenter
{
	public class PICollection : PresenterCommon.PICollection
	{
		/// <summary>
		/// Sets neither the basic data nor the content reference here, so Id throws
		/// PresenterModelException unless one of them is assigned elsewhere first.
		/// </summary>
		protected internal PICollection()
		{
		}

		/// <summary>
		/// Rejects null before touching any field. The content reference is built from the pool id
		/// and the collection id, so Id and the service calls use that id. Because the field is
		/// assigned directly rather than through the CollectionBasic property, no change events are
		/// raised. The promoted match list starts null, which keeps State at PartiallyComplete or
		/// lower until that list is fetched.
		/// </summary>
		protected internal PICollection(CollectionBasic collectionBasic)
		{
			if (collectionBasic == null)
			{
				throw new PresenterModelException("Cannot create a PICollection with a null CollectionBasic.");
			}

			m_collectionBasic = collectionBasic;
			m_contentReference = new DCPReference(collectionBasic.ContentPoolId, collectionBasic.Id);
			m_promotionalMatchIdList = null;
		}

		/// <summary>
		/// True only when the argument has this collection's id and no basic data is cached yet.
		/// For example, with Id 7 and nothing cached, an argument with Id 7 gives true. Once data
		/// is cached, or for Id 8, the result is false.
		/// </summary>
		public override bool IsInvalidateRequired(CollectionBasic collectionBasic)
		{
			return collectionBasic != null &&
				collectionBasic.Id == Id &&
				m_collectionBasic == null;
		}

		/// <summary>
		/// Unlike IsInvalidateRequired, this replaces data that is already cached. It assigns
		/// through the property so that the five dependent change events are raised.
		/// </summary>
		public override void Invalidate(CollectionBasic collectionBasic)
		{
			if (collectionBasic == null || collectionBasic.Id != Id)
			{
				throw new PresenterModelException("Cannot Invalidate PICollection. Wrong collectionBasic argument.");
			}

			CollectionBasic = collectionBasic;
		}

		// CollectionBasic
		internal CollectionBasic CollectionBasic
		{
			get { return m_collectionBasic; }
			// Every property read from the basic object is announced, even when the value is null
			// or the same object, so bindings always re-read.
			set
			{
				m_collectionBasic = value;
				// Because we have changed the underlying object, we must raise the property changed
				RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("Thumbnail");
				RaisePropertyChanged("IsBrowsable");
			}
		}

		// CollectionExtended
		internal CollectionExtended CollectionExtended
		{
			get { return m_collectionExtended; }
			// Announces only the four flags backed by the extended object. Name and the other
			// basic properties are unaffected.
			set
			{
				m_collectionExtended = value;
				// Because we have changed the underlying object, we must raise the property changed
				RaisePropertyChanged("IsCommentable");
				RaisePropertyChanged("IsDownloadable");
				RaisePropertyChanged("IsEmbeddable");
				RaisePropertyChanged("IsSubscribable");
			}
		}

		/// <summary>
		/// Only match items without a parent are accepted. Both checks run before anything changes,
		/// so a rejected item is left untouched.
		/// </summary>
		public override void AddChild(IPresenterItem item)
		{
			IPresenterItemMatch itemMatch = item as IPresenterItemMatch;
			if (itemMatch == null)
			{
				throw new PresenterModelException("PICollection.AddChild: PIMatch expected");
			}
			if (item.Parent != null)
			{
				throw new PresenterModelException("PICollection.AddChild: item.Parent != null");
			}

			// The list and its read-only wrapper are created together on the first child. The
			// wrapper views the same list, so it reflects later adds and removes without being
			// rebuilt.
			if (m_presenterItems == null)
			{
				m_presenterItems = new ObservableCollection<IPresenterItem>();
				m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
			}

			// The parent is set before the add and the notification, so listeners already see the
			// item attached to this collection.
			item.Parent = this;
			m_presenterItems.Add(item);
			NotifyPresenterItemAdded(item);
		}

		/// <summary>
		/// Same checks as AddChild. The index must lie between 0 and the current count inclusive,
		/// as ObservableCollection.Insert requires. Inserting at the count appends.
		/// </summary>
		public override void InsertChild(int index, IPresenterItem item)
		{
			IPresenterItemMatch itemMatch = item as IPresenterItemMatch;
			if (itemMatch == null)
			{
				throw new PresenterModelException("PICollection.InsertChild: PIMatch expected");
			}
			if (item.Parent != null)
			{
				throw new PresenterModelException("PICollection.InsertChild: item.Parent != null");
			}

			if (m_presenterItems == null)
			{
				m_presenterItems = new ObservableCollection<IPresenterItem>();
				m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
			}

			item.Parent = this;
			m_presenterItems.Insert(index, itemMatch);
			NotifyPresenterItemAdded(item);
		}

		/// <summary>
		/// Throws when no child has ever been added, even for an item that was never a child. An
		/// item not in the list returns false, raises no notification and keeps its parent.
		/// </summary>
		public override bool RemoveChild(IPresenterItem item)
		{
			IPresenterItemMatch itemMatch = item as IPresenterItemMatch;
			if (itemMatch == null)
			{
				throw new PresenterModelException("PICollection.RemoveChild: PIMatch expected");
			}
			if (m_presenterItems == null)
			{
				throw new PresenterModelException("PICollection.RemoveChild: m_matches == null");
			}

			// The index is captured before removal, because NotifyPresenterItemRemoved needs the
			// position the item had. An item that is not in this list keeps its parent.
			int removedIndex = m_presenterItems.IndexOf(itemMatch);
			if (removedIndex >= 0)
			{
				item.Parent = null;
			}
			bool bSuccess = m_presenterItems.Remove(itemMatch);

			if (bSuccess)
			{
				NotifyPresenterItemRemoved(item, removedIndex);
			}

			return bSuccess;
		}

		public override bool MoveChild(IPresenterItem item, int newIndex)
		{
			throw new NotImplementedException("PICollection.MoveChild()");
		}

		public override void AddChild(IPresenterItem item, bool updateDB)
		{
			throw new NotImplementedException("PICollection.AddChild(DB)");
		}

		public override bool RemoveChild(IPresenterItem item, bool updateDB)
		{
			throw new NotImplementedException("PICollection.RemoveChild(DB)");
		}

		public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
		{
			throw new NotImplementedException("PICollection.MoveChild(DB)");
		}

		public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			// Only the UserDependentData flag is handled. It drops the user rights and the sharing link
			// so that the next read fetches them again. Other cached data is kept.
			if ((invalidateFlags & PresenterItemInvalidateEnum.UserDependentData) != PresenterItemInvalidateEnum.None)
			{
				UserCollectionBond = null;
				LimitedSharingUrl = null;
			}
		}

		public override String WebUrl
		{
			get
			{
				// A new link builder is created on every read, so the URL follows the current
				// session server and is never cached.
				WebLinkBuilder linkBuilder = new WebLinkBuilder(PresenterContext.SessionManager.Server);
				return linkBuilder.BuildUrl(ContentReference);
			}
		}

		// IPresenterItem

		public override long Id
		{
			// The content reference is preferred over the basic data. The basic data is a fallback
			// only when no reference exists. With neither present, the read throws.
			get
			{
				if (m_contentReference != null)
				{
					return m_contentReference.CollectionId;
				}

				if (m_collectionBasic != null)
				{
					return m_collectionBasic.Id;
				}

				throw new PresenterModelException("PICollection.Id: No data");
			}
			set { throw new NotImplementedException(); }
		}

		public override String Name
		{
			get
			{
				// A name set locally wins over the fetched one. An empty string counts as unset
				// and falls back to the basic data. The first read without data starts a fetch and
				// returns null; the later "Name" change event lets bindings read the real value.
				if (!string.IsNullOrEmpty(m_collectionName))
				{
					return m_collectionName;
				}

				// Implement this way in case user is not authenticated and we can't
				// access collection info.
				if (GetCollectionBasic())
				{
					return m_collectionBasic.Name;
				}

				return null;
			}
			set
			{
				// Assigning the same value raises no event. Assigning null or an empty string
				// restores the fallback to the fetched name.
				if (m_collectionName == value)
				{
					return;
				}

				m_collectionName = value;
				RaisePropertyChanged("Name");
			}
		}

		public override String Description
		{
			get
			{
				// There is no local override here. The result is null until the basic data
				// arrives, and the first read starts that fetch.
				if (GetCollectionBasic())
				{
					return m_collectionBasic.Description;
				}

				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public override String Thumbnail
		{
			get
			{
				// Uses the same precedence as Name: a non-empty local logo URL first, then the
				// fetched thumbnail, otherwise null while the fetch runs.
				if (!string.IsNullOrEmpty(m_logoUrl))
				{
					return m_logoUrl;
				}

				// Implement this way in case user is not authenticated and we can't
				// access collection info.
				if (GetCollectionBasic())
				{
					return m_collectionBasic.Thumbnail;
				}

				return null;
			}
			set
			{
				if (m_logoUrl == value)
				{
					return;
				}

				m_logoUrl = value;
				RaisePropertyChanged("Thumbnail");
			}
		}

		public override PresenterItemStateEnum State
		{
			get
			{
				// Any pending request makes the item report RetrievingData. The public read access
				// check is not among these flags, so a pending one does not change State. Reading
				// State never starts a fetch.
				if (m_isRetrievingCollectionBasic ||
					m_isRetrievingCollectionExtended ||
					m_isRetrievingUserCollectionBond ||
					m_isRetrievingLimitedSharingUrl ||
					m_isRetrievingSeatedMemberList ||
					m_isRetrievingPromoMatchList ||
					m_isRetrievingAccessRight)
				{
					return PresenterItemStateEnum.RetrievingData;
				}

				// Incomplete means the core description or settings are still missing. PartiallyComplete means
				// only user rights or the promoted matches are missing. A failed seated member
				// fetch or access check never lowers the state below Complete.
				if (m_collectionBasic == null ||
					m_collectionExtended == null)
				{
					return PresenterItemStateEnum.Incomplete;
				}

				if (m_userCollectionBond == null ||
					m_promotionalMatchIdList == null)
				{
					return PresenterItemStateEnum.PartiallyComplete;
				}

				return PresenterItemStateEnum.Complete;
			}
		}

		public override Boolean	IsUpdatingData
		{
			get { return false; }
		}

		public override bool IsCommentable
		{
			get
			{
				// False here means either that the flag is off or that the extended data is not
				// loaded yet. The first read starts that fetch and returns false until it
				// completes.
				return GetCollectionExtended() && m_collectionExtended.IsCommentable;
			}
			set
			{
				// Writes into the cached extended object and never starts a fetch, so a getter
				// must have loaded the data before this setter is used.
				if (m_collectionExtended != null)
				{
					m_collectionExtended.IsCommentable = value;
					RaisePropertyChanged("IsCommentable");
				}
				else
				{
					throw new PresenterModelException("m_collectionExtended == null");
				}
			}
		}

		public override bool IsDownloadable
		{
			get
			{
				return GetCollectionExtended() && m_collectionExtended.IsDownloadable;
			}
			set
			{
				// Like the other extended flags, this setter requires the extended data to be
				// loaded already.
				if (m_collectionExtended != null)
				{
					m_collectionExtended.IsDownloadable = value;
					RaisePropertyChanged("IsDownloadable");
				}
				else
				{
					throw new PresenterModelException("m_collectionExtended == null");
				}
			}
		}

		public override bool IsEmbeddable
		{
			get
			{
				return GetCollectionExtended() && m_collectionExtended.IsEmbedable;
			}
			set
			{
				if (m_collectionExtended != null)
				{
					m_collectionExtended.IsEmbedable = value;
					RaisePropertyChanged("IsEmbeddable");
				}
				else
				{
					throw new PresenterModelException("m_collectionExtended == null");
				}
			}
		}

		public override bool IsSubscribable
		{
			get
			{
				return GetCollectionExtended() && m_collectionExtended.IsSubscribable;
			}
			set
			{
				if (m_collectionExtended != null)
				{
					m_collectionExtended.IsSubscribable = value;
					RaisePropertyChanged("IsSubscribable");
				}
				else
				{
					throw new PresenterModelException("m_collectionExtended == null");
				}
			}
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		//==========================================================//
		//														//
		// Data retrieval methods								    //
		//														    //
		//==========================================================//
		protected bool GetCollectionBasic()
		{
			// Return contract shared by every Get method below: true only when the data is cached.
			// False means a request was just started or is already pending. The guard flag stops
			// repeated getter reads from sending duplicate requests.
			if (m_collectionBasic != null)
			{
				return true;
			}

			if (m_isRetrievingCollectionBasic)
			{
				return false;
			}

			m_isRetrievingCollectionBasic = true;

			// A fresh client is created per request, and the handler is attached before the
			// asynchronous call so the completion cannot be missed.
			WebServiceClient service = WebServiceClient.Create();

			service.GetCollectionInfoCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<CollectionBasic>>(service_GetCollectionInfoCompleted);
			service.GetCollectionInfoAsync(ContentReference.PoolId, ContentReference.CollectionId,
										   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		private void service_GetCollectionInfoCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<CollectionBasic> e)
		{
			// On error, the cached value stays null and the flag is cleared, so the next getter
			// read sends a new request.
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				CollectionBasic = e.Result;
			}

			// The flag is cleared after the setter's change events have fired. During those events
			// State still reports RetrievingData, but listeners of the completion notice below see
			// the updated State.
			m_isRetrievingCollectionBasic = false;

			// The exception, or null on success, is passed along so listeners can tell failure
			// from success for the listed properties.
			NotifyPresenterItemRetrieveCompleted(this, exc, "Id",
												 "Name",
												 "Description",
												 "Thumbnail",
												 "IsBrowsable");
		}

		protected bool GetCollectionExtended()
		{
			if (m_collectionExtended != null)
			{
				return true;
			}

			if (m_isRetrievingCollectionExtended)
			{
				return false;
			}

			m_isRetrievingCollectionExtended = true;

			WebServiceClient service = WebServiceClient.Create();

			service.GetCollectionExtendedInfoCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<CollectionExtended>>(service_GetCollectionExtendedInfoCompleted);
			service.GetCollectionExtendedInfoAsync(ContentReference.PoolId, ContentReference.CollectionId,
												   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		private void service_GetCollectionExtendedInfoCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<CollectionExtended> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				CollectionExtended = e.Result;
			}

			m_isRetrievingCollectionExtended = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "IsCommentable",
												 "IsDownloadable",
												 "IsEmbeddable",
												 "IsSubscribable");
		}

		protected override bool GetHasPublicReadAccess()
		{
			// Same lazy pattern as above. Any non-null cached answer counts as loaded, whether it
			// is true or false.
			if (m_hasPublicReadAccess != null)
			{
				return true;
			}

			if (m_isRetrievingHasPublicReadAccess)
			{
				return false;
			}

			m_isRetrievingHasPublicReadAccess = true;

			WebServiceClient service = WebServiceClient.Create();

			service.HasPublicReadAccessRightsCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<bool>>(service_HasPublicReadAccessRightsCompleted);
			service.HasPublicReadAccessRightsAsync(ContentReference,
												   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		private void service_HasPublicReadAccessRightsCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<bool> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				HasPublicReadAccess = e.Result;
			}

			m_isRetrievingHasPublicReadAccess = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "HasPublicReadAccess");
		}

		protected override bool GetUserCollectionBond()
		{
			if (m_userCollectionBond != null)
			{
				return true;
			}

			if (m_isRetrievingUserCollectionBond)
			{
				return false;
			}

			m_isRetrievingUserCollectionBond = true;

			WebServiceClient service = WebServiceClient.Create();

			service.GetUserCollectionBondCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<UserCollectionRights>>(service_GetUserCollectionBondCompleted);
			service.GetUserCollectionBondAsync(ContentReference.PoolId, ContentReference.CollectionId,
											   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		void service_GetUserCollectionBondCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<UserCollectionRights> e)
		{
			// The service answers with UserCollectionRights, which is stored as the user bond.
			// Until it arrives, State stays at PartiallyComplete or lower.
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				UserCollectionBond = e.Result;
			}

			m_isRetrievingUserCollectionBond = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "UserCollectionBond");
		}

		protected override bool GetLimitedSharingUrl()
		{
			// A null URL means not fetched yet. InvalidateData assigns null to LimitedSharingUrl,
			// which leads to a fresh request on a later read.
			if (m_limitedSharingUrl != null)
			{
				return true;
			}

			if (m_isRetrievingLimitedSharingUrl)
			{
				return false;
			}

			m_isRetrievingLimitedSharingUrl = true;

			WebServiceClient service = WebServiceClient.Create();

			service.GetLimitedSharingUrlCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<string>>(service_GetLimitedSharingUrlCompleted);
			service.GetLimitedSharingUrlAsync(ContentReference,
											  PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		void service_GetLimitedSharingUrlCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<string> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				LimitedSharingUrl = e.Result;
			}

			m_isRetrievingLimitedSharingUrl = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "LimitedSharingUrl");
		}

		protected override bool GetSeatedMemberList()
		{
			if (m_seatedMemberList != null)
			{
				return true;
			}

			if (m_isRetrievingSeatedMemberList)
			{
				return false;
			}

			m_isRetrievingSeatedMemberList = true;

			WebServiceClient service = WebServiceClient.Create();

			service.GetCollectionSeatedMemberListCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<UserInfo[]>>(service_GetCollectionSeatedMemberListCompleted);
			service.GetCollectionSeatedMemberListAsync(ContentReference.PoolId, ContentReference.CollectionId,
													   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		void service_GetCollectionSeatedMemberListCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<UserInfo[]> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				// The array is copied into a new observable list, and the whole list is assigned
				// at once, replacing any earlier instance rather than changing it in place.
				UserInfo[] userInfos = e.Result;

				ObservableCollection<UserInfo> newList = new ObservableCollection<UserInfo>();
				foreach (UserInfo userInfo in userInfos)
				{
					newList.Add(userInfo);
				}

				SeatedMemberList = newList;
			}

			m_isRetrievingSeatedMemberList = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "SeatedMemberList");
		}

		protected override bool GetPromotionalMatchIdList()
		{
			if (m_promotionalMatchIdList != null)
			{
				return true;
			}

			if (m_isRetrievingPromoMatchList)
			{
				return false;
			}

			m_isRetrievingPromoMatchList = true;

			WebServiceClient service = WebServiceClient.Create();

			service.GetPromoMatchesListInCollectionCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<long[]>>(service_GetPromoMatchesListInCollectionCompleted);
			service.GetPromoMatchesListInCollectionAsync(ContentReference.PoolId, ContentReference.CollectionId,
													   PresenterContext.SessionManager.SecurityToken);
			return false;
		}

		void service_GetPromoMatchesListInCollectionCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<long[]> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			if (exc == null)
			{
				// An empty array yields an empty list that is not null. That counts as fetched and
				// lets State reach Complete.
				PromotionalMatchIdList = new List<long>(e.Result);
			}

			m_isRetrievingPromoMatchList = false;

			NotifyPresenterItemRetrieveCompleted(this, exc, "PromotionalMatchIdList");
		}

		protected override bool GetContentAccessRight()
		{
			// Only a cached access result stops a new request. IsBrowsable is set in the handler,
			// separately from this cache field.
			if (m_contentAccessChecked != null)
			{
				return true;
			}

			if (m_isRetrievingAccessRight)
			{
				return false;
			}

			m_isRetrievingAccessRight = true;

			WebServiceClient service = WebServiceClient.Create();

			service.CheckContentAccessCompleted += new EventHandler<Model.WebSession.AsyncCompletedEventArgs<ContentAccessFlags>>(service_CheckContentAccessCompleted);
			service.CheckContentAccessAsync(ContentReference, PresenterContext.SessionManager.SecurityToken);

			return false;
		}

		void service_CheckContentAccessCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<ContentAccessFlags> e)
		{
			Exception exc = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			// On a failed call IsBrowsable keeps its previous value. Only a successful result
			// replaces it.
			if (exc == null)
			{
				ContentAccessFlags access = e.Result;

				// Both CONTENT_EXISTS and HAS_READ_ACCESS_RIGHT are required for browsing. Either one alone leaves
				// IsBrowsable false.
				if ((access & ContentAccessFlags.CONTENT_EXISTS) != 0 &&
					(access & ContentAccessFlags.HAS_READ_ACCESS_RIGHT) != 0)
				{
					IsBrowsable = true;
				}
				else
				{
					IsBrowsable = false;
				}
			}

			m_isRetrievingAccessRight = false;

			// The name reported is CheckContentAccess, not IsBrowsable, so completion listeners
			// that match on names must use this string.
			NotifyPresenterItemRetrieveCompleted(this, exc, "CheckContentAccess");
		}

		//==========================================================//
		//														    //
		// Members							   				        //
		//														    //
		//==========================================================//
		protected CollectionBasic m_collectionBasic;
		protected CollectionExtended m_collectionExtended;

		/// <summary>
		/// Local name and logo overrides, set through the Name and Thumbnail setters. They take
		/// precedence over the fetched values whenever they are non-empty.
		/// </summary>
		private string m_collectionName;
		private string m_logoUrl;

		/// <summary>
		/// One guard per request type. Each is set when its request starts and cleared in its
		/// completion handler, whether the call succeeded or failed. While a flag is set, the
		/// matching Get method returns false without sending another request.
		/// </summary>
		private bool m_isRetrievingCollectionBasic;
		private bool m_isRetrievingCollectionExtended;
		private bool m_isRetrievingHasPublicReadAccess;
		private bool m_isRetrievingUserCollectionBond;
		private bool m_isRetrievingLimitedSharingUrl;
		private bool m_isRetrievingSeatedMemberList;
		private bool m_isRetrievingPromoMatchList;
		private bool m_isRetrievingAccessRight;
	}

}
