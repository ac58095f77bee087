/*
 * Exposes service and client versions, retrieval progress, the last error and a compatibility
 * verdict.
 */
using System;
using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
	public interface IServicePropertiesViewModel : INotifyPropertyChanged
	{
		Version ServiceVersion { get; }
		Version ClientVersion { get; }

		bool IsDataRetrieved { get; }
		bool IsRetrievingData { get; }
		Exception Error { get; }

		bool IsClientCompatible { get; }
	}
}
