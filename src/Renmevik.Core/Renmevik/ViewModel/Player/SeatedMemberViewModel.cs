/*
 * Pairs a UserInfo supplied at construction with a selection flag. Only IsSelected can change, and
 * it raises a property change on every set, even when the value is the same.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

using Renmevik.Common;
using Renmevik.Presentation.Commands;
using Renmevik.Library.Base;
using Renmevik.DCPSecurity.Base;
using Renmevik.Framework.Silverlight.Presentation;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// View model of a seated session member.
	/// </summary>
	public class SeatedMemberViewModel : DisposableViewModelBase
		, ISeatedMemberViewModel
	{
		#region Constructors
		/// <summary>
		/// Creates the view model for the given user.
		/// </summary>
		public SeatedMemberViewModel(UserInfo userInfo)
		{
			m_userInfo = userInfo;
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Adds no cleanup of its own beyond the base disposal.
		/// </summary>
		protected override void DisposeDerived()
		{
			base.DisposeDerived();
		}
		#endregion

		#region ISeatedMemberViewModel members
		public UserInfo UserInfo { get { return m_userInfo; } }
		public bool IsSelected { get { return m_isSelected; } set { m_isSelected = value; RaisePropertyChanged("IsSelected"); } }
		#endregion

		#region Members
		UserInfo m_userInfo;
		bool m_isSelected;
		#endregion
	}
}
