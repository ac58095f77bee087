using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using Renmevik.Network.Onvif;
using Renmevik.Network.Onvif.WebService;
using IPAddress = System.Net.IPAddress;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Wraps an ONVIF camera as a capture device and stores its user settings as XML; the Path and
	/// device identity come from EndPointAddrRef.
	/// </summary>
	internal class IPCameraImp : Camera, IIPCamera, IVideoAudioCaptureDevice
	{
		#region element names in xml

		private const string CAMERATOP_ELEMENT_NAME = "Camera";
		private const string ISFAVORITEFORCAPTURE_ELEMENT_NAME = "IsCaptureFav";
		private const string USERLABEL_ELEMENT_NAME = "UserLabel";
		private const string ENDPOINTADDRREF_ELEMENT_NAME = "EndpointAddrRef";
		private const string ACCESSACCOUNT_ELEMENT_NAME = "AccessAccount";
		private const string ACCESSPASSWORD_ELEMENT_NAME = "AccessKey";
		private const string IP_ADDRESS_FIXED_ELEMENT_NAME = "FixedIPAddress";
		private const string PREFERRED_ENCODING_PROFILE_ID = "SelectedEncodingProfile";
		private const string PREFERRED_ENCODING_PROFILE_DESC = "SelectedEncodingProfileDesc";
		private const string LAST_DISCOVERED_DEVICE_ENDPOINT_ELEM_NAME = "LastDiscDevEndpoint";

		#endregion

		#region constructors

		public IPCameraImp()
		{
			m_preferredEncodingProfileId = null;
			m_preferredEncodingProfileDesc = null;
		}
		/// <summary>
		/// Creates a IPCameraImp from an onvif camera in an empty ComponentLogger context
		/// For example, imageCapture and Video capture. Need to set ComponentLogger later.
		/// </summary>
		public static IPCameraImp CreateFromOnvifCamera(Camera camera, IComponentLogger optionalLogger = null)
		{
			// Always returns an instance, even for a null camera, so callers get a blank camera
			// and not a null.
			IPCameraImp ret = new IPCameraImp();

			if (camera != null)
			{
				// Copies state without raising property-changed events, because nothing is bound
				// to the new object yet.
				camera.CopyToWithNoNotification(ret);

				ret.ComponentLogger = optionalLogger;
			}

			return ret;
		}

		#endregion
		#region utility

		/// <summary>
		/// Maps the Onvif.Camera.Status to the IP camera Status
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		static IPCameraStatusEnum MapToExternalStatus(Camera.StatusEnum status)
		{
			// this should work as long as both enums remain identical... Alternatively, use a switch statement
			return (IPCameraStatusEnum)status;
		}

		#endregion
		#region public properties

		public IPCameraStatusEnum Status
		{
			get
			{
				return MapToExternalStatus(base.Status);
			}
		}

		public string IPAddressStatus
		{
			get
			{
				// A null FixedIPAddress means the user pinned no address, so whatever discovery
				// found is used.
				if (FixedIPAddress == null)
					return "discovered";
				else
				{
					if (DeviceServiceEndpoint != null)
					{
						IPAddress discoveredAddress = null;
						// If the endpoint host is a DNS name, TryParse leaves discoveredAddress
						// null, so Equals fails and the result is "mismatch".
						IPAddress.TryParse(DeviceServiceEndpoint.Host, out discoveredAddress);

						if (FixedIPAddress.Equals(discoveredAddress))
							return "fixed";
						else
							return "mismatch";
					}
					else
						return "fixed"; // we don't know really-signal optimistically
				}

			}
		}

        #endregion

		#region extra functionality

		#region encoding profile


		public string PreferredEncodingProfileId
		{
			get
			{

				return m_preferredEncodingProfileId;
			}

			set
			{
				// Raises PropertyChanged only on a real change; string.Equals treats two nulls as
				// equal, so setting null twice raises nothing.
				bool notify = (!string.Equals(m_preferredEncodingProfileId, value));
				m_preferredEncodingProfileId = value;
				if (notify)
					NotifyPropertyChanged(nameof(PreferredEncodingProfileId));
			}
		}

		public string PreferredEncodingProfileDescription
		{
			get
			{

				return m_preferredEncodingProfileDesc;
			}

			set
			{
				bool notify = (!string.Equals(m_preferredEncodingProfileDesc, value));
				m_preferredEncodingProfileDesc = value;
				if (notify)
					NotifyPropertyChanged(nameof(PreferredEncodingProfileDescription));
			}
		}



		#endregion

		#region asynch version of camera  info

		/// <summary>
		/// Reads the camera's information asynchounously-sets all properties of the camera from Onvif
		/// This function does not throw exceptions, camera properties that could not be read will be set
		/// to null. the reason for error (if any) can be read using the .Error property
		/// </summary>
		/// <returns></returns>
		public async Task GetCameraInfoAsync()
        {

			// By design we won't throw exceptions here, error will be read through the error property

			// Reset the Error variable
			Error = null;
			// All ONVIF calls below run on a pool thread. Every failure is caught and stored in
			// Error, so the returned task never faults.
			await Task.Run(() =>
			{
				LogHelper.LogInfo(ComponentLogger, String.Format("IPCAMERA - GetCameraInfoAsync STARTED for {0}", (BuildCameraRefForLog())),0);
				try
				{
					// Runs first, since the later requests depend on the camera being reachable
					// and on the time offset worked out here.
					CheckReachableAndInitDeltaTime();

					GetDeviceInformation();

					if (Error == null)
					{
						// Don't try to go further if we didn't succeed, or other exceptions
						// will get thrown down the pipe; GetCapabilities will tell us where
						// the media service is, name of Profiles, supported encodings
						// and inputs, so we can get to key info in in shorter time
						try
						{
							// Only reached when device information succeeded. It finds the media
							// service that the later profile and streaming requests use.
							GetCapabilities();

						}
						catch (Exception ex) // onvif camera will generate a specific exception
						{
							Error = ex;
						}
					}

					// for camera has laregest payload involved (discovered EndpointReferenceAdress and inputtocken and output tokens)
					// want to lanuch get name request here. so if error is not null, get name will not be called
					// however this might not show active camera name (which might be name associated with selected input)
					// in such cases all information will be gotten later in Fetch Media
					if (Error == null)
					{
						try
						{
							// sets Name (etc fields)
							// if the camera that user added has no scope, the camera's name should default to endpointaddr
							TryGetNameFromGetScope();
						}
						catch (Exception ex) // onvif camera will generate a specific exception
						{
							Error = ex;
						}

					}

				}
				// By design we won't throw exceptions here, error will be read through the error property
				catch (Exception ex)
				{
					// Keeps the first error recorded so an earlier, more specific cause is not
					// overwritten.
					if (this.Error == null)
						this.Error = ex;
				}
				finally
				{
					LogHelper.LogInfo(ComponentLogger, String.Format("IPCAMERA - GetCameraInfoAsync END for {0}", (BuildCameraRefForLog())), 0);
				}
			});
		}

		#endregion

		#region wrapping getting encoders 

		/// <summary>
		/// Requests all profiles as IVideoAudioEncodingProfile asynchronously - returns null if none could be obtained
		/// </summary>
		/// <returns></returns>
		public async Task<Renmevik.Component.Media.IVideoAudioEncodingProfile[]> GetAllEncodingProfilesAsync()
		{
			// Both null and an empty profile list give null, so callers need to check only for
			// null.
			Profile[] onvifProfiles = await GetEncodingProfilesAsync(false);
			if (onvifProfiles == null)
				return null;
			if (onvifProfiles.Length == 0)
				return null;

			Renmevik.Component.Media.IVideoAudioEncodingProfile[] ret = new Renmevik.Component.Media.VideoAudioEncodingProfile[onvifProfiles.Length];

			for(int profileiter = 0; profileiter < ret.Length; profileiter++)
			{
				// The factory decides the concrete profile type created. Each entry converts one
				// ONVIF profile, in the same order.
				ret[profileiter] = ONVIFVideoAudioEncoderHelpers.ConvertONVIFProfileToRenmevik(new Func<IVideoAudioEncodingProfile>(() => { return new VideoAudioEncodingProfile(); }), onvifProfiles[profileiter]);


			}

			return ret;
		}

        public async Task<Uri> GetRTSPUriAsync(string encodingProfileId)
        {
			// set credentials? was already set in discovery atteempt
			if (Status == IPCameraStatusEnum.NotInitialized)
			{
				// Sets up the connection only when the camera was never set up. Failures are
				// ignored here, so the streaming request below may fail on its own.
				await Task.Run(() =>
				{
					try
					{
						CheckReachableAndInitDeltaTime();

						GetCapabilities();
					}
					// By design we won't throw exceptions here, error will be read through the error property
					catch (Exception)
					{

					}

				});
			}


			StreamSetup streamSetup = new StreamSetup();
			// Unicast RTP over RTSP with no tunnel.
			streamSetup.Stream = StreamType.RTPUnicast; // constrained by local network
			streamSetup.Transport = new Transport();
			// use rtsp from probes
			streamSetup.Transport.Protocol = TransportProtocol.RTSP;

			streamSetup.Transport.Tunnel = null;

			return await GetStreamingUriAsync(streamSetup, encodingProfileId);
		}

		#endregion

		#endregion

		#region ICaptureDevice implementation

		public string Path => EndPointAddrRef;

		public bool HasVideo => true;

		public bool HasAudio => false;

		public bool IsFront => false;

		public bool RefersToSameCaptureDevice(ICaptureDevice captureDevice)
		{
			// Identity rests only on EndPointAddrRef. Two ONVIF cameras with the same endpoint
			// string count as the same device, and any other ICaptureDevice type never matches.
			if (ReferenceEquals(this, captureDevice))
				return true;
			IPCameraImp other = captureDevice as IPCameraImp;
			if (other == null)
				return false;

			return EndPointAddrRef == other.EndPointAddrRef;

		}

		public bool SupportsEncodingProfile(IEncodingProfile encodingProfile)
		{
			return true;
		}

		#endregion

		#region save and load functions

		/// <summary>
		/// True when any user setting is present. A camera with only discovered data is not worth
		/// saving.
		/// </summary>
		public bool HasPersistableInfo()
		{
			// we don't save a device that wasn't configured apriori
			return !(!IsFavoriteForCapture  &&
				string.IsNullOrEmpty(UserLabel) &&
				string.IsNullOrEmpty(AccessPassword) &&
				string.IsNullOrEmpty(AccessAccount) &&
				FixedIPAddress == null &&
				string.IsNullOrEmpty(this.m_preferredEncodingProfileId) &&
				string.IsNullOrEmpty(this.m_preferredEncodingProfileDesc));
		}

		public void ReadXmlEmbedded(XmlReader reader, bool embedded = false)
		{
			// Resets the fields without notification before reading, so values missing from the
			// XML fall back to their defaults and are not left over from earlier.
			InitializeNoNotify();

			if (!embedded)
			{
				// expectede element
				if (reader.IsStartElement(CAMERATOP_ELEMENT_NAME))
				{
					// An empty <Camera/> has no matching end tag, so this returns early and skips
					// ReadEndElement.
					if (reader.IsEmptyElement)
					{
						reader.ReadStartElement();
						return;  // may not be possible in a canonical document
					}
					reader.ReadStartElement();
				}
				else
					throw new XmlException(string.Format("invalid format: unexpected node {0} in IPCameraImp.ReadXmlEmbedded", reader.Name));
			}
			{
				// we're now within the element(s) of IPCameraImp

				while (true)
				{
					// Child elements may come in any order. Unknown ones are skipped, and the loop
					// stops at the first node that is not a start element, normally the closing
					// tag.
					if (reader.IsStartElement(ENDPOINTADDRREF_ELEMENT_NAME))
						EndPointAddrRef = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(PREFERRED_ENCODING_PROFILE_ID))
						PreferredEncodingProfileId = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(PREFERRED_ENCODING_PROFILE_DESC))
						PreferredEncodingProfileDescription = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ACCESSACCOUNT_ELEMENT_NAME))
						AccessAccount = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(USERLABEL_ELEMENT_NAME))
						UserLabel = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ACCESSPASSWORD_ELEMENT_NAME))
						AccessPassword = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ISFAVORITEFORCAPTURE_ELEMENT_NAME))
						IsFavoriteForCapture = reader.ReadElementContentAsBoolean();

					else if (reader.IsStartElement(IP_ADDRESS_FIXED_ELEMENT_NAME))
					{
						IPAddress parsedIP = null;
						// An address that does not parse is dropped silently, leaving
						// FixedIPAddress at its reset value.
						if (IPAddress.TryParse(reader.ReadElementContentAsString(), out parsedIP))
							FixedIPAddress = parsedIP;
					}
					else if (reader.IsStartElement(LAST_DISCOVERED_DEVICE_ENDPOINT_ELEM_NAME))
					{
						Uri parsedUri = null;
						// Only absolute URIs are accepted; anything else is ignored.
						if (Uri.TryCreate(reader.ReadElementContentAsString(), UriKind.Absolute, out parsedUri))
							this.LastDiscoveredMediaServiceEndpoint = parsedUri;
					}
					else if (reader.IsStartElement())
						reader.Skip();
					else // not start element, nor end element...
						break;
				}
			}

			if (!embedded)
				reader.ReadEndElement();
		}

		/// <summary>
		/// When embedded is true the caller owns the enclosing element, and only the child elements
		/// are written.
		/// </summary>
		public void WriteXml(XmlWriter writer, bool embedded = false)
		{
			if (!embedded)
				writer.WriteStartElement(CAMERATOP_ELEMENT_NAME);

			if (!string.IsNullOrEmpty(UserLabel))
				writer.WriteElementString(USERLABEL_ELEMENT_NAME, UserLabel);

			if (!string.IsNullOrEmpty(this.EndPointAddrRef))
				writer.WriteElementString(ENDPOINTADDRREF_ELEMENT_NAME, EndPointAddrRef);

			if (!string.IsNullOrEmpty(AccessAccount))
				writer.WriteElementString(ACCESSACCOUNT_ELEMENT_NAME, AccessAccount);

			if (!string.IsNullOrEmpty(AccessPassword))
				writer.WriteElementString(ACCESSPASSWORD_ELEMENT_NAME, AccessPassword);

			if (FixedIPAddress != null)
				writer.WriteElementString(IP_ADDRESS_FIXED_ELEMENT_NAME, FixedIPAddress.ToString());

			if (!string.IsNullOrEmpty(this.PreferredEncodingProfileId))
				writer.WriteElementString(PREFERRED_ENCODING_PROFILE_ID, this.PreferredEncodingProfileId);

			if (!string.IsNullOrEmpty(this.PreferredEncodingProfileDescription))
				writer.WriteElementString(PREFERRED_ENCODING_PROFILE_DESC, this.PreferredEncodingProfileDescription);

			// Always written, even when false, unlike the other elements, which are left out when
			// empty.
			writer.WriteStartElement(ISFAVORITEFORCAPTURE_ELEMENT_NAME);
			writer.WriteValue(IsFavoriteForCapture);
			writer.WriteEndElement();

			if (LastDiscoveredMediaServiceEndpoint != null)
				writer.WriteElementString(LAST_DISCOVERED_DEVICE_ENDPOINT_ELEM_NAME, this.LastDiscoveredMediaServiceEndpoint.OriginalString);

			if (!embedded)
				writer.WriteEndElement();
		}

		#endregion

		#region IIPCaptureDevice members

		public IPCaptureDeviceType IPDeviceType
		{
			get
			{
				return IPCaptureDeviceType.ONVIF;
			}
		}


		#endregion
		#region private members

		// will read-write to disk
		private string m_preferredEncodingProfileId;
		private string m_preferredEncodingProfileDesc;
		#endregion
	}
}
