/*
 * Versioned, serializable player settings with change notification that add a settable channel id.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Renmevik.ViewModel.Session
{
	public interface IRenmevikPlayerSettings : IVersionableSettings, ISettings, INotifyPropertyChanged, ISerializable
	{
		long ChannelId { get; set; }
	}
}
