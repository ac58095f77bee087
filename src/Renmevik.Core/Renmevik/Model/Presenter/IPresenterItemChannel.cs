using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Presenter
{
	/// <summary>PresenterItemChannel</summary>
	public interface IPresenterItemChannel
		: IPresenterItem
		, ICloneable
		, IPresenterItemState
		, System.ComponentModel.INotifyPropertyChanged
		, IPresenterItemPersist
	{
		#region Properties

		/// <summary>
        /// HasPublicReadAccess
        /// </summary>
        bool HasPublicReadAccess { get;  }

        /// <summary>
        /// PresenterItemList
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<IPresenterItem> PresenterItemList { get;  }

        /// <summary>
        /// Collections owned by the channel
        /// </summary>
        List<IPresenterItemCollection> CollectionList { get; }

        /// <summary>
        /// TaggingTemplateList
        /// </summary>
        List<IPresenterItemTaggingTemplate> TaggingTemplateList { get; }

        /// <summary>
        /// UserChannelBond
        /// </summary>
        UserChannelRights UserChannelBond { get; }

        /// <summary>
        /// If the status has been retrieved
        /// </summary>
        bool IsChannelStatusRetrieved { get;  }

        /// <summary>
        /// ChannelStatus
        /// </summary>
        ChannelStatus ChannelStatus { get; set; }

        #endregion Properties

		#region Methods

        /// <summary>
        /// AddHeadline
        /// </summary>
        /// <param name="shareCode">CCaption</param>
        void AddHeadline( string shareCode );

        #endregion Methods
    }
}
