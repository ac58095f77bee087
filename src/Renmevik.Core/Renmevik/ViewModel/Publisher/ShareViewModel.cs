/*
 * Wraps each presenter item in a share item that is given the shared session manager and share URL
 * retriever, and keeps an overall share flag and a working flag in step with those items. Setting
 * ShareItems detaches the old items, builds new ones and then re-evaluates the flag. Later item
 * changes reach this class through their PropertyChanged events. Every read or rebuild of the item
 * list takes the same lock, and the list getters return new lists.
 */
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Renmevik.ViewModel.Publisher
{
	public class ShareViewModel : ShareViewModelBase, IShareViewModel
	{
		#region Constructor

		public ShareViewModel(ISessionContext sessionContext)
		{
			if (sessionContext == null)
			{
				throw new System.ArgumentNullException("IPresenterContext");
			}
			// Both dependencies are resolved once here, and every share item created later
			// receives these same instances.
			m_sessionManager = Guard.ArgumentNull<ISessionManager>("ISessionManager", (object)sessionContext.SessionManager);
			m_shareUrlRetriever = Guard.ArgumentNull<IShareUrlDataRetriever>("IShareUrlDataRetriever", (object)sessionContext.LibraryDataRetrieverFactory.CreateShareUrlDataRetriever());
			m_shareItems = new List<ILocalShareItem>();
			this.CanShareInternal = false;
		}
		#endregion

		#region IShareViewModel

		public override bool CanShare
		{
			get { return CanShareInternal; }
		}

		public IPresenterItem[] ShareItems
		{
			set
			{
				lock (lockShareItems)
				{
					foreach (var item in m_shareItems)
					{
						// Unhooking and clearing PresenterItem stops discarded items from raising
						// events into this view model.
						item.PropertyChanged -= new PropertyChangedEventHandler(OnShareItemPropertyChanged);
						item.PresenterItem = null;
					}
					m_shareItems.Clear();
					// A null value leaves the list empty, so EvaluateCanShare sets CanShare to
					// false.
					if (value != null)
					{
						foreach (IPresenterItem presenterItem in value)
						{
							var newItem = new LocalShareItem(m_sessionManager, m_shareUrlRetriever);
							newItem.PresenterItem = presenterItem;
							newItem.PropertyChanged += new PropertyChangedEventHandler(OnShareItemPropertyChanged);
							m_shareItems.Add(newItem);
						}
					}
				}
				// Runs after the lock block because EvaluateCanShare takes the same lock itself.
				this.EvaluateCanShare();
				this.RaisePropertyChanged("NotShareableItems");
			}
		}

		public bool IsWorking
		{
			get
			{
				lock (lockShareItems)
				{
					foreach (var item in m_shareItems)
					{
						// Returns true at the first item that is still retrieving, and an empty
						// list gives false.
						if (item.Status == State.Content_Retrieving)
							return (true);
					}
				}
				return (false);
			}
		}

		public List<ILocalShareItem> NotShareableItems
		{
			get
			{
				// A fresh list is built on each call, so changes a caller makes to it do not touch
				// m_shareItems.
				var notShareableItems = new List<ILocalShareItem>();
				lock (lockShareItems)
				{
					foreach (var item in m_shareItems)
					{
						if (!item.CanShare)
							notShareableItems.Add(item);
					}
				}
				return (notShareableItems);
			}
		}

		public List<ILocalShareItem> ShareableItems
		{
			get
			{
				var shareableItems = new List<ILocalShareItem>();
				lock (lockShareItems)
				{
					foreach (var item in m_shareItems)
					{
						if (item.CanShare)
							shareableItems.Add(item);
					}
				}
				return (shareableItems);
			}
		}

		private void OnShareItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "CanShare"))
			{
				EvaluateCanShare();
				this.RaisePropertyChanged("NotShareableItems");
			}
			else if (BindableObject.IsProperty(sender, e, "Status"))
			{
				this.RaisePropertyChanged("IsWorking");
			}
		}

		/// <summary>
		/// CanShare is true only for a non-empty list where every item can share. For example,
		/// three items with one unshareable item give false.
		/// </summary>
		private void EvaluateCanShare()
		{
			lock (lockShareItems)
			{
				if (m_shareItems == null || m_shareItems.Count == 0)
				{
					CanShareInternal = false;
					return;
				}
				foreach (var item in m_shareItems)
				{
					if (!item.CanShare)
					{
						CanShareInternal = false;
						return;
					}
				}
			}
			CanShareInternal = true;
		}

		private bool CanShareInternal
		{
			get { return m_canShare; }
			set
			{
				// The equality check means CanShare change events are raised only on real
				// transitions.
				if (m_canShare == value)
					return;
				m_canShare = value;
				this.RaisePropertyChanged("CanShare");
			}
		}

		#endregion

		#region Member

		private bool m_canShare;
		/// <summary>
		/// Shared by the setter, the getters and EvaluateCanShare, which can also run from item
		/// event handlers.
		/// </summary>
		private object lockShareItems = new object();
		private ISessionManager m_sessionManager;
		private IShareUrlDataRetriever m_shareUrlRetriever;
		protected List<ILocalShareItem> m_shareItems;
		#endregion
	}
}
