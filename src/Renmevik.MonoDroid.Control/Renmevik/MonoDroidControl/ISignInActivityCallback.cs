/*
 * The Android Application object must implement this contract so sign-in activities can cast
 * Application to it and read the login view model and client info.
 */
using Renmevik.DCPSecurity.Base;
using Renmevik.ViewModel.Session;
namespace Renmevik.MonoDroidControl
{
	public interface ISignInActivityCallback
	{
		ILoginViewModel LoginViewModel { get; }

		ClientAppInfo ClientAppInfo { get; }

		string FacebookAppId { get; }

		bool CancelSignInAllowed { get; }

		bool AllowAnonymousLogin { get; }

		bool SignUpAllowed { get; }

		bool FacebookSignInAllowed { get; }

		void BackToMainActivity();

		void BackToPromoActivity();
	}
}
