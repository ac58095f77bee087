/*
 * Holds the device activation state for the current session and keeps it in step with the session
 * manager. The constructor subscribes to session manager events. A successful create-activation
 * result stores the returned code and the account id in ActivationSettings. A logout, or a login
 * failure that carries no exception, clears the stored code. When a non-null UserInfo arrives,
 * IsActivationNeeded is checked and Activate may be called. IsActivationNeeded reads
 * ActivationSettings without a null test unless ForceActivation is set, so the settings must be
 * assigned before it runs.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class ActivationViewModel : ViewModelBase, IActivationViewModel, INotifyPropertyChanged
	{
		public ActivationViewModel(ISessionContext sessionContext)
		{
			m_sessionContext = Guard.ArgumentNull<ISessionContext>("sessionContext", sessionContext);
			// SessionManager
			m_sessionContext.SessionManager.CreateActivationResult += SessionManager_CreateActivationResult;
			m_sessionContext.SessionManager.CreateActivationFailed += SessionManager_CreateActivationFailed;
			m_sessionContext.SessionManager.LoggedOut += SessionManager_LoggedOut;
			m_sessionContext.SessionManager.LoginFailed += SessionManager_LoginFailed;
			m_sessionContext.SessionManager.PropertyChanged += SessionManager_PropertyChanged;
		}

		public Guid ActivationProductId
		{
			get
			{
				return m_activationProductId;
			}
			set
			{
				// Returning early when the value is unchanged means bindings see PropertyChanged
				// only for a real change.
				if (m_activationProductId == value)
				{
					return;
				}
				m_activationProductId = value;
				RaisePropertyChanged("ActivationProductId");
			}
		}

		public string ActivationProductPublicKey { get; set; }

		public string DeviceId
		{
			get
			{
				return m_deviceId;
			}
			set
			{
				if (m_deviceId == value)
				{
					return;
				}
				m_deviceId = value;
				// The id is copied into the settings only if they are already assigned; assigning
				// ActivationSettings later does not copy the current DeviceId into them.
				if (m_activationSettings != null)
				{
					m_activationSettings.DeviceId = value;
				}
				RaisePropertyChanged("DeviceId");
			}
		}

		public string DeviceName
		{
			get
			{
				return m_deviceName;
			}
			set
			{
				if (m_deviceName == value)
				{
					return;
				}
				m_deviceName = value;
				RaisePropertyChanged("DeviceName");
			}
		}

		public IActivationSettings ActivationSettings
		{
			get
			{
				return m_activationSettings;
			}
			set
			{
				if (m_activationSettings == value)
				{
					return;
				}
				m_activationSettings = value;
				RaisePropertyChanged("ActivationSettings");
			}
		}

		/// <summary>
		/// Raised for every create-activation result, successful or not, with that result's
		/// operation status.
		/// </summary>
		public event EventHandler<CreateActivationOperationStatusEnum> ActivateFinished;
		
		public event EventHandler ActivateFailed;
#pragma warning disable 0067
		/// <summary>
		/// Declared for the interface but never raised in this class, hence the suppressed
		/// unused-event warning.
		/// </summary>
		public event EventHandler RevokeFinished;
#pragma warning restore 0067

		public virtual void Activate()
		{
			// ActivationRequestTime becomes the start of the refresh period that
			// DoIsActvationNeeded measures. Clearing ForceActivation makes a forced activation
			// apply to one request only.
			LogHelper.LogInfo(SystemUIHandler, string.Format("ActivationViewModel.Activate() called id:{0}, name:{1} product:{2}", DeviceId, DeviceName, ActivationProductId));

			if (ActivationSettings != null)
			{
				ActivationSettings.ActivationRequestTime = DateTime.UtcNow;
			}
			m_forceActivation = false;

			m_sessionContext.SessionManager.CreateActivation(DeviceId, DeviceName, ActivationProductId);
		}

		public virtual void Revoke()
		{
			m_sessionContext.SessionManager.RevokeActivation(DeviceId, DeviceName, ActivationProductId);
		}

		public bool ForceActivation
		{
			get { return m_forceActivation; }
			set { m_forceActivation = value; }
		}

		/// <summary>
		/// A user without a license never needs activation, whatever the stored code says.
		/// </summary>
		public virtual bool IsActivationNeeded()
		{
			if (!m_sessionContext.SessionManager.UserInfo.HasLicense)
			{
				return false;
			}
			return DoIsActvationNeeded();
		}

		/// <summary>
		/// Returns Guid.Empty when no code is stored. Otherwise the same helper instance first
		/// verifies the stored code against the product public key and then checks the feature. The
		/// device id comes from the settings, not from the DeviceId property. The verification
		/// result itself is not inspected here.
		/// </summary>
		public Guid IsFeatureActivated(Guid featureId, string featurePublicKey, int accountId)
		{
			if ((m_activationSettings == null) || (string.IsNullOrEmpty(m_activationSettings.SerializedActivationCode)))
			{
				return Guid.Empty;
			}
			var activationHelpers = new ActivationHelpers();
			activationHelpers.VerifyActivationCode(m_activationSettings.SerializedActivationCode, Guard.ArgumentNullOrEmpty("ActivationProductPublicKey", ActivationProductPublicKey));
			return activationHelpers.VerifyFeature(featureId, featurePublicKey, ActivationSettings.DeviceId, accountId);
		}

		/// <summary>
		/// Returns true when forced, when no code is stored, when the stored code belongs to
		/// another account, when verification is not Ok, or when the refresh period has elapsed. A
		/// verified code while the network is unavailable returns false. For example, with a
		/// request time of 10:00 and a refresh period of one hour, a check at 10:59 returns false
		/// and one at 11:01 returns true.
		/// </summary>
		protected bool DoIsActvationNeeded()
		{
			var activationHelpers = new ActivationHelpers();

			if (ForceActivation)
			{
				return true;
			}

			if (!string.IsNullOrEmpty(ActivationSettings.SerializedActivationCode))
			{
				// Did we log into another account on the same client?
				if (m_sessionContext.SessionManager.UserInfo.AccountId != ActivationSettings.AccountId)
				{
					return true;
				}

				VerifyActivationCodeResult result = activationHelpers.VerifyActivationCode(ActivationSettings.SerializedActivationCode, Guard.ArgumentNullOrEmpty("ActivationProductPublicKey", ActivationProductPublicKey));
				if (result.OperationStatus == VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeOk)
				{
					// While offline, a code that verifies is kept as sufficient.
					if (!NetworkInformation.Instance.IsNetworkAvailable)
					{
						return false;
					}
					if (ForceActivation)
					{
						return true;
					}
					if (m_activationSettings.ActivationRequestTime + result.ActivationRefreshPeriod >= DateTime.UtcNow)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// On success the account id is stored with the code; it falls back to -1 when no user info
		/// is reachable. ActivateFinished is raised whether or not the activation succeeded.
		/// </summary>
		protected virtual void SessionManager_CreateActivationResult(object sender, CreateActivationResult result)
		{
			if ((result != null) && (result.OperationStatus == CreateActivationOperationStatusEnum.CreateActivationOk))
			{
				if (ActivationSettings != null)
				{
					ActivationSettings.AccountId = (m_sessionContext?.SessionManager?.UserInfo != null) ? m_sessionContext.SessionManager.UserInfo.AccountId : -1;
					ActivationSettings.SerializedActivationCode = result.ActivationCode;
				}
			}
			Finished(result);
		}

		void Finished(CreateActivationResult result)
		{
			if (ActivateFinished != null)
			{
				ActivateFinished(this, result.OperationStatus);
			}
		}

		/// <summary>
		/// Reacts only to UserInfo changes with a non-null user. It copies the account id into the
		/// settings before running the check, then activates if needed.
		/// </summary>
		void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if ((BindableObject.IsProperty(m_sessionContext.SessionManager, e, "UserInfo")) && (null != m_sessionContext.SessionManager.UserInfo))
			{
				if (ActivationSettings != null)
				{
					ActivationSettings.AccountId = m_sessionContext.SessionManager.UserInfo.AccountId;
					if (IsActivationNeeded())
					{
						Activate();
					}
				}
			}
		}

		/// <summary>
		/// The exception is not passed on; subscribers receive only EventArgs.Empty.
		/// </summary>
		void SessionManager_CreateActivationFailed(object sender, Exception exception)
		{
			if (ActivateFailed != null)
			{
				ActivateFailed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Clearing the code makes the next DoIsActvationNeeded return true through the empty-code
		/// path.
		/// </summary>
		private void SessionManager_LoggedOut(object sender)
		{
			if (ActivationSettings != null)
			{
				ActivationSettings.SerializedActivationCode = string.Empty;
			}
		}
		/// <summary>
		/// Only a failure reported without an exception clears the stored code; a failure that
		/// carries an exception leaves it in place.
		/// </summary>
		private void SessionManager_LoginFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
		{
			if ((exception == null) && (ActivationSettings != null))
			{
				ActivationSettings.SerializedActivationCode = string.Empty;
			}
		}

		private ISessionContext m_sessionContext;
		private Guid m_activationProductId;
		private string m_deviceId;
		private string m_deviceName;
		private IActivationSettings m_activationSettings;
		/// <summary>
		/// Set by callers to make the next check request activation; Activate resets it to false.
		/// </summary>
		private bool m_forceActivation;
	}
}
