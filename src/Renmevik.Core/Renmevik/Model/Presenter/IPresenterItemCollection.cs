using System;
using System.Collections.Generic;
using Renmevik.Library.Web;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Presenter
{
	/// <summary>
    /// PresenterItem - Channel or Collection
    /// </summary>
	public interface IPresenterItemCollection
		: IPresenterItem
		, ICloneable
		, IPresenterItemState
		, System.ComponentModel.INotifyPropertyChanged
	{
        #region Properties

        /// <summary>
        /// Back pointer to the parent channel, convenient.
        /// </summary>
        IPresenterItemChannel ParentChannel { get; }


        /// <summary>
        /// PresenterItemList
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<IPresenterItem> PresenterItemList { get; }

        /// <summary>
        /// For SmartCollections and PresentationCollections, but not for regular collections. Only
        /// exposure so far no changed notification, inject caching stuff directly into the 
        /// collection as needed
        /// </summary>
        List<IPresenterItemMatch> MatchList { get; }

        /// <summary>
        /// IsBrowsable
        /// </summary>
        bool IsBrowsable { get; set; }

        /// <summary>
        /// IsCommentable
        /// </summary>
        bool IsCommentable { get; set; }

        /// <summary>
        /// IsDownloadable
        /// </summary>
        bool IsDownloadable { get; set; }

        /// <summary>
        /// IsEmbeddable
        /// </summary>
        bool IsEmbeddable { get; set; }

        /// <summary>
        /// IsSubscribable
        /// </summary>
        bool IsSubscribable { get; set; }

        /// <summary>
        /// HasPublicReadAccess
        /// </summary>
        bool HasPublicReadAccess { get;  }

        /// <summary>
        /// IsSynchronized
        /// </summary>
        bool IsSynchronized { get; }

        /// <summary>
        /// UserCollectionBond
        /// </summary>
        UserCollectionRights UserCollectionBond { get; }

        /// <summary>
        /// LimitedSharingUrl
        /// </summary>
        string LimitedSharingUrl { get; }

        /// <summary>
        /// SeatedMemberlist
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<UserInfo> SeatedMemberList { get; }

        /// <summary>
        /// PromotionalMatchIdList
        /// </summary>
        List<long> PromotionalMatchIdList { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// UpdatePromotionalMatchIdList
        /// </summary>
        /// <param name="matchIdList">matchIdList</param>
        /// <param name="promoted">promoted</param>
        void UpdatePromotionalMatchIdList( IEnumerable<long> matchIdList, bool promoted );

        /// <summary>
        /// IsMatchPromoted
        /// </summary>
        /// <param name="presenterItemMatch">presenterItemMatch</param>
        /// <returns>True if the match is promoted</returns>
        bool IsMatchPromoted( IPresenterItemMatch presenterItemMatch );

        /// <summary>
        /// Acquire the lock on this presenter item
        /// </summary>
        void AquireLock();

        /// <summary>
        /// Release the lock on this presenter item
        /// </summary>
        void ReleaseLock();

        /// <summary>
        /// Lock state
        /// </summary>
        bool IsLocked { get; set; }

        /// <summary>
        /// Delete this collection
        /// </summary>
        void DeleteCollection();

        #endregion Methods
	}
}
