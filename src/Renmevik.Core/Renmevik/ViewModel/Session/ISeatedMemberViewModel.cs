/*
 * Disposable wrapper pairing a user's info with a selectable state.
 */
using System;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Session
{
	public interface ISeatedMemberViewModel : IDisposable
	{
		UserInfo UserInfo { get; }
		bool IsSelected { get; set; }
	}
}
