/*
 * Contracts for network capture devices: an IP device base with credentials, a logger and XML
 * persistence, its ONVIF camera and RTSP feed specializations, and an enumerator that discovers,
 * lists, persists and forgets devices and reports list changes through index-based events. A
 * second enumerator interface exposes a lock object and a pre-notification event for
 * cross-component code. Device kinds form a flags enum, so a discovery request can name one kind
 * or both.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Xml;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Component.Media
{
	#region IIPCaptureDevice

	/// <summary>
	/// OnVifCamera (1) and RTSPFeed (2) are separate bits, and All is 3 with both set, so 1|2 ==
	/// All and (types &amp; RTSPFeed) != 0 picks out feeds.
	/// </summary>
	[Flags]
	public enum IPCaptureDeviceType
	{
		OnVifCamera = 1,
		RTSPFeed = 2,
		All = 3,
		/// <summary>
		/// These are aliases with no bits of their own: ONVIF and NetworkCamera equal 1 and RTSP
		/// equals 2, so they compare equal to the original names.
		/// </summary>
		ONVIF = OnVifCamera, RTSP = RTSPFeed, NetworkCamera = OnVifCamera
	}

	public interface IIPCaptureDevice : ICaptureDevice
	{
		IPCaptureDeviceType         IPDeviceType        { get; }
		string                      UserLabel           { get; set; }
		string                      AccessAccount       { get; set; }
		string                      AccessPassword      { get; set; }

		/// <summary>
		/// The IComponentLogger used for reporting exception
		/// </summary>
		IComponentLogger            ComponentLogger     { get; set; }

		bool                        HasPersistableInfo  ();
		/// <summary>
		/// The false default for embedded is taken from the interface signature at the call site; a
		/// call through a concrete class uses that class's own default.
		/// </summary>
		void                        ReadXmlEmbedded     (XmlReader reader, bool embedded = false);
		void                        WriteXml            (XmlWriter writer, bool embedded = false);
	}

	#endregion

	#region IIPCamera

	public enum IPCameraStatusEnum
	{
		None,
		WasDiscovered,
		Discovered,
		Unreachable,
		OutOfSynch,		// date/time
		Alive,
		/// <summary>
		/// NotInitialized is an alias for None, value 0, so a default-initialized status reads as
		/// both.
		/// </summary>
		NotInitialized = None
	}

	public interface IIPCamera : IIPCaptureDevice
	{
		/// <summary>
		/// IsFavoriteForCapture is declared separately here and on IRTSPFeed, not on
		/// IIPCaptureDevice, so code holding only the base type must cast to reach it.
		/// </summary>
		bool			IsFavoriteForCapture        { get;set; }
		string			Manufacturer                { get; }
		string			Model                       { get; }
		IPAddress		FixedIPAddress              { get;set; }
		string			EndPointAddrRef             { get; }
		Uri			    DeviceServiceEndpoint       { get; }
		IPCameraStatusEnum	Status                      { get; }
		Exception		Error                       { get;set; }

		string			IPAddressStatus             { get; }

		string                  PreferredEncodingProfileId          { get;set; }
		string                  PreferredEncodingProfileDescription { get;set; }

		Task                        GetCameraInfoAsync                  ();
		Task<IVideoAudioEncodingProfile[]> GetAllEncodingProfilesAsync         ();
		Task<Uri>                   GetRTSPUriAsync                     (string encodingProfileId);
	}

	#endregion

	#region IRTSPFeed

	public interface IRTSPFeed : IIPCaptureDevice
	{
		bool			IsFavoriteForCapture    { get; set; }
		Uri		        Address                 { get;set; }
		string			UniqueId                { get; }
	}

	#endregion

	#region IIPCaptureDeviceEnumerator

	public interface IIPCaptureDeviceEnumerator
	{
		bool            IsRefreshing                    ();
		ICaptureDevice  AddNewEmpty                     (IPCaptureDeviceType type = IPCaptureDeviceType.OnVifCamera);

		/// <summary>
		/// Returns a bool rather than a Task, so there is nothing to await.
		/// </summary>
		bool            DiscoverOnVifCamerasAsync       ();
		void            DiscoverStreamingDevicesAsync   (IPCaptureDeviceType types);
		ICaptureDevice  LookupByPath                    (string cameraPath);
		ICaptureDevice  LookupByIndex                   (int index);

		int             Count                           { get; }
		ICaptureDevice  CaptureDefaultCamera            { get;set; }
		bool            Forget                          (int index);
		ICaptureDevice[] CopyToArray                    ();
		void            PersistTo                       (XmlWriter writer);
		void            InitFromPersistency             (XmlReader reader);

		/// <summary>
		/// The IComponentLogger used for reporting exception
		/// </summary>
		IComponentLogger            ComponentLogger     { get; set; }

		event Action	ListChanged;          // list changed
		event Action<int> ItemChanged;        // item "index" changed
		event Action<int> ItemInserted;       // item "index" inserted
		event Action<int> ItemRemoved;        // item "index" removed
		event Action	CountChanged;         // count changed
		event Action<bool> StateChanged;      // refreshing or not
		event Action	CaptureDefaultCameraChanged;        // capture default camera has changed
	}

	#endregion

	#region IIPCaptureDeviceEnumeratorInternals

	// IIPCaptureDeviceEnumerator interface is for outside usage
	//
	// IIPCaptureDeviceEnumeratorInternals interface is for internal usage only (cross-component)

	public interface IIPCaptureDeviceEnumeratorInternals
	{
		/// <summary>
		/// Exposed as a plain object so other components can pass it to a lock statement; all
		/// holders of the same monitor are serialized with each other.
		/// </summary>
		object			InternalLock                { get; }

		event Action	InternalPrenotifyCountChanged;		// Count will be changed
	}

	#endregion
}
