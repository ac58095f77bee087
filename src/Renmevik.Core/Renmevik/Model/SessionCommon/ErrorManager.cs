using System;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	/// <summary>
	/// Minimal implementation of the IErrorManager interface.
	/// </summary>
	public class ErrorManager : IErrorManager
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public ErrorManager()
		{
		}

		#region IErrorManager Members

		public void RaiseError(object sender, Exception ex)
		{
			// Copying the delegate first means a subscriber removed between the check and the call
			// cannot cause a null invocation.
			PresenterErrorHandler handler = ErrorRaised;
			if (handler != null)
			{
				handler(sender, ex);
			}
		}

		/// <summary>
		/// With no subscribers, raised errors are silently dropped.
		/// </summary>
		public event PresenterErrorHandler ErrorRaised;

		#endregion
	}
}
