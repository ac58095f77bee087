/*
 * Builds a MicroFlow graph that signs a user in by the first route whose input is present, then
 * renews device activation for licensed users when needed. The graph starts at a chain of
 * conditions: an automatic login id leads to RefreshToken, otherwise external login info leads to
 * SignInExternal, otherwise the anonymous flag leads to SignInAnonymously, otherwise a username
 * and password lead to SignInDirect, and the fault handler runs when none holds. The three
 * credential routes store their response and continue to HasLicense, which gates activation.
 * Inputs must be set before Build, since most are copied into bindings there.
 */
using System;

using MicroFlow;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class SignInFlow : Flow
	{
		#region Input

		public bool SignInAnonymously
		{
			get;
			set;
		}

		public string Username
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		public string AutomaticLoginId
		{
			get;
			set;
		}

		public ClientAppInfo ClientAppInfo
		{
			get;
			set;
		}

		public ISessionContext SessionContext
		{
			get;
			set;
		}

		public ExternalLoginInfo ExternalLoginInfo
		{
			get;
			set;
		}

		public IActivationSettings ActivationSettings
		{
			get;
			set;
		}

		public string ActivationProductPublicKey
		{
			get;
			set;
		}

		public string DeviceId
		{
			get;
			set;
		}

		public Guid ProductId
		{
			get;
			set;
		}

		public string DeviceName
		{
			get;
			set;
		}

		#endregion

		#region Variables

		public Variable<SignInResponse> SignInResponse
		{
			get;
			set;
		}

		public Variable<CreateActivationResult> CreateActivationResult
		{
			get;
			set;
		}

		#endregion

		public override string Name
		{
			get
			{
				return "Sign In Flow";
			}
		}

		#region Override

		protected override ILogger CreateFlowExecutionLogger()
		{
			return new SignInFlowLogger
			{
				Verbosity = LogLevel.All,
			};
		}

		protected override void Build(FlowBuilder builder)
		{
			var faultHandler = builder.FaultHandler<FaultHandler>("Fault handler");
			var cancellationHandler = builder.Activity<CancellationHandler>("Cancellation handler");

			// Activities without a handler of their own fall back to these, so a faulted or
			// cancelled activity ends in the no-action handlers.
			builder.WithDefaultFaultHandler(faultHandler);
			builder.WithDefaultCancellationHandler(cancellationHandler);

			var refreshToken = builder.Activity<RefreshToken>("Refresh token");
			// The values are read once, here during Build, so later changes to Username or
			// AutomaticLoginId do not reach RefreshToken; the condition lambdas below, however,
			// read them again at run time.
			refreshToken.Bind(a => a.Username).To(this.Username);
			refreshToken.Bind(a => a.AutomaticLoginInfo).To(new AutomaticLoginInfo
			{
				AutomaticLoginId = this.AutomaticLoginId,
				ClientAppInfo = this.ClientAppInfo,
			});
			refreshToken.Bind(a => a.SessionContext).To(this.SessionContext);

			var signInExternal = builder.Activity<SignInExternal>("Sign in external");
			signInExternal.Bind(a => a.ExternalLoginInfo).To(this.ExternalLoginInfo);
			signInExternal.Bind(a => a.SessionContext).To(this.SessionContext);

			var signInDirect = builder.Activity<SignInDirect>("Sign in direct");
			// Username keeps any server-switch prefix here; SignInDirect strips it from this
			// LoginInfo object when it runs.
			signInDirect.Bind(a => a.LoginInfo).To(new LoginInfo
			{
				UserNameOrEmail = this.Username,
				Password = this.Password,
				ClientAppInfo = this.ClientAppInfo,
			});
			signInDirect.Bind(a => a.SessionContext).To(this.SessionContext);

			var signInAnonymously = builder.Activity<SignInAnonymously>("Sign in anonymously");
			signInAnonymously.Bind(a => a.SessionContext).To(this.SessionContext);

			// One variable takes the result of whichever credential activity runs;
			// SignInAnonymously is not bound, so after the anonymous route it stays null.
			this.SignInResponse = builder.Variable<SignInResponse>(null);
			this.SignInResponse.BindToResultOf(refreshToken);
			this.SignInResponse.BindToResultOf(signInDirect);
			this.SignInResponse.BindToResultOf(signInExternal);

			// Conditions are declared from last to first because each false branch must point at a
			// node that already exists. At run time the order is: automatic login id, external
			// login, anonymous flag, then username and password.
			var hasUsernamePassword = builder.Condition("HasUsernamePassword");
			hasUsernamePassword.WithCondition(() => !string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.Password));
			hasUsernamePassword.ConnectFalseTo(faultHandler).ConnectTrueTo(signInDirect);

			var isSgnInAnonymous = builder.Condition("IsSgnInAnonymous");
			isSgnInAnonymous.WithCondition(() => this.SignInAnonymously);
			isSgnInAnonymous.ConnectFalseTo(hasUsernamePassword).ConnectTrueTo(signInAnonymously);

			var hasExternalLogin = builder.Condition("HasExternalLogin");
			hasExternalLogin.WithCondition(() => ExternalLoginInfo != null);
			hasExternalLogin.ConnectFalseTo(isSgnInAnonymous).ConnectTrueTo(signInExternal);

			var hasAutomaticLoginId = builder.Condition("HasAutomaticLoginId");
			hasAutomaticLoginId.WithCondition(() => !string.IsNullOrEmpty(this.AutomaticLoginId));
			hasAutomaticLoginId.ConnectFalseTo(hasExternalLogin).ConnectTrueTo(refreshToken);

			var createActivation = builder.Activity<CreateActivation>("Activate");
			createActivation.Bind(a => a.ActivationRequest).To(new ActivationRequest
			{
				ProductId = this.ProductId,
				DeviceId = this.DeviceId,
				DeviceName = this.DeviceName,
			});
			createActivation.Bind(a => a.SessionContext).To(this.SessionContext);
			this.CreateActivationResult = builder.Variable<CreateActivationResult>(null);
			this.CreateActivationResult.BindToResultOf(createActivation);

			var isActivationRequired = builder.Condition("IsActivationRequired");
			isActivationRequired.WithCondition(() => this.CheckIsActivationRequired());
			// Only the true branch is connected, so when no activation is needed nothing follows
			// this node.
			isActivationRequired.ConnectTrueTo(createActivation);

			var hasLicense = builder.Condition("HasLicense");
			// Passes only when a response exists, its status is SignInOk and the signed-in user
			// info reports a license; only the true branch is connected.
			hasLicense.WithCondition(() => this.SignInResponse != null && this.SignInResponse.CurrentValue != null && this.SignInResponse.CurrentValue.OperationStatus == SignInOperationStatusEnum.SignInOk && this.SignInResponse.CurrentValue.SignedInUserInfo != null && this.SignInResponse.CurrentValue.SignedInUserInfo.HasLicense);
			hasLicense.ConnectTrueTo(isActivationRequired);

			// SignInAnonymously is not connected here, so the anonymous route ends once its token
			// arrives.
			signInDirect.ConnectTo(hasLicense);
			signInExternal.ConnectTo(hasLicense);
			refreshToken.ConnectTo(hasLicense);

			builder.WithInitialNode(hasAutomaticLoginId);
		}

		#endregion

		/// <summary>
		/// Returns false, skipping activation, only when all of these hold: an activation code is
		/// stored, it belongs to the signed-in account, it verifies against the product public key,
		/// and it is either still within its refresh period or there is no network. Every other
		/// case returns true. Example: a request time of 10:00 UTC with a 2-hour period gives an
		/// end of 12:00, so no activation at 11:00, but activation at 13:00 with the network up.
		/// </summary>
		bool CheckIsActivationRequired()
		{
			var activationHelpers = new ActivationHelpers();

			if (!string.IsNullOrEmpty(this.ActivationSettings.SerializedActivationCode))
			{
				// A code stored for a different account never counts, even if it would verify.
				if (this.SessionContext.SessionManager.UserInfo.AccountId != this.ActivationSettings.AccountId)
				{
					return true;
				}

				var verifyActivationCodeResult = activationHelpers.VerifyActivationCode(this.ActivationSettings.SerializedActivationCode, Guard.ArgumentNullOrEmpty("ActivationProductPublicKey", this.ActivationProductPublicKey));
				if (verifyActivationCodeResult.OperationStatus == VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeOk)
				{
					var activationEndTime = this.ActivationSettings.ActivationRequestTime + verifyActivationCodeResult.ActivationRefreshPeriod;
					if (activationEndTime >= DateTime.UtcNow)
					{
						return false;
					}

					// With the period over and no network available, activation is still skipped;
					// it is requested only once the network is available.
					if (!NetworkInformation.Instance.IsNetworkAvailable)
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
