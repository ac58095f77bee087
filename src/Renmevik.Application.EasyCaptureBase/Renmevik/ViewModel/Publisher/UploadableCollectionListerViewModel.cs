/*
 * Keeps the collections of one channel that documents can be uploaded to, and filters them by
 * search text. RetrieveCollectionList gets a new retriever from the session's factory, subscribes
 * to its result and error events, and asks for the channel's collections. A result replaces the
 * whole list and raises CollectionList. CollectionList applies SearchText each time it is read,
 * and IsRetrievingData stops a second request from starting while one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Common;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Lists the collections of one channel that documents can be uploaded to, through the
	/// context's collection list retriever.
	/// </summary>
	public class UploadableCollectionListerViewModel : BindableObject, IUploadableCollectionListerViewModel
	{
		private readonly long m_channelId;
		private readonly ISessionContext m_sessionContext;
		private List<IUploadableCollectionViewModel> m_collections;
		private string m_searchText;
		private bool m_isRetrievingData;

		public UploadableCollectionListerViewModel(long channelId, ISessionContext sessionContext)
		{
			m_channelId = channelId;
			m_sessionContext = Guard.ArgumentNull("sessionContext", sessionContext);
		}

		public IList<IUploadableCollectionViewModel> CollectionList
		{
			get
			{
				// Null until the first retrieval succeeds, which is not the same as an empty list.
				if (m_collections == null)
				{
					return null;
				}
				if (string.IsNullOrEmpty(m_searchText))
				{
					return m_collections;
				}
				// Case-insensitive substring match in the current culture, so "rep" matches
				// "Reports"; collections with a null name never match, and each read builds a new
				// list.
				return m_collections.Where(x => x.Name != null && x.Name.IndexOf(m_searchText, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
			}
		}

		public bool IsRetrievingData
		{
			get { return m_isRetrievingData; }
			private set
			{
				if (m_isRetrievingData == value)
					return;
				m_isRetrievingData = value;
				RaisePropertyChanged("IsRetrievingData");
			}
		}

		public string SearchText
		{
			get { return m_searchText; }
			set
			{
				if (m_searchText == value)
					return;
				m_searchText = value;
				RaisePropertyChanged("SearchText");
				// CollectionList depends on the search text, so bindings to it must read it again.
				RaisePropertyChanged("CollectionList");
			}
		}

		public void ClearSearch()
		{
			SearchText = null;
		}

		public void RetrieveCollectionList()
		{
			// A call made while a request is running does nothing; the running request still
			// delivers its result.
			if (IsRetrievingData)
				return;

			IsRetrievingData = true;
			ICollectionListDataRetriever retriever = m_sessionContext.LibraryDataRetrieverFactory.CreateCollectionListDataRetriever();
			retriever.CollectionListRetrieved += delegate(IEnumerable<PoolCollectionInfo> collectionInfoList)
			{
				m_collections = collectionInfoList.Select(x => (IUploadableCollectionViewModel)new UploadableCollectionViewModel(x)).ToList();
				IsRetrievingData = false;
				RaisePropertyChanged("CollectionList");
			};
			retriever.CollectionListError += delegate(Exception exception)
			{
				// On error only the flag is reset: the exception goes no further and the earlier
				// list, or null, stays in place.
				IsRetrievingData = false;
			};
			retriever.RetrieveCollection(ContentPoolInfoServiceKind.DocumentUploadToChannels, m_sessionContext.SessionManager, m_channelId, 0, Int32.MaxValue);
		}
	}
}
