/*
 * Holds persisted activation data (account, device, serialized activation code) and the activation
 * request time, with change notification for bindings.
 */
using System;
using System.ComponentModel;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public interface IActivationSettings : ISettings, INotifyPropertyChanged
	{
		// Activation
		
		int AccountId { get; set; }
		string DeviceId { get; set; }
		string SerializedActivationCode { get; set; }
		
		// Revocation
		
		DateTime ActivationRequestTime { get; set; }
	}
}
