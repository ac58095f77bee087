using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.DCPSecurity.Base;

using Renmevik.ViewModel.Player.Resources;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Main item to display a comment
	/// </summary>
	public class CommentItemViewModel : DisposablePlayerViewModelBase, ICommentItemViewModel
	{
		#region constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="presenterContext"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
		public CommentItemViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager, TextualAnnotation annotation, IPresenterItemCollection collection)
			: base(presenterContext, settingsManager)
		{
			// A null collection makes CanEditMatch and CanEditMyComment false, so only IsItMe can
			// still be true and both CanEdit and CanDelete are false.
			m_annotation = annotation;
			m_collection = collection;

			if (m_collection != null)
			{
				// handle collection rights changed for update of edit visibility
				m_collection.PropertyChanged += new PropertyChangedEventHandler(m_collection_PropertyChanged);
			}
			// handle session changed for login/account changed events, for update of edit & delete visibility
			PresenterContext.SessionManager.PropertyChanged += new PropertyChangedEventHandler(SessionManager_PropertyChanged);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose the object
		/// </summary>
		protected override void DisposeDerived()
		{
			// Removing the session handler matters because the session manager outlives each
			// comment and would otherwise keep every disposed item alive.
			PresenterContext.SessionManager.PropertyChanged -= new PropertyChangedEventHandler(SessionManager_PropertyChanged);
			if (m_collection != null)
			{
				m_collection.PropertyChanged -= new PropertyChangedEventHandler(m_collection_PropertyChanged);
			}

			base.DisposeDerived();
		}

		#endregion

		#region ICommentItemViewModel Members

		/// <summary>
		/// Underlying annotation
		/// </summary>
		public TextualAnnotation Annotation
		{
			get { return m_annotation; }
		}

		/// <summary>
		/// Check if the user can edit the comment
		/// </summary>
		public bool CanEdit
		{
			get
			{
				// Editing always needs authorship: even a user with match-edit rights may edit
				// only their own comments.
				return IsItMe && (CanEditMatch || CanEditMyComment);
			}
		}

		/// <summary>
		/// Check if the user can delete the comment
		/// </summary>
		public bool CanDelete
		{
			get
			{
				// Deletion is wider than editing: match-edit rights allow deleting any comment,
				// while comment rights alone allow deleting only one's own.
				return CanEditMatch || ((IsItMe) && CanEditMyComment);
			}
		}

		#endregion

		#region Implementation

		private bool CanEditMatch
		{
			get
			{
				// Unlike AttachmentViewModel, this does not check login; it relies on IsItMe where
				// login matters.
				if (m_collection != null)
				{
					UserCollectionRights rights = m_collection.UserCollectionBond;

					if (rights != null)
						return rights.CanEditMatch;
				}

				return false;
			}
		}

		private bool CanEditMyComment
		{
			get
			{
				if (m_collection != null)
				{
					UserCollectionRights rights = m_collection.UserCollectionBond;

					if (rights != null)
						return rights.CanEditMyComment;
				}

				return false;
			}
		}

		/// <summary>
		/// Only if that's mine can I edit this comment - if the logging policy, excluding guests
		/// </summary>
		private bool IsItMe
		{
			get
			{
				// Guests never match, because login and user info are both required before the
				// signature's user id is compared to the account id.
				return
					m_annotation != null
					&& m_annotation.Signature != null
					&& PresenterContext.SessionManager.IsUserLoggedIn
					&& PresenterContext.SessionManager.UserInfo != null
					&& m_annotation.Signature.UserId == PresenterContext.SessionManager.UserInfo.AccountId; ;
			}
		}

		/// <summary>
		/// Convenience method
		/// </summary>
		private void RaiseAllPropertyChanged()
		{
			RaisePropertyChanged("CanEdit");
			RaisePropertyChanged("CanDelete");
		}

		/// <summary>
		/// Adapt to changes on Collection Rights
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "UserCollectionBond"))
			{
				RaiseAllPropertyChanged();
			}
		}

		/// <summary>
		/// Adapt to user or account changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// UserInfo is also tracked because switching account while logged in changes IsItMe
			// without changing IsUserLoggedIn.
			if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
			{
				RaiseAllPropertyChanged();
			}
			else if (BindableObject.IsProperty(sender, e, "UserInfo"))
			{
				RaiseAllPropertyChanged();
			}
		}

		#endregion

		#region Data

		private TextualAnnotation m_annotation;
		private IPresenterItemCollection m_collection;

		#endregion
	}
}
