/*
 * Contract for device activation: product and device data plus stored settings feed Activate and
 * Revoke, whose outcomes arrive through the ActivateFinished, ActivateFailed and RevokeFinished
 * events rather than return values.
 */
using System;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Session
{
	public interface IActivationViewModel : INotifyPropertyChanged
	{
		// Properties
		
		Guid ActivationProductId { get; set; }
		string ActivationProductPublicKey { get; set; }
		string DeviceId { get; set; }
		string DeviceName { get; set; }
		IActivationSettings ActivationSettings { get; set; }
		
		// Actions
		
		void Activate();
        void Revoke();

        /// <summary>
        /// Write-only flag; it has no getter.
        /// </summary>
        bool ForceActivation { set; }

		// Methods
		
		bool IsActivationNeeded();
		
		Guid IsFeatureActivated(Guid featureId, string featurePublicKey, int accountId);
		
		// Events
		
		event EventHandler<CreateActivationOperationStatusEnum> ActivateFinished;
		event EventHandler ActivateFailed;
        event EventHandler RevokeFinished;
	}
}
